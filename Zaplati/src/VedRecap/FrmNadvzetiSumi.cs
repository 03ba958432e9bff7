/*
 * A window that lists employees by the net total of their nadvzeti_sumi entries for the working
 * month Global.rabMesec, with outstanding totals on one tab and zero totals on another. It also
 * shows one employee's full history, records a repayment through Minus, and deletes entries. A
 * payroll repayment can also add or remove a line in schet_pera. The employee tab depends on
 * tab-change order: Deselecting stores the row picked on the list being left in selectedKadID,
 * Selecting refuses the employee tab while it is -1, and SelectedIndexChanged reloads whichever
 * tab appears. NastroikiMinusi remembers the last accounting code used, to preselect it next time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.Pechat;

namespace Zaplati.VedRecap
{
	public class FrmNadvzetiSumi : Form
	{
		/// <summary>
		/// Holds one persisted value, kodPero, stored under the section name set below through the
		/// base class's load and save overrides.
		/// </summary>
		public class NastroikiMinusi : Nastroiki
		{
			/// <summary>
			/// 0 means no code is remembered. Load uses it to preselect cbPero, and
			/// menuIztrii_Click uses it to find the accounting line to remove.
			/// </summary>
			public int kodPero;

			public NastroikiMinusi() : base()
			{}

			protected override void ZarediNastroiki()
			{
				// With no stored settings, no code is preselected.
				if(config == null)
				{
					kodPero = 0;
					return;
				}
				// Expects the integer string written by ZapazvaneNastroiki.
				kodPero = int.Parse(config.Stoinosti["kodPero"].Value);
			}

			protected override void ZapazvaneNastroiki()
			{
				// Adds the key on first save, otherwise overwrites it.
				if(config.Stoinosti["kodPero"] == null)
					config.Stoinosti.Add("kodPero", kodPero.ToString());
				else
					config.Stoinosti["kodPero"].Value = kodPero.ToString();
			}

			protected override void SetSectionName()
			{
				sectionName = "NadvzetiSumi";
			}
		}

		#region Компоненти
		private System.ComponentModel.IContainer components;
		private TabControl tabControl;
		private TabPage tabMinusi;
		private TabPage tabDanni;
		private DataGridView dgvMinusi;
		private DataGridViewTextBoxColumn colNomer;
		private DataGridViewTextBoxColumn colSlNo;
		private DataGridViewTextBoxColumn colIme;
		private DataGridViewTextBoxColumn colSaldo;
		private TextBox eZveno;
		private DataGridView dgvDanni;
		private DataGridViewTextBoxColumn colMesec;
		private DataGridViewTextBoxColumn colSuma;
		private DataGridViewTextBoxColumn colTip;
		private DataGridViewTextBoxColumn colBelejki;
		private TextBox eBelejki;
		private ComboBox cbTip;
		private TextBox eSuma;
		private Button bZapazi;
		private ContextMenuStrip contextMenu;
		private ToolStripMenuItem menuIztrii;
		private TextBox eSlujitel;
		private CheckBox ckbZapisSchet;
		private ComboBox cbPero;
		private Button bPechat;
		private TextBox eIme;
		private TabPage tabIzravneni;
		private DataGridView dgvNuli;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private Label lZveno;
		private Label lIme;
		#endregion

		/// <summary>
		/// Created in the constructor and written back only after a payroll repayment has been
		/// posted to accounting.
		/// </summary>
		private NastroikiMinusi nastr;
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds three tabs: the outstanding list, the zero-total list and the employee history
		/// with its repayment box. Both Selecting and Deselecting of the tab control go to one
		/// handler. The cbTip item order is tied to Minus.TipMinus numbering in bZapazi_Click.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lZveno = new System.Windows.Forms.Label();
            this.ckbZapisSchet = new System.Windows.Forms.CheckBox();
            this.cbPero = new System.Windows.Forms.ComboBox();
            this.bZapazi = new System.Windows.Forms.Button();
            this.eBelejki = new System.Windows.Forms.TextBox();
            this.cbTip = new System.Windows.Forms.ComboBox();
            this.eSuma = new System.Windows.Forms.TextBox();
            this.lIme = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabMinusi = new System.Windows.Forms.TabPage();
            this.eIme = new System.Windows.Forms.TextBox();
            this.bPechat = new System.Windows.Forms.Button();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.dgvMinusi = new System.Windows.Forms.DataGridView();
            this.colNomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSlNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIme = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSaldo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabIzravneni = new System.Windows.Forms.TabPage();
            this.dgvNuli = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabDanni = new System.Windows.Forms.TabPage();
            this.eSlujitel = new System.Windows.Forms.TextBox();
            this.dgvDanni = new System.Windows.Forms.DataGridView();
            this.colMesec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSuma = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTip = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBelejki = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuIztrii = new System.Windows.Forms.ToolStripMenuItem();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label5 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabMinusi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMinusi)).BeginInit();
            this.tabIzravneni.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNuli)).BeginInit();
            this.tabDanni.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDanni)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lZveno
            // 
            this.lZveno.AutoSize = true;
            this.lZveno.Location = new System.Drawing.Point(9, 9);
            this.lZveno.Name = "lZveno";
            this.lZveno.Size = new System.Drawing.Size(41, 13);
            this.lZveno.TabIndex = 2;
            this.lZveno.Text = "Звено:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox1.Controls.Add(this.ckbZapisSchet);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(this.cbPero);
            groupBox1.Controls.Add(this.bZapazi);
            groupBox1.Controls.Add(this.eBelejki);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(this.cbTip);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(this.eSuma);
            groupBox1.Controls.Add(label2);
            groupBox1.Location = new System.Drawing.Point(3, 201);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(443, 74);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Възстановяване на сума";
            // 
            // ckbZapisSchet
            // 
            this.ckbZapisSchet.AutoSize = true;
            this.ckbZapisSchet.Enabled = false;
            this.ckbZapisSchet.Location = new System.Drawing.Point(229, 49);
            this.ckbZapisSchet.Name = "ckbZapisSchet";
            this.ckbZapisSchet.Size = new System.Drawing.Size(127, 17);
            this.ckbZapisSchet.TabIndex = 9;
            this.ckbZapisSchet.Text = "Запис в счетоводна";
            this.ckbZapisSchet.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(7, 50);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(51, 13);
            label5.TabIndex = 8;
            label5.Text = "По перо:";
            // 
            // cbPero
            // 
            this.cbPero.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPero.Enabled = false;
            this.cbPero.FormattingEnabled = true;
            this.cbPero.Location = new System.Drawing.Point(64, 47);
            this.cbPero.Name = "cbPero";
            this.cbPero.Size = new System.Drawing.Size(159, 21);
            this.cbPero.TabIndex = 7;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(362, 45);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 6;
            this.bZapazi.Text = "Запис";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // eBelejki
            // 
            this.eBelejki.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eBelejki.Location = new System.Drawing.Point(301, 19);
            this.eBelejki.MaxLength = 100;
            this.eBelejki.Name = "eBelejki";
            this.eBelejki.Size = new System.Drawing.Size(136, 20);
            this.eBelejki.TabIndex = 5;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(240, 22);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(55, 13);
            label4.TabIndex = 4;
            label4.Text = "Бележки:";
            // 
            // cbTip
            // 
            this.cbTip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTip.FormattingEnabled = true;
            this.cbTip.Items.AddRange(new object[] {
            "По ведомост",
            "На каса",
            "По банков път"});
            this.cbTip.Location = new System.Drawing.Point(147, 19);
            this.cbTip.Name = "cbTip";
            this.cbTip.Size = new System.Drawing.Size(87, 21);
            this.cbTip.TabIndex = 3;
            this.cbTip.SelectedIndexChanged += new System.EventHandler(this.cbTip_SelectedIndexChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(112, 22);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(29, 13);
            label3.TabIndex = 2;
            label3.Text = "Тип:";
            // 
            // eSuma
            // 
            this.eSuma.Location = new System.Drawing.Point(48, 19);
            this.eSuma.Name = "eSuma";
            this.eSuma.Size = new System.Drawing.Size(58, 20);
            this.eSuma.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 22);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(36, 13);
            label2.TabIndex = 0;
            label2.Text = "Сума:";
            // 
            // lIme
            // 
            this.lIme.AutoSize = true;
            this.lIme.Location = new System.Drawing.Point(142, 9);
            this.lIme.Name = "lIme";
            this.lIme.Size = new System.Drawing.Size(32, 13);
            this.lIme.TabIndex = 4;
            this.lIme.Text = "Име:";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabMinusi);
            this.tabControl.Controls.Add(this.tabIzravneni);
            this.tabControl.Controls.Add(this.tabDanni);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(457, 304);
            this.tabControl.TabIndex = 0;
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            this.tabControl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabMinusi
            // 
            this.tabMinusi.Controls.Add(this.eIme);
            this.tabMinusi.Controls.Add(this.lIme);
            this.tabMinusi.Controls.Add(this.bPechat);
            this.tabMinusi.Controls.Add(this.lZveno);
            this.tabMinusi.Controls.Add(this.eZveno);
            this.tabMinusi.Controls.Add(this.dgvMinusi);
            this.tabMinusi.Location = new System.Drawing.Point(4, 22);
            this.tabMinusi.Name = "tabMinusi";
            this.tabMinusi.Padding = new System.Windows.Forms.Padding(3);
            this.tabMinusi.Size = new System.Drawing.Size(449, 278);
            this.tabMinusi.TabIndex = 0;
            this.tabMinusi.Text = "Минуси";
            this.tabMinusi.UseVisualStyleBackColor = true;
            // 
            // eIme
            // 
            this.eIme.Location = new System.Drawing.Point(180, 6);
            this.eIme.Name = "eIme";
            this.eIme.Size = new System.Drawing.Size(185, 20);
            this.eIme.TabIndex = 2;
            this.eIme.TextChanged += new System.EventHandler(this.eIme_TextChanged);
            // 
            // bPechat
            // 
            this.bPechat.Location = new System.Drawing.Point(371, 4);
            this.bPechat.Name = "bPechat";
            this.bPechat.Size = new System.Drawing.Size(75, 23);
            this.bPechat.TabIndex = 3;
            this.bPechat.Text = "Печат";
            this.bPechat.UseVisualStyleBackColor = true;
            this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(56, 6);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(80, 20);
            this.eZveno.TabIndex = 1;
            this.eZveno.TextChanged += new System.EventHandler(this.eZveno_TextChanged);
            // 
            // dgvMinusi
            // 
            this.dgvMinusi.AllowUserToAddRows = false;
            this.dgvMinusi.AllowUserToDeleteRows = false;
            this.dgvMinusi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMinusi.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvMinusi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMinusi.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNomer,
            this.colSlNo,
            this.colIme,
            this.colSaldo});
            this.dgvMinusi.Location = new System.Drawing.Point(3, 32);
            this.dgvMinusi.MultiSelect = false;
            this.dgvMinusi.Name = "dgvMinusi";
            this.dgvMinusi.ReadOnly = true;
            this.dgvMinusi.RowHeadersVisible = false;
            this.dgvMinusi.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMinusi.Size = new System.Drawing.Size(443, 243);
            this.dgvMinusi.TabIndex = 0;
            // 
            // colNomer
            // 
            this.colNomer.HeaderText = "№";
            this.colNomer.Name = "colNomer";
            this.colNomer.ReadOnly = true;
            this.colNomer.Width = 40;
            // 
            // colSlNo
            // 
            this.colSlNo.HeaderText = "Сл. №";
            this.colSlNo.Name = "colSlNo";
            this.colSlNo.ReadOnly = true;
            this.colSlNo.Width = 80;
            // 
            // colIme
            // 
            this.colIme.HeaderText = "Име";
            this.colIme.Name = "colIme";
            this.colIme.ReadOnly = true;
            this.colIme.Width = 250;
            // 
            // colSaldo
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "0.00";
            this.colSaldo.DefaultCellStyle = dataGridViewCellStyle2;
            this.colSaldo.HeaderText = "Салдо";
            this.colSaldo.Name = "colSaldo";
            this.colSaldo.ReadOnly = true;
            this.colSaldo.Width = 70;
            // 
            // tabIzravneni
            // 
            this.tabIzravneni.Controls.Add(this.dgvNuli);
            this.tabIzravneni.Location = new System.Drawing.Point(4, 22);
            this.tabIzravneni.Name = "tabIzravneni";
            this.tabIzravneni.Size = new System.Drawing.Size(449, 278);
            this.tabIzravneni.TabIndex = 4;
            this.tabIzravneni.Text = "Изравнени минуси";
            this.tabIzravneni.UseVisualStyleBackColor = true;
            // 
            // dgvNuli
            // 
            this.dgvNuli.AllowUserToAddRows = false;
            this.dgvNuli.AllowUserToDeleteRows = false;
            this.dgvNuli.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvNuli.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvNuli.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNuli.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
            this.dgvNuli.Location = new System.Drawing.Point(3, 31);
            this.dgvNuli.MultiSelect = false;
            this.dgvNuli.Name = "dgvNuli";
            this.dgvNuli.ReadOnly = true;
            this.dgvNuli.RowHeadersVisible = false;
            this.dgvNuli.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvNuli.Size = new System.Drawing.Size(443, 243);
            this.dgvNuli.TabIndex = 5;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "№";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Сл. №";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 80;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Име";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 250;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "0.00";
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn4.HeaderText = "Салдо";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 70;
            // 
            // tabDanni
            // 
            this.tabDanni.Controls.Add(this.eSlujitel);
            this.tabDanni.Controls.Add(groupBox1);
            this.tabDanni.Controls.Add(this.dgvDanni);
            this.tabDanni.Location = new System.Drawing.Point(4, 22);
            this.tabDanni.Name = "tabDanni";
            this.tabDanni.Padding = new System.Windows.Forms.Padding(3);
            this.tabDanni.Size = new System.Drawing.Size(449, 278);
            this.tabDanni.TabIndex = 3;
            this.tabDanni.Text = "Данни служител";
            this.tabDanni.UseVisualStyleBackColor = true;
            // 
            // eSlujitel
            // 
            this.eSlujitel.Location = new System.Drawing.Point(3, 3);
            this.eSlujitel.Name = "eSlujitel";
            this.eSlujitel.ReadOnly = true;
            this.eSlujitel.Size = new System.Drawing.Size(443, 20);
            this.eSlujitel.TabIndex = 2;
            // 
            // dgvDanni
            // 
            this.dgvDanni.AllowUserToAddRows = false;
            this.dgvDanni.AllowUserToDeleteRows = false;
            this.dgvDanni.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDanni.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvDanni.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDanni.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMesec,
            this.colSuma,
            this.colTip,
            this.colBelejki});
            this.dgvDanni.ContextMenuStrip = this.contextMenu;
            this.dgvDanni.Location = new System.Drawing.Point(3, 29);
            this.dgvDanni.MultiSelect = false;
            this.dgvDanni.Name = "dgvDanni";
            this.dgvDanni.ReadOnly = true;
            this.dgvDanni.RowHeadersVisible = false;
            this.dgvDanni.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDanni.Size = new System.Drawing.Size(443, 166);
            this.dgvDanni.TabIndex = 0;
            // 
            // colMesec
            // 
            dataGridViewCellStyle6.Format = "MM-yyyy";
            this.colMesec.DefaultCellStyle = dataGridViewCellStyle6;
            this.colMesec.HeaderText = "Месец";
            this.colMesec.Name = "colMesec";
            this.colMesec.ReadOnly = true;
            this.colMesec.Width = 80;
            // 
            // colSuma
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "0.00";
            this.colSuma.DefaultCellStyle = dataGridViewCellStyle7;
            this.colSuma.HeaderText = "Сума";
            this.colSuma.Name = "colSuma";
            this.colSuma.ReadOnly = true;
            this.colSuma.Width = 70;
            // 
            // colTip
            // 
            this.colTip.HeaderText = "Тип";
            this.colTip.Name = "colTip";
            this.colTip.ReadOnly = true;
            this.colTip.Width = 150;
            // 
            // colBelejki
            // 
            this.colBelejki.HeaderText = "Бележки";
            this.colBelejki.Name = "colBelejki";
            this.colBelejki.ReadOnly = true;
            this.colBelejki.Width = 140;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIztrii});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(115, 26);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // menuIztrii
            // 
            this.menuIztrii.Name = "menuIztrii";
            this.menuIztrii.Size = new System.Drawing.Size(114, 22);
            this.menuIztrii.Text = "Изтрий";
            this.menuIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
            // 
            // FrmNadvzetiSumi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 304);
            this.Controls.Add(this.tabControl);
            this.Name = "FrmNadvzetiSumi";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Надвзети суми";
            this.Load += new System.EventHandler(this.FrmNadvzetiSumi_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabMinusi.ResumeLayout(false);
            this.tabMinusi.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMinusi)).EndInit();
            this.tabIzravneni.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvNuli)).EndInit();
            this.tabDanni.ResumeLayout(false);
            this.tabDanni.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDanni)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// kad_id of the employee whose history, repayments and deletions the employee tab works
		/// on. Only tabControl_Selecting sets it.
		/// </summary>
		private int selectedKadID;
		#region Конструктор
		public FrmNadvzetiSumi()
		{
			InitializeComponent();
			// -1 means no employee picked, and the employee tab refuses to open.
			selectedKadID = -1;
			nastr = new NastroikiMinusi();
		}
		#endregion
	
		private void FrmNadvzetiSumi_Load(object sender, EventArgs e)
		{
			// Empty filter boxes at load, so every employee with a nonzero total is listed.
			ZarediMinusi(dgvMinusi, false);
			// The accounting-code choices are the Pero.udrajki entries of type
			// PERO_UDRAGENO_VZEMANE.
			PeroCollection peraCol = new PeroCollection(Pero.udrajki.Values, false);
			peraCol.PeraPoTip(TIP_PERO.PERO_UDRAGENO_VZEMANE).PopalniSpisak(cbPero.Items);
			// 0 means no code saved. Items are found by their prefix: code 7 becomes "  7.".
			if(nastr.kodPero != 0)
				cbPero.SelectedIndex = cbPero.FindString(string.Format("{0,3}.", nastr.kodPero));
		}

		/// <summary>
		/// Lists employees whose entries for the working month sum to zero (bNuli) or to anything
		/// else. Code and name match as prefixes, so empty filters list everyone.
		/// </summary>
		private void ZarediMinusi(DataGridView dgv, bool bNuli)
		{
			// Cleared first, because every filter keystroke calls this again and rows would
			// otherwise pile up.
			dgv.Rows.Clear();
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlComm = new SqlCommand();
			sqlComm.Connection = conn;
			// Joins kadri at the working month so each employee's entries fold into one grouped
			// row. The date is inlined as MM-dd-yyyy text. Typing "12" in eZveno keeps service
			// numbers such as "1203", and an empty box becomes the pattern '%', which matches all.
			sqlComm.CommandText = string.Format("select ns.kad_id, k_ime, k_slno, sum(ns_suma) from nadvzeti_sumi ns, kadri k where k.kad_id = ns.kad_id and k.kad_id in (select kad_id from kadri where k_slno like @zveno + '%' and k_ime like @ime + '%' and k_data_promqna = '{0}') and k.k_data_promqna = '{0}' group by ns.kad_id, k_ime, k_slno", Global.rabMesec.ToString("MM-dd-yyyy"));
			sqlComm.Parameters.AddWithValue("@zveno", eZveno.Text);
			sqlComm.Parameters.AddWithValue("@ime", eIme.Text);
			// HAVING has to follow GROUP BY, so it is appended last. A total of 0.00 lands only in
			// the zero list and anything else only in the outstanding list.
			if(bNuli)
				sqlComm.CommandText += " having sum(ns_suma) = 0";
			else
				sqlComm.CommandText += " having sum(ns_suma) <> 0";
			try
			{
				conn.Open();
				// Reader columns are 0 kad_id, 1 k_ime, 2 k_slno, 3 the summed amount. Grid column
				// 1 gets the number and column 2 the name.
				SqlDataReader sqlReader = sqlComm.ExecuteReader();
				int redchislo = 0;
				int indexRed;

				decimal totalSaldo = 0;
				while(sqlReader.Read())
				{
					indexRed = dgv.Rows.Add();
					// Row numbers start at 1. The total row gets none.
					dgv[0, indexRed].Value = ++redchislo;
					dgv[1, indexRed].Value = sqlReader[2].ToString();
					dgv[2, indexRed].Value = sqlReader[1].ToString();
					dgv[3, indexRed].Value = sqlReader[3];
					// The int kad_id on Tag is what tabControl_Selecting reads to pick the
					// employee.
					dgv.Rows[indexRed].Tag = (int)sqlReader[0];
					// For example, totals of 10.50 and -3.00 put 7.50 in the total row.
					totalSaldo += (decimal)sqlReader[3];
				}
				// A total row is always added, even to an empty list. It carries no Tag, which
				// keeps it from being picked as an employee.
				indexRed = dgv.Rows.Add();
				dgv[1, indexRed].Value = "Общо:";
				dgv[3, indexRed].Value = totalSaldo;
			}
			catch(Exception e)
			{
				// Rows added before an error stay in the grid. The connection is closed in finally
				// either way.
				MessageBox.Show(this, e.Message, "FrmNadvzetiSumi::ZarediMinusi", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The employee tab keeps the filters where they are and shows only that employee's
			// history.
			if(tabControl.SelectedTab == tabDanni)
			{
				ZarediDanni();
				return;
			}

			// One set of filter boxes serves both lists; it is moved onto whichever list tab is
			// shown.
			eZveno.Parent = eIme.Parent = lZveno.Parent = lIme.Parent = tabControl.SelectedTab;
			// Reloading on every visit makes the lists reflect changes made on the employee tab.
			if(tabControl.SelectedTab == tabMinusi)
				ZarediMinusi(dgvMinusi, false);
			else
				ZarediMinusi(dgvNuli, true);
		}

		/// <summary>
		/// Wired to both Selecting and Deselecting. Deselecting fires first, so the employee picked
		/// on the list being left is stored before Selecting checks it for the employee tab.
		/// </summary>
		private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
		{
			switch(e.Action)
			{
				case TabControlAction.Selecting:
					if(e.TabPage == tabDanni && selectedKadID == -1)
					{
						MessageBox.Show(this, "Не сте избрали служител!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						e.Cancel = true;
					}
					break;
				case TabControlAction.Deselecting:
					// The total row has no Tag, so leaving a list with it (or nothing) selected
					// resets the choice to -1 and blocks the employee tab.
					if(e.TabPage == tabMinusi && dgvMinusi.SelectedRows.Count > 0 && dgvMinusi.SelectedRows[0].Tag != null)
					{
						selectedKadID = (int)dgvMinusi.SelectedRows[0].Tag;
						// eSlujitel shows "service number, name", taken from grid columns 1 and 2.
						eSlujitel.Text = dgvMinusi.SelectedRows[0].Cells[1].Value.ToString() + ", " + dgvMinusi.SelectedRows[0].Cells[2].Value.ToString();
						break;
					}
					if(e.TabPage == tabIzravneni && dgvNuli.SelectedRows.Count > 0 && dgvNuli.SelectedRows[0].Tag != null)
					{
						selectedKadID = (int)dgvNuli.SelectedRows[0].Tag;
						eSlujitel.Text = dgvNuli.SelectedRows[0].Cells[1].Value.ToString() + ", " + dgvNuli.SelectedRows[0].Cells[2].Value.ToString();
						break;
					}

					selectedKadID = -1;
					break;
			}
		}

		/// <summary>
		/// Newest month first. The last row is always the balance, and the delete menu relies on
		/// that.
		/// </summary>
		private void ZarediDanni()
		{
			dgvDanni.Rows.Clear();
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlComm = new SqlCommand();
			sqlComm.Connection = conn;
			// Unlike the lists, this query has no month filter, so entries from every month are
			// shown.
			sqlComm.CommandText = string.Format("select ns_mesec, ns_suma, ns_tip, ns_belejki from nadvzeti_sumi where kad_id = {0} order by ns_mesec desc", selectedKadID);
			try
			{
				conn.Open();
				SqlDataReader sqlReader = sqlComm.ExecuteReader();
				int indexRed;
				decimal totalSaldo = 0;

				while(sqlReader.Read())
				{
					indexRed = dgvDanni.Rows.Add();
					// The month stays in the cell as the DateTime that was read. The column
					// formats it as MM-yyyy, and menuIztrii_Click casts it back.
					dgvDanni[0, indexRed].Value = sqlReader[0];
					dgvDanni[1, indexRed].Value = sqlReader[1];
					dgvDanni[3, indexRed].Value = sqlReader[3];
					// These texts are matched back to TipMinus when deleting, so both lists of
					// strings must stay identical.
					switch((Minus.TipMinus)(byte)sqlReader[2])
					{
						case Minus.TipMinus.NadvzetaSuma:
							dgvDanni[2, indexRed].Value = "Надвзета сума";
							break;
						case Minus.TipMinus.VazstanovenaSumaBanka:
							dgvDanni[2, indexRed].Value = "Възстановена по банков път";
							break;
						case Minus.TipMinus.VazstanovenaSumaKasa:
							dgvDanni[2, indexRed].Value = "Възстановена на каса";
							break;
						case Minus.TipMinus.VazstanovenaSumaVed:
							dgvDanni[2, indexRed].Value = "Възстановена по ведомост";
							break;
					}
					// For example, entries of -50.00 and 20.00 give a balance of -30.00.
					totalSaldo += (decimal)sqlReader[1];
				}
				indexRed = dgvDanni.Rows.Add();
				// This text in the month cell marks the balance row. contextMenu_Opening excludes
				// it by position.
				dgvDanni[0, indexRed].Value = "Салдо:";
				dgvDanni[1, indexRed].Value = totalSaldo;
			}
			catch(Exception e)
			{
				MessageBox.Show(this, e.Message, "FrmNadvzetiSumi::ZarediDanni", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}

		private void eZveno_TextChanged(object sender, EventArgs e)
		{
			// Each keystroke in either filter box runs a fresh query for the list tab that
			// currently holds the boxes.
			if(tabControl.SelectedTab == tabMinusi)
				ZarediMinusi(dgvMinusi, false);
			else
				ZarediMinusi(dgvNuli, true);
		}

		private void eIme_TextChanged(object sender, EventArgs e)
		{
			if(tabControl.SelectedTab == tabMinusi)
				ZarediMinusi(dgvMinusi, false);
			else
				ZarediMinusi(dgvNuli, true);
		}

		private void bZapazi_Click(object sender, EventArgs e)
		{
			decimal suma;
			// decimal.TryParse uses the current culture. Text such as "abc" or "0" is rejected,
			// but negative amounts pass.
			if(!decimal.TryParse(eSuma.Text, out suma) || suma == 0)
			{
				MessageBox.Show(this, "Невалидна сума!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				eSuma.Focus();
				return;
			}
			// A type must be chosen before saving.
			if(cbTip.SelectedIndex == -1)
			{
				MessageBox.Show(this, "Не сте избрали как е възстановена сумата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cbTip.Focus();
				return;
			}
			// The code is required only when the accounting box is ticked.
			if(ckbZapisSchet.Checked && cbPero.SelectedIndex == -1)
			{
				MessageBox.Show(this, "Не сте избрали перо, по което да се въведе сумата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				cbPero.Focus();
				return;
			}

			// cbTip item order must follow TipMinus numbering, since index 0 becomes value 1.
			Minus m = new Minus(selectedKadID, Global.rabMesec, suma, (Minus.TipMinus)(cbTip.SelectedIndex + 1), eBelejki.Text);
			// The accounting line is written only after the repayment is stored. If that write
			// fails, the repayment stays.
			if(m.DobaviDB())
			{
				if(ckbZapisSchet.Checked)
				{
					// SelectedItem is cast to Pero, the item type that PopalniSpisak put into
					// cbPero.
					DobaviPeroSchet(selectedKadID, (Pero)cbPero.SelectedItem, suma);
					// The chosen code is saved so the next load preselects it.
					nastr.kodPero = ((Pero)cbPero.SelectedItem).kodPero;
					nastr.Zapazvane();
				}

				eSuma.Text = eBelejki.Text = "";
				// Setting -1 fires cbTip_SelectedIndexChanged, which unticks and disables the
				// accounting box again.
				cbTip.SelectedIndex = -1;

				// Only the history is reloaded here. The lists reload when their tab is shown
				// again.
				ZarediDanni();
			}
		}

		/// <summary>
		/// Needs this month's accounting entry with sbor_sch = 0. Without one, the null result
		/// fails the int cast, the error is shown and nothing is written. An existing line for the
		/// same code gets this amount in place of its old one.
		/// </summary>
		private void DobaviPeroSchet(int selectedKadID, Pero pero, decimal suma)
		{
			// The selectedKadID parameter hides the field of the same name.
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlComm = new SqlCommand();
			sqlComm.Connection = conn;
			sqlComm.CommandText = string.Format("select schet_id from schetovodna where rab_mesec = '{0}' and kad_id = {1} and sbor_sch = 0", Global.rabMesec.ToString("MM-dd-yyyy"), selectedKadID);
			try
			{
				conn.Open();
				int schetoID;
				// ExecuteScalar returns the first column of the first row, so with several such
				// entries only the first one's schet_id is used.
				schetoID = (int)sqlComm.ExecuteScalar();

                // Invariant culture always gives a '.' decimal point in the SQL text, so 12,50
                // typed under a comma locale is sent as 12.50. The line is keyed by pero.peroId,
                // not by the code.
                sqlComm.CommandText = string.Format("if exists(select id from schet_pera where schet_id = {0} and pero_id = {1}) update schet_pera set double1 = {2} where schet_id = {0} and pero_id = {1} else insert into schet_pera (pero_id, schet_id, double1) values ({1}, {0}, {2})", schetoID, pero.peroId, suma.ToString(System.Globalization.CultureInfo.InvariantCulture));
				sqlComm.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				MessageBox.Show(this, e.Message, "FrmNadvzetiSumi::DobaviPeroSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}

			// Only when this employee is the one held globally, its accounting data is reloaded
			// and any open FrmSchetovodna is refreshed, with bOpresniFormi raised just during that
			// call.
			if(Global.kad.kadID == selectedKadID)
			{
				Global.kad.schet = new SchetovodnaCollection(Global.kad);
				if(Application.OpenForms["FrmSchetovodna"] != null)
				{
					Global.bOpresniFormi = true;
					Application.OpenForms["FrmSchetovodna"].Refresh();
					Global.bOpresniFormi = false;
				}
			}
		}

		/// <summary>
		/// Removes this month's schet_pera lines whose pero has the given pero_kod and pero_fl_nach
		/// = 0, in any of the employee's accounting entries for the month. Unlike DobaviPeroSchet,
		/// it does not filter on sbor_sch.
		/// </summary>
		private void IztriiPeroSchet(int selectedKadID, int pero_kod)
		{
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlComm = new SqlCommand();
			sqlComm.Connection = conn;
			try
			{
				conn.Open();
				sqlComm.CommandText = string.Format("select id from schet_pera where schet_id in (select schet_id from schetovodna where rab_mesec = '{0}' and kad_id = {1}) and pero_id in (select pero_id from pera where pero_kod = {2} and pero_fl_nach = 0)", Global.rabMesec.ToString("MM-dd-yyyy"), selectedKadID, pero_kod);
				// Asks only when a matching line exists. Declining leaves it.
				if(sqlComm.ExecuteScalar() == null || MessageBox.Show(this, "За служителя има въведено перо по код " + Pero.udrajki[pero_kod].palnoIme + ".\nИскате ли да го изтриете?", "Изтриване възстановена сума", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;

				// Every matching line is deleted, not just one.
				sqlComm.CommandText = string.Format("delete from schet_pera where schet_id in (select schet_id from schetovodna where rab_mesec = '{0}' and kad_id = {1}) and pero_id in (select pero_id from pera where pero_kod = {2} and pero_fl_nach = 0)", Global.rabMesec.ToString("MM-dd-yyyy"), selectedKadID, pero_kod);
				sqlComm.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				MessageBox.Show(this, e.Message, "FrmNadvzetiSumi::DobaviPeroSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}

			// Same reload and refresh of FrmSchetovodna as in DobaviPeroSchet.
			if(Global.kad.kadID == selectedKadID)
			{
				Global.kad.schet = new SchetovodnaCollection(Global.kad);
				if(Application.OpenForms["FrmSchetovodna"] != null)
				{
					Global.bOpresniFormi = true;
					Application.OpenForms["FrmSchetovodna"].Refresh();
					Global.bOpresniFormi = false;
				}
			}
		}

		private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Delete is offered for one real entry only, never for the balance row.
			menuIztrii.Enabled = dgvDanni.SelectedRows.Count == 1 && dgvDanni.SelectedRows[0].Index != dgvDanni.Rows.Count - 1;
		}

		private void menuIztrii_Click(object sender, EventArgs e)
		{
			if(MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете избрания запис?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			int rowIndex = dgvDanni.SelectedRows[0].Index;
			// This default stands when the type text matches none of the cases below.
			Minus.TipMinus tipMinus = Minus.TipMinus.NadvzetaSuma;
			switch(dgvDanni[2, rowIndex].Value.ToString())
			{
				case "Надвзета сума":
					tipMinus = Minus.TipMinus.NadvzetaSuma;
					break;
				case "Възстановена по банков път":
					tipMinus = Minus.TipMinus.VazstanovenaSumaBanka;
					break;
				case "Възстановена на каса":
					tipMinus = Minus.TipMinus.VazstanovenaSumaKasa;
					break;
				case "Възстановена по ведомост":
					tipMinus = Minus.TipMinus.VazstanovenaSumaVed;
					break;
			}
			// The month cell still holds the DateTime read from the database, so the cast works.
			// The entry is identified by employee, month and type.
			Minus m = new Minus(selectedKadID, (DateTime)dgvDanni[0, rowIndex].Value, 0, tipMinus, "");
			// Accounting cleanup follows only a successful delete. It runs only for the payroll
			// type, the only type bZapazi_Click can post. It uses the remembered kodPero, so it
			// targets the line under that code.
			if(m.IztriiDB())
			{
				if(tipMinus == Minus.TipMinus.VazstanovenaSumaVed)
					IztriiPeroSchet(selectedKadID, nastr.kodPero);
				ZarediDanni();
			}
		}

		/// <summary>
		/// Compares the displayed text, so renaming the "По ведомост" item would leave accounting
		/// posting permanently disabled.
		/// </summary>
		private void cbTip_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Only a payroll repayment can go to accounting. Choosing it ticks the box, and any
            // other type clears it.
            cbPero.Enabled = ckbZapisSchet.Enabled = ckbZapisSchet.Checked = cbTip.Text == "По ведомост";
		}

		private void bPechat_Click(object sender, EventArgs e)
		{
			// A relative name, so the report is written to the process's current directory and
			// overwritten on each print.
			string fileName = "Minusi.ref";
            // The heading uses the eZveno filter text, and the month is formatted as "MMM, yyyyг."
            // under the current culture.
            string naslov = string.Format("\r\n{0}\r\nНадвзети суми за  месец {1}\r\n", Podelenie.ImePodelenie(eZveno.Text, Global.rabMesec, true), Global.rabMesec.ToString("MMM, yyyyг."));
			FunkciiControli.PechatDataGridView(dgvMinusi, fileName, naslov, "", true);

			// The report file is read back as Windows-1251. It prints the outstanding list as
			// filtered, including its total row.
			FrmDocument frm = new FrmDocument(fileName, System.Text.Encoding.GetEncoding(1251));
			// The viewer opens as a child of the same MDI parent as this form.
			frm.MdiParent = this.MdiParent;
			frm.Text = fileName;
			frm.Show();
		}

		/// <summary>
		/// Also reloads the data on the current tab.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();

			// The handler ignores both arguments. On a list tab it also moves the filter boxes
			// onto the current tab before reloading.
			tabControl_SelectedIndexChanged(tabControl, new EventArgs());
		}
    }
}
