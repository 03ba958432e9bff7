/*
 * Loads the payer data for a payment order into the form, lets the user edit it, and stores it
 * again through the nested NastroikiPlatejno settings class. The form builds one NastroikiPlatejno
 * in its constructor. The Load handler copies its fields into the controls, and the save button
 * copies them back and calls Zapazvane. A single text box holds one of three identifiers, and the
 * radio buttons choose which one. On save only the chosen field is kept and the other two are
 * blanked, so the next load restores the same choice.
 */
using System;
using System.Windows.Forms;

using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati.VedRecap
{
    public partial class FrmZaPlatejno : Form
    {
        /// <summary>
        /// Settings object shared by the Load and save handlers. Whatever it holds when the form
        /// opens is what the user sees, and edits reach it only when Запази is clicked.
        /// </summary>
        NastroikiPlatejno nstr;
        public FrmZaPlatejno()
        {
            InitializeComponent();

            nstr = new NastroikiPlatejno();
        }

        #region Event handlers

        private void FrmZaPlatejno_Load(object sender, EventArgs e)
        {
            eAdres.Text = nstr.sAdres;
            eNarBanka.Text = nstr.sBanka;
            eNarBIC.Text = nstr.sBic;
            eNarIBAN.Text = nstr.sIban;
            eKlon.Text = nstr.sKlon;

            eNareditel.Text = nstr.sNareditel;
            eZadaljenoLice.Text = nstr.sZadaljenoLice;

            eNapTd.Text = nstr.sNapTd;
            eNapBanka.Text = nstr.sNapBanka;

            // Picks the first non-empty identifier, checking Bulstat, then EGN, then LNCH. Save
            // blanks the two unchosen fields, so normally only one is non-empty. If all three are
            // empty, the LNCH button ends up checked and the box stays empty.
            if (nstr.sBulstat != "")
            {
                eBulstat.Text = nstr.sBulstat;
                rbBulstat.Checked = true;
            }
            else if (nstr.sEgn != "")
            {
                eBulstat.Text = nstr.sEgn;
                rbEgn.Checked = true;
            }
            else
            {
                eBulstat.Text = nstr.sLnch;
                rbLnch.Checked = true;
            }

            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum. The
            // designer leaves these at the defaults of 0 and 100, so a stored 150 would fail here.
            udDni.Value = nstr.iPlusDni;
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            nstr.sAdres = eAdres.Text;
            nstr.sBanka = eNarBanka.Text;
            nstr.sBic = eNarBIC.Text;
            nstr.sIban = eNarIBAN.Text;
            nstr.sKlon = eKlon.Text;

            nstr.sNareditel = eNareditel.Text;
            nstr.sZadaljenoLice = eZadaljenoLice.Text;

            nstr.sNapBanka = eNapBanka.Text;
            nstr.sNapTd = eNapTd.Text;

            // The checked radio button decides which field receives the shared text box. For
            // example, with ЕГН checked and "123" typed, sEgn becomes "123" and sBulstat and sLnch
            // become "".
            if (rbBulstat.Checked)
            {
                nstr.sBulstat = eBulstat.Text;
                nstr.sEgn = nstr.sLnch = "";
            }
            else if (rbEgn.Checked)
            {
                nstr.sEgn = eBulstat.Text;
                nstr.sBulstat = nstr.sLnch = "";
            }
            else
            {
                nstr.sLnch = eBulstat.Text;
                nstr.sBulstat = nstr.sEgn = "";
            }

            // The cast from decimal is exact, because the control only allows whole numbers from 0
            // to 100.
            nstr.iPlusDni = (int)udDni.Value;

            // Persists the values. The save button sets no DialogResult, so the form stays open
            // after saving and is closed with Затвори, the cancel button.
            nstr.Zapazvane();

        }
        #endregion

        #region NastroikiPlatejno class

        /// <summary>
        /// Holds the payer, obliged person, bank and НАП fields for the payment order, plus the day
        /// offset added to today's date. The overrides below tell the Nastroiki base how to fill,
        /// store and name them.
        /// </summary>
        internal class NastroikiPlatejno : Nastroiki
        {
            public string sBanka;
            public string sAdres;
            public string sKlon;
            public string sZadaljenoLice;
            public string sBulstat;
            public string sEgn;
            public string sLnch;
            public string sNareditel;
            public string sIban;
            public string sBic;
            public string sNapTd;
            public string sNapBanka;

            public int iPlusDni;

            internal NastroikiPlatejno()
                : base()
            {
            }

            /// <summary>
            /// When there is no config section, it falls back to defaults. Payer and obliged person
            /// both become Global.predpriqtie, the Bulstat comes from the current working month,
            /// and the ТД comes from DanniRab loaded from the database. All other strings become ""
            /// rather than null, and the day offset becomes 0.
            /// </summary>
            protected override void ZarediNastroiki()
            {
                if (config == null)
                {
                    sZadaljenoLice = sNareditel = Global.predpriqtie;
                    sBulstat = new Bulstat(Global.rabMesec).bulstat;

                    DanniRab danniRab = new DanniRab();
                    danniRab.LoadFromDB();
                    sNapTd = danniRab.tpNoiIme;

                    sAdres = sBanka = sBic = sEgn = sIban = sKlon = sLnch = sNapBanka = "";

                    iPlusDni = 0;
                    return;
                }

                // Each key is read directly, with no null check. int.Parse below throws
                // FormatException if the stored day count is not a plain integer.
                sZadaljenoLice = config.Stoinosti["sZadaljenoLice"].Value;
                sNareditel = config.Stoinosti["sNareditel"].Value;
                sBulstat = config.Stoinosti["sBulstat"].Value;
                sAdres = config.Stoinosti["sAdres"].Value;
                sBanka = config.Stoinosti["sBanka"].Value;
                sBic = config.Stoinosti["sBic"].Value;
                sEgn = config.Stoinosti["sEgn"].Value;
                sIban = config.Stoinosti["sIban"].Value;
                sKlon = config.Stoinosti["sKlon"].Value;
                sLnch = config.Stoinosti["sLnch"].Value;
                sNapTd = config.Stoinosti["sNapTd"].Value;
                sNapBanka = config.Stoinosti["sNapBanka"].Value;

                iPlusDni = int.Parse(config.Stoinosti["iPlusDni"].Value);
            }

            /// <summary>
            /// For each key, the existing entry is updated, or added if the section lacks it. This
            /// lets a section saved without some keys gain them. iPlusDni is stored as its decimal
            /// string, so int.Parse can read it back.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                if (config.Stoinosti["iPlusDni"] == null)
                {
                    config.Stoinosti.Add("iPlusDni", iPlusDni.ToString());
                }
                else
                {
                    config.Stoinosti["iPlusDni"].Value = iPlusDni.ToString();
                }

                if (config.Stoinosti["sZadaljenoLice"] == null)
                {
                    config.Stoinosti.Add("sZadaljenoLice", sZadaljenoLice);
                }
                else
                {
                    config.Stoinosti["sZadaljenoLice"].Value = sZadaljenoLice;
                }

                if (config.Stoinosti["sNareditel"] == null)
                {
                    config.Stoinosti.Add("sNareditel", sNareditel);
                }
                else
                {
                    config.Stoinosti["sNareditel"].Value = sNareditel;
                }

                if (config.Stoinosti["sBulstat"] == null)
                {
                    config.Stoinosti.Add("sBulstat", sBulstat);
                }
                else
                {
                    config.Stoinosti["sBulstat"].Value = sBulstat;
                }

                if (config.Stoinosti["sAdres"] == null)
                {
                    config.Stoinosti.Add("sAdres", sAdres);
                }
                else
                {
                    config.Stoinosti["sAdres"].Value = sAdres;
                }

                if (config.Stoinosti["sBanka"] == null)
                {
                    config.Stoinosti.Add("sBanka", sBanka);
                }
                else
                {
                    config.Stoinosti["sBanka"].Value = sBanka;
                }

                if (config.Stoinosti["sBic"] == null)
                {
                    config.Stoinosti.Add("sBic", sBic);
                }
                else
                {
                    config.Stoinosti["sBic"].Value = sBic;
                }

                if (config.Stoinosti["sEgn"] == null)
                {
                    config.Stoinosti.Add("sEgn", sEgn);
                }
                else
                {
                    config.Stoinosti["sEgn"].Value = sEgn;
                }

                if (config.Stoinosti["sIban"] == null)
                {
                    config.Stoinosti.Add("sIban", sIban);
                }
                else
                {
                    config.Stoinosti["sIban"].Value = sIban;
                }

                if (config.Stoinosti["sKlon"] == null)
                {
                    config.Stoinosti.Add("sKlon", sKlon);
                }
                else
                {
                    config.Stoinosti["sKlon"].Value = sKlon;
                }

                if (config.Stoinosti["sLnch"] == null)
                {
                    config.Stoinosti.Add("sLnch", sLnch);
                }
                else
                {
                    config.Stoinosti["sLnch"].Value = sLnch;
                }

                if (config.Stoinosti["sNapTd"] == null)
                {
                    config.Stoinosti.Add("sNapTd", sNapTd);
                }
                else
                {
                    config.Stoinosti["sNapTd"].Value = sNapTd;
                }

                if (config.Stoinosti["sNapBanka"] == null)
                {
                    config.Stoinosti.Add("sNapBanka", sNapBanka);
                }
                else
                {
                    config.Stoinosti["sNapBanka"].Value = sNapBanka;
                }
            }

            /// <summary>
            /// All the keys above are saved and read under this section name.
            /// </summary>
            protected override void SetSectionName()
            {
                sectionName = "ZaPlatejno";
            }
        }
        #endregion
    }
}
