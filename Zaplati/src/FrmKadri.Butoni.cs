/*
 * Button and key handlers for the personnel form. They move between employees in Global.kadList by
 * changing Global.CurrentKadIx, delete an employee's records for the working month or part of it
 * inside one SQL transaction, and rewrite the hiring/dismissal periods. They also open helper
 * dialogs for old sums, address, data spreading and search. Before moving to another employee,
 * each navigation path offers to save unsaved edits through SaveKad. After moving, it resets
 * cDataPromqna from Global.kad and calls FillCbKadChanges. Deletion and period changes append a
 * formatted block to a daily .klg file in Global.logDir when that setting is not empty.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public partial class FrmKadri : System.Windows.Forms.Form
    {
        #region Button Click handlers

        /// <summary>
        /// Moves to the next employee in Global.kadList. If the save offered at the start fails,
        /// the handler returns and the current employee stays selected.
        /// </summary>
        private void bSledvasht_Click(object sender, System.EventArgs e)
        {
            string strLog;
            // Both checks run unconditionally so that both log strings are filled for the prompt
            // below. Their results are kept separately because SaveKad is told whether the single
            // record changed.
            bool changedKad = HasFormChangedKadar(out strLog);

            string strLogCollection;
            bool changedCollection = HasFormChangedKadarCollection(out strLogCollection);

            if (changedKad || changedCollection)
            {
                DialogResult dr;

                dr = MessageBox.Show("Желаете ли да запазите направените промени?\n" + strLog + "\n" + strLogCollection, "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // Answering No drops the edits and still moves on. Only a failed save stops
                    // navigation.
                    if (SaveKad(changedKad))
                    {
                        MessageBox.Show("Данните бяха запазени успешно.", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Грешка при запазване на данните!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            // At the last entry the index is left alone, but the job-position check below still
            // runs on the current employee.
            if (Global.CurrentKadIx < Global.kadList.Count - 1)
            {
                // A positive pokajiUvolneni shows dismissed employees, so the step is one entry.
                // Otherwise dismissed entries are skipped.
                if (Global.appSettings.pokajiUvolneni > 0)
                {
                    Global.CurrentKadIx++;
                }
                else
                {
                    // j counts non-dismissed entries found and stops at the first one. Example:
                    // index 3, entries 4 and 5 dismissed, entry 6 not; the loop visits 4, 5 and 6
                    // and stops at 6. If every later entry is dismissed, the index ends on the
                    // last one anyway.
                    int j = 0;
                    while(j < 1 && Global.CurrentKadIx < Global.kadList.Count - 1)
                    {
                        Global.CurrentKadIx++;
                        // Dismissal is tested against cDataPromqna, the change date selected
                        // before the move, not the new employee's own date.
                        if (!KadarCollection.IsUvo(Global.kadList[Global.CurrentKadIx].kadID, cDataPromqna))
                        {
                            j++;
                        }
                    }
                }
                // Read after the index change, so the date and schedule come from the first record
                // of Global.kad as it stands for the newly selected entry. FillCbKadChanges then
                // rebuilds the list of change dates from that state.
                cDataPromqna = Global.kad[0].dataPromqna;
                grafik = Global.kad.grafik;
                FillCbKadChanges();
            }
            // Warns once if any record of the current employee has no job position (negative Id).
            // The warning only informs and does not block the move.
            for (int i = 0; i < Global.kad.Count; i++)
            {
                if (Global.kad[i].dlajnost.Id < 0)
                {
                    MessageBox.Show("Не е въведена длъжност!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the record at the chosen combo index. The item text is then parsed as a date with
        /// the current culture, so the combo items must be date strings in Global.kad order.
        /// </summary>
        private void cbKadChanges_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            FillForm(Global.kad[cbKadChanges.SelectedIndex]);
            cDataPromqna = DateTime.Parse(cbKadChanges.SelectedItem.ToString());
        }

        /// <summary>
        /// Opens a modal dialog over the current employee's old-sums object. Nothing is reloaded
        /// afterwards.
        /// </summary>
        private void bStariSumi_Click(object sender, System.EventArgs e)
        {
            FrmStariSumi fSS;

            fSS = new FrmStariSumi(Global.kad.stariSumi);
            fSS.ShowDialog();
        }

        /// <summary>
        /// Deletes the current employee's records for a period chosen in FrmDelKad. A whole month
        /// and a part of a month follow different rules, and both run in one transaction named
        /// DelKad.
        /// </summary>
        private void bIztrii_Click(object sender, System.EventArgs e)
        {
            // Deletion needs the kadRedak right. Without it, the handler only warns.
            if (!Global.prava.kadRedak)
            {
                MessageBox.Show("Нямате права да променяте кадровата информация!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            FrmDelKad fDK;

            fDK = new FrmDelKad(cDataPromqna);
            if (fDK.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Header template for the deletion log. The placeholders are filled by position in the
            // Format call below.
            string logPredIztr = "===== ИЗТРИВАНЕ НА КАДЪР =================================================================================\r\n" +
                                 "===== {0, 16}                                                        Работен месец: {1, 7} =====\r\n" +
                                 "===== Потребител: {2, -15}                                                                    =====\r\n" +
                                 "===== Кадър ID: {3, 5}                                               Период: {4, 10} до {5, 10} =====\r\n" +
                                 "===== {6, -30}                                                  ЕГН {7, 10} =====\r\n" +
                                 "==========================================================================================================\r\n\r\n\r\n";

            // Built before the transaction, while Global.kad still holds the record at fDK.from
            // whose name and ЕГН are logged.
            string strLogIztr = string.Format(logPredIztr, DateTime.Now.ToString("dd-MM-yyyy HH:mm"), Global.rabMesec.ToString("MM-yyyy"), Global.tekushtPotrebitel,
                Global.kad.kadID, fDK.from.ToString("dd-MM-yyyy"), fDK.to.ToString("dd-MM-yyyy"), Global.kad[fDK.from].ime, Global.kad[fDK.from].egn);

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlTransaction sqlTran;
            // Opening the connection and starting the transaction are guarded separately. A
            // failure here shows the error and returns before anything is deleted.
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                sqlTran = conn.BeginTransaction("DelKad");
            }
            catch (Exception)
            {
                MessageBox.Show("Грешка при изтриване на кадър!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // A whole-month delete happens when the employee has only one record, or when the
                // chosen range runs from day 1 to the last day of the working month. Example:
                // working month February 2024 has DaysInMonth 29, so 01.02 to 29.02 takes this
                // branch, while 01.02 to 28.02 does not.
                if ((Global.kad.Count == 1) ||
                    (fDK.from.Day == 1 && fDK.to.Day == DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)))
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = sqlTran.Connection;
                    cmd.Transaction = sqlTran;

                    // Hiring and dismissal dates are looked up as of the last day of the working
                    // month.
                    DateTime naz = Global.kad.nuCollection.GetDateNaz(new DateTime(Global.rabMesec.Year, Global.rabMesec.Month,
                        DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)));
                    DateTime uvo = Global.kad.nuCollection.GetDateUvo(new DateTime(Global.rabMesec.Year, Global.rabMesec.Month,
                        DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)));
                    // Refuses the delete when either date falls in the working month itself. Each
                    // refusal rolls back, and the finally block below still closes the connection.
                    if ((Global.rabMesec.Year == naz.Year && Global.rabMesec.Month == naz.Month) ||
                        (Global.rabMesec.Year == uvo.Year && Global.rabMesec.Month == uvo.Month))
                    {
                        MessageBox.Show("Кадърът не може да бъде изтрит в този месец,\nзащото началото на периода съвпада с дата на уволнение/назначаване!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        sqlTran.Rollback();
                        return;
                    }

                    // Counts kadri rows dated before the first day of the working month. The same
                    // command and @kadId parameter are reused for every later statement in this
                    // branch.
                    cmd.CommandText = "SELECT COUNT(*) as 'before' FROM kadri WHERE kad_id=@kadId AND k_data_promqna < @data";
                    cmd.Parameters.AddWithValue("@kadId", Global.kad.kadID);
                    cmd.Parameters.AddWithValue("@data", Global.rabMesec.Date);

                    SqlDataReader rdr = cmd.ExecuteReader();
                    rdr.Read();
                    bool existBefore = int.Parse(rdr[0].ToString()) > 0;
                    rdr.Close();
                    DateTime endOfMonth = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));

                    // The @data value is changed to the month end, so this count covers rows dated
                    // after the working month.
                    cmd.CommandText = "SELECT COUNT(*) as 'after' FROM kadri WHERE kad_id=@kadId AND k_data_promqna > @data";
                    cmd.Parameters["@data"].Value = endOfMonth;
                    rdr = cmd.ExecuteReader();
                    rdr.Read();
                    bool existAfter = int.Parse(rdr[0].ToString()) > 0;
                    rdr.Close();

                    // Refuses only when rows exist on both sides, since removing the month would
                    // leave a gap between them. Rows only before, only after or on neither side
                    // let the delete go on.
                    if (existBefore)
                    {
                        if (existAfter)
                        {
                            MessageBox.Show("Кадърът не може да бъде изтрит в този месец,\nзащото има данни за него и в предишни и в следващи месеци!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            sqlTran.Rollback();
                            return;
                        }
                    }

                    // Every account entry is deleted inside the transaction. A false result
                    // throws, so the outer catch rolls everything back. The in-memory list is
                    // cleared only after all of them succeed.
                    for (int i = 0; i < Global.kad.schet.Count; i++)
                    {
                        if (!Global.kad.schet[i].IztriiDB(sqlTran))
                            throw new Exception();
                    }
                    Global.kad.schet.Clear();

                    // Removes the personal-composition rows for the whole working month, from its
                    // first day to endOfMonth inclusive.
                    cmd.CommandText = "delete from lichen_systav where kad_id = @kadId and ls_data_promqna between @otData and @doData";
                    cmd.Parameters.AddWithValue("@otData", Global.rabMesec.Date);
                    cmd.Parameters.AddWithValue("@doData", endOfMonth);
                    cmd.ExecuteNonQuery();

                    // Deletes each record of the employee held in Global.kad through the same
                    // transaction.
                    for (int i = 0; i < Global.kad.Count; i++)
                    {
                        if (!Global.kad[i].IztriiDB(sqlTran))
                            throw new Exception();
                    }

                    bool delStariSumi = false;

                    // If no kadri row is left for this kad_id, the employee is gone entirely and
                    // the old-sums data is deleted as well.
                    cmd.CommandText = "SELECT * FROM kadri WHERE kad_id=@kadId";
                    rdr = cmd.ExecuteReader();
                    if (!rdr.HasRows)
                    {
                        delStariSumi = true;
                    }
                    rdr.Close();
                    if (delStariSumi)
                    {
                        if (!Global.kad.stariSumi.IztriiDB(sqlTran))
                            throw new Exception();
                    }
                    sqlTran.Commit();
                    // After the commit, the employee list for the working month is rebuilt, so the
                    // clamp of CurrentKadIx below sees the shorter list.
                    Global.kadList = new KadriPoRedCollection(Global.rabMesec);
                }
                else
                {
                    // A partial range starting on day 1 is refused. The first-of-month record can
                    // only go with the whole month.
                    if (fDK.from.Day == 1)
                    {
                        MessageBox.Show("Периодът от " + fDK.from.ToShortDateString() + " до " + fDK.to.ToShortDateString() + " на kадърa не може да бъде изтрит.\n" +
                            "Не може да триете период с начална дата първо число на месеца, освен ако не изтриете съответния кадър за целия месец.",
                            "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        sqlTran.Rollback();
                        return;
                    }

                    DateTime naz = Global.kad.nuCollection.GetDateNaz(new DateTime(Global.rabMesec.Year, Global.rabMesec.Month,
                        DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)));
                    DateTime uvo = Global.kad.nuCollection.GetDateUvo(new DateTime(Global.rabMesec.Year, Global.rabMesec.Month,
                        DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)));
                    // Refuses when a hiring or dismissal date lies inside the chosen range, both
                    // ends included.
                    if ((fDK.from <= naz && naz <= fDK.to) ||
                        (fDK.from <= uvo && uvo <= fDK.to))
                    {
                        MessageBox.Show("Периодът от " + fDK.from.ToShortDateString() + " до " + fDK.to.ToShortDateString() + " на kадърa не може да бъде изтрит,\n" +
                            "защото началото на периода съвпада с дата на уволнение/назначаване!",
                            "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        sqlTran.Rollback();
                        return;
                    }
                    // Goes from the end backwards and deletes only the records whose change date
                    // is inside [from, to].
                    for (int i = Global.kad.Count - 1; i >= 0; i--)
                    {
                        if (Global.kad[i].dataPromqna >= fDK.from && Global.kad[i].dataPromqna <= fDK.to)
                        {
                            if (!Global.kad[i].IztriiDB(sqlTran))
                                throw new Exception();
                        }
                    }

                    // Index 0 is never deleted, and the loop stops once fewer than two entries
                    // remain. An entry is removed only when both its start and end dates lie
                    // within the chosen range.
                    for (int i = Global.kad.schet.Count - 1; i >= 0; i--)
                    {
                        if (i == 0)
                        {
                            continue;
                        }
                        if (Global.kad.schet.Count < 2)
                        {
                            break;
                        }

                        if (Global.kad.schet[i].otData >= fDK.from && Global.kad.schet[i].doData <= fDK.to)
                        {
                            if (!Global.kad.schet[i].IztriiPromenena(sqlTran))
                                throw new Exception();
                        }
                    }

                    // This command is bound to conn directly, which is the same connection the
                    // transaction was opened on.
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.Transaction = sqlTran;

                    // Here the personal-composition rows are removed only for the chosen range,
                    // not the whole month.
                    cmd.CommandText = "delete from lichen_systav where kad_id = @kadId and ls_data_promqna between @otData and @doData";
                    cmd.Parameters.AddWithValue("@kadId", Global.kad.kadID);
                    cmd.Parameters.AddWithValue("@otData", fDK.from.Date);
                    cmd.Parameters.AddWithValue("@doData", fDK.to.Date);
                    cmd.ExecuteNonQuery();
                    sqlTran.Commit();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Грешка при изтриване на кадър!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    sqlTran.Rollback("DelKad");                        
                }
                catch (Exception)
                {
                }
                return;
            }
            finally
            {
                // Runs on commit, on failure and on every early return inside the try, so the
                // connection is closed on each path.
                conn.Close();
            }

            // The log entry is written only after a successful delete, because refusals and errors
            // returned earlier. It is appended in UTF-16 to a file named by today's date, e.g.
            // 20240215.klg.
            if (Global.logDir.Length > 0)
            {
            StreamWriter sw = new StreamWriter(Global.logDir + System.DateTime.Now.ToString("yyyyMMdd") + ".klg", true
                                    , System.Text.Encoding.Unicode);
            
            sw.Write(strLogIztr);
            sw.Flush();
            sw.Close();        
            }

            // Clamps the index when the rebuilt list got shorter, e.g. index 9 with a new count of
            // 9 becomes 8.
            if (Global.CurrentKadIx >= Global.kadList.Count)
            {
                Global.CurrentKadIx = Global.kadList.Count - 1;
            }
            else
            {
                Global.CurrentKadIx = Global.CurrentKadIx;
            }
            cDataPromqna = Global.kad[0].dataPromqna;
            FillCbKadChanges();
        }

        /// <summary>
        /// Jumps to the employee chosen in the shared search dialog. If the chosen ID is not in
        /// Global.kadList, the selection stays as it was.
        /// </summary>
        private void bTyrsene_Click(object sender, System.EventArgs e)
        {
            if (Global.frmTyrsene.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            int j = Global.kadList.IndexOf(Global.frmTyrsene.newKadID);
            if (j >= 0 && j < Global.kadList.Count)
            {
                Global.CurrentKadIx = j;
                // The change date is taken from the kadList entry, unlike bSledvasht, which reads
                // it from Global.kad.
                cDataPromqna = Global.kadList[Global.CurrentKadIx].dataPromqna;
                FillCbKadChanges();
            }
            // Runs whether or not the jump happened, and gives the same missing-position warning
            // as bSledvasht.
            for (int i = 0; i < Global.kad.Count; i++)
            {
                if (Global.kad[i].dlajnost.Id < 0)
                {
                    MessageBox.Show("Не е въведена длъжност!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }

        /// <summary>
        /// Opens the data-spreading dialog for the current change date. Unsaved edits on the form
        /// are not saved first and are not part of what is spread.
        /// </summary>
        private void bRaznesi_Click(object sender, System.EventArgs e)
        {
            if (!Global.prava.kadRedak)
            {
                MessageBox.Show("Нямате права да променяте кадровата информация!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string strLog;
            string strLogCollection;
            // With ||, the second check runs only when the first finds no change. The warning
            // appears when either finds one.
            if (HasFormChangedKadar(out strLog) || HasFormChangedKadarCollection(out strLogCollection))
            {
                if (MessageBox.Show("Промените на кадровата информация,\n" +
                    "направени след последното запазване,\n" +
                    "няма да бъдат взети под внимание!\n" +
                    "Желаете ли да продължите с разнасянето?", "Кадрова информация",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }
            FrmKadRaznesiDanni fKRD;

            fKRD = new FrmKadRaznesiDanni(cDataPromqna);
            // The change list is rebuilt only when the dialog returns OK.
            if (fKRD.ShowDialog() == DialogResult.OK)
            {
                FillCbKadChanges();
            }
        }

        /// <summary>
        /// PageUp and PageDown act like the Previous and Next buttons and do nothing when those
        /// buttons are disabled. With Ctrl held, they jump to the first or last employee instead.
        /// </summary>
        private void FrmKadri_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Prior)
            {
                if (!bPredishen.Enabled)
                {
                    return;
                }
                // Any modifier state other than exactly Ctrl falls through to the plain one-step
                // move.
                if (e.Modifiers != Keys.Control)
                {
                    bPredishen_Click(sender, e);
                    return;
                }
                // At index 0, Ctrl+PageUp does nothing and the key is not marked handled.
                if (Global.CurrentKadIx > 0)
                {
                    string strLog;
                    bool changedKad = HasFormChangedKadar(out strLog);

                    string strLogCollection;
                    bool changedCollection = HasFormChangedKadarCollection(out strLogCollection);

                    if (changedKad || changedCollection)
                    {
                        DialogResult dr;

                        // Same save prompt as in bSledvasht. A failed save leaves the selection
                        // unchanged.
                        dr = MessageBox.Show("Желаете ли да запазите направените промени?\n" + strLog + "\n" + strLogCollection, "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            if (SaveKad(changedKad))
                            {
                                MessageBox.Show("Данните бяха запазени успешно.", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show("Грешка при запазване на данните!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    Global.CurrentKadIx = 0;
                    // When dismissed employees are hidden, the index walks forward from 0 until
                    // IsUvo returns false for an entry at cDataPromqna.
                    if (Global.appSettings.pokajiUvolneni == 0)
                    {
                        while (KadarCollection.IsUvo(Global.kadList[Global.CurrentKadIx].kadID, cDataPromqna))
                        {
                            Global.CurrentKadIx++;
                        }
                    }
                    cDataPromqna = Global.kad[0].dataPromqna;
                    FillCbKadChanges();
                    // Marks the key handled only after a Ctrl jump. The plain moves above return
                    // without setting it.
                    e.Handled = true;
                    return;
                }
            }
            else if (e.KeyCode == Keys.Next)
            {
                if (!bSledvasht.Enabled)
                {
                    return;
                }
                if (e.Modifiers != Keys.Control)
                {
                    bSledvasht_Click(sender, e);
                    return;
                }
                // Ctrl+PageDown mirrors Ctrl+PageUp: it starts at the last entry and walks
                // backwards past dismissed employees when they are hidden.
                if (Global.CurrentKadIx < Global.kadList.Count - 1)
                {
                    string strLog;
                    bool changedKad = HasFormChangedKadar(out strLog);

                    string strLogCollection;
                    bool changedCollection = HasFormChangedKadarCollection(out strLogCollection);

                    if (changedKad || changedCollection)
                    {
                        DialogResult dr;

                        dr = MessageBox.Show("Желаете ли да запазите направените промени?\n" + strLog + "\n" + strLogCollection, "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            if (SaveKad(changedKad))
                            {
                                MessageBox.Show("Данните бяха запазени успешно.", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show("Грешка при запазване на данните!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }

                    Global.CurrentKadIx = Global.kadList.Count - 1;
                    if (Global.appSettings.pokajiUvolneni == 0)
                    {
                        while (KadarCollection.IsUvo(Global.kadList[Global.CurrentKadIx].kadID, cDataPromqna))
                        {
                            Global.CurrentKadIx--;
                        }
                    }

                    cDataPromqna = Global.kad[0].dataPromqna;
                    FillCbKadChanges();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Opens the address dialog with the stored full values. The Tmp fields keep the complete
        /// strings, while the visible boxes show only the text before the first "|", e.g. "A|7"
        /// shows "A". A value without "|" is shown whole.
        /// </summary>
        private void bChange_Click(object sender, System.EventArgs e)
        {
            FrmKadriNasm fKKrN;

            fKKrN = new FrmKadriNasm(eOblastTmp, eObstinaTmp, eNasmTmp, eRaion.Text);
            if (fKKrN.ShowDialog() == DialogResult.OK)
            {
                eOblastTmp = fKKrN.oblast;
                eOblast.Text = eOblastTmp.Contains("|") ? eOblastTmp.Substring(0, eOblastTmp.IndexOf("|")) : eOblastTmp;
                eObstinaTmp = fKKrN.obstina;
                eObstina.Text = eObstinaTmp.Contains("|") ? eObstinaTmp.Substring(0, eObstinaTmp.IndexOf("|")) : eObstinaTmp;
                eNasmTmp = fKKrN.nasm;
                eNasm.Text = eNasmTmp.Contains("|") ? eNasmTmp.Substring(0, eNasmTmp.IndexOf("|")) : eNasmTmp;
                eRaion.Text = fKKrN.raion;
            }
        }

        /// <summary>
        /// Replaces the hiring/dismissal periods with those from FrmKadNazUvo, saves them, and
        /// recalculates dependent data in one transaction. It then logs the old and new periods.
        /// </summary>
        private void bNazUvo_Click(object sender, System.EventArgs e)
        {
            string logInfoBeforeAfter = "===== ПРОМЯНА ДАТИТЕ НА НАЗНАЧАВАНЕ И УВОЛНЕНИЕ ==========================================================\r\n" +
                                 "===== {0, 16}                                                        Работен месец: {1, 7} =====\r\n" +
                                 "===== Потребител: {2, -15}                                                                    =====\r\n" +
                                 "===== Кадър ID: {3, 5}                                                             Период: {4, 10} =====\r\n" +
                                 "===== {5, -30}                                                  ЕГН {6, 10} =====\r\n" +
                                 "==========================================================================================================\r\n";

            // The name and ЕГН come from the record at cDataPromqna, read before anything changes.
            string strLog = string.Format(logInfoBeforeAfter, DateTime.Now.ToString("dd-MM-yyyy HH:mm"), Global.rabMesec.ToString("MM-yyyy"), Global.tekushtPotrebitel,
                Global.kad.kadID, cDataPromqna.ToString("dd-MM-yyyy"), Global.kad[cDataPromqna].ime, Global.kad[cDataPromqna].egn);

            strLog += "Стари периоди:\r\n";
            // Periods whose start equals Konstanti.NullDateNazUvo or whose end equals
            // Konstanti.EndDate are written as question marks instead of a date.
            for (int i = 0; i < Global.kad.nuCollection.Count; i++)
            {
                strLog += string.Format("   {0} - {1}\r\n", Global.kad.nuCollection[i].From == Konstanti.NullDateNazUvo ? "??????????"
                            : Global.kad.nuCollection[i].From.ToString("dd-MM-yyyy"),
                            Global.kad.nuCollection[i].To == Konstanti.EndDate ? "??????????" : Global.kad.nuCollection[i].To.ToString("dd-MM-yyyy"));
            }

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            FrmKadNazUvo fKAU;

            fKAU = new FrmKadNazUvo(Global.kad.kadID, cDataPromqna);
            fKAU.ShowDialog();
            // An empty result only triggers a warning. The empty collection is still stored and
            // saved below.
            if (fKAU.NuCollection.Count == 0)
            {
                MessageBox.Show("Не е въведена дата на назначаване!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The previous label texts and collection are kept so the catch block can restore them
            // if saving fails.
            string oldNaz = eNaz.Text, oldUvo = eUvo.Text;
            NazUvoPeriodCollection oldCollection = Global.kad.nuCollection;
            Global.kad.nuCollection = fKAU.NuCollection;
            // A date equal to DateTime.MinValue is shown as "няма" instead of a date.
            eNaz.Text = Global.kad[cDataPromqna].naz == DateTime.MinValue ? "няма" : Global.kad[cDataPromqna].naz.ToShortDateString();
            eUvo.Text = Global.kad[cDataPromqna].uvo == DateTime.MinValue ? "няма" : Global.kad[cDataPromqna].uvo.ToShortDateString();

            bool updateOtrDni = false, updateKadPeriods = false;
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                SqlTransaction sqlTran = conn.BeginTransaction();

                try
                {
                    Global.kad.nuCollection.ZapaziDB(sqlTran);
                    DateTime startPeriod = Konstanti.NullDate, endPeriod = Konstanti.NullDate;
                    // Reads the employee's period through the open transaction, so it sees the
                    // periods just saved. The end is then moved to the last day of its month, e.g.
                    // 10.03.2024 becomes 31.03.2024.
                    Global.kad.GetKadrovaPeriod(sqlTran, out startPeriod, out endPeriod);
                    endPeriod = new DateTime(endPeriod.Year, endPeriod.Month, DateTime.DaysInMonth(endPeriod.Year, endPeriod.Month));
                    // Both updates run over that widened range. Their results decide whether the
                    // form is refreshed in the finally block.
                    updateOtrDni = Global.kad.UpdateOtrDni(sqlTran, startPeriod, endPeriod);
                    updateKadPeriods = Global.kad.UpdateKadPeriods(sqlTran, startPeriod, endPeriod);

                    sqlTran.Commit();
                }
                catch (Exception)
                {
                    sqlTran.Rollback();
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                // Restores the labels and the collection and clears both flags, so nothing is
                // refreshed after a failure.
                eNaz.Text = oldNaz;
                eUvo.Text = oldUvo;
                Global.kad.nuCollection = oldCollection;
                updateOtrDni = false; updateKadPeriods = false;
            }
            finally
            {
                // Runs whether or not saving succeeded. The form title is recomputed every time,
                // with pol 2 picking the feminine word for dismissed.
                if (updateOtrDni || updateKadPeriods)
                {
                    Global.kad.RefreshKadarCollection();
                    FillCbKadChanges();
                }
                if (Global.kad.IsUvo(cDataPromqna) && Global.kadList.Count > 0)
                {
                    if (Global.kad[cDataPromqna].pol == 2)
                    {
                        this.Text = "Кадрова информация - (Уволнена)";
                    }
                    else
                    {
                        this.Text = "Кадрова информация - (Уволнен)";
                    }
                }
                else
                { 
                    this.Text = "Кадрова информация"; 
                }
            }

            // Lists whatever collection is current. After a failed save this is the restored old
            // collection, so the new-period list repeats the old one.
            strLog += "Нови периоди:\r\n";
            for (int i = 0; i < Global.kad.nuCollection.Count; i++)
            {
                strLog += string.Format("   {0} - {1}\r\n", Global.kad.nuCollection[i].From == Konstanti.NullDateNazUvo ? "??????????"
                            : Global.kad.nuCollection[i].From.ToString("dd-MM-yyyy"),
                            Global.kad.nuCollection[i].To == Konstanti.EndDate ? "??????????" : Global.kad.nuCollection[i].To.ToString("dd-MM-yyyy"));
            }
            strLog += "==========================================================================================================\r\n\r\n\r\n";

            // The log is written on success and on failure alike, appended in UTF-16 to the same
            // daily .klg file used for deletions.
            if (Global.logDir.Length > 0)
            {
                StreamWriter sr = new StreamWriter(Global.logDir + System.DateTime.Now.ToString("yyyyMMdd") + ".klg", true
                                        , System.Text.Encoding.Unicode);

                sr.Write(strLog);
                sr.Flush();
                sr.Close();
            }
        }

        #endregion
    }
}
