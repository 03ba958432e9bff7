namespace Zaplati
{
    partial class FrmDlajnosti
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstDlaj = new System.Windows.Forms.ListView();
            this.dl_ime = new System.Windows.Forms.ColumnHeader();
            this.cKgp_nom = new System.Windows.Forms.ColumnHeader();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuNova = new System.Windows.Forms.ToolStripMenuItem();
            this.menuIztrii = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuTarsene = new System.Windows.Forms.ToolStripMenuItem();
            this.eTarsene = new System.Windows.Forms.ToolStripTextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.PressTimer = new System.Windows.Forms.Timer(this.components);
            this.pDlaj = new System.Windows.Forms.Panel();
            this.bNovaDlaj = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.hlpDlajnost = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            this.lTekDlajnost = new System.Windows.Forms.Label();
            this.bOK = new System.Windows.Forms.Button();
            this.popMenu.SuspendLayout();
            this.pDlaj.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstDlaj
            // 
            this.lstDlaj.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstDlaj.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dl_ime,
            this.cKgp_nom});
            this.lstDlaj.ContextMenuStrip = this.popMenu;
            this.lstDlaj.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lstDlaj.FullRowSelect = true;
            this.lstDlaj.GridLines = true;
            this.lstDlaj.HideSelection = false;
            this.lstDlaj.Location = new System.Drawing.Point(3, 37);
            this.lstDlaj.MultiSelect = false;
            this.lstDlaj.Name = "lstDlaj";
            this.lstDlaj.ShowGroups = false;
            this.lstDlaj.Size = new System.Drawing.Size(305, 268);
            this.lstDlaj.TabIndex = 0;
            this.lstDlaj.UseCompatibleStateImageBehavior = false;
            this.lstDlaj.View = System.Windows.Forms.View.Details;
            this.lstDlaj.SelectedIndexChanged += new System.EventHandler(this.lstDlaj_SelectedIndexChanged);
            this.lstDlaj.DoubleClick += new System.EventHandler(this.lstDlaj_DoubleClick);
            this.lstDlaj.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lstDlaj_KeyPress);
            // 
            // dl_ime
            // 
            this.dl_ime.Text = "Наименование";
            this.dl_ime.Width = 162;
            // 
            // cKgp_nom
            // 
            this.cKgp_nom.Text = "Кат. персонал";
            this.cKgp_nom.Width = 121;
            // Subscribed after the column widths are set, so that setting them does not call the handler before the editors exist.
            this.lstDlaj.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lstDlaj_ColumnWidthChanged);
            // 
            // popMenu
            // 
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNova,
            this.menuIztrii,
            this.toolStripSeparator1,
            this.menuTarsene});
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(165, 76);
            // 
            // menuNova
            // 
            this.menuNova.Name = "menuNova";
            this.menuNova.Size = new System.Drawing.Size(164, 22);
            this.menuNova.Text = "Нова длъжност";
            this.menuNova.Click += new System.EventHandler(this.menuNova_Click);
            // 
            // menuIztrii
            // 
            this.menuIztrii.Name = "menuIztrii";
            this.menuIztrii.Size = new System.Drawing.Size(164, 22);
            this.menuIztrii.Text = "Изтриване";
            this.menuIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(161, 6);
            // 
            // menuTarsene
            // 
            this.menuTarsene.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eTarsene});
            this.menuTarsene.Name = "menuTarsene";
            this.menuTarsene.Size = new System.Drawing.Size(164, 22);
            this.menuTarsene.Text = "Търсене";
            // 
            // eTarsene
            // 
            this.eTarsene.MaxLength = 30;
            this.eTarsene.Name = "eTarsene";
            this.eTarsene.Size = new System.Drawing.Size(100, 21);
            this.eTarsene.Text = "Текст за търсене";
            this.eTarsene.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.eTarsene_KeyPress);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(247, 372);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(233, 311);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 3;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // PressTimer
            // 
            this.PressTimer.Interval = 300;
            this.PressTimer.Tick += new System.EventHandler(this.PressTimer_Tick);
            // 
            // pDlaj
            // 
            this.pDlaj.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pDlaj.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pDlaj.Controls.Add(this.bNovaDlaj);
            this.pDlaj.Controls.Add(this.bIztrii);
            this.pDlaj.Controls.Add(this.lstDlaj);
            this.pDlaj.Controls.Add(this.bZapazi);
            this.pDlaj.Location = new System.Drawing.Point(12, 25);
            this.pDlaj.Name = "pDlaj";
            this.pDlaj.Size = new System.Drawing.Size(315, 341);
            this.pDlaj.TabIndex = 5;
            // 
            // bNovaDlaj
            // 
            this.bNovaDlaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bNovaDlaj.Location = new System.Drawing.Point(71, 311);
            this.bNovaDlaj.Name = "bNovaDlaj";
            this.bNovaDlaj.Size = new System.Drawing.Size(75, 23);
            this.bNovaDlaj.TabIndex = 5;
            this.bNovaDlaj.Text = "Нова";
            this.bNovaDlaj.UseVisualStyleBackColor = true;
            this.bNovaDlaj.Click += new System.EventHandler(this.bNovaDlaj_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Location = new System.Drawing.Point(152, 311);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 4;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
            // 
            // hlpDlajnost
            // 
            this.hlpDlajnost.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpDlajnost.SetHelpKeyword(this.bHelp, "803");
            this.hlpDlajnost.SetHelpNavigator(this.bHelp, System.Windows.Forms.HelpNavigator.TopicId);
            this.bHelp.Location = new System.Drawing.Point(12, 372);
            this.bHelp.Name = "bHelp";
            this.hlpDlajnost.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 55;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // lTekDlajnost
            // 
            this.lTekDlajnost.AutoSize = true;
            this.lTekDlajnost.Location = new System.Drawing.Point(14, 9);
            this.lTekDlajnost.Name = "lTekDlajnost";
            this.lTekDlajnost.Size = new System.Drawing.Size(85, 13);
            this.lTekDlajnost.TabIndex = 56;
            this.lTekDlajnost.Text = "Тек. длъжност:";
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bOK.Location = new System.Drawing.Point(166, 372);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 57;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // FrmDlajnosti
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(339, 407);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.lTekDlajnost);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.pDlaj);
            this.hlpDlajnost.SetHelpKeyword(this, "803");
            this.hlpDlajnost.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmDlajnosti";
            this.hlpDlajnost.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Длъжности";
            this.Load += new System.EventHandler(this.FrmDlajnosti_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmDlajnosti_KeyUp);
            this.popMenu.ResumeLayout(false);
            this.pDlaj.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView lstDlaj;
        private System.Windows.Forms.ColumnHeader dl_ime;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.ContextMenuStrip popMenu;
        private System.Windows.Forms.ToolStripMenuItem menuNova;
        private System.Windows.Forms.ToolStripMenuItem menuIztrii;
        private System.Windows.Forms.ColumnHeader cKgp_nom;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.Timer PressTimer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuTarsene;
        private System.Windows.Forms.ToolStripTextBox eTarsene;
        private System.Windows.Forms.Panel pDlaj;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.Button bNovaDlaj;
        private System.Windows.Forms.HelpProvider hlpDlajnost;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.Label lTekDlajnost;
        private System.Windows.Forms.Button bOK;
    }
}
