/*
 * Handlers for the main form's menu items. Most of them open a dialog, either modally or as a
 * window owned by the form or as an MDI child. Some first look for an open window of the same kind
 * and bring it forward instead of opening a second one. The rest do the work themselves: they
 * start the external updater, total sums over a range of days into a text report, load IBANs and
 * e-mails from comma-separated files into kadri rows for the working month, or load bitmap photos
 * from a folder into ls_snimka as JPEG bytes. The state they share is Global.rabMesec,
 * Global.strPredprConn, Global.kadList and the form-level importFileDlg.
 */
#region Using directives

using System;
using System.IO;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Zaplati.ZPClasses;
using Zaplati.Spravki;
using Zaplati.Pechat;
using Zaplati.ZPGlobal;
using Zaplati.NoiNap;

#endregion

namespace Zaplati
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Centr

        private void ObnovqvaneAdminMI_Click(object sender, System.EventArgs e)
        {
            // A zapModuli value of zero means no module is registered, so the update is refused
            // before the updater file is even checked.
            if (Global.registraciq.zapModuli == (ZaplatiModuli)0)
            {
                MessageBox.Show(this, "Не можете да обновите нерегистрирана версия!",
                    "Обновяване", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The relative name resolves against the current working directory, which is the same
            // place the process start below looks.
            if (!File.Exists("AppServiceUpdate.exe"))
            {
                MessageBox.Show(this, "Модулът за обновяване 'AppServiceUpdate.exe' не е намерен!",
                    "Обновяване", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Process process = new Process();
            // The arguments are a fixed product string with the current calendar year appended as
            // the last word.
            process.StartInfo = new ProcessStartInfo("AppServiceUpdate.exe",
                "Zaplati 14.0.0.4 Демо " + DateTime.Today.Year.ToString());

            // The application exits only when Start reports that a new process was started;
            // otherwise it stays open and shows the error.
            if (process.Start() == true)
                Application.Exit();

            else
                MessageBox.Show(this, "Модулът за обновяване 'AppServiceUpdate.exe' не може да бъде стартиран!",
                    "Обновяване", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region LS

        private void LSMI_Konfig_Click(object sender, System.EventArgs e)
        {
            new FrmLSConfig().ShowDialog(this);
        }

        private void LSMI_KadKarton_Click(object sender, System.EventArgs e)
        {
            // Keeps one card window per LKartoni kind: an FrmLSKarton owned by this form with the
            // same karton value is restored and brought forward instead of opening another. Only
            // forms shown with this form as owner are found, which the Show(this) below provides.
            foreach (Form item in this.OwnedForms)
                if ((item.GetType() == typeof(FrmLSKarton)) && (((FrmLSKarton)item).karton == LKartoni.Kadri))
                {
                    item.WindowState = FormWindowState.Normal;
                    item.BringToFront();
                    return;
                }

            (new FrmLSKarton(LKartoni.Kadri)).Show(this);
        }

        private void LSMI_SchetKarton_Click(object sender, System.EventArgs e)
        {
            // The same single-window lookup as the Kadri card, keyed on LKartoni.Schetovodna.
            foreach (Form item in this.OwnedForms)
                if ((item.GetType() == typeof(FrmLSKarton)) && (((FrmLSKarton)item).karton == LKartoni.Schetovodna))
                {
                    item.WindowState = FormWindowState.Normal;
                    item.BringToFront();
                    return;
                }

            (new FrmLSKarton(LKartoni.Schetovodna)).Show(this);
        }

        private void LSMI_SSKarton_Click(object sender, System.EventArgs e)
        {
            // The same single-window lookup, keyed on LKartoni.StariSumi.
            foreach (Form item in this.OwnedForms)
                if ((item.GetType() == typeof(FrmLSKarton)) && (((FrmLSKarton)item).karton == LKartoni.StariSumi))
                {
                    item.WindowState = FormWindowState.Normal;
                    item.BringToFront();
                    return;
                }

            (new FrmLSKarton(LKartoni.StariSumi)).Show(this);
        }

        private void LSMI_POKarton_Click(object sender, System.EventArgs e)
        {
            // The same single-window lookup, keyed on LKartoni.PlatenOtpusk.
            foreach (Form item in this.OwnedForms)
                if ((item.GetType() == typeof(FrmLSKarton)) && (((FrmLSKarton)item).karton == LKartoni.PlatenOtpusk))
                {
                    item.WindowState = FormWindowState.Normal;
                    item.BringToFront();
                    return;
                }

            (new FrmLSKarton(LKartoni.PlatenOtpusk)).Show(this);
        }

        private void LSMI_Nomenklaturi_Click(object sender, System.EventArgs e)
        {
            new FrmLSNomenklaturi().ShowDialog(this);
        }

        private void LSMI_NovMaket_Click(object sender, System.EventArgs e)
        {
            // An empty file name gives a layout that is not tied to any file, so the title is a
            // placeholder instead of a path.
            FrmLSMaket frm = new FrmLSMaket("");
            frm.MdiParent = this;
            frm.Text = "Макет~";
            frm.Show();
        }

        private void LSMI_OtvarqneMak_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog of = new OpenFileDialog();
            of.DefaultExt = "mak";
            of.Filter = "Макети|*.mak|Всички файлове|*.*";
            of.Title = "Отваряне на макет";
            // The dialog starts in the working directory, and RestoreDirectory puts the process
            // directory back afterwards, so relative names such as AppServiceUpdate.exe and
            // schperiod.ref keep resolving as before.
            of.InitialDirectory = Environment.CurrentDirectory;
            of.RestoreDirectory = true;
            if (of.ShowDialog() != DialogResult.OK)
                return;

            FrmLSMaket frm = new FrmLSMaket(of.FileName);
            frm.MdiParent = this;
            // The window title is the full path of the chosen file.
            frm.Text = of.FileName;
            frm.Show();
        }

        private void LSMI_Dokumenti_Click(object sender, System.EventArgs e)
        {
            new FrmLSDokumenti().ShowDialog(this);
        }

        private void LSMI_SprNaz_Click(object sender, System.EventArgs e)
        {
            new FrmSprNazUvo().ShowDialog(this);
        }

        private void LSMI_Spravki_Click(object sender, System.EventArgs e)
        {
            new FrmLSSpravki().ShowDialog(this);
        }

        private void LSMI_Statno_Click(object sender, System.EventArgs e)
        {
            new FrmLSStatno().ShowDialog(this);
        }

        private void LSMI_NOMGSchet_Click(object sender, EventArgs e)
        {
            new FrmLSNOMGSchet().ShowDialog(this);
        }

        #endregion

        #region NOI

        private void DnevnikNOISMI_Click(object sender, System.EventArgs e)
        {
            // Children are matched by their Name property, not by type, so this finds the open
            // journal window only while that form's Name stays "FrmDnevnik".
            foreach (Form item in this.MdiChildren)
                if (item.Name == "FrmDnevnik")
                {
                    item.WindowState = FormWindowState.Normal;
                    item.BringToFront();
                    return;
                }

            FrmDnevnik frm = new FrmDnevnik();
            frm.MdiParent = this;
            frm.Show();
            frm.WindowState = FormWindowState.Normal;
        }

        private void ASpSMI_Click(object sender, System.EventArgs e)
        {
            new FrmAvtSpisaci().ShowDialog(this);
        }

        private void StSumiSMI_Click(object sender, System.EventArgs e)
        {
            new SpravkaSS().ShowDialog(this);
        }

        private void SchShemiSMI_Click(object sender, System.EventArgs e)
        {
            // The same name-based lookup among MDI children, here for the "FrmSchetShemi" window.
            foreach (Form item in this.MdiChildren)
                if (item.Name == "FrmSchetShemi")
                {
                    item.WindowState = FormWindowState.Normal;
                    item.BringToFront();
                    return;
                }

            FrmSchetShemi frm = new FrmSchetShemi();
            frm.MdiParent = this;
            frm.Show();
            frm.WindowState = FormWindowState.Normal;
        }

        private void ChistoVyznSMI_Click(object sender, System.EventArgs e)
        {
            new FrmSprChisto().ShowDialog(this);
        }

        private void PomoshtiDecaSMI_Click(object sender, System.EventArgs e)
        {
            new FrmSprVaznagrajdeniq().ShowDialog(this);
        }

        private void POPNOISMI_Click(object sender, System.EventArgs e)
        {
            // Shown modeless with this form as owner, so it stays above the main form without
            // blocking it.
            new FrmNoiPOP().Show(this);
        }

        private void ObshtiSprSMI_Click(object sender, System.EventArgs e)
        {
            new FrmObstiSpravki().ShowDialog(this);
        }

        private void D6NOISMI_Click(object sender, System.EventArgs e)
        {
            new FrmNapDekl6().Show(this);
        }

        private void IzprateniD6NOISMI_Click(object sender, System.EventArgs e)
        {
            new FrmIzprateniDekl6().ShowDialog(this);
        }

        private void D1NOISMI_Click(object sender, System.EventArgs e)
        {
            new FrmNapDekl1().Show(this);
        }

        private void chl62TrDSMI_Click(object sender, System.EventArgs e)
        {
            new FrmNapUTD().Show(this);
        }

        private void chl123TrDSMI_Click(object sender, System.EventArgs e)
        {
            new FrmNapUTD123().Show(this);
        }

        private void UP2SMI_Click(object sender, System.EventArgs e)
        {
           new FrmUP2().Show(this);
        }

        private void BiuroTrudSMI_Click(object sender, System.EventArgs e)
        {
            new FrmBT().Show(this);
        }

        private void DanSprSMI_Click(object sender, System.EventArgs e)
        {
            new FrmDanSpravka().ShowDialog(this);
        }

        private void pomgSMI_Click(object sender, System.EventArgs e)
        {
            new FrmNeizplPOMG().ShowDialog(this);
        }

        private void StatSMI_Click(object sender, System.EventArgs e)
        {
            new FrmStatistika().ShowDialog(this);
        }

        private void K10RevSMI_Click(object sender, System.EventArgs e)
        {
            new FrmReviziqK10().ShowDialog(this);
        }

        private void BolnSMI_Click(object sender, System.EventArgs e)
        {
            new FrmSprBolnichni().ShowDialog(this);
        }

        private void UP3SMI_Click(object sender, System.EventArgs e)
        {
            new FrmUP3().ShowDialog(this);
        }

        private void forma76SMI_Click(object sender, System.EventArgs e)
        {
            new FrmForma76().ShowDialog(this);
        }

        private void sprOtsSMI_Click(object sender, System.EventArgs e)
        {
            new FrmSprOts().Show(this);
        }

        private void SchetPeriodSMI_Click(object sender, System.EventArgs e)
        {
            // Three prompts in sequence: unit, first day, last day. An empty or invalid answer at
            // any step ends the handler without a message. The unit text is used as entered.
            string zveno = Interaction.InputBox("Въведете звено на служител:", "Изчисляване на суми за период (в рамките на 1 месец)", "0", Left, Top);
            if (zveno == "")
                return;

            string buf;
            int denOt, denDo;
            buf = Interaction.InputBox("Ден от:", "Изчисляване на суми за период (в рамките на 1 месец)", "0", Left, Top);
            // Only the lower bound is checked here. Values that are too large are caught below, by
            // denOt > denDo together with denDo's limit of the month length.
            if (buf == "" || !int.TryParse(buf, out denOt) || denOt < 1)
                return;

            buf = Interaction.InputBox("Ден до:", "Изчисляване на суми за период (в рамките на 1 месец)", "0", Left, Top);
            // Valid input satisfies 1 <= denOt <= denDo <= days in the working month. For a 30-day
            // rabMesec, denDo 31 is rejected, and so is denOt 10 with denDo 5.
            if (buf == "" || !int.TryParse(buf, out denDo) || denDo >
                DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month) || denOt > denDo)
                return;

            // The unit string is passed as both the first and the third argument.
            SchetovodnaCollection sch = new SchetovodnaCollection(zveno, Global.rabMesec, zveno);
            // When nothing matches, the handler returns silently. Otherwise only the first record
            // in the collection is used.
            if (sch.Count == 0)
                return;

            // SazdaiPeriod builds a record limited to days denOt through denDo of the working
            // month.
            Schetovodna sp = sch[0].SazdaiPeriod(denOt, denDo);

            // pera, otsastviq and korekcii are merged into one list and sorted. NachUdr(true) and
            // NachUdr(false) then split it into the two report sections.
            PeroCollection pc = new PeroCollection(sp.pera, false);
            pc.Dobavi(sp.otsastviq);
            pc.Dobavi(sp.korekcii);
            pc = pc.SortiranPoSumiraKorekciiKod();
            PeroCollection pcN = pc.NachUdr(true);
            PeroCollection pcU = pc.NachUdr(false);

            // The report overwrites schperiod.ref in the current directory (append is false) using
            // code page 1251, and the same encoding is passed to FrmDocument to read it back.
            using (StreamWriter sr = new StreamWriter(@"schperiod.ref", false, System.Text.Encoding.GetEncoding(1251)))
            {
                sr.WriteLine("Начисления:");
                foreach (Pero p in pcN)
                    sr.WriteLine("{0} {1:C}", p.palnoIme, p.zakraglenaSumaPero);
                sr.WriteLine("\nУдръжки:");
                foreach (Pero p in pcU)
                    sr.WriteLine("{0} {1:C}", p.palnoIme, p.zakraglenaSumaPero);
            }
            {
                FrmDocument frm = new FrmDocument(@"schperiod.ref", System.Text.Encoding.GetEncoding(1251));
                frm.MdiParent = this;
                frm.Show();
            }
        }

        #endregion

        #region TIM

        private void TraciattoVanshniSMI_Click(object sender, EventArgs e)
        {
            new FrmSolbetixTracciato().ShowDialog(this);
        }

        #endregion

        #region VED

        private void NadvzetiSMI_Click(object sender, EventArgs e)
        {
            // No open instance is searched for, so each click opens another window.
            VedRecap.FrmNadvzetiSumi frm = new VedRecap.FrmNadvzetiSumi();
            frm.MdiParent = this;
            frm.Show();
            frm.WindowState = FormWindowState.Normal;
        }

        #endregion

        #region Import

        private void ImpIBANServMI_Click(object sender, EventArgs e)
        {
            // importFileDlg is a form-level dialog shared by the IBAN and e-mail imports, so it
            // keeps the last chosen file between them.
            if (importFileDlg.ShowDialog(this) != DialogResult.OK)
                return;
            this.Cursor = Cursors.WaitCursor;
            using (StreamReader sr = new StreamReader(importFileDlg.FileName))
            {
                // One connection and one command serve every line of the file. The finally block
                // closes the connection even when a read or SQL error escapes the loop.
                SqlConnection con = new SqlConnection(Global.strPredprConn);
                SqlCommand com = new SqlCommand();
                com.Connection = con;
                try
                {
                    con.Open();
                    string sql;

                    // Yes matches rows on k_egn and No matches them on k_slno. The key column is
                    // chosen once for the whole file.
                    if (MessageBox.Show(this, "Импорта по егн ли ще се извърши?\n(Да - по егн; Не - по служ. номер)", "Импорт IBAN",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        sql = "update kadri set k_iban = @iban where k_slno = @kluch and k_data_promqna between @ot and @do";
                    else
                        sql = "update kadri set k_iban = @iban where k_egn = @kluch and k_data_promqna between @ot and @do";

                    // Only kadri rows whose k_data_promqna falls between rabMesec's own date and
                    // the last day of its month are updated. For a working month of 31 days that
                    // starts on day 1, the range is day 1 to day 31.
                    DateTime d = Global.rabMesec;
                    DateTime dP = new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));

                    string buf;
                    while((buf = sr.ReadLine()) != null)
                    {
                        // Each line must split into exactly two comma parts, key and IBAN. An
                        // empty line gives a single part, so it is reported and skipped like any
                        // other malformed line.
                        string[] crtica = buf.Split( new char[]{','} );
                        if (crtica.Length != 2)
                        {
                            MessageBox.Show(this, "Невалидни данни: " + buf, "Импорт на IBAN",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        crtica[0] = crtica[0].Trim();
                        crtica[1] = crtica[1].Trim();

                        // A trailing "I" after the IBAN text is removed before validation and
                        // storage.
                        if (crtica[1].EndsWith("I"))
                            crtica[1] = crtica[1].Remove(crtica[1].Length-1);

                        IBAN iban = new IBAN(crtica[1]);
                        // Short-circuit evaluation writes a valid IBAN without asking. An invalid
                        // one prompts, and Yes stores the text as it is.
                        if (iban.IsIbanCorrect() || (MessageBox.Show(this, "Невалиден IBAN в реда " + buf +
                            "!\nИскате ли този IBAN да бъде записан?", "Импорт на IBAN",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
                        {
                            com.CommandText = sql;
                            // The parameters are cleared and added again on every line because all
                            // four values are rebound for that line.
                            com.Parameters.Clear();
                            com.Parameters.AddWithValue("@iban", crtica[1]);
                            com.Parameters.AddWithValue("@kluch", crtica[0]);
                            com.Parameters.AddWithValue("@ot", d.Date);
                            com.Parameters.AddWithValue("@do", dP);
                            // Zero affected rows means no row in the date range matched the key.
                            // The user is warned and the loop goes on with the next line.
                            if (com.ExecuteNonQuery() < 1)
                                MessageBox.Show(this, "За служебен номер " + crtica[0] + " не е направена промяна на IBAN!",
                                    "Импорт на IBAN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            // The cursor is reset and the completion message shown only when the loop ends without
            // an exception.
            this.Cursor = Cursors.Default;
            MessageBox.Show(this, "Импортирането приключи.", "Импорт на IBAN", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ImpEmailServMI_Click(object sender, EventArgs e)
        {
            if (importFileDlg.ShowDialog(this) != DialogResult.OK)
                return;
            this.Cursor = Cursors.WaitCursor;
            using (StreamReader sr = new StreamReader(importFileDlg.FileName))
            {
                SqlConnection con = new SqlConnection(Global.strPredprConn);
                SqlCommand com = new SqlCommand();
                com.Connection = con;
                try
                {
                    con.Open();
                    string sql;

                    // Rows are always matched on k_egn; unlike the IBAN import, the user chooses
                    // no key column.
                    sql = "update kadri set k_email = @email where k_egn = @egn and k_data_promqna between @ot and @do";

                    DateTime d = Global.rabMesec;
                    DateTime dP = new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));

                    string buf;
                    while((buf = sr.ReadLine()) != null)
                    {
                        // RemoveEmptyEntries drops empty parts, so an empty line gives zero parts
                        // and is rejected, while a line like "x,,y" gives two parts and is
                        // accepted.
                        string[] crtica = buf.Split( new char[]{','}, StringSplitOptions.RemoveEmptyEntries );
                        if (crtica.Length != 2 || crtica[0] == "" || crtica[1] == "")
                        {
                            MessageBox.Show(this, "Невалидни данни: " + buf, "Импорт на e-mail",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        crtica[0] = crtica[0].Trim();
                        crtica[1] = crtica[1].Trim();

                        com.CommandText = sql;
                        com.Parameters.Clear();
                        com.Parameters.AddWithValue("@email", crtica[1]);
                        com.Parameters.AddWithValue("@egn", crtica[0]);
                        com.Parameters.AddWithValue("@ot", d.Date);
                        com.Parameters.AddWithValue("@do", dP);
                        // As in the IBAN import, a line that updates no row in the working-month
                        // range produces a warning and does not stop the import.
                        if (com.ExecuteNonQuery() < 1)
                            MessageBox.Show(this, "За служебен номер " + crtica[0] + " не е направена промяна на e-mail!",
                            "Импорт на e-mail", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            this.Cursor = Cursors.Default;
            MessageBox.Show(this, "Импортирането приключи.", "Импорт на e-mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ImpSnimkiServMI_Click(object sender, EventArgs e)
        {
            // Photos are looked up in the chosen folder by file names derived from each employee's
            // EGN.
            FolderBrowserDialog fd = new FolderBrowserDialog();
            if (fd.ShowDialog(this) != DialogResult.OK)
                return;

            SqlConnection con = new SqlConnection(Global.strPredprConn);
            SqlCommand com = new SqlCommand();
            com.Connection = con;
            // The @bytes parameter is created once. Each insert only replaces its Value.
            com.Parameters.Add("@bytes", System.Data.SqlDbType.VarBinary);
            try
            {
                // If the connection fails, the error is shown and the import ends before any row
                // is written.
                con.Open();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "ImportSnimki", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Every Global.kadList entry is tried, and an employee with no matching file is
            // skipped without a message.
            for (int i = 0; i < Global.kadList.Count; i++)
            {
                string fname = fd.SelectedPath + @"\";
                // Two names are tried in order: the EGN without its first two characters, then its
                // first eight characters. For EGN "1234567890" these are "34567890.bmp" and then
                // "12345678.bmp".
                if (File.Exists(fd.SelectedPath + "\\" + Global.kadList[i].EGN.Substring(2) + ".bmp"))
                   fname += Global.kadList[i].EGN.Substring(2) + ".bmp";
                else if (File.Exists(fd.SelectedPath + "\\" + Global.kadList[i].EGN.Remove(8) + ".bmp"))
                   fname += Global.kadList[i].EGN.Remove(8) + ".bmp";
                else continue;

                // The status bar shows the current employee, and DoEvents lets the form repaint
                // during the long loop.
                StatusBar.Text = Global.kadList[i].ime + ", " + Global.kadList[i].EGN;
                StatusBar.Refresh();
                Application.DoEvents();

                System.Drawing.Image img;
                FileStream fs = null;
                try
                {
                    // An Image made by FromStream keeps reading from its stream, so fs stays open
                    // until after the Save below.
                    fs = File.Open(fname, FileMode.Open);
                    img = System.Drawing.Image.FromStream(fs);
                }
                catch (ArgumentException)
                {
                    if (fs != null)
                        fs.Close();
                    MessageBox.Show(this, "Файлът е с формат, който не се поддържа!", fname,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }
                catch (IOException)
                {
                    if (fs != null)
                        fs.Close();
                    MessageBox.Show(this, "Файлът не може да бъде отворен!", fname,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }

                // The image is re-encoded as JPEG whatever the source format. The stream is then
                // copied byte by byte into a list that becomes the parameter array.
                List<byte> bytes = new List<byte>();
                using (MemoryStream ms = new MemoryStream())
                {
                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    ms.Position = 0;

                    while (ms.Position < ms.Length)
                        bytes.Add((byte)ms.ReadByte());
                }
                img.Dispose();
                fs.Close();

                // The values are positional, so they must follow the column order of ls_snimka:
                // kadID, an empty string, then the JPEG bytes. Each run only adds rows.
                com.CommandText = string.Format("insert into ls_snimka values({0}, '{1}', @bytes)",
                                                    Global.kadList[i].kadID, "");
                com.Parameters["@bytes"].Value = bytes.ToArray();
                com.ExecuteNonQuery();
            }
            // The connection is closed only after every employee has been processed.
            con.Close();

            MessageBox.Show(this, "Импортирането на снимките приключи.", "Импорт на снимки",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ImpNPOMGServMI_Click(object sender, EventArgs e)
        {
            new FrmImportNOMG().ShowDialog(this);
        }

        #endregion
    }
}
