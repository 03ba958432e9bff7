namespace Zaplati.VedRecap
{
    partial class FrmZaPlatejno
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rbLnch = new System.Windows.Forms.RadioButton();
            this.rbEgn = new System.Windows.Forms.RadioButton();
            this.rbBulstat = new System.Windows.Forms.RadioButton();
            this.eNareditel = new System.Windows.Forms.TextBox();
            this.eZadaljenoLice = new System.Windows.Forms.TextBox();
            this.eNarBIC = new System.Windows.Forms.TextBox();
            this.eKlon = new System.Windows.Forms.TextBox();
            this.eAdres = new System.Windows.Forms.TextBox();
            this.eBulstat = new System.Windows.Forms.TextBox();
            this.eNarIBAN = new System.Windows.Forms.TextBox();
            this.eNarBanka = new System.Windows.Forms.TextBox();
            this.bZapazi = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.udDni = new System.Windows.Forms.NumericUpDown();
            this.eNapTd = new System.Windows.Forms.TextBox();
            this.eNapBanka = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label24 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label23 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox grpNareditel = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            grpNareditel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDni)).BeginInit();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new System.Drawing.Point(6, 125);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(65, 13);
            label24.TabIndex = 2;
            label24.Text = "Наредител:";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(6, 74);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(95, 13);
            label23.TabIndex = 2;
            label23.Text = "Задължено лице:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(304, 151);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(27, 13);
            label9.TabIndex = 2;
            label9.Text = "BIC:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(6, 48);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(41, 13);
            label7.TabIndex = 2;
            label7.Text = "Адрес:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(6, 99);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(150, 13);
            label10.TabIndex = 2;
            label10.Text = "ЕИК / Булстат / ЕГН / ЛНЧ:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(6, 151);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(35, 13);
            label8.TabIndex = 2;
            label8.Text = "IBAN:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(282, 22);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(35, 13);
            label6.TabIndex = 2;
            label6.Text = "Клон:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 22);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(41, 13);
            label5.TabIndex = 2;
            label5.Text = "Банка:";
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(18, 259);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(186, 13);
            label1.TabIndex = 5;
            label1.Text = "Дата представяне = днешна дата +";
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(250, 259);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(37, 13);
            label2.TabIndex = 2;
            label2.Text = "ден(а)";
            // 
            // grpNareditel
            // 
            grpNareditel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            grpNareditel.Controls.Add(this.rbLnch);
            grpNareditel.Controls.Add(this.rbEgn);
            grpNareditel.Controls.Add(this.rbBulstat);
            grpNareditel.Controls.Add(this.eNareditel);
            grpNareditel.Controls.Add(this.eZadaljenoLice);
            grpNareditel.Controls.Add(this.eNarBIC);
            grpNareditel.Controls.Add(this.eKlon);
            grpNareditel.Controls.Add(this.eAdres);
            grpNareditel.Controls.Add(label24);
            grpNareditel.Controls.Add(this.eBulstat);
            grpNareditel.Controls.Add(label23);
            grpNareditel.Controls.Add(this.eNarIBAN);
            grpNareditel.Controls.Add(label9);
            grpNareditel.Controls.Add(this.eNarBanka);
            grpNareditel.Controls.Add(label7);
            grpNareditel.Controls.Add(label10);
            grpNareditel.Controls.Add(label8);
            grpNareditel.Controls.Add(label6);
            grpNareditel.Controls.Add(label5);
            grpNareditel.Location = new System.Drawing.Point(12, 12);
            grpNareditel.Name = "grpNareditel";
            grpNareditel.Size = new System.Drawing.Size(444, 174);
            grpNareditel.TabIndex = 0;
            grpNareditel.TabStop = false;
            grpNareditel.Text = "Данни наредител";
            // 
            // rbLnch
            // 
            this.rbLnch.AutoSize = true;
            this.rbLnch.Location = new System.Drawing.Point(386, 97);
            this.rbLnch.Name = "rbLnch";
            this.rbLnch.Size = new System.Drawing.Size(49, 17);
            this.rbLnch.TabIndex = 6;
            this.rbLnch.Text = "ЛНЧ";
            this.rbLnch.UseVisualStyleBackColor = true;
            // 
            // rbEgn
            // 
            this.rbEgn.AutoSize = true;
            this.rbEgn.Location = new System.Drawing.Point(334, 97);
            this.rbEgn.Name = "rbEgn";
            this.rbEgn.Size = new System.Drawing.Size(46, 17);
            this.rbEgn.TabIndex = 6;
            this.rbEgn.Text = "ЕГН";
            this.rbEgn.UseVisualStyleBackColor = true;
            // 
            // rbBulstat
            // 
            this.rbBulstat.AutoSize = true;
            this.rbBulstat.Checked = true;
            this.rbBulstat.Location = new System.Drawing.Point(281, 97);
            this.rbBulstat.Name = "rbBulstat";
            this.rbBulstat.Size = new System.Drawing.Size(47, 17);
            this.rbBulstat.TabIndex = 6;
            this.rbBulstat.TabStop = true;
            this.rbBulstat.Text = "ЕИК";
            this.rbBulstat.UseVisualStyleBackColor = true;
            // 
            // eNareditel
            // 
            this.eNareditel.Location = new System.Drawing.Point(107, 122);
            this.eNareditel.Name = "eNareditel";
            this.eNareditel.Size = new System.Drawing.Size(331, 20);
            this.eNareditel.TabIndex = 7;
            // 
            // eZadaljenoLice
            // 
            this.eZadaljenoLice.Location = new System.Drawing.Point(107, 71);
            this.eZadaljenoLice.Name = "eZadaljenoLice";
            this.eZadaljenoLice.Size = new System.Drawing.Size(331, 20);
            this.eZadaljenoLice.TabIndex = 4;
            // 
            // eNarBIC
            // 
            this.eNarBIC.Location = new System.Drawing.Point(337, 148);
            this.eNarBIC.Name = "eNarBIC";
            this.eNarBIC.Size = new System.Drawing.Size(101, 20);
            this.eNarBIC.TabIndex = 9;
            // 
            // eKlon
            // 
            this.eKlon.Location = new System.Drawing.Point(323, 19);
            this.eKlon.Name = "eKlon";
            this.eKlon.Size = new System.Drawing.Size(115, 20);
            this.eKlon.TabIndex = 2;
            // 
            // eAdres
            // 
            this.eAdres.Location = new System.Drawing.Point(53, 45);
            this.eAdres.Name = "eAdres";
            this.eAdres.Size = new System.Drawing.Size(385, 20);
            this.eAdres.TabIndex = 3;
            // 
            // eBulstat
            // 
            this.eBulstat.Location = new System.Drawing.Point(162, 96);
            this.eBulstat.Name = "eBulstat";
            this.eBulstat.Size = new System.Drawing.Size(113, 20);
            this.eBulstat.TabIndex = 5;
            // 
            // eNarIBAN
            // 
            this.eNarIBAN.Location = new System.Drawing.Point(53, 148);
            this.eNarIBAN.Name = "eNarIBAN";
            this.eNarIBAN.Size = new System.Drawing.Size(245, 20);
            this.eNarIBAN.TabIndex = 8;
            // 
            // eNarBanka
            // 
            this.eNarBanka.Location = new System.Drawing.Point(53, 19);
            this.eNarBanka.Name = "eNarBanka";
            this.eNarBanka.Size = new System.Drawing.Size(223, 20);
            this.eNarBanka.TabIndex = 1;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(300, 254);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 3;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(381, 254);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // udDni
            // 
            this.udDni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.udDni.Location = new System.Drawing.Point(210, 257);
            this.udDni.Name = "udDni";
            this.udDni.Size = new System.Drawing.Size(34, 20);
            this.udDni.TabIndex = 2;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.eNapBanka);
            groupBox1.Controls.Add(this.eNapTd);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label3);
            groupBox1.Location = new System.Drawing.Point(12, 192);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(444, 45);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Данни НАП";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(6, 22);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(26, 13);
            label3.TabIndex = 0;
            label3.Text = "ТД:";
            // 
            // eNapTd
            // 
            this.eNapTd.Location = new System.Drawing.Point(38, 19);
            this.eNapTd.Name = "eNapTd";
            this.eNapTd.Size = new System.Drawing.Size(139, 20);
            this.eNapTd.TabIndex = 1;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(183, 22);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(41, 13);
            label4.TabIndex = 0;
            label4.Text = "Банка:";
            // 
            // eNapBanka
            // 
            this.eNapBanka.Location = new System.Drawing.Point(230, 19);
            this.eNapBanka.Name = "eNapBanka";
            this.eNapBanka.Size = new System.Drawing.Size(208, 20);
            this.eNapBanka.TabIndex = 2;
            // 
            // FrmZaPlatejno
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(468, 289);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.udDni);
            this.Controls.Add(label1);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(grpNareditel);
            this.Controls.Add(label2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "FrmZaPlatejno";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Данни наредител за платежно нареждане";
            this.Load += new System.EventHandler(this.FrmZaPlatejno_Load);
            grpNareditel.ResumeLayout(false);
            grpNareditel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udDni)).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbLnch;
        private System.Windows.Forms.RadioButton rbEgn;
        private System.Windows.Forms.RadioButton rbBulstat;
        private System.Windows.Forms.TextBox eNareditel;
        private System.Windows.Forms.TextBox eZadaljenoLice;
        private System.Windows.Forms.TextBox eNarBIC;
        private System.Windows.Forms.TextBox eKlon;
        private System.Windows.Forms.TextBox eAdres;
        private System.Windows.Forms.TextBox eBulstat;
        private System.Windows.Forms.TextBox eNarIBAN;
        private System.Windows.Forms.TextBox eNarBanka;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.NumericUpDown udDni;
        private System.Windows.Forms.TextBox eNapBanka;
        private System.Windows.Forms.TextBox eNapTd;
    }
}
