/*
 * Adds or deletes a set of pay items (pera) in bulk for the working month in Global.rabMesec, for
 * every employee whose k_slno begins with the unit code typed in eZveno. The Load handler sets the
 * filter defaults from the first item's owner. The Add and Delete buttons check the insurance-type
 * text, pack five values into an object array and pass DobaviPera or IztriiPera to FrmInfoEkran.
 * Both worker methods work the same way: two queries build a per-employee map of accounting rows,
 * then filters and a period picker narrow it. All writes run inside one SQL transaction, which is
 * committed only after every employee has been processed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati {
    public partial class FrmGrupaVavejdane : Form {
        /// <summary>
        /// Данни за един период
        /// </summary>
        class DanniPeriod {
                /// <summary>
                /// id на Шетоводната таблица
                /// </summary>
            public int schetID;
                /// <summary>
                /// последният ден от месеца в който е прекратеното трудово правоотношение
                /// </summary>
            public DateTime doData;
            public DanniPeriod(int s_id, DateTime do_data) {
                this.schetID = s_id;
                this.doData = do_data;
            }
        }

        /// <summary>
        /// Dismissal filter used by the first query in DobaviPera and IztriiPera. Безусловно
        /// ignores employment periods. Без_уволнени keeps employees whose period starts before the
        /// month and ends after it. Само_Уволнени keeps employees whose period ended before the
        /// month began. The values are 0, 1 and 2 in that order, so the Load handler can select an
        /// item by casting a value to an index.
        /// </summary>
        internal enum FilterUvolneni { 
            Безусловно= 0,
            Без_уволнени= 1,
            Само_Уволнени= 2
        }

        /// <summary>
        /// Items chosen by the caller. The Load handler reads its defaults from element 0,
        /// bDobavi_Click may remove elements, and both worker methods receive this collection as
        /// param[1]. Index 0 is read without a check, so the form expects at least one item.
        /// </summary>
        ZPClasses.PeroCollection clPera;

        /// <summary>
        /// Keeps a PeroCollection built from the caller's collection, passing true as the second
        /// argument, instead of holding the passed reference itself.
        /// </summary>
        public FrmGrupaVavejdane(ZPClasses.PeroCollection pera) {
            InitializeComponent();
            clPera = new ZPClasses.PeroCollection(pera, true);
        }

        /// <summary>
        /// Fills the three filters and the unit code from the owner of the first item, as of its
        /// accounting row's doData. It then adjusts the defaults depending on which item types are
        /// present.
        /// </summary>
        private void FrmGrupaVavejdane_Load(object sender, EventArgs e) {
            // The default unit code is the owner's slNo. The user can overwrite it, and both
            // buttons read the text as it stands when clicked.
            eZveno.Text = clPera[0].schetovodna.ownerKad[clPera[0].schetovodna.doData].slNo;

            // cbSO offers two choices: the literal Безусловно, which the buttons turn into voId -1
            // (no insurance-type filter), and the owner's VO id as text. The combo is editable, so
            // the buttons check any typed text themselves.
            cbSO.Items.Clear();
            cbSO.Items.Add("Безусловно");
            cbSO.Items.Add(clPera[0].schetovodna.ownerKad[clPera[0].schetovodna.doData].VO.id.ToString());
            cbSO.SelectedIndex = 0;

            // Starts at Безусловно (index 2). The birth-date check below replaces it when a date
            // is known.
            cbRodeni.SelectedIndex = 2;
            DateTime data;
            // When lnch is set, the birth date is taken from dataRChujd; otherwise it comes from
            // RojdenaData.
            if (clPera[0].schetovodna.ownerKad[clPera[0].schetovodna.doData].lnch)
                data = clPera[0].schetovodna.ownerKad[clPera[0].schetovodna.doData].dataRChujd;
            else data = clPera[0].schetovodna.ownerKad[clPera[0].schetovodna.doData].RojdenaData;
            // Konstanti.NullDate means no birth date could be found. After the warning the birth
            // filter stays at Безусловно, so no employee is dropped by birth year by default.
            if (data == Konstanti.NullDate) {
                MessageBox.Show(this, "Невалидно егн! Датата на раждане не може да бъде определена.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.cbRodeni.SelectedIndex = 2;
            }
            else {
                // Years up to 1959 select Преди 1960г. (index 0) and later years select След
                // 1959г. (index 1). For example, 1959 gives 0 and 1960 gives 1.
                if (data.Year < 1960) this.cbRodeni.SelectedIndex = 0;
                else this.cbRodeni.SelectedIndex = 1;
            }
            // When the collection returns null for all three listed item types, both the insurance
            // and birth filters go back to Безусловно and the owner-based defaults chosen above
            // are dropped. If even one of these types is present, the defaults stay.
            if (clPera[ZPClasses.TIP_PERO.t97_OsVn_TYPE] == null && 
                clPera[ZPClasses.TIP_PERO.t64_LO_TYPE] == null && 
                clPera[TIP_PERO.t93_OsVn_NCC19] == null) {
                this.cbSO.SelectedIndex = 0;
                this.cbRodeni.SelectedIndex= 2;
            }
            cbUvolneni.Items.Clear();
            // Enum.GetValues returns the members ordered by value, so each item's index equals its
            // enum value. Later, SelectedItem passes a boxed FilterUvolneni to the worker.
            foreach (FilterUvolneni s in Enum.GetValues(typeof(FilterUvolneni))) {
                cbUvolneni.Items.Add(s);
            }
            // The default hides employees whose employment period does not cover the whole month.
            cbUvolneni.SelectedIndex = (int)FilterUvolneni.Без_уволнени;
        }

        /// <summary>
        /// За групово въвеждане на пера.
        /// Тази функция е за добавяне. За изтриване - IztriiPera()
        /// </summary>
        /// <param name="param">param[0] - звено код, param[1] - колекция пера, param[2] - филтър по дата на раждане, param[3] - СО вид осигурен, param[4] - филтър уволнени</param>
        private void DobaviPera(BackgroundWorker worker, DoWorkEventArgs e, object[] param) {
            // Reads the array in the layout built by bDobavi_Click. param[2] arrives as the
            // cbRodeni index and is cast to FilterRodeni, so the combo's item order must match
            // that enum's values. param[4] must be a boxed FilterUvolneni, or the cast throws
            // before any connection is opened.
            string slno = (string)param[0];
            PeroCollection pc = (PeroCollection)param[1];
            FilterRodeni rodeni = (FilterRodeni)param[2];
            int voId = (int)param[3];
            FilterUvolneni filterUvolneni = (FilterUvolneni)param[4];

            // The month bounds come from Global.rabMesec, not from the items. For a 30-day month,
            // startDate is day 1 and endDate is day 30. Both are written into the SQL as
            // MM-dd-yyyy literals.
            DateTime startDate = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, 1);
            DateTime endDate = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
            using (SqlConnection sqlConn = new SqlConnection(Global.strPredprConn)) {
                try {
                    // If opening fails, the error is shown and the method returns before any
                    // transaction exists, so there is nothing to roll back.
                    sqlConn.Open();
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message, "FrmGrupaVavejdane::DobaviPera", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // One named transaction covers every read and write below. The command is bound to
                // it, so the schet_pera lookups see rows inserted earlier in the same run.
                SqlTransaction sqlTran = sqlConn.BeginTransaction("grupaVavejdane");

                SqlCommand cmd = new SqlCommand();
                cmd.Transaction = sqlTran;
                cmd.Connection = sqlTran.Connection;
                // @slno is the only SQL parameter. It stays on the command and is reused by every
                // later statement, including the per-item lookups, which do not use it.
                cmd.Parameters.AddWithValue("@slno", slno);

                try {
                    // lstKadID keeps employee ids in the order first seen and is passed to
                    // KadriPoRedCollection. dict maps each employee id to that employee's
                    // accounting rows, keyed by schet_id and carrying do_data.
                    List<int> lstKadID = new List<int>();
                    Dictionary<int, Dictionary<int, DanniPeriod>> dict = new Dictionary<int, Dictionary<int, DanniPeriod>>();
                    SqlDataReader rdr;
                    // The first query selects employees who match the unit prefix, whose kadri row
                    // changed within the month, and whose accounting row for the month has the
                    // flag bit of value 2 clear. The chosen FilterUvolneni decides whether and how
                    // kad_naz_uvo periods are checked.
                    switch (filterUvolneni) {
                        case FilterUvolneni.Без_уволнени:
                            cmd.CommandText = string.Format("select distinct k.kad_id, schet_id, do_data " +
                                                                "from kadri k, kad_naz_uvo knu, schetovodna s " +
                                                                "where k_slno like @slno + '%' " +
                                                                    "and k.kad_id = knu.kad_id " +
                                                                    "and k_data_promqna between '{0}' and '{1}' " +
                                                                    "and knu_data_ot < '{0}' " +
                                                                    "and knu_data_do > '{1}' " +
                                                                    "and s.kad_id = k.kad_id " +
                                                                    "and s.rab_mesec = '{0}' " + 
                                                                    "and s.flag & 2 = 0",
                                                                startDate.ToString("MM-dd-yyyy"), endDate.ToString("MM-dd-yyyy"));
                            break;
                        case FilterUvolneni.Само_Уволнени:
                            cmd.CommandText = string.Format("select distinct k.kad_id, schet_id, do_data " +
                                                                "from kadri k, kad_naz_uvo knu, schetovodna s " +
                                                                "where k_slno like @slno + '%' " +
                                                                    "and k.kad_id = knu.kad_id " +
                                                                    "and k_data_promqna between '{0}' and '{1}' " +
                                                                    "and knu_data_do < '{0}' " +
                                                                    "and s.kad_id = k.kad_id " +
                                                                    "and s.rab_mesec = '{0}' " +
                                                                    "and s.flag & 2 = 0",
                                                                startDate.ToString("MM-dd-yyyy"), endDate.ToString("MM-dd-yyyy"));
                            break;
                        case FilterUvolneni.Безусловно:
                            cmd.CommandText = string.Format("select distinct k.kad_id, schet_id, do_data " +
                                                                "from kadri k, schetovodna s " +
                                                                "where k_slno like @slno + '%' " +
                                                                    "and k_data_promqna between '{0}' and '{1}' " +
                                                                    "and s.kad_id = k.kad_id " +
                                                                    "and s.rab_mesec = '{0}' " + 
                                                                    "and s.flag & 2 = 0",
                                    startDate.ToString("MM-dd-yyyy"), endDate.ToString("MM-dd-yyyy"));
                            break;
                    }
                    // voId -1 means no insurance-type filter. Otherwise the condition is appended
                    // after the switch, so it applies to whichever query was chosen.
                    if (voId != -1) {
                        cmd.CommandText += " and k.vo_id = " + voId;
                    }
                    rdr = cmd.ExecuteReader();
                    // The first row for an employee creates that employee's inner map, and later
                    // rows add more accounting rows to it. Both columns are cast directly, so a
                    // NULL do_data would throw and end in the rollback below.
                    while (rdr.Read()) {
                        int kadID = (int)rdr[0];
                        if (!dict.ContainsKey(kadID)) {
                            lstKadID.Add(kadID);
                            dict.Add(kadID, new Dictionary<int, DanniPeriod>());
                            dict[kadID].Add((int)rdr[1], new DanniPeriod((int)rdr[1], (DateTime)rdr[2]));
                            continue;
                        }
                        dict[kadID].Add((int)rdr[1], new DanniPeriod((int)rdr[1], (DateTime)rdr[2]));
                    }
                    rdr.Close();

                    // The second query ignores the dismissal filter. It adds employees whose
                    // employment period starts or ends inside the month, even when the first query
                    // excluded them. Its ORDER BY returns each employee's rows sorted by do_data.
                    cmd.CommandText = string.Format("select distinct k.kad_id, schet_id, do_data " +
                                                                "from kadri k, kad_naz_uvo knu, schetovodna s " +
                                                                "where k_slno like @slno + '%' " +
                                                                    "and k.kad_id = knu.kad_id " +
                                                                    "and k_data_promqna between '{0}' and '{1}' " +
                                                                    "and (knu_data_ot between '{0}' and '{1}' or knu_data_do between '{0}' and '{1}') " +
                                                                    "and s.kad_id = k.kad_id " +
                                                                    "and s.rab_mesec = '{0}' " +
                                                                    "and s.flag & 2 = 0",
                                                                startDate.ToString("MM-dd-yyyy"), endDate.ToString("MM-dd-yyyy"));
                    // The same insurance-type condition is appended here, before ORDER BY, because
                    // a WHERE condition cannot follow the ORDER BY clause.
                    if (voId != -1) {
                        cmd.CommandText += " and k.vo_id = " + voId;
                    }
                    cmd.CommandText += " order by kad_id, do_data";
                    rdr = cmd.ExecuteReader();
                    while (rdr.Read()) {
                        int kadID = (int)rdr[0];
                        if (!dict.ContainsKey(kadID)) {
                            lstKadID.Add(kadID);
                            dict.Add(kadID, new Dictionary<int, DanniPeriod>());
                            dict[kadID].Add((int)rdr[1], new DanniPeriod((int)rdr[1], (DateTime)rdr[2]));
                            continue;
                        }
                        // Rows already collected by the first query are skipped, so each schet_id
                        // appears only once per employee.
                        if (!dict[kadID].ContainsKey((int)rdr[1])) {
                            dict[kadID].Add((int)rdr[1], new DanniPeriod((int)rdr[1], (DateTime)rdr[2]));
                        }
                    }
                    rdr.Close();

                    // Loads the employee records for the collected ids as of the month start. The
                    // loop walks kadri rather than lstKadID and looks up each employee's rows by
                    // kadID.
                    KadriPoRedCollection kadri = new KadriPoRedCollection(lstKadID, startDate, 0);
                    for (int i = 0; i < kadri.Count; i++) {
                        // Returning here skips the commit, so nothing written in this run is kept
                        // once the connection is disposed.
                        if (worker.CancellationPending) {
                            e.Cancel = true;
                            return;
                        }
                        // Reports progress as the share of employees reached. With 4 employees,
                        // the first reports (1/4)*100 = 25 and the last reports 100. The current
                        // record is passed as user state.
                        worker.ReportProgress((int)(((float)(i + 1) / (float)kadri.Count) * 100f), kadri[i]);

                        // When a birth filter is set, a record holding the code's no-birth-date
                        // marker is decided by the user for that employee. Otherwise Преди 1960
                        // skips anyone born after 1959, and След 1959 skips anyone born before
                        // 1960.
                        if (rodeni != FilterRodeni.bezuslovno) {
                            if (kadri[i].dataRajdane == new DateTime(1753, 1, 1)) {
                                if (MessageBox.Show("Невалидно егн, не може да се определи датата на раждане!\n Искате ли да добавите перата?", "Име: " + kadri[i].ime + ", сл. номер: " + kadri[i].kadSlNo, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    continue;
                            }
                            else {
                                if (rodeni == FilterRodeni.predi60 && kadri[i].dataRajdane.Year > 1959)
                                    continue;
                                if (rodeni == FilterRodeni.sled59 && kadri[i].dataRajdane.Year < 1960)
                                    continue;
                            }
                        }

                        PeroCollection kadPera = new PeroCollection(pc, true);
                        // schKad is one Schetovodna shared by all items of this employee. Only its
                        // schetID changes before each write, so every item points at the row being
                        // written at that moment.
                        Schetovodna schKad = new Schetovodna();
                        // ако слумителя е уволнен през този месец т.е. има няколко периода на уволнения и заплатения
                        // за всеки от тях трябва да се въведе перото
                        if (dict[kadri[i].kadID].Count > 1) {
                            Form f = new Form();
                            f.Text = kadri[i].kadSlNo + " " + kadri[i].ime;
                            f.FormBorderStyle = FormBorderStyle.Fixed3D;
                            f.Width = 350;
                            // The form's height grows with the row count. For example, two rows
                            // give 28 * (2 + 3) = 140 pixels.
                            f.Height = 28 * (dict[kadri[i].kadID].Count + 3);
                            f.StartPosition = FormStartPosition.CenterScreen;
                            // prevPair starts with key 0, so the first checkbox is labelled with
                            // the month start. Each later checkbox starts on the day after the
                            // previous row's doData; for example, a row ending on the 14th makes
                            // the next one read the 15th. The labels therefore follow the order in
                            // which the dictionary is enumerated.
                            KeyValuePair<int, DanniPeriod> prevPair = new KeyValuePair<int, DanniPeriod>(0, new DanniPeriod(0, DateTime.MinValue));
                            int offset = 0;
                            foreach (KeyValuePair<int, DanniPeriod> pair in dict[kadri[i].kadID]) {
                                CheckBox checkbox = new CheckBox();
                                Label lbl = new Label();
                                lbl.Text = "Изберете в кои периоди да се добави перото";
                                lbl.AutoSize = true;
                                f.Controls.Add(lbl);
                                if (prevPair.Key == 0) {
                                    checkbox.Text = "Период с начало " + startDate.ToString("dd-MM-yyyy") + "г.";
                                }
                                else {
                                    checkbox.Text = "Период с начало " + prevPair.Value.doData.AddDays(1).ToString("dd-MM-yyyy") + "г.";
                                }
                                // Tag holds the schet_id key, so an unchecked box can be matched
                                // back to its dict entry.
                                checkbox.Tag = pair.Key;
                                checkbox.AutoSize = true;
                                f.Controls.Add(checkbox);
                                // The first checkbox sits at y = 20 and each later one 20 pixels
                                // lower. The OK button is placed 30 pixels below the last
                                // checkbox.
                                checkbox.Location = new Point(checkbox.Location.X, offset += 20);
                                prevPair = pair;
                            }
                            Button btnOk = new Button();
                            btnOk.Text = "OK";
                            btnOk.Location = new Point(btnOk.Location.X, offset + 30);
                            btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
                            f.Controls.Add(btnOk);
                            f.AcceptButton = btnOk;
                            // Closing the picker any way other than OK skips this employee
                            // completely, and nothing is written for them.
                            if (f.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                                MessageBox.Show("Служителят " + kadri[i].ime + " се пропуска!", "Групово добавяне на пера");
                                continue;
                            }
                            // Unchecked rows are removed from the employee's map. If no box is
                            // checked, the map ends up empty and the loop below writes nothing for
                            // this employee.
                            foreach (Control control in f.Controls) {
                                if (control.GetType() == typeof(CheckBox) && !((CheckBox)control).Checked)
                                    dict[kadri[i].kadID].Remove((int)control.Tag);
                            }
                        }

                        // For every item and every remaining accounting row, the item is pointed
                        // at that row. It is then updated if schet_pera already holds the same
                        // pero_id for the row, or inserted if not.
                        for (int j = 0; j < pc.Count; j++) {
                            foreach (KeyValuePair<int, DanniPeriod> pair in dict[kadri[i].kadID]) {
                                schKad.schetID = pair.Value.schetID;
                                pc[j].schetovodna = schKad;

                                cmd.CommandText = string.Format("SELECT pero_id FROM schet_pera WHERE schet_id={0} AND pero_id={1}", pair.Value.schetID, pc[j].peroId);
                                // ExecuteScalar returns null when the lookup finds no row, which
                                // selects the insert path.
                                object obj = cmd.ExecuteScalar();
                                if (obj != null) {
                                    // If ObnoviDB or DobaviDB returns false, the whole run is
                                    // rolled back, including employees already processed, and the
                                    // method ends without a message.
                                    if (!pc[j].ObnoviDB(sqlTran)) {
                                        sqlTran.Rollback();
                                        return;
                                    }
                                    continue;
                                }
                                if (!pc[j].DobaviDB(sqlTran)) {
                                    sqlTran.Rollback();
                                    return;
                                }
                            }
                        }//for j
                    }//for i
                    // Commit happens once, after every employee. ResetSmqtaneSchet runs only when
                    // the commit succeeds.
                    sqlTran.Commit();
                    Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
                }//try
                catch (Exception ex) {
                    // Any exception, such as a failed cast of a reader column, undoes the whole
                    // run through the named transaction before the error is shown.
                    sqlTran.Rollback("grupaVavejdane");
                    MessageBox.Show(ex.Message, "FrmGrupaVavejdane::DobaviPera", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                sqlConn.Close();
            }
        }

        /// <summary>
        /// Checks the insurance-type text, then opens each item's own dialog so the user can fill
        /// in its values. It then runs DobaviPera through FrmInfoEkran and closes this form when
        /// that window returns.
        /// </summary>
        private void bDobavi_Click(object sender, EventArgs e) {
            Schetovodna sch = clPera[0].schetovodna;
            DateTime rabM = sch.rabMesec;

            int voId = -1;
            // Безусловно maps to voId -1. Any other text must parse to a positive integer: 3
            // passes, while 0, -2 or letters stop with a warning before any dialog opens.
            if (cbSO.Text != "Безусловно") {
                if (!int.TryParse(cbSO.Text, out voId) || voId < 1) {
                    MessageBox.Show(this, "Невалиден СО вид осигурен!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            int i;
            for(i= 0; i< clPera.Count; i++) {
                // The link to an accounting row is cleared before the dialog. DobaviPera sets it
                // again for each chosen row before each write.
                clPera[i].schetovodna = null;
                if (clPera[i].PokajiDialog(this) != System.Windows.Forms.DialogResult.OK) {
                    // Yes closes this form without writing anything. Cancel steps i back, so the
                    // loop's i++ reopens the same item's dialog. No removes the item and steps i
                    // back, so the next item, which now sits at the same index, is not skipped.
                    DialogResult dlgRes = MessageBox.Show(this, "Искате ли да прекъснете операцията?\n(Ако изберете 'No' текущото перо няма да бъде добавено.\n Ако изберете 'Cancel' прозорецът с данните на перото ще се отвори отново.)", "Тип " + clPera[i].tipPero + " - " + clPera[i].imePero, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dlgRes == System.Windows.Forms.DialogResult.Yes) {
                        this.Close();
                        return;
                    }
                    else if (dlgRes == System.Windows.Forms.DialogResult.Cancel) {
                        i--;
                    }
                    else {
                        clPera.RemoveAt(i);
                        i--;
                    }
                }
            }

            // SpravkaMetod wraps DobaviPera. Its signature takes a BackgroundWorker and
            // DoWorkEventArgs, and the method uses them to report progress and to honour
            // cancellation.
            SpravkaMetod dop = new SpravkaMetod(DobaviPera);
            // The array order must match the unpacking in DobaviPera: unit code, items, cbRodeni
            // index, voId, selected FilterUvolneni. If every item was removed above, the worker
            // still walks the employees but writes nothing.
            object[] param = new object[5];
            param[0] = this.eZveno.Text;
            param[1] = this.clPera;
            param[2] = this.cbRodeni.SelectedIndex;
            param[3] = voId;
            param[4] = this.cbUvolneni.SelectedItem;
            Form f = new FrmInfoEkran("Групово въвеждане на пера", dop, param);
            f.ShowDialog(this);
            
            // This form closes once the progress window returns, whatever the outcome.
            this.Close();
        }



        /// <summary>
        /// Групово изтриване на пера за звено
        /// </summary>
        /// <param name="param">param[0] - звено код, param[1] - пера, param[2] - филтър по дата на раждане, param[3] - СО вид осигурен, param[4] - филтър уволнени</param>
        private void IztriiPera(BackgroundWorker worker, DoWorkEventArgs e, object[] param) {
            // Uses the same parameter layout and the same employee and row selection as
            // DobaviPera. The only difference is the write step, which deletes each item from each
            // chosen accounting row.
            string slno = (string)param[0];
            PeroCollection pc = (PeroCollection)param[1];
            FilterRodeni rodeni = (FilterRodeni)param[2];
            int voId = (int)param[3];
            FilterUvolneni filterUvolneni = (FilterUvolneni)param[4];

            DateTime startDate = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, 1);
            DateTime endDate = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
            // The connection, transaction and command are set up exactly as in DobaviPera,
            // including the single @slno parameter.
            using (SqlConnection sqlConn = new SqlConnection(Global.strPredprConn)) {
                try {
                    sqlConn.Open();
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message, "FrmGrupaVavejdane::IztriiPera", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                SqlTransaction sqlTran = sqlConn.BeginTransaction("grupaVavejdane");

                SqlCommand cmd = new SqlCommand();
                cmd.Transaction = sqlTran;
                cmd.Connection = sqlTran.Connection;
                cmd.Parameters.AddWithValue("@slno", slno);

                try {
                    List<int> lstKadID = new List<int>();
                    Dictionary<int, Dictionary<int, DanniPeriod>> dict = new Dictionary<int, Dictionary<int, DanniPeriod>>();
                    SqlDataReader rdr;
                    // These two queries and the dict they fill copy those in DobaviPera. A change
                    // to one set of conditions must be copied to the other, or add and delete will
                    // select different employees.
                    switch (filterUvolneni) {
                        case FilterUvolneni.Без_уволнени:
                            cmd.CommandText = string.Format("select distinct k.kad_id, schet_id, do_data " +
                                                                "from kadri k, kad_naz_uvo knu, schetovodna s " +
                                                                "where k_slno like @slno + '%' " +
                                                                    "and k.kad_id = knu.kad_id " +
                                                                    "and k_data_promqna between '{0}' and '{1}' " +
                                                                    "and knu_data_ot < '{0}' " +
                                                                    "and knu_data_do > '{1}' " +
                                                                    "and s.kad_id = k.kad_id " +
                                                                    "and s.rab_mesec = '{0}' " +
                                                                    "and s.flag & 2 = 0",
                                                                startDate.ToString("MM-dd-yyyy"), endDate.ToString("MM-dd-yyyy"));
                            break;
                        case FilterUvolneni.Само_Уволнени:
                            cmd.CommandText = string.Format("select distinct k.kad_id, schet_id, do_data " +
                                                                "from kadri k, kad_naz_uvo knu, schetovodna s " +
                                                                "where k_slno like @slno + '%' " +
                                                                    "and k.kad_id = knu.kad_id " +
                                                                    "and k_data_promqna between '{0}' and '{1}' " +
                                                                    "and knu_data_do < '{0}' " +
                                                                    "and s.kad_id = k.kad_id " +
                                                                    "and s.rab_mesec = '{0}' " +
                                                                    "and s.flag & 2 = 0",
                                                                startDate.ToString("MM-dd-yyyy"), endDate.ToString("MM-dd-yyyy"));
                            break;
                        case FilterUvolneni.Безусловно:
                            cmd.CommandText = string.Format("select distinct k.kad_id, schet_id, do_data " +
                                                                "from kadri k, schetovodna s " +
                                                                "where k_slno like @slno + '%' " +
                                                                    "and k_data_promqna between '{0}' and '{1}' " +
                                                                    "and s.kad_id = k.kad_id " +
                                                                    "and s.rab_mesec = '{0}' " +
                                                                    "and s.flag & 2 = 0",
                                    startDate.ToString("MM-dd-yyyy"), endDate.ToString("MM-dd-yyyy"));
                            break;
                    }
                    if (voId != -1) {
                        cmd.CommandText += " and k.vo_id = " + voId;
                    }
                    rdr = cmd.ExecuteReader();
                    while (rdr.Read()) {
                        int kadID = (int)rdr[0];
                        if (!dict.ContainsKey(kadID)) {
                            lstKadID.Add(kadID);
                            dict.Add(kadID, new Dictionary<int, DanniPeriod>());
                            dict[kadID].Add((int)rdr[1], new DanniPeriod((int)rdr[1], (DateTime)rdr[2]));
                            continue;
                        }
                        dict[kadID].Add((int)rdr[1], new DanniPeriod((int)rdr[1], (DateTime)rdr[2]));
                    }
                    rdr.Close();

                    // As in the add path, employees whose employment period starts or ends inside
                    // the month are added regardless of the dismissal filter, and duplicates by
                    // schet_id are skipped.
                    cmd.CommandText = string.Format("select distinct k.kad_id, schet_id, do_data " +
                                                                "from kadri k, kad_naz_uvo knu, schetovodna s " +
                                                                "where k_slno like @slno + '%' " +
                                                                    "and k.kad_id = knu.kad_id " +
                                                                    "and k_data_promqna between '{0}' and '{1}' " +
                                                                    "and (knu_data_ot between '{0}' and '{1}' or knu_data_do between '{0}' and '{1}') " +
                                                                    "and s.kad_id = k.kad_id " +
                                                                    "and s.rab_mesec = '{0}' " +
                                                                    "and s.flag & 2 = 0",
                                                                startDate.ToString("MM-dd-yyyy"), endDate.ToString("MM-dd-yyyy"));
                    if (voId != -1) {
                        cmd.CommandText += " and k.vo_id = " + voId;
                    }
                    cmd.CommandText += " order by kad_id, do_data";
                    rdr = cmd.ExecuteReader();
                    while (rdr.Read()) {
                        int kadID = (int)rdr[0];
                        if (!dict.ContainsKey(kadID)) {
                            lstKadID.Add(kadID);
                            dict.Add(kadID, new Dictionary<int, DanniPeriod>());
                            dict[kadID].Add((int)rdr[1], new DanniPeriod((int)rdr[1], (DateTime)rdr[2]));
                            continue;
                        }
                        if (!dict[kadID].ContainsKey((int)rdr[1])) {
                            dict[kadID].Add((int)rdr[1], new DanniPeriod((int)rdr[1], (DateTime)rdr[2]));
                        }
                    }
                    rdr.Close();

                    KadriPoRedCollection kadri = new KadriPoRedCollection(lstKadID, startDate, 0);
                    for (int i = 0; i < kadri.Count; i++) {
                        // Cancelling leaves the transaction uncommitted, so deletions already
                        // issued in this run are not kept.
                        if (worker.CancellationPending) {
                            e.Cancel = true;
                            return;
                        }
                        // Progress counts employees, not deletions. An employee with several rows
                        // and items still moves the bar by one step.
                        worker.ReportProgress((int)(((float)(i + 1) / (float)kadri.Count) * 100f), kadri[i]);

                        if (rodeni != FilterRodeni.bezuslovno) {
                            if (kadri[i].dataRajdane == new DateTime(1753, 1, 1)) {
                                if (MessageBox.Show("Невалидно егн, не може да се определи датата на раждане!\n Искате ли да добавите перата?", "Име: " + kadri[i].ime + ", сл. номер: " + kadri[i].kadSlNo, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    continue;
                            }
                            else {
                                if (rodeni == FilterRodeni.predi60 && kadri[i].dataRajdane.Year > 1959)
                                    continue;
                                if (rodeni == FilterRodeni.sled59 && kadri[i].dataRajdane.Year < 1960)
                                    continue;
                            }
                        }

                        PeroCollection kadPera = new PeroCollection(pc, true);
                        Schetovodna schKad = new Schetovodna();
                        // ако слумителя е уволнен през този месец т.е. има няколко периода на уволнения и заплатения
                        // за всеки от тях трябва да се изтрие перото
                        if (dict[kadri[i].kadID].Count > 1) {
                            Form f = new Form();
                            f.Text = kadri[i].kadSlNo + " " + kadri[i].ime;
                            f.FormBorderStyle = FormBorderStyle.Fixed3D;
                            f.Width = 350;
                            f.Height = 28 * (dict[kadri[i].kadID].Count + 3);
                            f.StartPosition = FormStartPosition.CenterScreen;
                            KeyValuePair<int, DanniPeriod> prevPair = new KeyValuePair<int, DanniPeriod>(0, new DanniPeriod(0, DateTime.MinValue));
                            int offset = 0;
                            foreach (KeyValuePair<int, DanniPeriod> pair in dict[kadri[i].kadID]) {
                                CheckBox checkbox = new CheckBox();
                                Label lbl = new Label();
                                lbl.Text = "Изберете от кои периоди да се изтрие перото";
                                lbl.AutoSize = true;
                                f.Controls.Add(lbl);
                                if (prevPair.Key == 0) {
                                    checkbox.Text = "Период с начало " + startDate.ToString("dd-MM-yyyy") + "г.";
                                }
                                else {
                                    checkbox.Text = "Период с начало " + prevPair.Value.doData.AddDays(1).ToString("dd-MM-yyyy") + "г.";
                                }
                                checkbox.Tag = pair.Key;
                                checkbox.AutoSize = true;
                                f.Controls.Add(checkbox);
                                checkbox.Location = new Point(checkbox.Location.X, offset += 20);
                                prevPair = pair;
                            }
                            Button btnOk = new Button();
                            btnOk.Text = "OK";
                            btnOk.Location = new Point(btnOk.Location.X, offset + 30);
                            btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
                            f.Controls.Add(btnOk);
                            f.AcceptButton = btnOk;
                            if (f.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                                MessageBox.Show("Служителят " + kadri[i].ime + " се пропуска!", "Групово добавяне на пера");
                                continue;
                            }
                            foreach (Control control in f.Controls) {
                                if (control.GetType() == typeof(CheckBox) && !((CheckBox)control).Checked)
                                    dict[kadri[i].kadID].Remove((int)control.Tag);
                            }
                        }

                        // No existence check comes before IztriiDB, unlike the add path. Every
                        // item is deleted from each kept row, and a false result rolls back
                        // everything done so far.
                        for (int j = 0; j < pc.Count; j++) {
                            foreach (KeyValuePair<int, DanniPeriod> pair in dict[kadri[i].kadID]) {
                                schKad.schetID = pair.Value.schetID;
                                pc[j].schetovodna = schKad;

                                if (!pc[j].IztriiDB(sqlTran)) {
                                    sqlTran.Rollback();
                                    return;
                                }
                            }
                        }//for j
                    }//for i
                    // As with adding, the commit and the following ResetSmqtaneSchet happen once,
                    // after all employees.
                    sqlTran.Commit();
                    Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
                }//try
                catch (Exception ex) {
                    // Here the error is shown before the rollback, so the transaction stays open
                    // while the message box waits.
                    MessageBox.Show(ex.Message, "FrmGrupaVavejdane::IztriiPera", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    sqlTran.Rollback("grupaVavejdane");
                }
                sqlConn.Close();
            }
        }

        /// <summary>
        /// Checks that the unit code matches at least one employee for the first item's month and
        /// validates the insurance type the same way bDobavi_Click does. It then runs IztriiPera
        /// without opening the items' dialogs, so the items are used as they came from the caller.
        /// </summary>
        private void bIztrii_Click(object sender, EventArgs e) {
            DateTime rabM = clPera[0].schetovodna.rabMesec;
            // This lookup only checks that the unit exists. IztriiPera runs its own queries and
            // does not reuse this collection.
            KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, rabM, true, 0);
            if (kadri.Count == 0) {
                MessageBox.Show(this, "Не съществува такова звено!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int voId = -1;
            if (cbSO.Text != "Безусловно") {
                if (!int.TryParse(cbSO.Text, out voId) || voId < 1) {
                    MessageBox.Show(this, "Невалиден СО вид осигурен!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            SpravkaMetod izp = new SpravkaMetod(IztriiPera);
            // Same five-value layout as for adding, unpacked by IztriiPera in the same order.
            object[] param = new object[5];
            param[0] = eZveno.Text;
            param[1] = this.clPera;
            param[2] = cbRodeni.SelectedIndex;
            param[3] = voId;
            param[4] = cbUvolneni.SelectedItem;
            Form frm = new FrmInfoEkran("Групово изтриване на пера", izp, param);
            frm.ShowDialog(this);
            this.Close();
        }
    }
}
