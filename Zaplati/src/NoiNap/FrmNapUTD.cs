/*
 * Builds a comma-separated file of employment-contract notices, plus a printable report, for the
 * records that match an entered unit prefix or a unit picked for a person found by personal ID.
 * Add or Report checks the unit and the period, then hands a parameter array to Uved, which an
 * info window runs on a background worker. Uved queries the matching contract rows and, for each
 * one, writes a notice line through RedUved and a template page through SpravkaUved. Each written
 * notice line raises one of three counters shared by the form. The counters decide whether later
 * runs append to the files and fill the cover letter. OK makes sure some records exist, builds the
 * letter, has the user copy both files and then opens the copied letter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.NoiNap
{
    public partial class FrmNapUTD : Form, INoiNapFunc
    {
        /// <summary>
        /// Employer data loaded once in the constructor; its bulstat and company details go into
        /// every notice line, report page and cover letter.
        /// </summary>
        private volatile DanniRab rab;

        /// <summary>
        /// Notice output in the working directory; Uved writes it, FileSpravka returns it and
        /// ZapisNaDisketa copies it.
        /// </summary>
        private string sNapFile = "UTD2003.TXT";
        /// <summary>
        /// Cover letter output, rewritten by every PopalniPrPismo call.
        /// </summary>
        private string sPrPismo = "UTD2003.PRN";
        /// <summary>
        /// Template whose successive formats PopalniPrPismo fills with the letter fields.
        /// </summary>
        private string sPrpTpl = "PRPUTD.TPL";
        /// <summary>
        /// Report output written by Uved, then opened with code page 1251 by Add, Report and OK.
        /// </summary>
        private string sSpravka = "UVED62.REF";
        /// <summary>
        /// Template reopened for every report page that SpravkaUved writes.
        /// </summary>
        private string sSpravkaTpl = "UVED62.TPL";

        /// <summary>
        /// Set only when the user confirms the second save dialog in ZapisNaDisketa; bOK_Click
        /// opens that copy afterwards.
        /// </summary>
        private string sPytPrp;

        // Брой редове във файла с декларации
        private volatile int broiZapisiRed;
        /// <summary>
        /// Notice lines written with data kind 1; the label shows it as the middle number.
        /// </summary>
        private volatile int broiZapisiKor;
        /// <summary>
        /// Notice lines written with any other data kind (index 2 in the list).
        /// </summary>
        private volatile int broiZapisiIztr;

        /// <summary>
        /// Employer data must be loaded here, before FrmNapUTD_Load reads rab.bulstat.
        /// </summary>
        public FrmNapUTD()
        {
            InitializeComponent();

            rab = new DanniRab();
            rab.LoadFromDB();
        }

        /// <summary>
        /// Fills the read-only employer fields and sets the default period from Global.rabMesec to
        /// the last day of that month. For example, a 30-day month gives an end date on day 30.
        /// </summary>
        private void FrmNapUTD_Load(object sender, EventArgs e)
        {
            eBulstat.Text = rab.bulstat;
            eOid.Text = new Oid(Global.rabMesec).kod.ToString();
            eOtData.Text = Global.rabMesec.ToString("dd-MM-yyyy");
            eDoData.Text = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)).ToString(
                "dd-MM-yyyy");

            // Picks the first representative when any exist, so the cover letter has a name to
            // look up.
            Predstavitel.PopylniSpisak(cbPred);
            if (cbPred.Items.Count > 0)
            {
                cbPred.SelectedIndex = 0;
            }

            // Default selections; cbTipDok's index plus one is passed on as tipDok 1..3.
            cbTipDok.SelectedIndex = 0;
            cbVidDanni.SelectedIndex = 0;
        }

        /// <summary>
        /// Switches between unit mode and person mode. Each switch clears the inactive input so a
        /// stale value can't become the prefix. Person mode also empties cbZveno until a full ID is
        /// typed.
        /// </summary>
        private void rbZveno_CheckedChanged(object sender, EventArgs e)
        {
            // Избрано е Звено
            if (rbZveno.Checked)
            {
                eEgn.Enabled = false;
                eZveno.Visible = true;
                eEgn.Text = "";
                cbZveno.Visible = false;
            }
            else // Избрано е Лице
            {
                eZveno.Text = "";
                eEgn.Enabled = true;
                eZveno.Visible = false;
                cbZveno.Items.Clear();
                cbZveno.Visible = true;
            }
        }

        /// <summary>
        /// Runs on every keystroke. The list is cleared first, and no query is made until the text
        /// reaches 10 characters.
        /// </summary>
        private void eEgn_TextChanged(object sender, EventArgs e)
        {
            cbZveno.Items.Clear();
            if (eEgn.Text.Length < 10)
            {
                return;
            }

            // Finds the person's records changed within the working month. The dates are built as
            // MM-dd-yyyy text for SQL Server, and the ID itself is bound as @egn.
            DateTime rabMesec = Global.rabMesec;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand com = new SqlCommand
                                 {
                                     Connection = conn,
                                     CommandText =
                                         string.Format(
                                             "select kad_id, k_slno from kadri where k_egn = @egn and k_data_promqna between '{0}' and '{1}' order by kad_id, k_data_promqna desc",
                                             rabMesec.ToString("MM-dd-yyyy"),
                                             new DateTime(rabMesec.Year, rabMesec.Month, DateTime.DaysInMonth(rabMesec.Year, rabMesec.Month)).ToString("MM-dd-yyyy"))
                                 };
            com.Parameters.AddWithValue("@egn", eEgn.Text);

            try
            {
                conn.Open();
                SqlDataReader rdr = com.ExecuteReader();
                // Rows come ordered by kad_id and then newest change first. Skipping a repeated
                // kad_id therefore keeps one k_slno per record: the most recent in the month.
                List<int> kadIds = new List<int>();
                while (rdr.Read())
                {
                    if (kadIds.Contains((int) rdr[0]))
                    {
                        continue;
                    }
                    kadIds.Add((int) rdr[0]);
                    cbZveno.Items.Add(rdr[1].ToString());
                }
            }
            catch (Exception ex)
            {
                // A query error is shown, and whatever was read before it stays in the list.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                conn.Close();
            }
            // Selects the first unit so bDobavi_Click has a non-empty prefix in person mode.
            if (cbZveno.Items.Count > 0)
            {
                cbZveno.SelectedIndex = 0;
            }
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reuses the Add logic. Passing bSpravka as sender is what makes Uved skip the notice
        /// lines and makes Add open the report.
        /// </summary>
        private void bSpravka_Click(object sender, EventArgs e)
        {
            bDobavi_Click(bSpravka, e);
        }

        private void bDobavi_Click(object sender, EventArgs e)
        {
            // The prefix comes from the typed unit in unit mode, or from the selected unit in
            // person mode. An empty person list ends the click silently.
            string stringPK = "";

            if (rbZveno.Checked)
            {
                stringPK = eZveno.Text;
            }
            else
            {
                if (cbZveno.Items.Count == 0)
                {
                    return;
                }
                stringPK = cbZveno.Text;
            }

            // With no matching records, a warning is shown and focus returns to whichever field
            // supplied the prefix.
            KadriPoRedCollection kadCol = new KadriPoRedCollection(stringPK, Global.rabMesec, true, 0);
            if (kadCol.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (rbZveno.Checked)
                {
                    eZveno.Focus();
                }
                else
                {
                    eEgn.Focus();
                }
                return;
            }

            // An empty field leaves NullDate. A date that fails current-culture parsing, or falls
            // after one month past Global.tekMesec, is rejected.
            DateTime otData = Konstanti.NullDate;
            if (eOtData.Text != "")
            {
                if (!DateTime.TryParse(eOtData.Text, out otData) || otData > Global.tekMesec.AddMonths(1))
                {
                    MessageBox.Show(this, "Некоректно начало на период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eOtData.Focus();
                    return;
                }
            }

            DateTime doData = Konstanti.NullDate;
            if (eDoData.Text != "")
            {
                if (!DateTime.TryParse(eDoData.Text, out doData) || doData > Global.tekMesec.AddMonths(1))
                {
                    MessageBox.Show(this, "Некоректен край на период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eDoData.Focus();
                    return;
                }
            }

            // Order is checked only for the "during" mode. Uved uses only otData for "before" and
            // only doData for "after".
            if ((otData > doData) && rbPrez.Checked)
            {
                MessageBox.Show(this, "Некоректен период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eOtData.Focus();
                return;
            }

            // List index 0, 1 or 2 becomes the first field of each notice line and chooses which
            // counter is raised.
            int vidDanni = cbVidDanni.SelectedIndex;

            // Кода на нужната дата
            int kDato = rbPredi.Checked ? 0 : (rbPrez.Checked ? 1 : 3);

            // The array order must match the indices Uved unpacks (0..8). kDato is 0, 1 or 3, and
            // Uved treats any value besides 0 and 1 as "after". tipDok is 1 for a contract, 2 for
            // an additional agreement and 3 for a termination.
            FrmInfoEkran frmInfo = new FrmInfoEkran(
                "Трудови договори", new SpravkaMetod(Uved),
                new object[] { kadCol, vidDanni, ckbPotv.Checked, kDato, cbTipDok.SelectedIndex + 1, otData, doData, stringPK, sender == bSpravka });

            frmInfo.ShowDialog(this);
            // When the info window reports an interruption, DialogResult None keeps the form open
            // even when this runs from OK.
            if (frmInfo.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (sender == bSpravka)
            {
                FrmDocument frmDoc = new FrmDocument(sSpravka, Encoding.GetEncoding(1251));
                frmDoc.MdiParent = Owner;
                frmDoc.Text = sSpravka;
                frmDoc.Show();
            }

            // Shown as regular/corrected/deleted counts, e.g. "3/0/1" after three regular lines
            // and one deletion line.
            lZapisi.Text = broiZapisiRed + "/" + broiZapisiKor + "/" + broiZapisiIztr;
        }

        /// <summary>
        /// With nothing written yet, Add runs once. If the counters are still zero, DialogResult
        /// None cancels the close that bOK's DialogResult would trigger.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (broiZapisiRed + broiZapisiKor + broiZapisiIztr == 0)
            {
                bDobavi_Click(bDobavi, e);
                if (broiZapisiRed + broiZapisiKor + broiZapisiIztr == 0)
                {
                    eZveno.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // The report opens before the letter is built, so it stays visible even if a later
            // step stops.
            FrmDocument frmDoc = new FrmDocument(sSpravka, Encoding.GetEncoding(1251));
            frmDoc.MdiParent = Owner;
            frmDoc.Text = sSpravka;
            frmDoc.Show();

            // A missing letter template or a cancelled save dialog stops here without closing the
            // form.
            if (!PopalniPrPismo())
            {
                return;
            }

            if (!ZapisNaDisketa())
            {
                return;
            }

            // The "ANSI" setting selects code page 1251, and anything else selects 866. Uved and
            // PopalniPrPismo use the same rule, so the viewer reads the files as they were
            // written.
            Encoding noiEncoding = Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI"
                                       ? Encoding.GetEncoding(1251)
                                       : Encoding.GetEncoding(866);
            // Opens the copy the user saved, not the working-directory letter.
            frmDoc = new FrmDocument(sPytPrp, noiEncoding);
            frmDoc.MdiParent = Owner;
            frmDoc.Text = sPytPrp;
            frmDoc.Show();

            Close();
        }

        /// <summary>
        /// Runs on the info window's background worker. A failed connection shows a message and
        /// marks the work cancelled before any file is touched.
        /// </summary>
        private void Uved(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadCol = (KadriPoRedCollection) param[0];
            int vidDanni = (int) param[1];
            bool potv = (bool) param[2];
            int kDato = (int) param[3];
            int tipDok = (int) param[4];
            DateTime otData = (DateTime) param[5];
            DateTime doData = (DateTime) param[6];
            string stringPK = (string) param[7];

            bool isSpravka = (bool) param[8];

            DateTime rabMesec = Global.rabMesec;
            DateTime kraiNaMes = new DateTime(rabMesec.Year, rabMesec.Month, DateTime.DaysInMonth(rabMesec.Year, rabMesec.Month));
            // The classification tables are read through this database prefix, and the other
            // tables through the enterprise connection.
            string predTablici = "ZWinMainDB.dbo.";

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand com = new SqlCommand();
            com.Connection = conn;
            try
            {
                conn.Open();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "FrmNapUTD::Uved", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            // Formatted once and used both as the placeholder end date and in the termination
            // filter.
            string endDate = Konstanti.EndDate.ToString("MM-dd-yyyy");

            // Only termination documents read the real knu_data_do. Other types get the constant
            // end date in that column, so RedUved and SpravkaUved leave the termination date
            // empty. Rows are limited to records changed in the working month whose k_slno starts
            // with the prefix, joined to classifications of the month's year.
            string findQuery =
                "select " +
                "distinct k.kad_id, " +
                "k.k_ime, " +
                "k.k_slno, " +
                "k.k_egn, " +
                "k.k_lnch, " +
                "k.k_dr_chujd, " +
                (tipDok == 3 ? "knu_data_do," : "cast('" + endDate + "' as datetime) as knu_data_do,") +
                "k.nkpd_kod, " +
                "k.nkid_kod, " +
                "k.k_osn_dog, " +
                "k.k_nom_dog, " +
                "k_data_dog, " +
                "k_srok_dog, " +
                "k_otvazn, " +
                "k_dop_sporaz, " +
                "nkpd.nkpd_ime, " +
                "nkid.nkid_ime " +
                "from " +
                "kadri k, " +
                predTablici +
                "nkpd, " +
                predTablici +
                "nkid, " +
                "kad_naz_uvo nu " +
                "where " +
                "k_data_promqna between '{0}' and '{1}' and " +
                "k_slno like @stringPK + '%' and " +
                "k.kad_id = nu.kad_id and " +
                "k.nkpd_kod = nkpd.nkpd_kod and " +
                "nkpd.nk_godina = {2} and " +
                "k.nkid_kod = nkid.nkid_kod and " +
                "nkid.nk_godina = {2}";

            findQuery = string.Format(findQuery, rabMesec.ToString("MM-dd-yyyy"), kraiNaMes.ToString("MM-dd-yyyy"), kraiNaMes.Year);
            com.Parameters.AddWithValue("@stringPK", stringPK);
            // The query deliberately ends with a bare date column, and the kDato branch below adds
            // the comparison. Termination rows with the open end date are excluded, and the day
            // after knu_data_do is compared instead. For example, tipDok 1 with kDato 1 ends in
            // "and k_data_dog between '<from>' and '<to>'".
            if (tipDok == 1)
                findQuery += " and k_data_dog";
            else if (tipDok == 2)
                findQuery += " and k_dop_sporaz";
            else
                findQuery += " and knu_data_do != '" + endDate + "' and dateadd(d, 1, knu_data_do)";

            if (kDato == 0)
                findQuery += " < '" + otData.ToString("MM-dd-yyyy") + "'";
            else if (kDato == 1)
                findQuery += " between '" + otData.ToString("MM-dd-yyyy") + "' and '" + doData.ToString("MM-dd-yyyy") + "'";
            else
                findQuery += " > '" + doData.ToString("MM-dd-yyyy") + "'";

            // The row count is taken first only to turn progress into a percentage. With 4 rows,
            // the first row reports 25.
            com.CommandText = "select count(*) from (" + findQuery + ") as tbl";
            int broiZapisi = int.Parse(com.ExecuteScalar().ToString());

            Encoding noiEncoding = Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI"
                                       ? Encoding.GetEncoding(1251)
                                       : Encoding.GetEncoding(866);

            // Both files are appended when any counter is already above zero, so repeated Add
            // clicks collect into one file; otherwise they are overwritten. In report mode the
            // counters don't move, so report runs keep overwriting.
            using (StreamWriter fileUved =
                new StreamWriter(FileSpravka(), broiZapisiRed + broiZapisiKor + broiZapisiIztr > 0, noiEncoding))
            using (StreamWriter spravka = new StreamWriter(sSpravka, broiZapisiRed + broiZapisiKor + broiZapisiIztr > 0, Encoding.GetEncoding(1251)))
            {
                com.CommandText = findQuery;
                SqlDataReader rdr = com.ExecuteReader();
                int nRed = 0;
                while (rdr.Read())
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // kadCol is searched by kad_id so the info window can show the current record.
                    worker.ReportProgress((int) (++nRed/(float) broiZapisi*100), kadCol[kadCol.IndexOf((int) rdr[0])]);
                    Application.DoEvents();
                    // With confirmation on, Yes writes the row, No skips it and Cancel stops the
                    // run. Lines already written and counted stay.
                    if (potv)
                    {
                        DialogResult dlgResult =
                            MessageBox.Show(rdr["k_ime"] + "\n" + rdr["k_egn"] + ", " + rdr["k_slno"], "Трудови договори", MessageBoxButtons.YesNoCancel,
                                            MessageBoxIcon.Question);
                        if (dlgResult == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                        if (dlgResult == DialogResult.No)
                        {
                            continue;
                        }
                    }

                    // Report mode writes only the report page, so no counter is raised.
                    if (!isSpravka)
                    {
                        RedUved(rdr, vidDanni, tipDok, fileUved);
                    }

                    // nRed counts every row read, including declined ones. The form feed goes
                    // before every page except the one for the first row read.
                    if (nRed > 1)
                    {
                        spravka.Write("\f");
                    }
                    SpravkaUved(rdr, vidDanni, tipDok, spravka);
                }

                rdr.Close();
            }
            conn.Close();
        }

        /// <summary>
        /// Writes one notice line with comma-separated fields and quoted text. The order is: data
        /// kind, document type, bulstat, ID, ID kind, three name parts, contract basis and number,
        /// document date, k_otvazn, term date, occupation name and code, activity name and code,
        /// termination date and a fixed quoted value. Then it raises one counter.
        /// </summary>
        private void RedUved(SqlDataReader rdr, int vidDanni, int tipDok, StreamWriter fileUved)
        {
            const string sD = ",";

            fileUved.Write(vidDanni + sD);
            fileUved.Write(tipDok + sD);

            fileUved.Write("\"" + rab.bulstat + "\"" + sD);
            fileUved.Write("\"" + rdr["k_egn"] + "\"" + sD);
            // Zero in k_lnch writes 0, and any other value writes 2.
            if ((byte) rdr["k_lnch"] == 0)
            {
                fileUved.Write("0" + sD);
            }
            else
            {
                fileUved.Write("2" + sD);
            }

            string sV = rdr["k_ime"].ToString();

            sV = sV.ToUpper();
            // The name is upper-cased before it is split, and each part is cut to at most 25
            // characters.
            string ss = Kadar.MalkoIme(sV);
            if (ss.Length > 25)
            {
                ss = ss.Remove(25);
            }
            fileUved.Write("\"" + ss + "\"" + sD);

            ss = Kadar.Prezime(sV);
            if (ss.Length > 25)
            {
                ss = ss.Remove(25);
            }
            fileUved.Write("\"" + ss + "\"" + sD);

            ss = Kadar.Familia(sV);
            if (ss.Length > 25)
            {
                ss = ss.Remove(25);
            }
            fileUved.Write("\"" + ss + "\"" + sD);

            fileUved.Write((int) rdr["k_osn_dog"] + sD);
            fileUved.Write("\"" + rdr["k_nom_dog"] + "\"" + sD);

            // An additional agreement uses its own date; the other document types use the contract
            // date.
            DateTime date = (tipDok == 2 ? (DateTime) rdr["k_dop_sporaz"] : (DateTime) rdr["k_data_dog"]);
            // A missing date still writes three empty fields, so the column count stays fixed for
            // every line.
            if (date == Konstanti.NullDate)
            {
                fileUved.Write(sD);
                fileUved.Write(sD);
                fileUved.Write(sD);
            }
            else
            {
                fileUved.Write(date.ToString("dd") + sD);
                fileUved.Write(date.ToString("MM") + sD);
                fileUved.Write(date.ToString("yyyy") + sD);
            }

            // Parsed with the current culture, then written with a dot and two decimals; 8 becomes
            // "8.00".
            fileUved.Write(float.Parse(rdr["k_otvazn"].ToString()).ToString("0.00", CultureInfo.InvariantCulture) + sD);

            date = (DateTime) rdr["k_srok_dog"];
            if (date == Konstanti.NullDate)
            {
                fileUved.Write(sD);
                fileUved.Write(sD);
                fileUved.Write(sD);
            }
            else
            {
                fileUved.Write(date.ToString("dd") + sD);
                fileUved.Write(date.ToString("MM") + sD);
                fileUved.Write(date.ToString("yyyy") + sD);
            }

            // Classification names are upper-cased and cut to 60 characters, e.g. a 75-character
            // name keeps its first 60.
            sV = rdr["nkpd_ime"].ToString();
            sV = sV.ToUpper();
            if (sV.Length > 60)
            {
                sV = sV.Remove(60);
            }
            fileUved.Write("\"" + sV + "\"" + sD);
            fileUved.Write("\"" + rdr["nkpd_kod"] + "\"" + sD);

            sV = rdr["nkid_ime"].ToString();
            sV = sV.ToUpper();
            if (sV.Length > 60)
            {
                sV = sV.Remove(60);
            }
            fileUved.Write("\"" + sV + "\"" + sD);
            fileUved.Write("\"" + rdr["nkid_kod"] + "\"" + sD);

            // The constant end date from the query also yields empty fields. A real date is
            // written one day later, so a value ending on the 15th is written as the 16th.
            date = (DateTime) rdr["knu_data_do"];
            if (date == Konstanti.NullDate || date == Konstanti.EndDate)
            {
                fileUved.Write(sD);
                fileUved.Write(sD);
                fileUved.Write(sD);
            }
            else
            {
                date = date.AddDays(1);
                fileUved.Write(date.ToString("dd") + sD);
                fileUved.Write(date.ToString("MM") + sD);
                fileUved.Write(date.ToString("yyyy") + sD);
            }

            fileUved.Write("\"121277044\"");

            fileUved.WriteLine();

            // The data-kind index chooses the counter, and every value above 1 counts as deletion.
            if (vidDanni == 0 /* Редовни */)
            {
                broiZapisiRed += 1;
            }
            else if (vidDanni == 1 /* Корегирани */)
            {
                broiZapisiKor += 1;
            }
            else
            {
                broiZapisiIztr += 1;
            }
        }

        /// <summary>
        /// Writes one report page. Each SledvastFormat call returns the next format string from the
        /// template, and it is filled with values in a fixed order that must match the template. If
        /// the template is missing, a message appears for every row and the page stays empty.
        /// </summary>
        private void SpravkaUved(SqlDataReader rdr, int vidDanni, int tipDok, StreamWriter spravka)
        {
            TplFile spravkaTpl = new TplFile(sSpravkaTpl);
            if (spravkaTpl.KraiNaFile)
            {
                MessageBox.Show("Файлът '" + sSpravkaTpl + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                spravkaTpl.Close();
                return;
            }

            spravka.WriteLine("\r\n");

            string s = spravkaTpl.SledvastFormat(spravka);
            // This format receives two arguments: the data-kind index and the document type
            // number.
            spravka.WriteLine(s, vidDanni, tipDok);

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, rab.bulstat);

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, rdr["k_egn"].ToString());

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, Kadar.MalkoIme(rdr["k_ime"].ToString()));

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, Kadar.Prezime(rdr["k_ime"].ToString()));

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, Kadar.Familia(rdr["k_ime"].ToString()));

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, (int) rdr["k_osn_dog"]);

            s = spravkaTpl.SledvastFormat(spravka);
            DateTime date = (tipDok == 2 ? (DateTime) rdr["k_dop_sporaz"] : (DateTime) rdr["k_data_dog"]);
            // The number and date share one format line. The date follows the same choice between
            // agreement and contract as in RedUved.
            spravka.WriteLine(s, rdr["k_nom_dog"], date.ToString("dd.MM.yyyy г."));

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, float.Parse(rdr["k_otvazn"].ToString()));

            s = spravkaTpl.SledvastFormat(spravka);
            date = (DateTime) rdr["k_srok_dog"];
            if (date == Konstanti.NullDate)
            {
                spravka.WriteLine(s, "");
            }
            else
            {
                spravka.WriteLine(s, date.ToString("dd.MM.yyyy г."));
            }

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, rdr["nkpd_ime"]);

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, rdr["nkpd_kod"]);

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, rdr["nkid_ime"]);

            s = spravkaTpl.SledvastFormat(spravka);
            spravka.WriteLine(s, rdr["nkid_kod"]);

            s = spravkaTpl.SledvastFormat(spravka);
            date = (DateTime) rdr["knu_data_do"];
            if (date == Konstanti.NullDate || date == Konstanti.EndDate)
            {
                spravka.WriteLine(s, "");
            }
            else
            {
                // The shown termination date is shifted by one day, as in the notice line.
                spravka.WriteLine(s, date.AddDays(1).ToString("dd.MM.yyyy г."));
            }

            // The final call's result is discarded; it only moves through the rest of the
            // template.
            spravkaTpl.SledvastFormat(spravka);
            spravkaTpl.Close();
        }

        #region INoiNapFunc Members

        /// <summary>
        /// Returns the notice file name. Uved writes to it and ZapisNaDisketa copies it.
        /// </summary>
        public string FileSpravka()
        {
            return sNapFile;
        }

        public string FileProtokol()
        {
            return sPrPismo;
        }

        /// <summary>
        /// Builds the cover letter from the template, always overwriting it. Every format is
        /// upper-cased before it is filled with employer data, the three counters and the
        /// representative found by the selected name.
        /// </summary>
        public bool PopalniPrPismo()
        {
            TplFile prpTpl = new TplFile(sPrpTpl);
            if (prpTpl.KraiNaFile)
            {
                MessageBox.Show("Файлът '" + sPrpTpl + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                prpTpl.Close();
                return false;
            }

            Predstavitel pred = new Predstavitel();
            pred.getObj(cbPred.Text);

            Encoding noiEncoding = Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI"
                                       ? Encoding.GetEncoding(1251)
                                       : Encoding.GetEncoding(866);

            using (StreamWriter sw = new StreamWriter(FileProtokol(), false, noiEncoding))
            {
                string s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, rab.companyName.ToUpper());

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, rab.bulstat);

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, rab.nasm.ToUpper());

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, rab.pk);

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, rab.addressCor);

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, rab.phone, rab.email);

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, rab.tpNoiIme);

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, broiZapisiRed);

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, broiZapisiKor);

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, broiZapisiIztr);

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, pred.ime.ToUpper());

                s = prpTpl.SledvastFormat(sw).ToUpper();
                // A missing issue date is replaced by a run of spaces, so the line is padded
                // instead of shortened.
                sw.WriteLine(s, pred.egn, pred.lkn, pred.lkIzdNa == Konstanti.NullDate ? "             " : pred.lkIzdNa.ToString("dd.MM.yyyy г."));

                s = prpTpl.SledvastFormat(sw).ToUpper();
                sw.WriteLine(s, DateTime.Today.ToString("dd.MM.yyyy г."));

                // Moves through the rest of the template after the last filled format.
                prpTpl.SledvastFormat(sw);

                prpTpl.Close();
                sw.Close();
            }

            return true;
        }

        /// <summary>
        /// Asks in turn where to copy the notice file and then the letter. Cancelling either dialog
        /// returns false. Existing targets are overwritten, and copy errors are shown and return
        /// false.
        /// </summary>
        public bool ZapisNaDisketa()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Title = "Изберете къде да бъде записан файла.";

            try
            {
                saveFileDialog.FileName = FileSpravka();
                if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                File.Copy(FileSpravka(), saveFileDialog.FileName, true);

                saveFileDialog.FileName = FileProtokol();
                if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                // Saved before the copy, so bOK_Click opens the path the user picked.
                sPytPrp = saveFileDialog.FileName;
                File.Copy(FileProtokol(), saveFileDialog.FileName, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        #endregion
    }
}
