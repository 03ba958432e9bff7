/*
 * A settings dialog for the fields of a personnel card, one section at a time: adding, renaming,
 * deleting, hiding, renumbering and linking fields to a source. Load reads every field into
 * clVsichkiPoleta, moves the shown section's fields into clTekPoleta and fills lstPoleta from it,
 * so list rows and collection entries share one order. Most handlers rely on that order and look a
 * field up by code and section. Each change is written per field through DobaviDB, ObnoviDB or
 * IztriiDB, while the +/- renumbering runs its writes in one SQL transaction. Every list refill
 * must set bInit around PopalniListView, and bPromqnaPoleta tells the close handler to reload the
 * global field set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Zaplati
{
	using ZPClasses;
	using ZPGlobal;

	/// <summary>
	/// Settings form for the fields of one card section at a time. Fields of the shown section sit
	/// in clTekPoleta and all the others in clVsichkiPoleta, so each loaded field is in exactly one
	/// of the two.
	/// </summary>
	public class FrmLSConfig : Form
	{
		/// <summary>
		/// Built with the true argument in Load and split in every section switch; bIzberi_Click
		/// also adds picked fields of other sections here.
		/// </summary>
		private LS_poleCollection clVsichkiPoleta;
		private LS_poleCollection clTekPoleta;
		/// <summary>
		/// Text typed so far for the quick search; PressTimer clears it after a pause.
		/// </summary>
		private string sZaTarsene;
		/// <summary>
		/// Row index where the next search starts; -1 means no search yet, and Load resets it.
		/// </summary>
		private int tarseneIx;
		/// <summary>
		/// Section now shown; together with a code it keys every lookup in clTekPoleta and decides
		/// where new fields go.
		/// </summary>
		private LKartoni tekDanni;
		/// <summary>
		/// Step used by the +/- buttons; it follows nudStypka.
		/// </summary>
		private int stypka;
		/// <summary>
		/// True only while the list is being refilled.
		/// </summary>
		private bool bInit;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.ListView lstPoleta;
		private System.Windows.Forms.ColumnHeader columnKod;
		private System.Windows.Forms.ColumnHeader columnIme;
		private System.Windows.Forms.ColumnHeader columnTip;
		private System.Windows.Forms.TextBox eKod;
		private System.Windows.Forms.TextBox eIme;
		private System.Windows.Forms.ComboBox cbTip;
		private System.Windows.Forms.Button bIztrii;
		private System.Windows.Forms.Button bZapazi;
		private System.Windows.Forms.ContextMenuStrip popMenu;
		private System.Windows.Forms.ToolStripMenuItem menuIztrii;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuTarsene;
		private System.Windows.Forms.ToolStripTextBox eTarsene;
		private System.Windows.Forms.Timer PressTimer;
		private System.Windows.Forms.Button bIzberi;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox eNachKod;
		private System.Windows.Forms.Button bKadri;
		private System.Windows.Forms.Button bPO;
		private System.Windows.Forms.Button bStariSumi;
		private System.Windows.Forms.Button bSchet;
		private System.Windows.Forms.Button bNasochi;
		private ColumnHeader columnSkrito;
		private Button bOK;
		/// <summary>
		/// Set after a change is made; bZatvori_Click reads it.
		/// </summary>
		private bool bPromqnaPoleta;
		private ToolTip toolTip;
		private NumericUpDown nudStypka;
		private Button bDec;
		private Button bInc;
        private HelpProvider hlpLSConfig;
		private Button bHelp;

		/// <summary>
		/// Keeps the designer defaults: OK hidden and disabled, and the hidden-state column shown.
		/// </summary>
		public FrmLSConfig()
		{
			InitializeComponent();
		}

        /// <summary>
        /// pokaji_ok selects pick mode, in which the checkboxes can't be changed (see
        /// lstPoleta_ItemCheck).
        /// </summary>
        public FrmLSConfig(bool pokaji_ok)
		{
			InitializeComponent();
			// The hidden-state column is collapsed in this mode.
			columnSkrito.Width = 0;
			// OK is shown only when the form is used to pick fields, and then Enter confirms the
			// pick.
			bOK.Enabled = bOK.Visible = pokaji_ok;
			if (pokaji_ok)
				AcceptButton = bOK;
		}

		/// <summary>
		/// Tags of the selected rows; an empty array when nothing is selected.
		/// </summary>
		public LS_pole[] izbraniPoleta
		{
			get
			{
				// Order follows lstPoleta.SelectedItems, which is the row order.
				List<LS_pole> polSpisak = new List<LS_pole>();
				foreach (ListViewItem item in lstPoleta.SelectedItems)
				{
					polSpisak.Add((LS_pole)item.Tag);
				}
				return polSpisak.ToArray();
			}
		}
		
		#region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Panel panel1;
			Panel panel2;
			this.bInc = new Button();
			this.nudStypka = new NumericUpDown();
			this.bDec = new Button();
			this.bNasochi = new Button();
			this.bPO = new Button();
			this.bStariSumi = new Button();
			this.bSchet = new Button();
			this.bKadri = new Button();
			this.eNachKod = new TextBox();
			this.label1 = new Label();
			this.bIzberi = new Button();
			this.bIztrii = new Button();
			this.bZapazi = new Button();
			this.lstPoleta = new ListView();
			this.columnSkrito = new System.Windows.Forms.ColumnHeader();
			this.columnKod = new System.Windows.Forms.ColumnHeader();
			this.columnIme = new System.Windows.Forms.ColumnHeader();
			this.columnTip = new System.Windows.Forms.ColumnHeader();
			this.popMenu = new ContextMenuStrip(components);
			this.menuIztrii = new ToolStripMenuItem();
			this.menuTarsene = new ToolStripMenuItem();
			this.eTarsene = new ToolStripTextBox();
			this.toolStripMenuItem1 = new ToolStripSeparator();
			this.cbTip = new ComboBox();
			this.eIme = new TextBox();
			this.eKod = new TextBox();
			this.bZatvori = new Button();
			this.PressTimer = new System.Windows.Forms.Timer(this.components);
			this.bOK = new Button();
			this.toolTip = new ToolTip(this.components);
			this.hlpLSConfig = new System.Windows.Forms.HelpProvider();
			this.bHelp = new Button();

			panel1 = new Panel();
			panel2 = new Panel();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudStypka)).BeginInit();
			this.popMenu.SuspendLayout();
			SuspendLayout();

			// 
			// panel1
			// 
			panel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right)));
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(this.bInc);
			panel1.Controls.Add(this.nudStypka);
			panel1.Controls.Add(this.bDec);
			panel1.Controls.Add(this.bNasochi);
			panel1.Controls.Add(panel2);
			panel1.Controls.Add(this.bPO);
			panel1.Controls.Add(this.bStariSumi);
			panel1.Controls.Add(this.bSchet);
			panel1.Controls.Add(this.bKadri);
			panel1.Controls.Add(this.eNachKod);
			panel1.Controls.Add(this.label1);
			panel1.Controls.Add(this.bIzberi);
			panel1.Controls.Add(this.bIztrii);
			panel1.Controls.Add(this.bZapazi);
			panel1.Controls.Add(this.lstPoleta);
			panel1.Controls.Add(this.cbTip);
			panel1.Controls.Add(this.eIme);
			panel1.Controls.Add(this.eKod);
			panel1.Location = new System.Drawing.Point(12, 12);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(408, 442);
			panel1.TabIndex = 5;
			// 
			// bInc
			// 
			this.bInc.Location = new System.Drawing.Point(255, 383);
			this.bInc.Name = "bInc";
			this.bInc.Size = new System.Drawing.Size(33, 23);
			this.bInc.TabIndex = 18;
			this.bInc.Text = "+";
			this.bInc.UseVisualStyleBackColor = true;
			this.bInc.Click += new System.EventHandler(this.bInc_Click);
			// 
			// nudStypka
			// 
			this.nudStypka.Location = new System.Drawing.Point(331, 386);
			this.nudStypka.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.nudStypka.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudStypka.Name = "nudStypka";
			this.nudStypka.Size = new System.Drawing.Size(70, 20);
			this.nudStypka.TabIndex = 17;
			this.nudStypka.TextAlign = HorizontalAlignment.Right;
			this.nudStypka.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudStypka.ValueChanged += new System.EventHandler(this.nudStypka_ValueChanged);
			// 
			// bDec
			// 
			this.bDec.Location = new System.Drawing.Point(292, 383);
			this.bDec.Name = "bDec";
			this.bDec.Size = new System.Drawing.Size(33, 23);
			this.bDec.TabIndex = 16;
			this.bDec.Text = "-";
			this.bDec.UseVisualStyleBackColor = true;
			this.bDec.Click += new System.EventHandler(this.bDec_Click);
			// 
			// bNasochi
			// 
			this.bNasochi.Location = new System.Drawing.Point(377, 40);
			this.bNasochi.Name = "bNasochi";
			this.bNasochi.Size = new System.Drawing.Size(24, 20);
			this.bNasochi.TabIndex = 15;
			this.bNasochi.Text = "...";
			this.toolTip.SetToolTip(this.bNasochi, "Насочване към номенклатура");
			this.bNasochi.UseVisualStyleBackColor = true;
			this.bNasochi.Click += new System.EventHandler(this.bNasochi_Click);
			// 
			// panel2
			// 
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel2.Location = new System.Drawing.Point(52, 32);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(301, 1);
			panel2.TabIndex = 14;
			// 
			// bPO
			// 
			this.bPO.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.bPO.FlatStyle = FlatStyle.Popup;
			this.bPO.Location = new System.Drawing.Point(277, 3);
			this.bPO.Name = "bPO";
			this.bPO.Size = new System.Drawing.Size(76, 23);
			this.bPO.TabIndex = 13;
			this.bPO.Text = "ПО";
			this.bPO.UseVisualStyleBackColor = true;
			this.bPO.Click += new System.EventHandler(this.bPO_Click);
			// 
			// bStariSumi
			// 
			this.bStariSumi.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.bStariSumi.FlatStyle = FlatStyle.Popup;
			this.bStariSumi.Location = new System.Drawing.Point(202, 3);
			this.bStariSumi.Name = "bStariSumi";
			this.bStariSumi.Size = new System.Drawing.Size(76, 23);
			this.bStariSumi.TabIndex = 12;
			this.bStariSumi.Text = "Стари суми";
			this.bStariSumi.UseVisualStyleBackColor = true;
			this.bStariSumi.Click += new System.EventHandler(this.bStariSumi_Click);
			// 
			// bSchet
			// 
			this.bSchet.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.bSchet.FlatStyle = FlatStyle.Popup;
			this.bSchet.Location = new System.Drawing.Point(127, 3);
			this.bSchet.Name = "bSchet";
			this.bSchet.Size = new System.Drawing.Size(76, 23);
			this.bSchet.TabIndex = 11;
			this.bSchet.Text = "Счетоводна";
			this.bSchet.UseVisualStyleBackColor = true;
			this.bSchet.Click += new System.EventHandler(this.bSchet_Click);
			// 
			// bKadri
			// 
			this.bKadri.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.bKadri.FlatStyle = FlatStyle.Flat;
			this.bKadri.Location = new System.Drawing.Point(52, 3);
			this.bKadri.Name = "bKadri";
			this.bKadri.Size = new System.Drawing.Size(76, 23);
			this.bKadri.TabIndex = 10;
			this.bKadri.Text = "Кадър";
			this.bKadri.UseVisualStyleBackColor = true;
			this.bKadri.Click += new System.EventHandler(this.bKadri_Click);
			// 
			// eNachKod
			// 
			this.eNachKod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.eNachKod.Location = new System.Drawing.Point(23, 414);
			this.eNachKod.Name = "eNachKod";
			this.eNachKod.Size = new System.Drawing.Size(50, 20);
			this.eNachKod.TabIndex = 9;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 417);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(21, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "№:";
			// 
			// bIzberi
			// 
			this.bIzberi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bIzberi.Location = new System.Drawing.Point(79, 412);
			this.bIzberi.Name = "bIzberi";
			this.bIzberi.Size = new System.Drawing.Size(80, 23);
			this.bIzberi.TabIndex = 7;
			this.bIzberi.Text = "Избери поле";
			this.bIzberi.UseVisualStyleBackColor = true;
			this.bIzberi.Click += new System.EventHandler(this.bIzberi_Click);
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bIztrii.Location = new System.Drawing.Point(255, 412);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(70, 23);
			this.bIztrii.TabIndex = 6;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
			// 
			// bZapazi
			// 
			this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bZapazi.Location = new System.Drawing.Point(331, 412);
			this.bZapazi.Name = "bZapazi";
			this.bZapazi.Size = new System.Drawing.Size(70, 23);
			this.bZapazi.TabIndex = 5;
			this.bZapazi.Text = "Запази";
			this.bZapazi.UseVisualStyleBackColor = true;
			this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
			// 
			// lstPoleta
			// 
			this.lstPoleta.CheckBoxes = true;
			this.lstPoleta.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnSkrito,
            this.columnKod,
            this.columnIme,
            this.columnTip});
			this.lstPoleta.ContextMenuStrip = this.popMenu;
			this.lstPoleta.FullRowSelect = true;
			this.lstPoleta.GridLines = true;
			this.lstPoleta.HideSelection = false;
			this.lstPoleta.Location = new System.Drawing.Point(3, 65);
			this.lstPoleta.Name = "lstPoleta";
			this.lstPoleta.Size = new System.Drawing.Size(398, 312);
			this.lstPoleta.TabIndex = 1;
			this.lstPoleta.UseCompatibleStateImageBehavior = false;
			this.lstPoleta.View = System.Windows.Forms.View.Details;
			this.lstPoleta.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstPoleta_ItemChecked);
			this.lstPoleta.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lstPoleta_ColumnWidthChanged);
			this.lstPoleta.SelectedIndexChanged += new System.EventHandler(this.lstPoleta_SelectedIndexChanged);
			this.lstPoleta.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstPoleta_ItemCheck);
			this.lstPoleta.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstPoleta_KeyUp);
			this.lstPoleta.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.lstPoleta_ColumnWidthChanging);
			// 
			// columnSkrito
			// 
			this.columnSkrito.Text = "Скрито";
			this.columnSkrito.Width = 51;
			// 
			// columnKod
			// 
			this.columnKod.Text = "Код";
			this.columnKod.Width = 50;
			// 
			// columnIme
			// 
			this.columnIme.Text = "Наименование";
			this.columnIme.Width = 150;
			// 
			// columnTip
			// 
			this.columnTip.Text = "Тип";
			this.columnTip.Width = 100;
			// 
			// popMenu
			// 
			this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIztrii,
            this.toolStripMenuItem1,
            this.menuTarsene});
			this.popMenu.Name = "popMenu";
			this.popMenu.Size = new System.Drawing.Size(149, 54);
			// 
			// menuIztrii
			// 
			this.menuIztrii.Name = "menuIztrii";
			this.menuIztrii.Size = new System.Drawing.Size(148, 22);
			this.menuIztrii.Text = "Изтрий поле";
			this.menuIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(145, 6);
			// 
			// menuTarsene
			// 
			this.menuTarsene.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eTarsene});
			this.menuTarsene.Name = "menuTarsene";
			this.menuTarsene.Size = new System.Drawing.Size(148, 22);
			this.menuTarsene.Text = "Търсене";
			// 
			// eTarsene
			// 
			this.eTarsene.Name = "eTarsene";
			this.eTarsene.Size = new System.Drawing.Size(100, 21);
			this.eTarsene.Text = "Текст за търсене";
			this.eTarsene.Enter += new System.EventHandler(this.eTarsene_Enter);
			// 
			// cbTip
			// 
			this.cbTip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTip.FormattingEnabled = true;
			this.cbTip.Location = new System.Drawing.Point(269, 39);
			this.cbTip.Name = "cbTip";
			this.cbTip.Size = new System.Drawing.Size(102, 21);
			this.cbTip.TabIndex = 4;
			// 
			// eIme
			// 
			this.eIme.Location = new System.Drawing.Point(110, 39);
			this.eIme.MaxLength = 30;
			this.eIme.Name = "eIme";
			this.eIme.Size = new System.Drawing.Size(153, 20);
			this.eIme.TabIndex = 3;
			this.eIme.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Edit_KeyPress);
			// 
			// eKod
			// 
			this.eKod.Location = new System.Drawing.Point(52, 39);
			this.eKod.Name = "eKod";
			this.eKod.Size = new System.Drawing.Size(52, 20);
			this.eKod.TabIndex = 2;
			this.eKod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Edit_KeyPress);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(345, 460);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(70, 23);
			this.bZatvori.TabIndex = 0;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// PressTimer
			// 
			this.PressTimer.Interval = 300;
			this.PressTimer.Tick += new System.EventHandler(this.PressTimer_Tick);
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.DialogResult = DialogResult.OK;
			this.bOK.Enabled = false;
			this.bOK.Location = new System.Drawing.Point(264, 460);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 6;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Visible = false;
			// 
			// hlpLSConfig
			// 
			this.hlpLSConfig.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.hlpLSConfig.SetHelpKeyword(this.bHelp, "");
			this.bHelp.Location = new System.Drawing.Point(12, 460);
			this.bHelp.Name = "bHelp";
			this.hlpLSConfig.SetShowHelp(this.bHelp, true);
			this.bHelp.Size = new System.Drawing.Size(23, 23);
			this.bHelp.TabIndex = 57;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// FrmLSConfig
			// 
			AcceptButton = this.bZapazi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(432, 495);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(panel1);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.bZatvori);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.hlpLSConfig.SetHelpKeyword(this, "1020");
			this.hlpLSConfig.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.MinimumSize = new System.Drawing.Size(350, 480);
			this.Name = "FrmLSConfig";
			this.hlpLSConfig.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Конфигуриране на личен картон";
			this.Load += new System.EventHandler(this.FrmLSConfig_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLSConfig_FormClosing);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudStypka)).EndInit();
			this.popMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens on the Kadri section, marks its button and grants editing per
		/// Global.prava.LSRedak.
		/// </summary>
		private void FrmLSConfig_Load(object sender, EventArgs e)
		{
			tarseneIx = -1;
			tekDanni = LKartoni.Kadri;
			// The flat button marks the active section; the other three are popup.
			bKadri.FlatStyle = FlatStyle.Flat;
            bSchet.FlatStyle = bStariSumi.FlatStyle = bPO.FlatStyle = FlatStyle.Popup;
		    // Everything is loaded first, then the current section is split off and removed from
		    // the full set. Switching sections later puts it back before splitting again.
		    clVsichkiPoleta = new LS_poleCollection(true);
		    clTekPoleta = clVsichkiPoleta.KartonKadri();
			clVsichkiPoleta.Iztrii(clTekPoleta);
			lstPoleta.Items.Clear();
			// bInit stops lstPoleta_ItemChecked from treating the checkboxes set while filling the
			// list as user hide/show actions.
			bInit = true;
			clTekPoleta.PopalniListView(lstPoleta);
			bInit = false;
			cbTip.Items.Clear();
			// The combo index equals the TipDanni value, which the casts in bZapazi_Click rely on.
			for( int i=0; i<9; i++)
				cbTip.Items.Add(((TipDanni)i).ToString());
			// Without edit rights all editing controls stay disabled.
			bool bIzmBlokirana = Global.prava.LSRedak;
			eKod.Enabled = eIme.Enabled = cbTip.Enabled = bNasochi.Enabled = bIzmBlokirana;
			bIzberi.Enabled = bIztrii.Enabled = bZapazi.Enabled = bIzmBlokirana;
			bInc.Enabled = bDec.Enabled = bIzmBlokirana;
			// ValueChanged fires only on later changes, so the starting step is read here.
			stypka = (int)nudStypka.Value;
		}

		/// <summary>
		/// Runs after a resize that lstPoleta_ColumnWidthChanging allowed.
		/// </summary>
		private void lstPoleta_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			// Keeps the edit boxes aligned under their columns with 3-pixel gaps.
			eKod.Width = columnKod.Width;
			eIme.Left = eKod.Right + 3;
			eIme.Width = columnIme.Width;
			cbTip.Left = eIme.Right + 3;
			cbTip.Width = columnTip.Width;
			bNasochi.Left = cbTip.Right + 3;
		}

		/// <summary>
		/// Sums all column widths with the proposed width put in for the resized column. The new
		/// width is rejected when the sum doesn't fit.
		/// </summary>
		private void lstPoleta_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
		{
			// The hidden-state column keeps its width.
			if (e.ColumnIndex == columnSkrito.Index)
			{
				e.Cancel = true;
				e.NewWidth = columnSkrito.Width;
			}
			// For the hidden-state column the width is already cancelled above, but the sum still
			// runs; it then only confirms the kept width.
			int iNewWidth = 0;
			for(int i=0; i<lstPoleta.Columns.Count; i++)
				if (i == e.ColumnIndex)
					iNewWidth += e.NewWidth;
				else
					iNewWidth += lstPoleta.Columns[i].Width;
			// Rejects a width that would push the edit row past the list. The 6 covers the two
			// 3-pixel gaps before bNasochi. For example, 0 + 50 + 150 + 100 + 24 + 6 = 330 fits in
			// 398.
			if (iNewWidth + bNasochi.Width + 6 > lstPoleta.Width)
			{
				e.Cancel = true;
				e.NewWidth = lstPoleta.Columns[e.ColumnIndex].Width;
			}
		}

		/// <summary>
		/// Saves the edit row: the code in eKod selects add or update within the current section.
		/// </summary>
		private void bZapazi_Click(object sender, EventArgs e)
		{

			// Incomplete input is ignored without a message.
			if (eIme.Text == "" || eKod.Text == "" || cbTip.SelectedIndex == -1)
				return;
			int kod = 0;
			// Non-numeric or negative codes are refused with a warning, and focus goes back to the
			// box.
			if (!int.TryParse(eKod.Text, out kod) || kod < 0)
			{
				MessageBox.Show(this, "Въвели сте некоректен код!",
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				eKod.Focus();
				return;
			}
			// Codes are unique within a card: a miss adds a new field, a hit updates that field.
			LS_pole polePromqna = clTekPoleta[kod, tekDanni];
			if (polePromqna == null)
			{
				// New fields get no flags and no source, so everything stays editable.
				LS_pole poleVyvejdane = new LS_pole(int.Parse(eKod.Text), (TipDanni)cbTip.SelectedIndex, eIme.Text,
					0, tekDanni, null);
				// The list only gets the row when the database insert succeeds.
				if (poleVyvejdane.DobaviDB(null))
					lstPoleta.Items.Insert(clTekPoleta.Dobavi_Sortirane(poleVyvejdane),
											new ListViewItem(new string[] {"", poleVyvejdane.kod.ToString("00000"),
											poleVyvejdane.ime, poleVyvejdane.tip.ToString()}) { Tag = poleVyvejdane });
				else
					MessageBox.Show(this, "Грешка при записването на полето!",
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				if (MessageBox.Show(this, "Сигурни ли сте, че искате да промените полето "+polePromqna.kod+", "+
									polePromqna.ime+"?", this.Text,
									MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
				// Flag bit 2 locks the name and bit 1 locks the type. Locked parts keep their
				// value even if the boxes were edited.
				if ((polePromqna.flags & 2) == 0)
					polePromqna.ime = eIme.Text;
				if ((polePromqna.flags & 1) == 0)
					polePromqna.tip = (TipDanni)cbTip.SelectedIndex;
				if(polePromqna.ObnoviDB(null))
				{
					// List rows and clTekPoleta share one order, so the collection index addresses
					// the row.
					lstPoleta.Items[clTekPoleta.IndexOf(polePromqna)].SubItems[columnKod.Index].Text = eKod.Text;
					lstPoleta.Items[clTekPoleta.IndexOf(polePromqna)].SubItems[columnIme.Index].Text = eIme.Text;
					lstPoleta.Items[clTekPoleta.IndexOf(polePromqna)].SubItems[columnTip.Index].Text = cbTip.Text;
				}
			}
			bPromqnaPoleta = true;
		}

		/// <summary>
		/// Shared by eKod and eIme. Enter saves from either box, so typing a code, name and Enter
		/// is a full add.
		/// </summary>
		private void Edit_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter saves and returns focus to the list.
			if (e.KeyChar == '\r')
			{
				bZapazi_Click(sender, e);
				lstPoleta.Focus();
			}
			else
			{
				// The code box accepts only digits, backspace (8) and '.'. The name box takes
				// anything.
				if (!sender.Equals(eIme))
					if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8 && e.KeyChar != '.')
						e.Handled = true;
			}
		}

		/// <summary>
		/// Delete acts on all selected rows, and only with edit rights.
		/// </summary>
		private void lstPoleta_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && Global.prava.LSRedak)
			{
				bIztrii_Click(sender, e);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Loads the edit row from a single selected row and sets which boxes may be changed from
		/// the field's flags.
		/// </summary>
		private void lstPoleta_SelectedIndexChanged(object sender, EventArgs e)
		{
			bNasochi.Enabled = false;
			if (lstPoleta.SelectedIndices.Count == 0)
			{
				// With nothing selected the edit row is emptied, so a following save is ignored.
				eIme.Text = eKod.Text = cbTip.Text = "";
				cbTip.SelectedIndex = -1;
				return;
			}
			// With several rows selected the edit boxes keep their last values.
			if (lstPoleta.SelectedIndices.Count > 1)
				return;
			ListViewItem item = lstPoleta.SelectedItems[0];
			// FindStringExact works because the combo holds the TipDanni names and the type column
			// shows tip.ToString().
			cbTip.SelectedIndex = cbTip.FindStringExact(item.SubItems[columnTip.Index].Text);
			eKod.Text = item.SubItems[columnKod.Index].Text;
			eIme.Text = item.SubItems[columnIme.Index].Text;
			if ((((LS_pole)item.Tag).flags & 1) > 0)
		       cbTip.Enabled = false;
			else
				cbTip.Enabled = Global.prava.LSRedak;
			if ((((LS_pole)item.Tag).flags & 2) > 0)
				eIme.Enabled = false;
			else
				eIme.Enabled = Global.prava.LSRedak;
			// Flag bit 4 blocks linking to a nomenclature. The button stays off unless exactly one
			// unblocked field is selected.
			if ((((LS_pole)item.Tag).flags & 4) == 0)
				bNasochi.Enabled = Global.prava.LSRedak;
		}

		/// <summary>
		/// Links the field whose code is in eKod to a source field picked from nine data groups.
		/// The code box is read, not the selected row, so an edited code can address another field.
		/// </summary>
		private void bNasochi_Click(object sender, EventArgs e)
		{
			if (lstPoleta.SelectedIndices.Count != 1)
				return;
			int kod = 0;
			if (!int.TryParse(eKod.Text, out kod) || kod < 0)
			{
				MessageBox.Show(this, "Въвели сте некоректен код!",
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				eKod.Focus();
				return;
			}
			LS_pole polePromqna = clTekPoleta[kod, tekDanni];
			if (polePromqna == null)
			{
				MessageBox.Show(this, "Можете да насочвате само вече съществуващо поле към номенклатура!\n" +
									"Ако искате да въведете ново поле с номенклатура, използваите бутона 'Избери поле'.",
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			FrmIzborPole clIzborPole = new FrmIzborPole(new GrupiDanni[9] {GrupiDanni.Кадрова_информация, GrupiDanni.Счетоводна_информация,
								GrupiDanni.Начисления, GrupiDanni.Удръжки, GrupiDanni.Отсъствия, GrupiDanni.Суматори,
								GrupiDanni.Стари_суми, GrupiDanni.Личен_състав, GrupiDanni.Платен_отпуск});
			if (clIzborPole.ShowDialog(this) == DialogResult.OK)
			{
				// Several picks are refused below; a field holds a single source.
				PoleIztochnik[] polIzbrani = clIzborPole.IzbraniPoleta(null, null);
				// A field can point at only one source, and the types must match.
				if (polIzbrani.Length > 1)
				{
					MessageBox.Show(this, "Трябва да избрете само 1 поле!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				if (polePromqna.tip != polIzbrani[0].tip)
				{
					MessageBox.Show(this, "Несъвместими типове данни!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// The source is written before the field that refers to it.
				polIzbrani[0].DobaviDB(null);
				polePromqna.iztochnik = polIzbrani[0];
				polePromqna.ObnoviDB(null);
				bPromqnaPoleta = true;
			}
		}

		/// <summary>
		/// Quick search on typing: each key restarts the 300 ms timer, so keys typed closer than
		/// that build one search string.
		/// </summary>
		private void lstPoleta_KeyPress(object sender, KeyPressEventArgs e)
		{
			PressTimer.Stop();
			PressTimer.Start();
			sZaTarsene += e.KeyChar.ToString();
			// The first keystroke starts searching from the top.
			if(tarseneIx == -1)
				tarseneIx = 0;
			Tarsi();
		}

		/// <summary>
		/// Fires once per pause because it stops itself.
		/// </summary>
		private void PressTimer_Tick(object sender, EventArgs e)
		{
			PressTimer.Stop();
			sZaTarsene = "";
			// After a 300 ms pause the typed text is dropped and the start moves to the next row,
			// wrapping to 0. With 5 rows, index 4 becomes 0.
			if(tarseneIx > lstPoleta.Items.Count -2)
				tarseneIx = -1;
			tarseneIx++;
		}

		/// <summary>
		/// An empty string does nothing. Otherwise the search looks in the name column from
		/// tarseneIx, and its result becomes the new tarseneIx.
		/// </summary>
		private void Tarsi()
		{
			if(sZaTarsene == "")
				return;
			tarseneIx = FunkciiControli.TarsiTextSpisak(lstPoleta, sZaTarsene,tarseneIx, columnIme.Index);
		}

		/// <summary>
		/// Enter searches for the context-menu text from the row after the last hit, wrapping to 0
		/// like PressTimer_Tick.
		/// </summary>
		private void eTarsene_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				if (tarseneIx > lstPoleta.Items.Count - 2)
					tarseneIx = -1;
				tarseneIx++;
				sZaTarsene = eTarsene.Text;
				Tarsi();
			}
		}

		/// <summary>
		/// Selecting the text lets a new search replace the old one.
		/// </summary>
		private void eTarsene_Enter(object sender, EventArgs e)
		{
			eTarsene.SelectAll();
		}

		/// <summary>
		/// Works because a row index in lstPoleta is also the field's index in clTekPoleta.
		/// </summary>
		private void bIztrii_Click(object sender, EventArgs e)
		{
			if (lstPoleta.SelectedItems.Count == 0)
				return;
			// Removing an item shifts SelectedIndices down, so i-- re-reads the same position. A
			// field whose database delete fails stays in the list and the loop moves past it.
			for (int i = 0; i < lstPoleta.SelectedIndices.Count; i++)
				if (clTekPoleta[lstPoleta.SelectedIndices[i]].IztriiDB(null))
				{
					// The collection entry goes first, because SelectedIndices[i] must be read
					// before the row leaves the selection.
					clTekPoleta.RemoveAt(lstPoleta.SelectedIndices[i]);
					lstPoleta.SelectedItems[i].Remove();
					i--;
				}
			bPromqnaPoleta = true;
		}

		/// <summary>
		/// Adds fields picked from the Личен_състав group under new codes from eNachKod, then
		/// rebuilds the list.
		/// </summary>
		private void bIzberi_Click(object sender, EventArgs e)
		{
			int kod = 0;
			// A negative or non-numeric start code is refused before the picker opens.
			if (eNachKod.Text == "" || !int.TryParse(eNachKod.Text, out kod) || kod < 0)
			{
				MessageBox.Show(this, "Въвели сте невалиден или съществуващ код!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			FrmIzborPole clIzborPole = new FrmIzborPole(new GrupiDanni[1] { GrupiDanni.Личен_състав });
			if (clIzborPole.ShowDialog(this) == DialogResult.OK)
			{
				PoleIztochnik[] polIzbrani = clIzborPole.IzbraniPoleta(null, null);
				foreach (PoleIztochnik p in polIzbrani)
				{
					// The source is written before the field that points at it, as in
					// bNasochi_Click.
					p.DobaviDB(null);
					int flags = 0;
					// Nomenclature fields, and index 1 of LSPlatenOtpusk, get only the type lock
					// (1). All other picked fields also get the link block (1 + 4 = 5).
					if (p.klas == "LSNomenklatura" || (p.klas == "LSPlatenOtpusk" && p.poleIx == 1))
						flags = 1;
					else
						flags = 5;
					// Picked fields take consecutive codes from the start code, e.g. 100, 101, 102
					// for three fields.
					LS_pole pole = new LS_pole(kod, p.tip, p.poleText, flags, this.tekDanni, p);
					// Looks the code up in the database for the field's card. A field whose code
					// is taken is skipped without advancing kod.
					LS_pole sDBPole = new LS_pole(kod, pole.karton);
					// A positive poleID from the lookup is taken to mean the code is used in that
					// card.
					if (sDBPole.poleID > 0)
					{
						MessageBox.Show(this, "Вече съществува поле с код '" + kod + "' в картон '" + pole.karton + "'! Полето '"+ pole.ime + "' няма да бъде добавено!", this.Text,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
						continue;
					}
					if (pole.DobaviDB(null))
					{
						// The field's card decides which collection receives it.
						if (pole.karton == this.tekDanni)
							clTekPoleta.Dobavi_Sortirane(pole);
						else
							clVsichkiPoleta.Dobavi_Sortirane(pole);
					}
					// Advances after every field that got past the check, even if its insert
					// failed.
					kod++;
				}
				// Several inserts may have happened, so the list is rebuilt from the collection.
				lstPoleta.Items.Clear();
				bInit = true;
				clTekPoleta.PopalniListView(lstPoleta);
				bInit = false;
				bPromqnaPoleta = true;
			}
		}

		/// <summary>
		/// The other three section buttons follow the same steps for their own section.
		/// </summary>
		private void bKadri_Click(object sender, EventArgs e)
		{
			// A click on the active section does nothing, so the collections are not re-split.
			if (tekDanni == LKartoni.Kadri)
				return;
			tekDanni = LKartoni.Kadri;
			bKadri.FlatStyle = FlatStyle.Flat;
			bSchet.FlatStyle = bStariSumi.FlatStyle = bPO.FlatStyle = FlatStyle.Popup;
			// The edit boxes belong to the old section, so they are cleared.
			eKod.Text = eIme.Text = "";
			cbTip.SelectedIndex = -1;
			// The current section must go back into the full set before Karton picks the new one,
			// or its fields would be lost on the switch.
			clVsichkiPoleta.Dobavi(clTekPoleta);
			clTekPoleta = clVsichkiPoleta.Karton(tekDanni);
			clVsichkiPoleta.Iztrii(clTekPoleta);
			lstPoleta.Items.Clear();
			bInit = true;
			clTekPoleta.PopalniListView(lstPoleta);
			bInit = false;
		}

		/// <summary>
		/// Same switch as bKadri_Click, for the Schetovodna section.
		/// </summary>
		private void bSchet_Click(object sender, EventArgs e)
		{
			if (tekDanni == LKartoni.Schetovodna)
				return;
			tekDanni = LKartoni.Schetovodna;
            bKadri.FlatStyle = bStariSumi.FlatStyle = bPO.FlatStyle = FlatStyle.Popup;
			bSchet.FlatStyle = FlatStyle.Flat;
			eKod.Text = eIme.Text = "";
			cbTip.SelectedIndex = -1;
			clVsichkiPoleta.Dobavi(clTekPoleta);
			clTekPoleta = clVsichkiPoleta.Karton(tekDanni);
			clVsichkiPoleta.Iztrii(clTekPoleta);
			lstPoleta.Items.Clear();
			bInit = true;
			clTekPoleta.PopalniListView(lstPoleta);
			bInit = false;
		}

		/// <summary>
		/// Same switch as bKadri_Click, for the StariSumi section.
		/// </summary>
		private void bStariSumi_Click(object sender, EventArgs e)
		{
			if (tekDanni == LKartoni.StariSumi)
				return;
			tekDanni = LKartoni.StariSumi;
			bKadri.FlatStyle = bSchet.FlatStyle = bPO.FlatStyle = FlatStyle.Popup;
			bStariSumi.FlatStyle = FlatStyle.Flat;
			eKod.Text = eIme.Text = "";
			cbTip.SelectedIndex = -1;
			clVsichkiPoleta.Dobavi(clTekPoleta);
			clTekPoleta = clVsichkiPoleta.Karton(tekDanni);
			clVsichkiPoleta.Iztrii(clTekPoleta);
			lstPoleta.Items.Clear();
			bInit = true;
			clTekPoleta.PopalniListView(lstPoleta);
			bInit = false;
		}

		/// <summary>
		/// Same switch as bKadri_Click, for the PlatenOtpusk section.
		/// </summary>
		private void bPO_Click(object sender, EventArgs e)
		{
			if (tekDanni == LKartoni.PlatenOtpusk)
				return;
			tekDanni = LKartoni.PlatenOtpusk;
			bKadri.FlatStyle = bSchet.FlatStyle = bStariSumi.FlatStyle = FlatStyle.Popup;
			bPO.FlatStyle = FlatStyle.Flat;
			eKod.Text = eIme.Text = "";
			cbTip.SelectedIndex = -1;
			clVsichkiPoleta.Dobavi(clTekPoleta);
			clTekPoleta = clVsichkiPoleta.Karton(tekDanni);
			clVsichkiPoleta.Iztrii(clTekPoleta);
			lstPoleta.Items.Clear();
			bInit = true;
			clTekPoleta.PopalniListView(lstPoleta);
			bInit = false;
		}

		/// <summary>
		/// The menu item is not disabled in Load, so the rights check is made here.
		/// </summary>
		private void menuIztrii_Click(object sender, EventArgs e)
		{
			if (Global.prava.LSRedak)
				bIztrii_Click(sender, e);
		}

		/// <summary>
		/// Runs for the Close button, which also closes the dialog with Cancel.
		/// </summary>
		private void bZatvori_Click(object sender, EventArgs e)
		{
			// After any change the global field set is reloaded so other windows see it.
			if(bPromqnaPoleta)
				Global.kad.LS = new LS_poleCollection(Global.kad);
		}

		/// <summary>
		/// Each user check change is saved at once for Global.rabMesec.
		/// </summary>
		private void lstPoleta_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (bInit)
				return;
			// Checked means hidden in the working month.
			if (e.Item.Checked == true)
			    ((LS_pole)e.Item.Tag).Skrii_RM(Global.rabMesec);
			else
				((LS_pole)e.Item.Tag).Pokaji_RM(Global.rabMesec);
			bPromqnaPoleta = true;
		}

		/// <summary>
		/// Fires before the check changes; putting back CurrentValue keeps the old state.
		/// </summary>
		private void lstPoleta_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Check changes are reverted in pick mode (OK visible) or without edit rights.
			if (bOK.Visible || !Global.prava.LSRedak)
				e.NewValue = e.CurrentValue;
		}

		/// <summary>
		/// Open card windows repaint to show the new field layout.
		/// </summary>
		private void FrmLSConfig_FormClosing(object sender, FormClosingEventArgs e)
		{
			foreach (Form openForm in Application.OpenForms)
			{
				// The type must match exactly, so only FrmLSKarton windows themselves are
				// repainted.
				if (openForm.GetType() == typeof(FrmLSKarton))
				{
					openForm.Refresh();
				}
			}
		}

		/// <summary>
		/// Raises the code of the one selected field by stypka and keeps list and collection
		/// sorted. i is the field's index and j is the index of the field that already has the
		/// target code, or -1.
		/// </summary>
		private void bInc_Click(object sender, EventArgs e)
		{
			if (lstPoleta.SelectedItems.Count != 1)
			{
				MessageBox.Show("Изберете само едно поле!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// Codes stay below 50000, which fits the five-digit "00000" display.
			if (((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).kod + stypka >= 50000)
				return;
			// One connection per click; it is disposed at the end or when opening fails.
			SqlConnection Conn = new SqlConnection(Global.strPredprConn);
			SqlTransaction trans;
			try
			{
				// If no connection or transaction can be had, nothing is changed.
				if (Conn.State != ConnectionState.Open)
					Conn.Open();
				// All writes of this move share this transaction.
				trans = Conn.BeginTransaction();
			}
			catch (Exception)
			{
				Conn.Dispose();
				return;
			}
			lstPoleta.BeginUpdate();
			int iPoleKod = ((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).kod;
			// The field is looked up by code and card and then located by IndexOf; j does the same
			// for the target code.
			int i = clTekPoleta.IndexOf(clTekPoleta[((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).kod, ((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).karton]);
			int j = clTekPoleta.IndexOf(clTekPoleta[((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).kod + stypka, ((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).karton]);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = Conn;
			cmd.Transaction = trans;
			// The target code is free, so only the moved field is written.
			if (j < 0)
			{
				try
				{
					// The code changes first, so Dobavi_Sortirane places the same object by its
					// new code. That gives a second entry past i, and RemoveAt(i) drops the old
					// one.
					clTekPoleta[i].kod += stypka;
					int iNovIndex = clTekPoleta.Dobavi_Sortirane(clTekPoleta[i]);
					// The copy goes in at the new index before the old row is removed. Since that
					// index is past i, the moved row ends up at iNovIndex - 1. For example, i = 2
					// inserted at 5 ends at 4.
					lstPoleta.Items.Insert(iNovIndex, (ListViewItem)lstPoleta.Items[i].Clone());
					lstPoleta.Items[iNovIndex].SubItems[1].Text = ((LS_pole)lstPoleta.Items[iNovIndex].Tag).kod.ToString("00000");
					lstPoleta.Items.RemoveAt(i);
					lstPoleta.Items[iNovIndex - 1].Selected = true;
					clTekPoleta.RemoveAt(i);
					((LS_pole)lstPoleta.Items[iNovIndex - 1].Tag).ObnoviDB(trans);
					trans.Commit();
					lstPoleta.EnsureVisible(iNovIndex - 1);
				}
				catch (Exception) { try { trans.Rollback(); } catch (Exception) { } }
			}
			else if (i < j)
			{
				// The target code is taken by a later field. Fields from the target back toward
				// the moved one each lose 1, stopping at the first gap wider than 1 so codes past
				// it stay. With step 1, codes 10 and 11 trade places.
				try
				{
					clTekPoleta[i].kod += stypka;
					// Walks down from the target. The gap check compares with the row before,
					// which at k = i + 1 is the moved field with its new code. For codes 10, 11,
					// 13, 14 moving 10 by 4: 10 becomes 14, 14 drops to 13, then 13 sees the gap
					// to 11, drops to 12 and stops, leaving 11, 12, 13, 14.
					for (int k = j; k > i; k--)
					{
						bool bSLib = false;
						if (((LS_pole)lstPoleta.Items[k].Tag).kod - ((LS_pole)lstPoleta.Items[k - 1].Tag).kod > 1)
							bSLib = true;
						((LS_pole)lstPoleta.Items[k].Tag).kod -= 1;
						lstPoleta.Items[k].SubItems[1].Text = ((LS_pole)lstPoleta.Items[k].Tag).kod.ToString("00000");
						((LS_pole)lstPoleta.Items[k].Tag).ObnoviDB(trans);
						if(bSLib)
							break;
					}
					// Same reinsert as the free-target case, after the shifted fields are already
					// written in the transaction.
					int iNovIndex = clTekPoleta.Dobavi_Sortirane(clTekPoleta[i]);
					lstPoleta.Items.Insert(iNovIndex, (ListViewItem)lstPoleta.Items[i].Clone());
					((LS_pole)lstPoleta.Items[iNovIndex].Tag).kod = clTekPoleta[iNovIndex].kod;
					lstPoleta.Items[iNovIndex].SubItems[1].Text = ((LS_pole)lstPoleta.Items[iNovIndex].Tag).kod.ToString("00000");
					lstPoleta.Items.RemoveAt(i);
					lstPoleta.Items[iNovIndex - 1].Selected = true;
					clTekPoleta.RemoveAt(i);
					((LS_pole)lstPoleta.Items[iNovIndex -1].Tag).ObnoviDB(trans);
					trans.Commit();
					lstPoleta.EnsureVisible(iNovIndex -1);
				}
				catch (Exception) { try { trans.Rollback(); } catch (Exception) { } }
			}
			lstPoleta.EndUpdate();
			Conn.Dispose();
			lstPoleta.Focus();
		}
			

		/// <summary>
		/// Lowers the code of the one selected field by stypka, mirroring bInc_Click with the
		/// target below.
		/// </summary>
		private void bDec_Click(object sender, EventArgs e)
		{
			if (lstPoleta.SelectedItems.Count != 1)
			{
				MessageBox.Show("Изберете само едно поле!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// Codes never go below 0.
			if (((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).kod - stypka < 0)
				return;
			// One connection per click; it is disposed at the end or when opening fails.
			SqlConnection Conn = new SqlConnection(Global.strPredprConn);
			SqlTransaction trans;
			try
			{
				if (Conn.State != ConnectionState.Open)
					Conn.Open();
				trans = Conn.BeginTransaction();
			}
			catch (Exception)
			{
				Conn.Dispose();
				return;
			}
			lstPoleta.BeginUpdate();
			int iPoleKod = ((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).kod;
			int i = clTekPoleta.IndexOf(clTekPoleta[((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).kod, ((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).karton]);
			int j = clTekPoleta.IndexOf(clTekPoleta[((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).kod - stypka, ((LS_pole)lstPoleta.SelectedItems[lstPoleta.SelectedItems.Count - 1].Tag).karton]);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = Conn;
			cmd.Transaction = trans;
			if (j < 0)
			{
				try
				{
					// Changing the code first lets the sorted insert place the field by its new
					// code.
					clTekPoleta[i].kod -= stypka;
					// Moving down inserts at or before i, so the old row shifts to i + 1, hence
					// the i++ before removing it.
					int iNovIndex = clTekPoleta.Dobavi_SortiraneE(clTekPoleta[i]);
					lstPoleta.Items.Insert(iNovIndex, (ListViewItem)lstPoleta.Items[i].Clone());
					i++;
					lstPoleta.Items[iNovIndex].SubItems[1].Text = ((LS_pole)lstPoleta.Items[iNovIndex].Tag).kod.ToString("00000");
					lstPoleta.Items.RemoveAt(i);
					// Here the moved row stays at iNovIndex, unlike the increase case.
					lstPoleta.Items[iNovIndex].Selected = true;
					clTekPoleta.RemoveAt(i);
					((LS_pole)lstPoleta.Items[iNovIndex].Tag).ObnoviDB(trans);
					trans.Commit();
					lstPoleta.EnsureVisible(iNovIndex);
				}
				catch (Exception) { try { trans.Rollback(); } catch (Exception) { } }
			}
			else if (i > j)
			{
				try
				{
					clTekPoleta[i].kod -= stypka;
					// Mirror of the increase case: fields from the target up toward the moved one
					// gain 1, stopping at the first gap wider than 1.
					for (int k = j; k < i; k++)
					{
						bool bSLib = false;
						if (((LS_pole)lstPoleta.Items[k + 1].Tag).kod - ((LS_pole)lstPoleta.Items[k].Tag).kod > 1)
							bSLib = true;
						((LS_pole)lstPoleta.Items[k].Tag).kod += 1;
						lstPoleta.Items[k].SubItems[1].Text = ((LS_pole)lstPoleta.Items[k].Tag).kod.ToString("00000");
						((LS_pole)lstPoleta.Items[k].Tag).ObnoviDB(trans);
						if (bSLib)
							break;
					}
					// Reinserts the moved field after the shifted fields are written, then drops
					// its old row at the shifted index.
					int iNovIndex = clTekPoleta.Dobavi_SortiraneE(clTekPoleta[i]);
					lstPoleta.Items.Insert(iNovIndex, (ListViewItem)lstPoleta.Items[i].Clone());
					i++;
					((LS_pole)lstPoleta.Items[iNovIndex].Tag).kod = clTekPoleta[iNovIndex].kod;
					lstPoleta.Items[iNovIndex].SubItems[1].Text = ((LS_pole)lstPoleta.Items[iNovIndex].Tag).kod.ToString("00000");
					lstPoleta.Items.RemoveAt(i);
					lstPoleta.Items[iNovIndex].Selected = true;
					clTekPoleta.RemoveAt(i);
					((LS_pole)lstPoleta.Items[iNovIndex].Tag).ObnoviDB(trans);
					trans.Commit();
					lstPoleta.EnsureVisible(iNovIndex);
				}
				catch (Exception) { try { trans.Rollback(); } catch (Exception) { } }
			}
			lstPoleta.EndUpdate();
			Conn.Dispose();
			lstPoleta.Focus();
		}

		private void nudStypka_ValueChanged(object sender, EventArgs e)
		{
			// Step for the +/- buttons, 1 to 1000.
			stypka = (int)nudStypka.Value;
		}

		/// <summary>
		/// Opens the help file named in the designer.
		/// </summary>
		private void bHelp_Click(object sender, EventArgs e)
		{
			// Same topic id as the form's F1 keyword.
			Help.ShowHelp(this, hlpLSConfig.HelpNamespace, HelpNavigator.TopicId, "1020");
		}

	}
}
