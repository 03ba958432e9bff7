/*
 * Menu handlers on the main form that load data from user-chosen files into the database, open the
 * piecework, help and registration dialogs, and show hover tooltips in the status bar. Each of the
 * four import handlers follows the same order: the user picks a file in importFileDlg, the cursor
 * switches to wait, the file is parsed and its records are written through a SqlConnection built
 * from a global connection string, and the connection is closed in a finally block. The
 * accounting-scheme and recapitulation imports read XML with XPath, the leave import reads
 * comma-separated text lines, and the threshold import calls a stored procedure. The hover
 * handlers share the kadBelTT field, so the leave handler closes whichever tooltip was created
 * last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using System.Data;
using System.IO;
using System.Xml.XPath;
using static Zaplati.ZPGlobal.Global;



namespace Zaplati
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Imports accounting schemes from XML. Each Shema element becomes a SchetovodnaShema saved
        /// through DobaviDB, and each of its Shablon children becomes a SchShablon linked to it and
        /// saved. Pero and sumator codes are resolved against in-memory lookups. An unknown code
        /// shows an error message, but the template is still saved without that link.
        /// </summary>
        private void ImpSchetShemiServMI_Click(object sender, EventArgs e)
        {
            // Cancelling the file dialog returns before the cursor or the database is touched.
            if (importFileDlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            // The whole file is parsed up front, so malformed XML throws here, before any
            // connection is opened.
            XPathDocument xdoc = new XPathDocument(importFileDlg.FileName);
            XPathNavigator navig = xdoc.CreateNavigator();

            // Sumators of the current month are indexed by kod so that each template's kod_sum
            // resolves with a dictionary lookup; Add throws if two sumators share a kod.
            List<Sumator> sumatori = Sumator.SumatoriVMesec(ZPGlobal.Global.tekMesec, false, null);

            Dictionary<int, Sumator> sumDict = new Dictionary<int, Sumator>();
            foreach (Sumator s in sumatori)
            {
                sumDict.Add(s.kod, s);
            }

            using (SqlConnection conn = new SqlConnection(ZPGlobal.Global.strPredprConn))
            using (SqlCommand cmdI = new SqlCommand())
            {
                cmdI.Connection = conn;

                try
                {
                    conn.Open();

                    // "//Shema" matches Shema elements at any depth, visited in document order.
                    XPathNodeIterator iterShema = navig.Select("//Shema");
                    while (iterShema.MoveNext())
                    {
                        string shemaIme = iterShema.Current.GetAttribute("ime", "");
                        // GetAttribute returns an empty string when the attribute is absent, so a
                        // scheme without ime is skipped together with all its templates.
                        if (shemaIme == "") 
                        {
                            continue;
                        }
                        Spravki.SchetovodnaShema shema = new Spravki.SchetovodnaShema(shemaIme);
                        // The scheme is saved before its templates are created, and each template
                        // holds a reference to this saved object.
                        shema.DobaviDB(null);

                        // Only direct Shablon children of the current scheme are visited.
                        XPathNodeIterator iterShablon = iterShema.Current.SelectChildren("Shablon", "");
                        while (iterShablon.MoveNext())
                        {
                            Spravki.SchShablon sshab = new Spravki.SchShablon();
                            sshab.shema = shema;
                            // SelectSingleNode returns null for a missing child element, so a
                            // template lacking ime, smetka_deb, smetka_kr or any later element
                            // throws here and aborts the rest of the import.
                            sshab.shablon = iterShablon.Current.SelectSingleNode("ime").Value;
                            sshab.smetkaDebit = iterShablon.Current.SelectSingleNode("smetka_deb").Value;
                            sshab.smetkaKredit = iterShablon.Current.SelectSingleNode("smetka_kr").Value;
                            // Lookup order matters: a code present in both nachisleniq and udrajki
                            // resolves to the nachisleniq entry. A code of 0 found in neither
                            // leaves pero unset with no message.
                            int peroKod = iterShablon.Current.SelectSingleNode("kod_pero").ValueAsInt;
                            if (Pero.nachisleniq.ContainsKey(peroKod))
                            {
                                sshab.pero = Pero.nachisleniq[peroKod];
                            }
                            else if (Pero.udrajki.ContainsKey(peroKod))
                            {
                                sshab.pero = Pero.udrajki[peroKod];
                            }
                            else if (peroKod != 0)
                            {
                                MessageBox.Show(this, "Перо с код " + peroKod + " не е открито!", "Импорт 'Счетоводни схеми'", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            // kod_sum is matched against the dictionary first. A found code sets
                            // sumator. A positive unknown code shows an error. A negative code is
                            // cast to OsD and stored in osd instead, so kod_sum -2 gives osd =
                            // (OsD)(-2) with sumator unset. A zero that is not a sumator kod sets
                            // nothing.
                            int sumKod = iterShablon.Current.SelectSingleNode("kod_sum").ValueAsInt;
                            if (sumDict.ContainsKey(sumKod))
                            {
                                sshab.sumator = sumDict[sumKod];
                            }
                            else if (sumKod > 0)
                            {
                                MessageBox.Show(this, "Суматор с код " + sumKod + " не е открит!", "Импорт 'Счетоводни схеми'", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (sumKod < 0)
                            {
                                sshab.osd = (Spravki.SchShablon.OsD)sumKod;
                            }

                            // The percentage is read as a double and converted to decimal.
                            sshab.procent = (decimal)iterShablon.Current.SelectSingleNode("procent").ValueAsDouble;
                            int rod = iterShablon.Current.SelectSingleNode("rodeni").ValueAsInt;
                            // Only 0, 1 and 2 are mapped; any other rodeni value leaves
                            // sshab.rodeni at whatever the SchShablon constructor set.
                            switch (rod)
                            {
                                case 0:
                                    sshab.rodeni = FilterRodeni.bezuslovno;
                                    break;
                                case 1:
                                    sshab.rodeni = FilterRodeni.predi60;
                                    break;
                                case 2:
                                    sshab.rodeni = FilterRodeni.sled59;
                                    break;
                            }
                            sshab.voKododove = "";
                            sshab.opisanie = "";

                            // Each template is saved as soon as it is built, so templates saved
                            // before a failure stay saved when a later element throws.
                            sshab.DobaviDB(null);
                        }
                    }
                }
                finally
                {
                    // The connection is closed on failure too, but the exception still leaves the
                    // handler, so the cursor reset and completion message below run only after a
                    // full pass.
                    conn.Close();
                }

                Cursor = Cursors.Default;
                MessageBox.Show(this, "Импортирането приключи.", "Импорт на счетоводни схеми", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Imports annual leave entitlement from a text file into lichen_systav for the working
        /// month. Each data line is "employee key,year,days". The employee is found by k_slno or
        /// k_egn, the field by the year, and the value is inserted or updated.
        /// </summary>
        private void ImpROServMI_Click(object sender, EventArgs e)
        {
            if (importFileDlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            using (StreamReader freader = new StreamReader(importFileDlg.FileName))
            {
                SqlConnection conn = new SqlConnection(ZPGlobal.Global.strPredprConn);
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                try
                {
                    conn.Open();

                    // Placeholders: {0} kad_id, {1} field id, {2} change date as MM-dd-yyyy, {3}
                    // days. The existence check on these three key columns chooses between update
                    // and insert, so importing the same file twice overwrites values instead of
                    // duplicating rows. The insert lists no columns, so it depends on
                    // lichen_systav column order.
                    string sqlInsert = "if not exists (select kad_id from lichen_systav where kad_id = {0} and ls_pole_id = {1} and ls_data_promqna = '{2}') "
                        + "insert into lichen_systav values({0}, {1}, {3}, '{2}') "
                        + "else update lichen_systav set ls_danni = {3} where kad_id = {0} and ls_pole_id = {1} and ls_data_promqna = '{2}'";
                    DateTime tekDate = ZPGlobal.Global.rabMesec;
                    // endDay is the last day of the working month; a 31-day month gives day 31. It
                    // bounds the employee lookup below.
                    DateTime endDay = new DateTime(tekDate.Year, tekDate.Month, DateTime.DaysInMonth(tekDate.Year, tekDate.Month));
                    string line = "";

                    bool isSimple = false;
                    line = freader.ReadLine();
                    // The first line selects the key column. A line starting with # that contains
                    // "egn" is a header: it is consumed and employees are matched by k_egn.
                    // Otherwise the stream is rewound and the first line is read again as data,
                    // matched by k_slno. DiscardBufferedData is needed with Seek because the
                    // reader would otherwise keep returning text from its buffer. An empty file
                    // makes ReadLine return null, and StartsWith then throws.
                    if (line.StartsWith("#") && line.Contains("egn"))
                    {
                        isSimple = true;
                    }
                    else
                    {
                        freader.BaseStream.Seek(0, SeekOrigin.Begin);
                        freader.DiscardBufferedData();
                    }

                    while ((line = freader.ReadLine()) != null)
                    {
                        int kadId, pogodina, poleDanni;
                        // Empty fields are dropped before counting, so "123,,2023,20" still yields
                        // three columns. A line such as "123,2023" fails the check and is skipped
                        // after a warning.
                        string[] cols = line.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        if (cols.Length != 3 || !int.TryParse(cols[1], out pogodina) || !int.TryParse(cols[2], out poleDanni))
                        {
                            MessageBox.Show(this, "Невалидни данни: " + line, "Импорт полагаем редовен отпуск", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }

                        // Zero or negative days are skipped silently, so any existing value for
                        // that employee and year stays unchanged.
                        if (poleDanni <= 0)
                        {
                            continue;
                        }

                        string slNoEgn = cols[0];
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@slNoEgn", slNoEgn);
                        // The employee must have a kadri record whose change date falls inside the
                        // working month. ExecuteScalar takes the first column of the first row, so
                        // with several matching records one of them is used.
                        cmd.CommandText = string.Format("select kad_id from kadri where {0} = @slNoEgn and k_data_promqna between '{1}' and '{2}'",
                            (isSimple ? "k_egn" : "k_slno"), tekDate.ToString("MM-dd-yyyy"), endDay.ToString("MM-dd-yyyy"));
                        object kadIdO = cmd.ExecuteScalar();
                        if (kadIdO == null)
                        {
                            MessageBox.Show(this, "Не е открит служител със служебен номер " + slNoEgn + "!", "Импорт полагаем редовен отпуск", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        else
                        {
                            // The unboxing cast requires kad_id to come back as an int.
                            kadId = (int)kadIdO;
                        }

                        // The leave field for a year is the one whose source has pi_index = 1. A
                        // year with no such field produces a warning and the line is skipped.
                        cmd.CommandText = string.Format("select ls_pole_id from ls_poleta where pi_id in (select pi_id from pole_iztochnik where pi_pogodina = {0} and pi_index = 1)", pogodina);
                        object poleIdO = cmd.ExecuteScalar();
                        if (poleIdO == null)
                        {
                            MessageBox.Show(this, "В базата данни не е открито поле за полагаем отпуск за " + pogodina.ToString() + " година!", "Импорт полагаем редовен отпуск", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        else
                        {
                            int polePolOt = (int)poleIdO;
                            // The row is stamped with rabMesec exactly as held globally, while the
                            // employee lookup spans from that value to endDay.
                            cmd.CommandText = string.Format(sqlInsert, kadId, polePolOt, tekDate.ToString("MM-dd-yyyy"), poleDanni);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                finally
                {
                    // The finally block closes the connection even when a line throws; the
                    // exception then propagates, and the using block disposes the reader.
                    conn.Close();
                }
            }
            Cursor = Cursors.Default;
            MessageBox.Show(this, "Импортирането приключи.", "Импорт полагаем редовен отпуск", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens the personal-data import window modally; ShowDialog(this) blocks until it closes.
        /// </summary>
        private void ImpLSServMI_Click(object sender, EventArgs e)
        {
            FrmLSImpDanni frm = new FrmLSImpDanni();
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Imports recapitulations from XML Recap elements. Each element finds or creates a
        /// rekapitulacii header and adds one rekapt_pera row. All writes run in one transaction
        /// named impRecap, so any exception discards the whole import.
        /// </summary>
        private void ImpRecapServMI_Click(object sender, EventArgs e)
        {
            if (importFileDlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            XPathDocument xdoc = new XPathDocument(importFileDlg.FileName);
            XPathNavigator navig = xdoc.CreateNavigator();

            SqlConnection conn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            SqlTransaction sTran = null;
            try
            {
                conn.Open();
                sTran = conn.BeginTransaction("impRecap");
                cmd.Transaction = sTran;

                XPathNodeIterator iterRecap = navig.Select("//Recap");
                while (iterRecap.MoveNext())
                {
                    string rodeni = iterRecap.Current.SelectSingleNode("rodeni").Value;
                    string zveno = iterRecap.Current.SelectSingleNode("zveno").Value;
                    int kor = iterRecap.Current.SelectSingleNode("kor").ValueAsInt;
                    // ParseExact accepts dash-separated day and month with or without a leading
                    // zero and a four-digit year. A null provider means the current culture, and
                    // any other layout throws and rolls back the import.
                    DateTime mesec = DateTime.ParseExact(
                        iterRecap.Current.SelectSingleNode("mesec").Value,
                        new string[] { 
                        "dd-MM-yyyy",
                        "d-MM-yyyy",
                        "dd-M-yyyy",
                        "d-M-yyyy"}, null, System.Globalization.DateTimeStyles.NoCurrentDateDefault);
                    // An unrecognised rodeni value falls back to bezuslovno, the same as
                    // "bezuslovno".
                    FilterRodeni filterRodeni = FilterRodeni.bezuslovno;
                    switch (rodeni)
                    {
                        case "bezuslovno":
                            filterRodeni = FilterRodeni.bezuslovno;
                            break;
                        case "predi60":
                            filterRodeni = FilterRodeni.predi60;
                            break;
                        case "sled59":
                            filterRodeni = FilterRodeni.sled59;
                            break;
                    }

                    //проверка дали съществува рекапитулация
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@zveno", zveno);
                    // A header is identified by zveno, month, kor and rodeni together, so several
                    // Recap elements with the same four values share one header and its rec_id.
                    cmd.CommandText = string.Format("select rec_id from rekapitulacii where rec_zveno = @zveno and rec_rab_mesec = '{0}' and rec_korekcii = {1} and rec_rodeni = {2}"
                        , mesec.ToString("MM-dd-yyyy"), kor, (int)filterRodeni);
                    object rabSprIdO = cmd.ExecuteScalar();
                    int rekId = 0;
                    if (rabSprIdO == null)
                    {
                        // The insert and scope_identity run in one batch. scope_identity returns the
                        // new row's identity as numeric, which arrives as decimal, hence the
                        // double cast.
                        cmd.CommandText = string.Format(
                            @"insert into rekapitulacii values(@zveno, '{0}', {1}, {2}, 0)
select scope_identity()"
                            , mesec.ToString("MM-dd-yyyy"), kor, (int)filterRodeni);
                        rabSprIdO = cmd.ExecuteScalar();
                        rekId = (int)(decimal)rabSprIdO;
                    }
                    else { rekId = (int)rabSprIdO; }
                    // kgp_nom is stored one higher than in the file, so kgp_nom 0 becomes 1.
                    int nomerKGP = iterRecap.Current.SelectSingleNode("kgp_nom").ValueAsInt + 1;
                    decimal suma = (decimal)iterRecap.Current.SelectSingleNode("suma").ValueAsDouble;
                    int dni = iterRecap.Current.SelectSingleNode("dni").ValueAsInt;
                    // The element code from the file is converted to this program's RekElementi
                    // value, and that value drives the switch below.
                    VedRecap.RekElementi rekElemZap = VedRecap.Rekapt.ZWRekElementToZaplati(iterRecap.Current.SelectSingleNode("rec_elem").ValueAsInt);
                    int peroKod = iterRecap.Current.SelectSingleNode("pero_kod").ValueAsInt;
                    float procent = (float)iterRecap.Current.SelectSingleNode("procent").ValueAsDouble;
                    int peroIdZap = 0;
                    // The switch decides what is stored as the pero id. Aggregate elements store
                    // their own enum value. SSS and SSS_maiki also move peroKod into procent.
                    // OtrDni and BroiKad move suma into dni, truncating, and zero suma, so suma
                    // 12.0 gives dni 12 and suma 0. UDR tries udrajki before nachisleniq, and
                    // every other element tries nachisleniq first.
                    switch (rekElemZap)
                    {
                        case VedRecap.RekElementi.FRZ_Vsichko:
                        case VedRecap.RekElementi.FRZ_OsD:
                        case VedRecap.RekElementi.ZO_OsD:
                        case VedRecap.RekElementi.DOO_Vsichko:
                        case VedRecap.RekElementi.BOL_Vsichko:
                        case VedRecap.RekElementi.KT222_Vsichko:
                        case VedRecap.RekElementi.NACH_Vsichko:
                        case VedRecap.RekElementi.SOC_Vsichko:
                        case VedRecap.RekElementi.UDR_Vsichko:
                        case VedRecap.RekElementi.UDRRAB_Vsichko:
                        case VedRecap.RekElementi.FRZ_Vsichko_jeni:
                        case VedRecap.RekElementi.Chisto:
                        case VedRecap.RekElementi.SOC_ZKPO:
                            peroIdZap = (int)rekElemZap;
                            break;
                        case VedRecap.RekElementi.SSS:
                        case VedRecap.RekElementi.SSS_maiki:
                            peroIdZap = (int)rekElemZap;
                            procent = peroKod;
                            break;
                        case VedRecap.RekElementi.OtrDni:
                        case VedRecap.RekElementi.BroiKad:
                            peroIdZap = (int)rekElemZap;
                            dni = (int)suma;
                            suma = 0;
                            break;
                        case VedRecap.RekElementi.UDR:
                            if (Pero.udrajki.ContainsKey(peroKod))
                            {
                                peroIdZap = Pero.udrajki[peroKod].peroId;
                            }
                            else if (Pero.nachisleniq.ContainsKey(peroKod))
                            {
                                peroIdZap = Pero.nachisleniq[peroKod].peroId;
                            }
                            else { continue; }
                            break;
                        default:
                            if (Pero.nachisleniq.ContainsKey(peroKod))
                            {
                                peroIdZap = Pero.nachisleniq[peroKod].peroId;
                            }
                            else if (Pero.udrajki.ContainsKey(peroKod))
                            {
                                peroIdZap = Pero.udrajki[peroKod].peroId;
                            }
                            else
                            {
                                continue;
                            }
                            break;
                    }

                    // procent and suma are formatted with the invariant culture and two decimals,
                    // so the SQL always gets a dot separator whatever the user's locale; suma
                    // 1234.5 is written as 1234.50.
                    cmd.CommandText = string.Format("insert into rekapt_pera values({0}, {1}, {2}, {3}, {4}, {5}, {6})",
                        rekId, nomerKGP, peroIdZap, (int)rekElemZap, procent.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), suma.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), dni);
                    cmd.ExecuteNonQuery();
                }

                // Commit happens only after every Recap element has been processed.
                sTran.Commit();
                MessageBox.Show(this, "Импортирането приключи.", "Импорт Рекапитулации", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The message includes the text of the last command set, which points to the
                // failing statement. sTran stays null when Open or BeginTransaction throws, so
                // there is nothing to roll back.
                MessageBox.Show(this, ex.Message + "\nДанните не са импортирани!" + "\n\nCommand:\n" + cmd.CommandText, "Импортиране Рекапитулации", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (sTran != null)
                {
                    sTran.Rollback("impRecap");
                }
            }
            finally
            {
                // Unlike the other imports, this handler restores the cursor on failure as well.
                conn.Close();
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Imports insurance thresholds. Each Prag element is passed to the stored procedure
        /// sp_InsertPrag on the main database (strMainConn) rather than the company database used
        /// by the other imports.
        /// </summary>
        private void ImpPragServMI_Click(object sender, EventArgs e)
        {
            if (importFileDlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            XPathDocument xdoc = new XPathDocument(importFileDlg.FileName);
            XPathNavigator navig = xdoc.CreateNavigator();

            SqlConnection conn = new SqlConnection(ZPGlobal.Global.strMainConn);
            SqlCommand cmd = new SqlCommand("sp_InsertPrag", conn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = conn;
            try
            {
                conn.Open();

                XPathNodeIterator iter = navig.Select("//Prag");
                while (iter.MoveNext())
                {
                    XPathNavigator nav = iter.Current;
                    // The command object is reused, so parameters are rebuilt for each element.
                    // The @id output parameter is registered but its value is not read afterwards.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Direction = ParameterDirection.Output;
                    cmd.Parameters.AddWithValue("@min_osd", nav.SelectSingleNode("prag").ValueAsDouble);
                    // ValueAsDateTime parses the text with XML schema date rules, not the
                    // dd-MM-yyyy layouts used for recapitulations.
                    cmd.Parameters.AddWithValue("@data_ot", nav.SelectSingleNode("mesec").ValueAsDateTime);
                    cmd.Parameters.AddWithValue("@oid", nav.SelectSingleNode("oid").ValueAsInt);
                    cmd.Parameters.AddWithValue("@kv_grupa", nav.SelectSingleNode("kv_grupa").ValueAsInt);
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                conn.Close();
            }
            Cursor = Cursors.Default;
            MessageBox.Show(this, "Импортирането приключи.", "Импорт на осигурителни прагове", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// This and the following Sdelno handlers each create a new dialog and show it modally,
        /// owned by the main form.
        /// </summary>
        private void SDMI_VidOperacii_Click(object sender, EventArgs e)
        {
            Sdelno.FrmVidOperaciq frm = new Sdelno.FrmVidOperaciq();
            frm.ShowDialog(this);
        }

        private void SDMI_Operacii_Click(object sender, EventArgs e)
        {
            Sdelno.FrmOperacii frm = new Sdelno.FrmOperacii();
            frm.ShowDialog(this);
        }

        private void SDMI_Klienti_Click(object sender, EventArgs e)
        {
            Sdelno.FrmKlienti frm = new Sdelno.FrmKlienti();
            frm.ShowDialog(this);
        }

        private void SDMI_Porachki_Click(object sender, EventArgs e)
        {
            Sdelno.FrmPorachki frm = new Sdelno.FrmPorachki();
            frm.ShowDialog(this);
        }

        /// <summary>
        /// FrmZarabotki is kept as a single MDI child. An open child whose Name is "FrmZarabotki"
        /// is restored and brought to the front instead of opening a second one, so the check
        /// depends on that form keeping this Name.
        /// </summary>
        private void SDMI_Zarabotki_Click(object sender, EventArgs e)
        {
            foreach (Form item in this.MdiChildren)
            {
                if (item.Name == "FrmZarabotki")
                {
                    item.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    item.BringToFront();
                    return;
                }
            }

            Sdelno.FrmZarabotki newChild = new Sdelno.FrmZarabotki();
            newChild.MdiParent = this;
            newChild.Show();
            newChild.WindowState = System.Windows.Forms.FormWindowState.Normal;
        }

        private void SDMI_Brigadi_Click(object sender, EventArgs e)
        {
            Sdelno.FrmBrigadi frm = new Sdelno.FrmBrigadi();
            frm.ShowDialog(this);
        }

        private void SDMI_BrigKoef_Click(object sender, EventArgs e)
        {
            Sdelno.FrmBrigKoef frm = new Sdelno.FrmBrigKoef();
            frm.ShowDialog(this);
        }

        private void SDMI_RabKarti_Click(object sender, EventArgs e)
        {
            Sdelno.FrmRabKarti frm = new Sdelno.FrmRabKarti();
            frm.ShowDialog(this);
        }

        private void SDMI_KamZap_Click(object sender, EventArgs e)
        {
            Sdelno.FrmKamZaplati frm = new Sdelno.FrmKamZaplati();
            frm.ShowDialog(this);
        }

        private void SDMI_Sebestoinost_Click(object sender, EventArgs e)
        {
            Sdelno.FrmSebestoinosti frm = new Sdelno.FrmSebestoinosti();
            frm.ShowDialog(this);
        }

        private void SDMI_SumiOp_Click(object sender, EventArgs e)
        {
            Sdelno.FrmOperaciiSumi frm = new Sdelno.FrmOperaciiSumi();
            frm.ShowDialog(this);
        }

        private void SDMI_Podnevna_Click(object sender, EventArgs e)
        {
            Sdelno.FrmPodnevna frm = new Sdelno.FrmPodnevna();
            frm.ShowDialog(this);
        }

        private void SDMI_Koef_Click(object sender, EventArgs e)
        {
            Sdelno.FrmNomKoef frm = new Sdelno.FrmNomKoef();
            frm.ShowDialog(this);
        }

        private void SDMI_BrigZar_Click(object sender, EventArgs e)
        {
            Sdelno.FrmBrigZarabotki frm = new Sdelno.FrmBrigZarabotki();
            frm.ShowDialog(this);
        }

        private void SDMI_DostapBrig_Click(object sender, EventArgs e)
        {
        }

        private void SDMI_ZarabotkiNom_Click(object sender, EventArgs e)
        {
            Sdelno.FrmZarabotkiPoNom frm = new Sdelno.FrmZarabotkiPoNom();
            frm.ShowDialog(this);
        }

        private void PomoshtPMI_Click(object sender, EventArgs e)
        {
            // Opens the compiled help file Zaplati.chm with the main form as parent.
            Help.ShowHelp(this, "Zaplati.chm");
        }

        private void ZaProgPMI_Click(object sender, EventArgs e)
        {
            FrmAbout frm = new FrmAbout();
            frm.ShowDialog(this);
        }

        private void RegistraciqPMI_Click(object sender, EventArgs e)
        {
            FrmRegistraciq frm = new FrmRegistraciq();
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Shows the current employee's notes in a tooltip form when there are any. Its position
        /// uses fixed offsets from the form's bottom-right corner: Location (100, 50) with size
        /// 1000×700 gives fX 774 and fY 693. Each hover creates a new form and overwrites kadBelTT.
        /// </summary>
        private void stbKadBelejki_MouseHover(object sender, EventArgs e)
        {
            if (ZPGlobal.Global.kad.belejki.Length > 0)
            {
                int fX = this.Location.X + this.Width - 326;
                int fY = this.Location.Y + this.Height - 22 - 35;
                kadBelTT = new FrmStBKadBelejkiToolTip(ZPGlobal.Global.kad.belejki, fX, fY);
                kadBelTT.Show(this);
            }
        }

        /// <summary>
        /// Closes the tooltip most recently stored in kadBelTT, whichever hover handler created it.
        /// </summary>
        private void stbKadBelejki_MouseLeave(object sender, EventArgs e)
        {
            if (kadBelTT != null)
            {
                kadBelTT.CloseForm();
            }
        }

        private void menuKopiraiSlNo_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(stbSlNo.Text);
        }

        private void menuKopiraiIme_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(stbIme.Text);
        }

        /// <summary>
        /// Uses the same placement as the notes tooltip but shows the text of the hovered item
        /// itself.
        /// </summary>
        private void tslPodelenie_MouseHover(object sender, EventArgs e)
        {
            if (tslPodelenie.Text.Length > 0)
            {
                int fX = this.Location.X + this.Width - 326;
                int fY = this.Location.Y + this.Height - 22 - 35;
                kadBelTT = new FrmStBKadBelejkiToolTip(((ToolStripItem)sender).Text, fX, fY);
                kadBelTT.Show(this);
            }
        }

        /// <summary>
        /// Standard dispose pattern: designer components are released only on the explicit dispose
        /// path, before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
