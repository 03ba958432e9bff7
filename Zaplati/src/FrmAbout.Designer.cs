namespace Zaplati {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class FrmAbout : Form {
        public const string ZPVersiq = "14.0.0.4 Демо";
        public const string DBVersiq = "14.1.0.1";
        private IContainer components;
        private LinkLabel linkLabel2;
        private Label lText;
        private Button bZatvori;
        private PictureBox pictureBox1;

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.Windows.Forms.LinkLabel linkLabel1;
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FrmAbout));
            this.linkLabel2 = new LinkLabel();
            this.lText = new Label();
            this.bZatvori = new Button();
            this.pictureBox1 = new PictureBox();
            linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            linkLabel1.AutoSize = true;
            linkLabel1.Location = new System.Drawing.Point(0x4f, 0xd1);
            linkLabel1.Name = "linkLabel1";
            linkLabel1.Size = new Size(0x87, 13);
            linkLabel1.TabIndex = 0;
            linkLabel1.TabStop = true;
            linkLabel1.Text = "http://www.payroll-vendor.example";
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.linkLabel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(0x51, 0xe3);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new Size(0x6a, 13);
            this.linkLabel2.TabIndex = 1;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "contact@payroll-vendor.example";
            this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            this.lText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lText.BorderStyle = BorderStyle.Fixed3D;
            this.lText.Location = new System.Drawing.Point(12, 9);
            this.lText.Name = "lText";
            this.lText.Size = new Size(0x10c, 0xee);
            this.lText.TabIndex = 2;
            this.lText.Text = "lText";
            this.lText.TextAlign = ContentAlignment.TopCenter;
            this.bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(0xcd, 250);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new Size(0x4b, 0x17);
            this.bZatvori.TabIndex = 3;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.pictureBox1.Image = Zaplati.Properties.Resources.logo_bmp;
            this.pictureBox1.InitialImage = Zaplati.Properties.Resources.logo_bmp;
            this.pictureBox1.Location = new System.Drawing.Point(0x12, 0x4c);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x44, 0x41);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.bZatvori;
            base.ClientSize = new Size(0x124, 0x11d);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(linkLabel1);
            base.Controls.Add(this.linkLabel2);
            base.Controls.Add(this.bZatvori);
            base.Controls.Add(this.lText);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.Icon = (System.Drawing.Icon)manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmAbout";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "За програмата";
            base.Load += new EventHandler(this.FrmAbout_Load);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public FrmAbout() {
            this.InitializeComponent();
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("mailto:contact@payroll-vendor.example");
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("http://www.payroll-vendor.example/");
        }

        private void FrmAbout_Load(object sender, EventArgs e) {
            this.lText.Text = "\r\nРаботна заплата за Windows\r\nCopyright (C) 1996 - 2008 ЕТ Примерна Фирма\r\n" + "Версия: 14.0.0.4 Демо\r\n\r\n" + "Иван Петров\r\nПетър Иванов\r\nСтоян Димитров\r\n\r\n" + "За контакти:\r\nТел: (02)000 00 01\r\nТел./Факс: 000 00 02\r\nGSM: 0000 000 003";
        }
    }
}
