namespace Zaplati {
	partial class FrmArhivirane {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.pbProgres = new System.Windows.Forms.ProgressBar();
			this.bZatvori = new System.Windows.Forms.Button();
			this.fbdDir = new System.Windows.Forms.FolderBrowserDialog();
			this.lDB = new System.Windows.Forms.Label();
			this.rbArhiv = new System.Windows.Forms.RadioButton();
			this.rbScript = new System.Windows.Forms.RadioButton();
			this.ePass = new System.Windows.Forms.TextBox();
			this.bStart = new System.Windows.Forms.Button();
			this.hlpArhiv = new System.Windows.Forms.HelpProvider();
			this.bHelp = new System.Windows.Forms.Button();
			this.ofdBackFile = new System.Windows.Forms.OpenFileDialog();
			this.ePat = new System.Windows.Forms.TextBox();
			this.bIzborPat = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 66);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(48, 13);
			label1.TabIndex = 5;
			label1.Text = "Парола:";
			// 
			// pbProgres
			// 
			this.pbProgres.Location = new System.Drawing.Point(12, 200);
			this.pbProgres.Name = "pbProgres";
			this.pbProgres.Size = new System.Drawing.Size(268, 23);
			this.pbProgres.TabIndex = 0;
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.Location = new System.Drawing.Point(197, 229);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(83, 25);
			this.bZatvori.TabIndex = 6;
			this.bZatvori.Text = "Прекъсни";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// lDB
			// 
			this.lDB.AutoSize = true;
			this.lDB.Location = new System.Drawing.Point(12, 186);
			this.lDB.Name = "lDB";
			this.lDB.Size = new System.Drawing.Size(0, 13);
			this.lDB.TabIndex = 2;
			// 
			// rbArhiv
			// 
			this.rbArhiv.AutoSize = true;
			this.rbArhiv.Checked = true;
			this.rbArhiv.Location = new System.Drawing.Point(12, 12);
			this.rbArhiv.Name = "rbArhiv";
			this.rbArhiv.Size = new System.Drawing.Size(128, 17);
			this.rbArhiv.TabIndex = 0;
			this.rbArhiv.TabStop = true;
			this.rbArhiv.Text = "Създаване на архив";
			this.rbArhiv.UseVisualStyleBackColor = true;
			// 
			// rbScript
			// 
			this.rbScript.AutoSize = true;
			this.rbScript.Location = new System.Drawing.Point(146, 12);
			this.rbScript.Name = "rbScript";
			this.rbScript.Size = new System.Drawing.Size(134, 17);
			this.rbScript.TabIndex = 1;
			this.rbScript.Text = "Създаване на скрипт";
			this.rbScript.UseVisualStyleBackColor = true;
			// 
			// ePass
			// 
			this.ePass.Location = new System.Drawing.Point(66, 63);
			this.ePass.Name = "ePass";
			this.ePass.PasswordChar = '*';
			this.ePass.Size = new System.Drawing.Size(80, 20);
			this.ePass.TabIndex = 4;
			// 
			// bStart
			// 
			this.bStart.Location = new System.Drawing.Point(108, 229);
			this.bStart.Name = "bStart";
			this.bStart.Size = new System.Drawing.Size(83, 25);
			this.bStart.TabIndex = 5;
			this.bStart.Text = "Възстанови";
			this.bStart.UseVisualStyleBackColor = true;
			this.bStart.Click += new System.EventHandler(this.bStart_Click);
			// 
			// hlpArhiv
			// 
			this.hlpArhiv.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.hlpArhiv.SetHelpKeyword(this.bHelp, "807");
			this.hlpArhiv.SetHelpNavigator(this.bHelp, System.Windows.Forms.HelpNavigator.TopicId);
			this.bHelp.Location = new System.Drawing.Point(12, 229);
			this.bHelp.Name = "bHelp";
			this.hlpArhiv.SetShowHelp(this.bHelp, true);
			this.bHelp.Size = new System.Drawing.Size(25, 25);
			this.bHelp.TabIndex = 7;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// ofdBackFile
			// 
			this.ofdBackFile.Filter = "Архиви|*.bak";
			this.ofdBackFile.RestoreDirectory = true;
			this.ofdBackFile.SupportMultiDottedExtensions = true;
			this.ofdBackFile.Title = "Изберете архив за възстановяване";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(12, 40);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(30, 13);
			label2.TabIndex = 53;
			label2.Text = "Път:";
			// 
			// ePat
			// 
			this.ePat.Location = new System.Drawing.Point(66, 37);
			this.ePat.Name = "ePat";
			this.ePat.Size = new System.Drawing.Size(182, 20);
			this.ePat.TabIndex = 2;
			// 
			// bIzborPat
			// 
			this.bIzborPat.Location = new System.Drawing.Point(254, 35);
			this.bIzborPat.Name = "bIzborPat";
			this.bIzborPat.Size = new System.Drawing.Size(26, 23);
			this.bIzborPat.TabIndex = 3;
			this.bIzborPat.Text = "...";
			this.bIzborPat.UseVisualStyleBackColor = true;
			this.bIzborPat.Click += new System.EventHandler(this.bIzborPat_Click);
			// 
			// FrmArhivirane
			// 
			this.AcceptButton = this.bStart;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.ControlBox = false;
			this.Controls.Add(this.bIzborPat);
			this.Controls.Add(this.ePat);
			this.Controls.Add(label2);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(this.bStart);
			this.Controls.Add(this.ePass);
			this.Controls.Add(label1);
			this.Controls.Add(this.rbScript);
			this.Controls.Add(this.rbArhiv);
			this.Controls.Add(this.lDB);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.pbProgres);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.hlpArhiv.SetHelpKeyword(this, "807");
			this.hlpArhiv.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Name = "FrmArhivirane";
			this.hlpArhiv.SetShowHelp(this, true);
			this.Text = "FrmArhivirane";
			this.Shown += new System.EventHandler(this.FrmArhivirane_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ProgressBar pbProgres;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.FolderBrowserDialog fbdDir;
		private System.Windows.Forms.Label lDB;
		private System.Windows.Forms.RadioButton rbArhiv;
		private System.Windows.Forms.RadioButton rbScript;
		private System.Windows.Forms.TextBox ePass;
		private System.Windows.Forms.Button bStart;
		private System.Windows.Forms.HelpProvider hlpArhiv;
		private System.Windows.Forms.Button bHelp;
		private System.Windows.Forms.OpenFileDialog ofdBackFile;
		private System.Windows.Forms.TextBox ePat;
		private System.Windows.Forms.Button bIzborPat;
	}
}
