namespace Zaplati
{
	partial class FrmNKpdNKid
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label3;
			this.bGodinaImport = new System.Windows.Forms.Button();
			this.eGodina = new System.Windows.Forms.TextBox();
			this.bFileImport = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.lstNK = new System.Windows.Forms.ListBox();
			this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuIztrii = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.търсенеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eTarsene = new System.Windows.Forms.ToolStripTextBox();
			this.bIztriiVs = new System.Windows.Forms.Button();
			this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.bZapazi = new System.Windows.Forms.Button();
			this.PressTimer = new System.Windows.Forms.Timer(this.components);
			this.bIztrii = new System.Windows.Forms.Button();
			this.pNK = new System.Windows.Forms.Panel();
			groupBox1 = new System.Windows.Forms.GroupBox();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			this.popMenu.SuspendLayout();
			this.pNK.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(this.bGodinaImport);
			groupBox1.Controls.Add(this.eGodina);
			groupBox1.Controls.Add(this.bFileImport);
			groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			groupBox1.Location = new System.Drawing.Point(12, 13);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(320, 48);
			groupBox1.TabIndex = 6;
			groupBox1.TabStop = false;
			groupBox1.Text = "Въвеждане";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(6, 24);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(103, 13);
			label1.TabIndex = 3;
			label1.Text = "Предходна година:";
			// 
			// bGodinaImport
			// 
			this.bGodinaImport.Location = new System.Drawing.Point(158, 18);
			this.bGodinaImport.Name = "bGodinaImport";
			this.bGodinaImport.Size = new System.Drawing.Size(75, 23);
			this.bGodinaImport.TabIndex = 1;
			this.bGodinaImport.Text = "От година";
			this.bGodinaImport.UseVisualStyleBackColor = true;
			this.bGodinaImport.Click += new System.EventHandler(this.bGodinaImport_Click);
			// 
			// eGodina
			// 
			this.eGodina.Location = new System.Drawing.Point(115, 21);
			this.eGodina.MaxLength = 4;
			this.eGodina.Name = "eGodina";
			this.eGodina.Size = new System.Drawing.Size(36, 20);
			this.eGodina.TabIndex = 0;
			// 
			// bFileImport
			// 
			this.bFileImport.Location = new System.Drawing.Point(239, 18);
			this.bFileImport.Name = "bFileImport";
			this.bFileImport.Size = new System.Drawing.Size(75, 23);
			this.bFileImport.TabIndex = 2;
			this.bFileImport.Text = "От файл";
			this.bFileImport.UseVisualStyleBackColor = true;
			this.bFileImport.Click += new System.EventHandler(this.bFileImport_Click);
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(5, 6);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(29, 13);
			label2.TabIndex = 4;
			label2.Text = "Код:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(61, 6);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(86, 13);
			label3.TabIndex = 5;
			label3.Text = "Наименование:";
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(252, 492);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 4;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// lstNK
			// 
			this.lstNK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lstNK.ContextMenuStrip = this.popMenu;
			this.lstNK.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lstNK.FormattingEnabled = true;
			this.lstNK.ItemHeight = 15;
			this.lstNK.Location = new System.Drawing.Point(3, 49);
			this.lstNK.Name = "lstNK";
			this.lstNK.Size = new System.Drawing.Size(310, 334);
			this.lstNK.Sorted = true;
			this.lstNK.TabIndex = 0;
			this.lstNK.SelectedIndexChanged += new System.EventHandler(this.lstNK_SelectedIndexChanged);
			this.lstNK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstNK_MouseDown);
			this.lstNK.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstNK_KeyUp);
			this.lstNK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstNK_KeyDown);
			// 
			// popMenu
			// 
			this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuIztrii,
				this.toolStripSeparator1,
				this.търсенеToolStripMenuItem});
			this.popMenu.Name = "popMenu";
			this.popMenu.Size = new System.Drawing.Size(133, 54);
			// 
			// menuIztrii
			// 
			this.menuIztrii.Name = "menuIztrii";
			this.menuIztrii.Size = new System.Drawing.Size(132, 22);
			this.menuIztrii.Text = "Изтриване";
			this.menuIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(129, 6);
			// 
			// търсенеToolStripMenuItem
			// 
			this.търсенеToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.eTarsene});
			this.търсенеToolStripMenuItem.Name = "търсенеToolStripMenuItem";
			this.търсенеToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
			this.търсенеToolStripMenuItem.Text = "Търсене";
			// 
			// eTarsene
			// 
			this.eTarsene.MaxLength = 100;
			this.eTarsene.Name = "eTarsene";
			this.eTarsene.Size = new System.Drawing.Size(100, 23);
			this.eTarsene.Text = "Текст за търсене";
			this.eTarsene.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.eTarsene_KeyPress);
			// 
			// bIztriiVs
			// 
			this.bIztriiVs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bIztriiVs.Location = new System.Drawing.Point(76, 389);
			this.bIztriiVs.Name = "bIztriiVs";
			this.bIztriiVs.Size = new System.Drawing.Size(75, 23);
			this.bIztriiVs.TabIndex = 5;
			this.bIztriiVs.Text = "Изтрий вс.";
			this.bIztriiVs.UseVisualStyleBackColor = true;
			this.bIztriiVs.Click += new System.EventHandler(this.bIztriiVs_Click);
			// 
			// openFileDlg
			// 
			this.openFileDlg.Filter = "Текстови|*.txt|Всички|*.*";
			this.openFileDlg.RestoreDirectory = true;
			this.openFileDlg.Title = "Изберете файл, от който да се въведат данните";
			// 
			// bZapazi
			// 
			this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZapazi.Location = new System.Drawing.Point(238, 389);
			this.bZapazi.Name = "bZapazi";
			this.bZapazi.Size = new System.Drawing.Size(75, 23);
			this.bZapazi.TabIndex = 3;
			this.bZapazi.Text = "Запази";
			this.bZapazi.UseVisualStyleBackColor = true;
			this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
			// 
			// PressTimer
			// 
			this.PressTimer.Interval = 500;
			this.PressTimer.Tick += new System.EventHandler(this.PressTimer_Tick);
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bIztrii.Location = new System.Drawing.Point(157, 389);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(75, 23);
			this.bIztrii.TabIndex = 7;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
			// 
			// pNK
			// 
			this.pNK.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pNK.Controls.Add(this.bIztrii);
			this.pNK.Controls.Add(label3);
			this.pNK.Controls.Add(label2);
			this.pNK.Controls.Add(this.lstNK);
			this.pNK.Controls.Add(this.bIztriiVs);
			this.pNK.Controls.Add(this.bZapazi);
			this.pNK.Location = new System.Drawing.Point(12, 67);
			this.pNK.Name = "pNK";
			this.pNK.Size = new System.Drawing.Size(320, 419);
			this.pNK.TabIndex = 8;
			// 
			// FrmNKpdNKid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(344, 527);
			this.Controls.Add(this.pNK);
			this.Controls.Add(groupBox1);
			this.Controls.Add(this.bZatvori);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "FrmNKpdNKid";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "НКПД/НКИД";
			this.Load += new System.EventHandler(this.FrmNKpdNKid_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.popMenu.ResumeLayout(false);
			this.pNK.ResumeLayout(false);
			this.pNK.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.Button bFileImport;
		private System.Windows.Forms.Button bGodinaImport;
		private System.Windows.Forms.TextBox eGodina;
		private System.Windows.Forms.ListBox lstNK;
		private System.Windows.Forms.Button bIztriiVs;
		private System.Windows.Forms.OpenFileDialog openFileDlg;
		private System.Windows.Forms.ContextMenuStrip popMenu;
		private System.Windows.Forms.ToolStripMenuItem menuIztrii;
		private System.Windows.Forms.Button bZapazi;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem търсенеToolStripMenuItem;
		private System.Windows.Forms.ToolStripTextBox eTarsene;
		private System.Windows.Forms.Timer PressTimer;
		private System.Windows.Forms.Button bIztrii;
		private System.Windows.Forms.Panel pNK;
	}
}
