/*
 * Edits, for the working month in Global.rabMesec, the name of an Oid code and the minimum amount
 * (OsPrag) for each pair of code and qualification group. Picking a code builds oid and reselects
 * the group, which loads prag, so the group handler needs oid set first. Text edits set two flags,
 * which Promqna shows as a trailing '~' in the title, and bZapazi_Click writes the flagged changes
 * and clears the flags.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public partial class FrmOSPragove : Form
    {
        private Oid oid;
        private OsPrag prag;
        private bool bPromqnaOidIme = false;
        private bool bPromqnaPrag = false;


        public FrmOSPragove()
        {
            InitializeComponent();
        }

        private void FrmOSPragove_Load(object sender, EventArgs e)
        {
            int[] oidKodove = Oid.OidPrezMesec(Global.rabMesec);
            for (int i = 0; i < oidKodove.Length; ++i)
                cbOidN.Items.Add(oidKodove[i]);

            Kv_grupa.PopalniSpisak(cbKvGrupa.Items, 2);
            // With no groups or no codes, the form stays open with that combo box disabled, so no
            // threshold can be loaded.
            if (cbKvGrupa.Items.Count == 0)
            {
                MessageBox.Show(this, "Няма въведени квалификационни групи персонал!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbKvGrupa.Enabled = false;
                return;
            }

            if(cbOidN.Items.Count > 0)
                cbOidN.SelectedIndex = cbOidN.Items.Count - 1;
            else
            {
                MessageBox.Show(this, "Няма въведена основна икономическа дейност на предприятието!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbOidN.Enabled = false;
                return;
            }

            // Next, the code valid on the last day of the working month and the group of
            // Global.kad[0] are selected; FindStringExact gives -1 when either is absent, which
            // clears that selection.
            Oid tekOid = new Oid(new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)));
            cbOidN.SelectedIndex = cbOidN.FindStringExact(tekOid.kod.ToString());
            cbKvGrupa.SelectedIndex = cbKvGrupa.FindStringExact(Global.kad[0].kvGrupa.nom.ToString("00"));

            if (cbKvGrupa.SelectedIndex == -1)
                eOSPrag.Text = "0.00";

            // Filling the boxes above fired the TextChanged handlers, so the flags are reset to
            // start clean.
            bPromqnaOidIme = bPromqnaPrag = false;
            Promqna();
        }

        private void cbKvGrupa_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbKvGrupa.SelectedIndex == -1)
                return;

            Kv_grupa kv = new Kv_grupa(Int32.Parse(cbKvGrupa.Text));
            eKvGrupaIme.Text = kv.ime;

            // If no stored threshold exists (prag_id not positive), the object gets zero and the
            // current keys, so a later save has values to write.
            prag = new OsPrag(oid.kod, kv.nom, Global.rabMesec);
            if (prag.prag_id > 0)
            {
                eOSPrag.Text = prag.min_osd.ToString("0.00");
            }
            else
            {
                eOSPrag.Text = (0.0f).ToString("0.00");
                prag.min_osd = 0;
                prag.oidKod = oid.kod;
                prag.kvgrupaNom = kv.nom;
                prag.data_ot = Global.rabMesec;
            }
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            // The name is changed by deleting the Oid record and adding it again with the new
            // text; if the delete fails, nothing is written.
            if (bPromqnaOidIme)
                if (oid.IztriiDB(null))
                {
                    oid.ime = eOidIme.Text;
                    if (oid.DobaviDB(null))
                        bPromqnaOidIme = false;
                }

            if (bPromqnaPrag)
            {
                decimal minOsd = 0;
                if (!Decimal.TryParse(eOSPrag.Text, out minOsd))
                {
                    MessageBox.Show(this, "Некоректно въведена сума!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eOSPrag.Focus();
                    return;
                }

                // A threshold dated in an earlier year is kept, and a new one starting January 1
                // of the working year is added; one from the working year or later is updated in
                // place.
                if (prag.data_ot.Year < Global.rabMesec.Year)
                {
                    Kv_grupa kv = new Kv_grupa(Int32.Parse(cbKvGrupa.Text));
                    eKvGrupaIme.Text = kv.ime;

                    prag = new OsPrag(kv.nom, oid.kod, minOsd, new DateTime(Global.rabMesec.Year, 1, 1));
                    prag.DobaviDB(null);
                }
                else
                {
                    prag.min_osd = minOsd;
                    prag.ObnoviDB(null);
                }
                Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
            }

            bPromqnaPrag = bPromqnaOidIme = false;
            Promqna();
        }

        /// <summary>
        /// Returns whether anything is unsaved and keeps one trailing '~' in the title:
        /// 'Осигурителни прагове' becomes 'Осигурителни прагове~' and goes back after a save.
        /// </summary>
        private bool Promqna()
        {
            if (bPromqnaOidIme || bPromqnaPrag)
            {
                if (this.Text[this.Text.Length - 1] != '~')
                    this.Text += "~";
                return true;
            }
            else
            {
                if (this.Text[this.Text.Length - 1] == '~')
                    this.Text = this.Text.Remove(this.Text.Length - 1);
                return false;
            }
        }

        private void eOidIme_TextChanged(object sender, EventArgs e)
        {
            bPromqnaOidIme = eOidIme.Text != oid.ime;
            Promqna();
        }

        private void eOSPrag_TextChanged(object sender, EventArgs e)
        {
            decimal minOsd = 0;

            // Text that does not parse counts as a change; only a value equal to the loaded
            // min_osd clears the flag.
            bPromqnaPrag = true;
            if (Decimal.TryParse(eOSPrag.Text, out minOsd))
                if (minOsd == prag.min_osd)
                    bPromqnaPrag = false;

            Promqna();
        }

        private void cbOidN_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbOidN.SelectedIndex == -1)
                return;

            // The code is looked up as of the month's last day, for example day 29 of a leap-year
            // February; kod -1 means no match, so an unnamed Oid for the working month is built
            // instead.
            oid = new Oid(Int32.Parse(cbOidN.Text), new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)));
            if (oid.kod == -1)
            {
                oid = new Oid(Int32.Parse(cbOidN.Text), Global.rabMesec, "");
            }
            eOidIme.Text = oid.ime;
            
            // Clearing and then reselecting index 0 fires cbKvGrupa_SelectedIndexChanged even when
            // the first group was already selected, so the threshold reloads for the new code.
            cbKvGrupa.SelectedIndex = -1;
            if (cbKvGrupa.Items.Count > 0)
                cbKvGrupa.SelectedIndex = 0;
        }
    }
}
