/*
 * Lists extra payments in the working month for a unit code, prints selected ones, and deletes the
 * later payroll of a chosen one. Zarejdane reads each matching employee's payrolls in payment
 * order and builds Doplastane rows. Each row compares a later payroll with an earlier one, and the
 * totals row is appended last. The grid is bound straight to the doplastaniq list, so a grid row
 * index is also the list index, and every handler uses that. Doplastane.InitSumatori runs in the
 * constructor, before any Doplastane is built.
 */
namespace Zaplati.VedRecap
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Zaplati.Pechat;
    using Zaplati.ZPClasses;
    using Zaplati.ZPGlobal;

    /// <summary>
    /// Lists the unit's employees who have more than one payroll in the working month, one row per
    /// later payment compared with an earlier one. The last row is always the totals row, and the
    /// print, delete and selection handlers rely on that.
    /// </summary>
    public class FrmDoplastaniq : Form
    {
        private IContainer components;

        private DataGridView dgvDoplastane;
        private Button bZatvori;
        private TextBox eZveno;
        private Button bPechat;
        private HelpProvider hlpDoplastaniq;
        private Button bHelp;
        private Button bPokaji;
        private Button bIztrii;
        private ComboBox cbVidPechat;
        private TextBox ePodelenie;
        private CheckBox ckbNulevi;

        /// <summary>
        /// Grid data source. Zarejdane and bIztrii_Click change it and then rebind, and its last
        /// element is the totals Doplastane.
        /// </summary>
        private List<Doplastane> doplastaniq;
        /// <summary>
        /// Unit code used as the k_slno prefix and for the unit name. It starts as the constructor
        /// argument and is replaced by eZveno's text on each Покажи.
        /// </summary>
        private string zveno;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.ckbNulevi = new System.Windows.Forms.CheckBox();
            this.bPokaji = new System.Windows.Forms.Button();
            this.ePodelenie = new System.Windows.Forms.TextBox();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.dgvDoplastane = new System.Windows.Forms.DataGridView();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bPechat = new System.Windows.Forms.Button();
            this.hlpDoplastaniq = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.cbVidPechat = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDoplastane)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.ckbNulevi);
            panel1.Controls.Add(this.bPokaji);
            panel1.Controls.Add(this.ePodelenie);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.eZveno);
            panel1.Controls.Add(label1);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(580, 36);
            panel1.TabIndex = 0;
            // 
            // ckbNulevi
            // 
            this.ckbNulevi.AutoSize = true;
            this.ckbNulevi.Location = new System.Drawing.Point(375, 8);
            this.ckbNulevi.Name = "ckbNulevi";
            this.ckbNulevi.Size = new System.Drawing.Size(120, 17);
            this.ckbNulevi.TabIndex = 9;
            this.ckbNulevi.Text = "Показване нулeви";
            this.ckbNulevi.UseVisualStyleBackColor = true;
            // 
            // bPokaji
            // 
            this.bPokaji.Location = new System.Drawing.Point(498, 4);
            this.bPokaji.Name = "bPokaji";
            this.bPokaji.Size = new System.Drawing.Size(75, 23);
            this.bPokaji.TabIndex = 1;
            this.bPokaji.Text = "Покажи";
            this.bPokaji.UseVisualStyleBackColor = true;
            this.bPokaji.Click += new System.EventHandler(this.bPokaji_Click);
            // 
            // ePodelenie
            // 
            this.ePodelenie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.ePodelenie.Location = new System.Drawing.Point(222, 6);
            this.ePodelenie.Name = "ePodelenie";
            this.ePodelenie.ReadOnly = true;
            this.ePodelenie.Size = new System.Drawing.Size(147, 20);
            this.ePodelenie.TabIndex = 8;
            this.ePodelenie.TabStop = false;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(147, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(69, 13);
            label2.TabIndex = 7;
            label2.Text = "Поделение: ";
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(53, 6);
            this.eZveno.MaxLength = 12;
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(88, 20);
            this.eZveno.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(44, 13);
            label1.TabIndex = 5;
            label1.Text = "Звено: ";
            // 
            // dgvDoplastane
            // 
            this.dgvDoplastane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.dgvDoplastane.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDoplastane.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDoplastane.Location = new System.Drawing.Point(12, 54);
            this.dgvDoplastane.Name = "dgvDoplastane";
            this.dgvDoplastane.ReadOnly = true;
            this.dgvDoplastane.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDoplastane.Size = new System.Drawing.Size(580, 221);
            this.dgvDoplastane.TabIndex = 2;
            this.dgvDoplastane.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvDoplastane_CellFormatting);
            this.dgvDoplastane.SelectionChanged += new System.EventHandler(this.dgvDoplastane_SelectionChanged);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(517, 281);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 6;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bPechat
            // 
            this.bPechat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bPechat.Location = new System.Drawing.Point(41, 281);
            this.bPechat.Name = "bPechat";
            this.bPechat.Size = new System.Drawing.Size(75, 23);
            this.bPechat.TabIndex = 3;
            this.bPechat.Text = "Печат";
            this.bPechat.UseVisualStyleBackColor = true;
            this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
            // 
            // hlpDoplastaniq
            // 
            this.hlpDoplastaniq.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpDoplastaniq.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 281);
            this.bHelp.Name = "bHelp";
            this.hlpDoplastaniq.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 7;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Location = new System.Drawing.Point(436, 281);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 5;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // cbVidPechat
            // 
            this.cbVidPechat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbVidPechat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVidPechat.FormattingEnabled = true;
            this.cbVidPechat.Items.AddRange(new object[] {
            "Доплащане",
            "Фиш преди доплащането",
            "Фиш след доплащането"});
            this.cbVidPechat.Location = new System.Drawing.Point(122, 283);
            this.cbVidPechat.Name = "cbVidPechat";
            this.cbVidPechat.Size = new System.Drawing.Size(133, 21);
            this.cbVidPechat.TabIndex = 4;
            // 
            // FrmDoplastaniq
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(604, 316);
            this.Controls.Add(this.cbVidPechat);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bPechat);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.dgvDoplastane);
            this.hlpDoplastaniq.SetHelpKeyword(this, "605");
            this.hlpDoplastaniq.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Name = "FrmDoplastaniq";
            this.hlpDoplastaniq.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Доплащания";
            this.Load += new System.EventHandler(this.FrmDoplastaniq_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDoplastane)).EndInit();
            this.ResumeLayout(false);

        }

        public FrmDoplastaniq(string zvNo)
            : base()
        {
            InitializeComponent();
            // Zarejdane clears and refills this one list rather than creating a new one, so every
            // binding points at the same instance.
            doplastaniq = new List<Doplastane>();
            // zvNo is not copied into eZveno, so the first Покажи replaces it with whatever the
            // text box then holds.
            zveno = zvNo;
            // This runs before any Doplastane is built, including the totals row that Zarejdane
            // creates.
            Doplastane.InitSumatori(Global.rabMesec);
        }

        private void FrmDoplastaniq_Load(object sender, EventArgs e)
        {
            // Focus goes to the unit code box, since no data loads until Покажи is pressed.
            eZveno.Focus();
        }

        /// <summary>
        /// Reloads the grid. The totals row is appended even when the read fails, so the list never
        /// ends up empty.
        /// </summary>
        private void Zarejdane()
        {
            Doplastane doplastane;
            // Accumulates the shown rows through the + operator and is added after the loop as the
            // last list element.
            Doplastane sumi = new Doplastane();
            ePodelenie.Text = Podelenie.ImePodelenie(zveno, Global.rabMesec, false);
            
            dgvDoplastane.SuspendLayout();

            // The grid is unbound before the list is cleared and refilled, and it is rebound only
            // once the totals row is in place.
            dgvDoplastane.DataSource = null;
            doplastaniq.Clear();
            
            // Only the year and month are used. For a 30-day month the range runs from day 1 to
            // day 30, both formatted month-first.
            DateTime rabMes = Global.rabMesec;
            // Picks employees whose k_data_promqna falls between the first and last day of the
            // working month and whose k_slno starts with the unit code. An empty code gives the
            // pattern '%', which matches every non-null k_slno.
            String condition = String.Format("SELECT distinct kadri.kad_id FROM kadri "
                + "WHERE k_data_promqna between '{0}' AND '{1}' AND k_slno LIKE @zveno + '%'", 
                new DateTime(rabMes.Year, rabMes.Month, 1).ToString("MM-dd-yyyy"),
                new DateTime(rabMes.Year, rabMes.Month, DateTime.DaysInMonth(rabMes.Year, rabMes.Month)).ToString("MM-dd-yyyy"));
            // This connection carries the main reader and stays busy until the loop ends.
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            // Vedomost loads its data through this second connection, because conn stays busy with
            // the open reader until the loop ends.
            SqlConnection connTemp = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            // The unit code goes in as a parameter, while the dates are formatted into the SQL
            // text. A null code is sent as an empty string, so it acts like an empty code.
            command.Parameters.AddWithValue("@zveno", zveno ?? String.Empty);

            // -1 stands for no employee yet, so the first row read starts a new group.
            Int32 kadId = -1;
            // The baseline is set on the first row of each employee. The ordering by kad_id means
            // the else branch only runs once a baseline exists.
            Vedomost vedomost = null;
            Vedomost vedomostTemp;

            try
            {
                // Both connections are opened before the reader starts, because Vedomost reads
                // through connTemp inside the loop.
                conn.Open();
                connTemp.Open();
                // Returns every payroll of the month for employees with at least two. Rows are
                // ordered by employee and then by ved_plastane, so one employee's payments arrive
                // together and in sequence.
                command.CommandText = String.Format(
                    "select ved_id, kad_id from vedomosti "
                    + "where kad_id in (select kad_id from vedomosti where kad_id in ({0}) and ved_rab_mesec = '{1}' group by kad_id having count(kad_id) > 1) "
                    + "and ved_rab_mesec = '{1}' "
                    + "order by kad_id, ved_plastane", condition, rabMes.ToString("MM-dd-yyyy"));
                SqlDataReader reader = command.ExecuteReader();
                // Trace for payrolls A, B and C of one employee. A becomes the baseline and B
                // gives the row B minus A. If that row is shown, B becomes the baseline and C
                // gives C minus B. If it is skipped, C is compared with A.
                while (reader.Read())
                {
                    // Keeps the window painting while the rows are read.
                    Application.DoEvents();
                    // The first payroll of each employee only becomes the baseline. Each later one
                    // is compared with the last payroll that was kept.
                    if ((Int32)reader[1] != kadId)
                    {
                        kadId = (Int32)reader[1];
                        // The casts need ved_id to arrive as Int64 and kad_id as Int32. Any other
                        // type throws InvalidCastException, which ends the load in the catch.
                        vedomost = new Vedomost((Int64)reader[0], connTemp); 
                    }
                    else
                    {
                        vedomostTemp = new Vedomost((Int64)reader[0], connTemp);
                        // The later payroll is the first argument and the baseline is the second.
                        doplastane = new Doplastane(vedomostTemp, vedomost);

                        // A skipped zero difference does not advance vedomost, so the next payment
                        // is compared with the last row that was shown.
                        if (doplastane.chistaSuma != 0 || ckbNulevi.Checked)
                        {
                            // kadId must be present in kadList. Otherwise the index is -1, and the
                            // exception ends loading through the catch below, keeping the rows
                            // already read.
                            doplastane.slNo = Global.kadList[Global.kadList.IndexOf(kadId)].kadSlNo;
                            doplastane.ime = Global.kadList[Global.kadList.IndexOf(kadId)].ime;
                            doplastaniq.Add(doplastane);
                            // The totals cover only the rows that are shown.
                            sumi += doplastane;
                            vedomost = vedomostTemp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After an error the rows read so far remain, and the totals row is still appended
                // below.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Both connections close whether the loop ends normally or through the catch.
                conn.Close();
                connTemp.Close();
            }

            // The totals row must be the last element, because printing, deleting and selection
            // compare against Rows.Count - 1.
            doplastaniq.Add(sumi);
            dgvDoplastane.DataSource = doplastaniq;
            // The columns exist only after binding, so they are arranged after DataSource is set.
            PodrejdaneKoloni(); 

            dgvDoplastane.ResumeLayout();
        }

        /// <summary>
        /// Hides one column, sets the order and headers, and removes the two ID columns. It must
        /// run once after each binding. On a second run, Columns["novaVedID"] returns null and
        /// Remove then throws.
        /// </summary>
        private void PodrejdaneKoloni()
        {
            // These columns are generated from Doplastane's properties, so the names here must
            // match them.
            dgvDoplastane.Columns["dzpoSr"].Visible = false;

            // DisplayIndex sets the visible order from 0 to 11 whatever the property order is, and
            // the hidden dzpoSr keeps its own position.
            dgvDoplastane.Columns["slNo"].DisplayIndex = 0;
            dgvDoplastane.Columns["slNo"].HeaderText = "Сл. No";
            dgvDoplastane.Columns["ime"].DisplayIndex = 1;
            dgvDoplastane.Columns["ime"].HeaderText = "Име";
            dgvDoplastane.Columns["dataDoplastane"].DisplayIndex = 2;
            dgvDoplastane.Columns["dataDoplastane"].HeaderText = "Дата";
            dgvDoplastane.Columns["suma"].DisplayIndex = 3;
            dgvDoplastane.Columns["suma"].HeaderText = "Сума";
            dgvDoplastane.Columns["dod"].DisplayIndex = 4;
            dgvDoplastane.Columns["dod"].HeaderText = "ДОД";
            dgvDoplastane.Columns["dzpo"].DisplayIndex = 5;
            dgvDoplastane.Columns["dzpo"].HeaderText = "ДЗПО";
            dgvDoplastane.Columns["lo"].DisplayIndex = 6;
            dgvDoplastane.Columns["lo"].HeaderText = "ЛО";
            dgvDoplastane.Columns["loSr"].DisplayIndex = 7;
            dgvDoplastane.Columns["loSr"].HeaderText = "ЛО в/у соц. разх.";
            dgvDoplastane.Columns["zo"].DisplayIndex = 8;
            dgvDoplastane.Columns["zo"].HeaderText = "ЗО";
            dgvDoplastane.Columns["zoSr"].DisplayIndex = 9;
            dgvDoplastane.Columns["zoSr"].HeaderText = "ЗО в/у соц. разх.";
            dgvDoplastane.Columns["profChlenskiVnos"].DisplayIndex = 10;
            dgvDoplastane.Columns["profChlenskiVnos"].HeaderText = "ПЧВ";
            dgvDoplastane.Columns["chistaSuma"].DisplayIndex = 11;
            dgvDoplastane.Columns["chistaSuma"].HeaderText = "Чиста сума";

            // The IDs stay reachable through doplastaniq by row index. They are removed from the
            // grid only.
            dgvDoplastane.Columns.Remove(dgvDoplastane.Columns["novaVedID"]);
            dgvDoplastane.Columns.Remove(dgvDoplastane.Columns["staraVedID"]);
        }

        /// <summary>
        /// This changes only the displayed text, so the bound Doplastane values stay numeric and
        /// DateTime.
        /// </summary>
        private void dgvDoplastane_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The totals row is expected to carry this date, and its cell shows the totals label
            // instead.
            if (e.Value is DateTime && (DateTime)e.Value == new DateTime(1753, 1, 1))
            {
                e.Value = "ОБЩО:";
            }
            else if (e.Value is Decimal)
            {
                // Decimals show two places, using the current culture's decimal separator. Other
                // value types are left as they are.
                e.Value = ((Decimal)e.Value).ToString("0.00");
            }
        }

        /// <summary>
        /// When several rows are selected together with the totals row, the print methods skip the
        /// totals row themselves. With no row selected, the chosen print still writes a file that
        /// has no employee lines.
        /// </summary>
        private void bPechat_Click(object sender, EventArgs e)
        {
            // Printing does nothing when only the totals row is selected. It also does nothing
            // when no print kind is chosen.
            if (dgvDoplastane.SelectedRows.Count == 1 && dgvDoplastane.SelectedRows[0].Index == (dgvDoplastane.Rows.Count - 1))
            {
                return;
            }
            // A SelectedIndex of -1, meaning nothing chosen, matches no case.
            switch (cbVidPechat.SelectedIndex)
            {
                case 0:     // Доплащане
                    PechatDoplastane();
                    break;
                case 1:     // Фиш преди доплащането
                    PechatFish(1);
                    break;
                case 2:     // Фиш след доплащането
                    PechatFish(2);
                    break;
            }
        }

        /// <summary>
        /// Writes Doplastane.ref in the current directory as code page 1251, overwriting any
        /// earlier file, then opens it as an MDI child of Owner.
        /// </summary>
        private void PechatDoplastane()
        {
            this.Cursor = Cursors.WaitCursor;

            String fileName = "Doplastane.ref";
            StreamWriter swSPPK = new StreamWriter(fileName, false, Encoding.GetEncoding(1251));
            // The underline rows below use as many underscores as this header has characters, so
            // changing the header also changes the underline width.
            String stringFormat = " Сл.No                  Име                       Дата           Сума         ДОД         ДЗПО          ЛО           ЗО          ПЧВ      Чиста сума     Подпис:  ";
            swSPPK.WriteLine("\r\n" + stringFormat);
            for (int i = 0; i < stringFormat.Length; i++)
            {
                swSPPK.Write("_");
            }
            swSPPK.WriteLine();
            // These are the print's own totals, built from the selected rows alone.
            Doplastane sumi = new Doplastane();
            // Rows follow the order of SelectedRows, which need not be the grid order.
            foreach (DataGridViewRow row in dgvDoplastane.SelectedRows)
            {
                if (row.Index != (dgvDoplastane.Rows.Count - 1))
                {
                    // row.Index maps to doplastaniq because the grid is bound directly to the
                    // list.
                    sumi = sumi + doplastaniq[row.Index];
                    // Each selected row adds one line, made by Doplastane.Text().
                    swSPPK.WriteLine(doplastaniq[row.Index].Text());
                }
            }
            for (int i = 0; i < stringFormat.Length; i++)
            {
                swSPPK.Write("_");
            }
            // These totals cover the selected rows only, not the totals row of the grid.
            swSPPK.WriteLine("\r\n {0,12} {1,44} {2,12:F2} {3,12:F2} {4,12:F2} {5,12:F2} {6,12:F2} {7,12:F2} {8,12:F2}",
                "", "ОБЩО :", sumi.suma, sumi.dod, sumi.dzpo, sumi.lo, sumi.zo, sumi.profChlenskiVnos, sumi.chistaSuma);
            // A second totals line gives the social-expense parts, loSr and zoSr.
            swSPPK.WriteLine("{0,58}{1,39} {2,12:F2} {3, 12:F2}",
                "В т. ч. в/у соц. разх. :", "", sumi.loSr, sumi.zoSr);

            // The writer is closed before FrmDocument opens the file, so everything written
            // reaches the file first.
            swSPPK.Close();
            FrmDocument frmDoc = new FrmDocument(fileName, Encoding.GetEncoding(1251));
            // Owner must be an MDI container form, since WinForms rejects an MdiParent that is not
            // one.
            frmDoc.MdiParent = Owner;
            frmDoc.Text = fileName;
            frmDoc.Show();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// vedN 1 prints the payroll before the extra payment (staraVedID). Any other value prints
        /// the payroll after it (novaVedID).
        /// </summary>
        private void PechatFish(Int32 vedN)
        {
            this.Cursor = Cursors.WaitCursor;

            // Every selected payslip goes into this one file one after another, and each run
            // overwrites the file.
            String fileName = "Fish.ref";
            Int32 pageWidth = 51;
            StreamWriter swSPPK = new StreamWriter(fileName, false, Encoding.GetEncoding(1251));
            Vedomost vedomost;
            Decimal danOsnova;

            foreach (DataGridViewRow row in dgvDoplastane.SelectedRows)
            {
                if (row.Index != (dgvDoplastane.Rows.Count - 1))
                {
                    if (vedN == 1)
                    {
                        vedomost = new Vedomost(doplastaniq[row.Index].staraVedID);
                    }
                    else
                    {
                        vedomost = new Vedomost(doplastaniq[row.Index].novaVedID);
                    }

                    // The header salary is reset for each payroll, so the sums from one payslip
                    // never carry into the next.
                    danOsnova = 0;
                    // The salary printed in the header is the sum of the items whose type is
                    // listed here. Items with peroId of 0 or less are skipped. It is separate from
                    // vedomost.danOsnova, which goes into the deductions header.
                    for (Int32 i = 0; i < vedomost.nachisleniq.Count; i++)
                    {
                        // A Pero is built from each item's code and accrual so that its type can
                        // be tested.
                        Pero pero = new Pero(vedomost.nachisleniq[i].kod, vedomost.nachisleniq[i].nachislenie);
                        if (pero.peroId > 0)
                        {
                            if (pero.tipPero == TIP_PERO.Glavnici || pero.tipPero == TIP_PERO.SocZadyljitelno
                                || pero.tipPero == TIP_PERO.VnesiNaNoviKrediti || pero.tipPero == TIP_PERO.VyvediOtNoviKrediti
                                || pero.tipPero == TIP_PERO.OstavqsteSumiPoAnalitichniPerosalneSumi)
                            {
                                danOsnova += vedomost.nachisleniq[i].suma;
                            }
                        }
                    }
                    // MMM gives the month's abbreviated name in the current culture.
                    swSPPK.Write("Трудово възнаграждение за месец {0,9}, {1}г. {2,26} Отр. заплата: {3,9:F2}лв.\r\n",
                        vedomost.rabMesec.ToString("MMM"), vedomost.rabMesec.ToString("yyyy"), "", danOsnova);
                    // The name is padded left-aligned to 40 characters and the position to 31.
                    swSPPK.Write("{0,-40}  {1,-31} {2,2}  Служебен №: {3,12}\r\n",
                        doplastaniq[row.Index].ime, vedomost.dlajnost, "", doplastaniq[row.Index].slNo);
                    swSPPK.Write("Отработени дни {0,2}\r\n", vedomost.otraboteniDni);
                    swSPPK.Write("Раб. ден - {0, 9}\r\n", vedomost.rabDen);
                    // Separator lines are 102 dashes wide, twice pageWidth.
                    for (Int32 i = 0; i < (pageWidth * 2); i++)
                    {
                        swSPPK.Write("-");
                    }
                    swSPPK.WriteLine();
                    swSPPK.Write("     НАЧИСЛЕНИЯ: {0,38} УДРЪЖКИ: (Дан.осн. = {1,7:F2}лв.)\r\n",
                        "", vedomost.danOsnova);

                    // The item lines come already formatted from Vedomost.
                    swSPPK.Write(vedomost.StringPeraFishFormat());

                    // Argument {0} is an empty string used only as padding, and it appears twice
                    // in the format.
                    swSPPK.Write("\r\nОБЩО :{0,35} {1,9:F2} {0,40} {2,9:F2}\r\n",
                        "", vedomost.obstoNachisleniq, vedomost.obstoUdrajki);
                    for (Int32 i = 0; i < (pageWidth * 2); i++)
                    {
                        swSPPK.Write("-");
                    }
                    // Net pay is total accruals minus total deductions, so accruals of 1200.00 and
                    // deductions of 300.50 print 899.50.
                    swSPPK.Write("\r\nЧИСТА СУМА ЗА ПОЛУЧАВАНЕ :{0,15} {1,9:F2} {0,3} Подпис:................\r\n",
                        "", vedomost.obstoNachisleniq - vedomost.obstoUdrajki);
                    for (Int32 i = 0; i < (pageWidth * 2); i++)
                    {
                        swSPPK.Write("-");
                    }
                    swSPPK.WriteLine();
                }
            }
            swSPPK.Close();

            FrmDocument frmDoc = new FrmDocument(fileName, Encoding.GetEncoding(1251));
            frmDoc.MdiParent = Owner;
            frmDoc.Text = fileName;
            frmDoc.Show();

            this.Cursor = Cursors.Default;
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // This opens topic 605, the same topic the form's F1 keyword was set to, so F1 and the
            // ? button show the same page.
            Help.ShowHelp(this, hlpDoplastaniq.HelpNamespace, HelpNavigator.TopicId, "605");
        }

        private void bPokaji_Click(object sender, EventArgs e)
        {
            // An empty box gives the pattern that matches every non-null k_slno.
            zveno = eZveno.Text;
            this.Cursor = Cursors.WaitCursor;
            Zarejdane();
            this.Cursor = Cursors.Default;
        }

        private void dgvDoplastane_SelectionChanged(object sender, EventArgs e)
        {
            // Deleting is allowed only with exactly one row selected, and only when that row is
            // not the totals row.
            bIztrii.Enabled = dgvDoplastane.SelectedRows.Count == 1 && dgvDoplastane.SelectedRows[0].Index != (dgvDoplastane.Rows.Count - 1);
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            // This guards against an empty selection, and only the first selected row is acted on.
            if (dgvDoplastane.SelectedRows.Count == 0)
            {
                return;
            }
            // The same index i is used in both the grid and doplastaniq.
            Int32 i = dgvDoplastane.SelectedRows[0].Index;
            if (MessageBox.Show(
                this,
                "Сигурни ли сте, че искате да изтриете доплащането на "
                +  doplastaniq[i].slNo + ", " + doplastaniq[i].ime + " от дата "
                + doplastaniq[i].dataDoplastane.ToString("dd-MM-yyyy") + "?",
                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Only the later payroll, novaVedID, is deleted. The earlier one stays.
                Vedomost vedomost = new Vedomost(doplastaniq[i].novaVedID);
                // The list and grid change only when IztriiDB returns true.
                if (vedomost.IztriiDB(null))
                {
                    // The row is subtracted from the totals before RemoveAt, while i still points
                    // at it.
                    doplastaniq[doplastaniq.Count - 1] = doplastaniq[doplastaniq.Count - 1] - doplastaniq[i];
                    // Other rows are not recalculated. A later row of the same employee still
                    // shows its difference from the deleted payroll until Покажи reloads the list.
                    doplastaniq.RemoveAt(i);
                    // The list sends no change notifications, so rebinding is the only way to
                    // refresh the grid. Rebinding regenerates the columns, so they are set up
                    // again.
                    dgvDoplastane.DataSource = null;
                    dgvDoplastane.DataSource = doplastaniq;
                    PodrejdaneKoloni();
                }
            }
        }
    }
}
