/*
 * Lets the user keep stored report definitions, edit their name, options and columns, and run a
 * chosen one into a text file that is then shown in a document window. Selecting a report in
 * lbSpravki reloads the name box, the three option boxes and the column list from its
 * ObstaSpravka. Every column change is saved with ObnoviPoletaDB, and the view is then rebuilt by
 * calling the selection handler again. Running first saves the options, collects the unit's
 * employees for Global.rabMesec, writes the file through the static Izgotvi and opens it. Izgotvi
 * lays out each fixed-width line with Red, Tekst and Podravni.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.ZPLichenSastav;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
    /// <summary>
    /// Общи справки: the stored report definitions (ObstaSpravka with its OS_pole columns), their
    /// columns picked from the data sources of FrmIzborPole, and the report itself for the employees
    /// of a unit in the working month. The personnel variant (FrmLSSpravki) keeps the reports marked
    /// lsSpravka.
    /// </summary>
    public partial class FrmObstiSpravki : Form
    {
        /// <summary>
        /// The name is relative, so the file is written to and read from the current working
        /// directory. Each run overwrites the previous file.
        /// </summary>
        private const string sRefOS = "obsti.ref";
        public FrmObstiSpravki()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when nothing is selected; every handler checks for this before acting.
        /// </summary>
        private ObstaSpravka tekSpravka
        {
            get { return lbSpravki.SelectedItem as ObstaSpravka; }
        }

        private void FrmObstiSpravki_Load(object sender, EventArgs e)
        {
            ObstaSpravka.PopalniSpisak(lbSpravki.Items, true);
            // Selecting the first item fires lbSpravki_SelectedIndexChanged, which fills the rest
            // of the form.
            if (lbSpravki.Items.Count > 0)
                lbSpravki.SelectedIndex = 0;
        }

        private void lbSpravki_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The column list is cleared first, so a null selection leaves it empty. In that case
            // the name and option boxes keep their previous contents.
            lvPoleta.Items.Clear();
            ObstaSpravka os = tekSpravka;
            if (os == null)
                return;
            eIme.Text = os.ime;
            ckbNomerRed.Checked = os.nomerRed;
            ckbBezUvo.Checked = os.bezUvo;
            ckbObstiSumi.Checked = os.obstiSumi;
            // Each row keeps its OS_pole in Tag, which bPremahniPole_Click uses to remove the
            // right column. The last cell shows the operator and the comparison value joined by a
            // space.
            foreach (OS_pole pole in os.poleta)
                lvPoleta.Items.Add(new ListViewItem(new string[] { pole.nomer.ToString(), pole.zaglavie,
                    pole.shirina.ToString(), pole.tip.ToString(), pole.operatorSravnenie + " " + pole.stoinostSravnenie }) { Tag = pole });
        }

        private void bNova_Click(object sender, EventArgs e)
        {
            // A blank name creates nothing.
            if (eIme.Text.Trim() == "")
                return;
            ObstaSpravka os = new ObstaSpravka();
            os.ime = eIme.Text.Trim();
            os.lsSpravka = false;
            // The report is added to the list only when the insert succeeds. Setting SelectedIndex
            // then loads it into the form.
            if (os.DobaviDB())
                lbSpravki.SelectedIndex = lbSpravki.Items.Add(os);
        }

        private void bKopie_Click(object sender, EventArgs e)
        {
            if (tekSpravka == null)
                return;
            // The copy is made from the report as reloaded by its osID, not from the list's
            // object. A null result adds nothing.
            ObstaSpravka kopie = (ObstaSpravka)new ObstaSpravka(tekSpravka.osID).Paste(null);
            if (kopie != null)
                lbSpravki.SelectedIndex = lbSpravki.Items.Add(kopie);
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            ObstaSpravka os = tekSpravka;
            if (os == null || MessageBox.Show(this, "Изтриване на справка '" + os.ime + "'?", Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // The columns are removed first by saving an empty list. If that save fails, && stops
            // before IztriiDB and the report stays in the list.
            os.poleta.Clear();
            if (os.ObnoviPoletaDB() && os.IztriiDB())
                lbSpravki.Items.Remove(os);
        }

        // Name and options are stored with the report before it runs, so the next run uses them too.
        private void ZapaziNastroiki(ObstaSpravka os)
        {
            // A blank name box keeps the stored name. The ObnoviDB result is not checked, so the
            // report still runs when saving fails.
            if (eIme.Text.Trim() != "")
                os.ime = eIme.Text.Trim();
            os.nomerRed = ckbNomerRed.Checked;
            os.bezUvo = ckbBezUvo.Checked;
            os.obstiSumi = ckbObstiSumi.Checked;
            os.ObnoviDB();
        }

        private void bDobaviPole_Click(object sender, EventArgs e)
        {
            ObstaSpravka os = tekSpravka;
            if (os == null)
                return;
            // Номенклатури are lists of choices, not an employee's data (the card's field comes through Личен състав).
            FrmIzborPole frmIzbor = new FrmIzborPole(new GrupiDanni[] { GrupiDanni.Номенклатури });
            if (frmIzbor.ShowDialog(this) != DialogResult.OK)
                return;
            foreach (PoleIztochnik iztochnik in frmIzbor.IzbraniPoleta(null, null))
            {
                // Stored so that the column keeps its source (pi_id) and takes the field's name.
                iztochnik.DobaviDB(null);
                OS_pole pole = new OS_pole();
                pole.obstaSpravka = os;
                // Numbers continue from the current count: with three columns, the new ones become
                // 4, 5 and so on.
                pole.nomer = os.poleta.Count + 1;
                pole.iztochnik = iztochnik;
                pole.zaglavie = iztochnik.poleText;
                pole.zaglavie2 = "";
                pole.tip = iztochnik.tip;
                // The width is at least 1, so a column added here never prints with zero width.
                pole.shirina = Math.Max(iztochnik.shirina, 1);
                os.poleta.Add(pole);
            }
            // All chosen columns are saved in one call, and then the view is rebuilt from
            // os.poleta.
            os.ObnoviPoletaDB();
            lbSpravki_SelectedIndexChanged(lbSpravki, EventArgs.Empty);
        }

        private void bPremahniPole_Click(object sender, EventArgs e)
        {
            ObstaSpravka os = tekSpravka;
            if (os == null || lvPoleta.SelectedItems.Count == 0)
                return;
            os.poleta.Remove((OS_pole)lvPoleta.SelectedItems[0].Tag);
            // Renumbers from 1 with no gaps: removing column 2 of 3 turns the old 3 into 2.
            for (int i = 0; i < os.poleta.Count; i++)
                os.poleta[i].nomer = i + 1;
            os.ObnoviPoletaDB();
            lbSpravki_SelectedIndexChanged(lbSpravki, EventArgs.Empty);
        }

        private void bSpravka_Click(object sender, EventArgs e)
        {
            ObstaSpravka os = tekSpravka;
            if (os == null)
            {
                MessageBox.Show(this, "Не сте избрали справка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // This must come before the employee query, because os.bezUvo, which it sets from the
            // check box, is read in the next line.
            ZapaziNastroiki(os);
            KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, !os.bezUvo, 0);
            // An empty result, for whatever reason, is reported as an unknown unit.
            if (kadri.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eZveno.Focus();
                return;
            }
            // The using block closes the writer before FrmDocument opens the same file. Both sides
            // use code page 1251.
            using (StreamWriter sw = new StreamWriter(sRefOS, false, Encoding.GetEncoding(1251)))
                Izgotvi(os, kadri, Global.rabMesec, sw);

            FrmDocument frmD = new FrmDocument(sRefOS, Encoding.GetEncoding(1251));
            // The document is shown as a child of the form that owns this dialog.
            frmD.MdiParent = Owner;
            frmD.Text = os.ime;
            frmD.Show();
        }

        /// <summary>
        /// Writes the report: the title, the two heading lines, one row per employee whose values
        /// meet every column's condition, and with obstiSumi a totals row of the summed columns.
        /// Hidden columns take part in the conditions but are not printed. Values are read for the
        /// last day of the month, so accounting fields sum all the month's records.
        /// </summary>
        public static void Izgotvi(ObstaSpravka os, KadriPoRedCollection kadri, DateTime mesec, TextWriter sw)
        {
            // The last day of the working month: a 30-day month gives day 30, and February of a
            // leap year gives day 29.
            DateTime data = new DateTime(mesec.Year, mesec.Month, DateTime.DaysInMonth(mesec.Year, mesec.Month));
            // koloni holds only the printed columns. sumi and the totals row are indexed by
            // position in it, while the conditions below go over all of os.poleta.
            List<OS_pole> koloni = new List<OS_pole>();
            foreach (OS_pole pole in os.poleta)
                if (!pole.skrito)
                    koloni.Add(pole);

            sw.WriteLine(os.ime + " - " + mesec.ToString("MM.yyyy"));
            sw.WriteLine();
            // Two heading lines, zaglavie then zaglavie2, each aligned by posZaglavie. With row
            // numbers on, the number column shows № and then a blank, so the columns line up.
            sw.WriteLine(Red(os, koloni, os.nomerRed ? "№" : null, p => Podravni(p.zaglavie, p.shirina, p.posZaglavie)));
            sw.WriteLine(Red(os, koloni, os.nomerRed ? "" : null, p => Podravni(p.zaglavie2, p.shirina, p.posZaglavie)));

            object[] sumi = new object[koloni.Count];
            int nomer = 0;
            for (int i = 0; i < kadri.Count; i++)
            {
                KadarCollection kc = new KadarCollection(kadri[i].kadID, mesec);
                // SmetniSumi runs on every entry of kc.schet before any column reads its value
                // from kc.
                for (int s = 0; s < kc.schet.Count; s++)
                    kc.schet[s].SmetniSumi();
                Dictionary<OS_pole, object> stoinosti = new Dictionary<OS_pole, object>();
                bool goden = true;
                foreach (OS_pole pole in os.poleta)
                {
                    // A column with no source gets the value "", which is still tested against its
                    // condition.
                    object st = pole.iztochnik == null ? "" : pole.iztochnik.Stoinost(kc, data);
                    stoinosti[pole] = st;
                    // One failed condition drops the employee, even when it comes from a hidden
                    // column. The remaining columns are still evaluated.
                    if (!TipDanniServiz.ProverkaUslovie(st, pole.stoinostSravnenie, pole.operatorSravnenie, pole.tip))
                        goden = false;
                }
                if (!goden)
                    continue;
                // Only printed rows are counted, so the numbering has no gaps for skipped
                // employees.
                nomer++;
                for (int k = 0; k < koloni.Count; k++)
                    if (koloni[k].sumira)
                        sumi[k] = TipDanniServiz.SborPoleta(sumi[k], stoinosti[koloni[k]], koloni[k].tip);
                sw.WriteLine(Red(os, koloni, os.nomerRed ? nomer.ToString() : null,
                    p => Podravni(Tekst(stoinosti[p], p.tip), p.shirina, p.posDanni)));
            }
            if (os.obstiSumi)
            {
                sw.WriteLine();
                int ix = 0;
                // ix depends on Red calling the cell function once per column, in order, so that
                // it walks sumi in step with koloni.
                sw.WriteLine(Red(os, koloni, os.nomerRed ? "" : null, p =>
                {
                    object s = sumi[ix++];
                    return Podravni(s == null ? "" : Tekst(s, p.tip), p.shirina, p.posDanni);
                }));
            }
        }

        /// <summary>
        /// Builds one line: the left delimiter, the optional number right-aligned in 5 characters
        /// plus a separator, the cells joined by the separator, then the right delimiter. A null
        /// nomer leaves out the number column entirely; "7" becomes four spaces followed by 7.
        /// </summary>
        private static string Red(ObstaSpravka os, List<OS_pole> koloni, string nomer, Func<OS_pole, string> kletka)
        {
            StringBuilder sb = new StringBuilder(os.ogranichitelLqvo);
            if (nomer != null)
                sb.Append(nomer.PadLeft(5)).Append(os.razdelitelKoloni);
            for (int k = 0; k < koloni.Count; k++)
            {
                if (k > 0)
                    sb.Append(os.razdelitelKoloni);
                sb.Append(kletka(koloni[k]));
            }
            sb.Append(os.ogranichitelDqsno);
            return sb.ToString();
        }

        /// <summary>
        /// Money, decimal and percent values print with two decimals, so 3.5 becomes 3.50 with the
        /// current culture's separator. Dates at or before Konstanti.NullDate print blank. Other
        /// values, and values whose type does not match tip, fall through to ToString.
        /// </summary>
        private static string Tekst(object st, TipDanni tip)
        {
            if (st == null)
                return "";
            switch (tip)
            {
                case TipDanni.сума:
                case TipDanni.десетичен:
                case TipDanni.процент:
                    if (st is decimal || st is double || st is float)
                        return Convert.ToDecimal(st).ToString("0.00");
                    break;
                case TipDanni.дата:
                    if (st is DateTime)
                        return (DateTime)st <= Konstanti.NullDate ? "" : ((DateTime)st).ToString("dd.MM.yyyy");
                    break;
            }
            return st.ToString();
        }

        /// <summary>
        /// Fits s to exactly shirina characters, cutting longer text rather than wrapping it. Any
        /// alignment other than Left or Right is centred, with the extra space on the right. For
        /// example, "abcd" in width 9 is padded left to 6 and then right to 9, giving two spaces
        /// before and three after.
        /// </summary>
        private static string Podravni(string s, int shirina, HorizontalAlignment pos)
        {
            s = s ?? "";
            if (s.Length >= shirina)
                return s.Substring(0, shirina);
            if (pos == HorizontalAlignment.Left)
                return s.PadRight(shirina);
            if (pos == HorizontalAlignment.Right)
                return s.PadLeft(shirina);
            return s.PadLeft((shirina + s.Length) / 2).PadRight(shirina);
        }
    }

}
