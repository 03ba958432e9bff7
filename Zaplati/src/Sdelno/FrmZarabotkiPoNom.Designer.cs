namespace Sdelno
{
    partial class FrmZarabotkiPoNom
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
            this.cbOperaciq = new System.Windows.Forms.ComboBox();
            this.eRazcenka = new System.Windows.Forms.TextBox();
            this.eMqrka = new System.Windows.Forms.TextBox();
            this.eNorma = new System.Windows.Forms.TextBox();
            this.eOtDen = new System.Windows.Forms.TextBox();
            this.cbPorachki = new System.Windows.Forms.ComboBox();
            this.grpDanni = new System.Windows.Forms.GroupBox();
            this.eSuma = new System.Windows.Forms.TextBox();
            this.eIme = new System.Windows.Forms.TextBox();
            this.eSlNo = new System.Windows.Forms.TextBox();
            this.eGotovaSuma = new System.Windows.Forms.TextBox();
            this.ckbGotovaSuma = new System.Windows.Forms.CheckBox();
            this.eBroi = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
            this.cbVidOperaciq = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.grpDanni.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 48);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(69, 13);
            label1.TabIndex = 0;
            label1.Text = "Количество:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(98, 22);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(54, 13);
            label2.TabIndex = 3;
            label2.Text = "Поръчка:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(6, 49);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(44, 13);
            label4.TabIndex = 1;
            label4.Text = "Норма:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(233, 49);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(59, 13);
            label5.TabIndex = 3;
            label5.Text = "Разценка:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(114, 49);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(43, 13);
            label6.TabIndex = 4;
            label6.Text = "Мярка:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(6, 22);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(44, 13);
            label10.TabIndex = 17;
            label10.Text = "От ден:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox1.Controls.Add(this.cbOperaciq);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(this.eRazcenka);
            groupBox1.Controls.Add(this.eMqrka);
            groupBox1.Controls.Add(this.eNorma);
            groupBox1.Controls.Add(label4);
            groupBox1.Location = new System.Drawing.Point(12, 39);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(336, 72);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Данни за операция";
            // 
            // cbOperaciq
            // 
            this.cbOperaciq.FormattingEnabled = true;
            this.cbOperaciq.Location = new System.Drawing.Point(72, 19);
            this.cbOperaciq.Name = "cbOperaciq";
            this.cbOperaciq.Size = new System.Drawing.Size(258, 21);
            this.cbOperaciq.TabIndex = 1;
            this.cbOperaciq.Validating += new System.ComponentModel.CancelEventHandler(this.cbOperaciq_Validating);
            this.cbOperaciq.SelectedIndexChanged += new System.EventHandler(this.cbOperaciq_SelectedIndexChanged);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(6, 22);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(60, 13);
            label8.TabIndex = 55;
            label8.Text = "Операция:";
            // 
            // eRazcenka
            // 
            this.eRazcenka.Location = new System.Drawing.Point(298, 46);
            this.eRazcenka.Name = "eRazcenka";
            this.eRazcenka.ReadOnly = true;
            this.eRazcenka.Size = new System.Drawing.Size(32, 20);
            this.eRazcenka.TabIndex = 4;
            this.eRazcenka.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // eMqrka
            // 
            this.eMqrka.Location = new System.Drawing.Point(163, 46);
            this.eMqrka.Name = "eMqrka";
            this.eMqrka.ReadOnly = true;
            this.eMqrka.Size = new System.Drawing.Size(64, 20);
            this.eMqrka.TabIndex = 3;
            // 
            // eNorma
            // 
            this.eNorma.Location = new System.Drawing.Point(72, 46);
            this.eNorma.Name = "eNorma";
            this.eNorma.ReadOnly = true;
            this.eNorma.Size = new System.Drawing.Size(36, 20);
            this.eNorma.TabIndex = 2;
            this.eNorma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(12, 15);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(80, 13);
            label7.TabIndex = 53;
            label7.Text = "Вид операция:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(6, 22);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(59, 13);
            label9.TabIndex = 55;
            label9.Text = "Служител:";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.eOtDen);
            groupBox2.Controls.Add(label10);
            groupBox2.Controls.Add(this.cbPorachki);
            groupBox2.Controls.Add(label2);
            groupBox2.Location = new System.Drawing.Point(12, 117);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(336, 46);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            // 
            // eOtDen
            // 
            this.eOtDen.Enabled = false;
            this.eOtDen.Location = new System.Drawing.Point(56, 19);
            this.eOtDen.Name = "eOtDen";
            this.eOtDen.Size = new System.Drawing.Size(36, 20);
            this.eOtDen.TabIndex = 1;
            this.eOtDen.Validating += new System.ComponentModel.CancelEventHandler(this.eOtDen_Validating);
            // 
            // cbPorachki
            // 
            this.cbPorachki.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbPorachki.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPorachki.Enabled = false;
            this.cbPorachki.FormattingEnabled = true;
            this.cbPorachki.Location = new System.Drawing.Point(158, 19);
            this.cbPorachki.Name = "cbPorachki";
            this.cbPorachki.Size = new System.Drawing.Size(172, 21);
            this.cbPorachki.TabIndex = 3;
            // 
            // grpDanni
            // 
            this.grpDanni.Controls.Add(this.eSuma);
            this.grpDanni.Controls.Add(this.eIme);
            this.grpDanni.Controls.Add(this.eSlNo);
            this.grpDanni.Controls.Add(label9);
            this.grpDanni.Controls.Add(this.eGotovaSuma);
            this.grpDanni.Controls.Add(this.ckbGotovaSuma);
            this.grpDanni.Controls.Add(this.eBroi);
            this.grpDanni.Controls.Add(label1);
            this.grpDanni.Enabled = false;
            this.grpDanni.Location = new System.Drawing.Point(12, 169);
            this.grpDanni.Name = "grpDanni";
            this.grpDanni.Size = new System.Drawing.Size(336, 71);
            this.grpDanni.TabIndex = 3;
            this.grpDanni.TabStop = false;
            // 
            // eSuma
            // 
            this.eSuma.Location = new System.Drawing.Point(275, 45);
            this.eSuma.Name = "eSuma";
            this.eSuma.ReadOnly = true;
            this.eSuma.Size = new System.Drawing.Size(55, 20);
            this.eSuma.TabIndex = 6;
            this.eSuma.TabStop = false;
            this.eSuma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // eIme
            // 
            this.eIme.Location = new System.Drawing.Point(165, 19);
            this.eIme.Name = "eIme";
            this.eIme.ReadOnly = true;
            this.eIme.Size = new System.Drawing.Size(165, 20);
            this.eIme.TabIndex = 6;
            this.eIme.TabStop = false;
            // 
            // eSlNo
            // 
            this.eSlNo.Location = new System.Drawing.Point(75, 19);
            this.eSlNo.Name = "eSlNo";
            this.eSlNo.Size = new System.Drawing.Size(84, 20);
            this.eSlNo.TabIndex = 5;
            this.eSlNo.TextChanged += new System.EventHandler(this.eSlNo_TextChanged);
            this.eSlNo.Enter += new System.EventHandler(this.eEdit_Enter);
            // 
            // eGotovaSuma
            // 
            this.eGotovaSuma.Enabled = false;
            this.eGotovaSuma.Location = new System.Drawing.Point(214, 45);
            this.eGotovaSuma.Name = "eGotovaSuma";
            this.eGotovaSuma.Size = new System.Drawing.Size(55, 20);
            this.eGotovaSuma.TabIndex = 9;
            this.eGotovaSuma.Validated += new System.EventHandler(this.eGotovaSuma_Validated);
            this.eGotovaSuma.Validating += new System.ComponentModel.CancelEventHandler(this.eDecimal_Validating);
            // 
            // ckbGotovaSuma
            // 
            this.ckbGotovaSuma.AutoSize = true;
            this.ckbGotovaSuma.Location = new System.Drawing.Point(119, 47);
            this.ckbGotovaSuma.Name = "ckbGotovaSuma";
            this.ckbGotovaSuma.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ckbGotovaSuma.Size = new System.Drawing.Size(89, 17);
            this.ckbGotovaSuma.TabIndex = 8;
            this.ckbGotovaSuma.Text = "Готова сума";
            this.ckbGotovaSuma.UseVisualStyleBackColor = true;
            this.ckbGotovaSuma.CheckedChanged += new System.EventHandler(this.ckbGotovaSuma_CheckedChanged);
            // 
            // eBroi
            // 
            this.eBroi.Location = new System.Drawing.Point(75, 45);
            this.eBroi.Name = "eBroi";
            this.eBroi.Size = new System.Drawing.Size(41, 20);
            this.eBroi.TabIndex = 7;
            this.eBroi.Validated += new System.EventHandler(this.eBroi_Validated);
            this.eBroi.Enter += new System.EventHandler(this.eEdit_Enter);
            this.eBroi.Validating += new System.ComponentModel.CancelEventHandler(this.eDecimal_Validating);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bZatvori.Location = new System.Drawing.Point(268, 246);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(80, 23);
            this.bZatvori.TabIndex = 11;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(188, 246);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(74, 23);
            this.bZapazi.TabIndex = 10;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // errProv
            // 
            this.errProv.ContainerControl = this;
            // 
            // cbVidOperaciq
            // 
            this.cbVidOperaciq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVidOperaciq.FormattingEnabled = true;
            this.cbVidOperaciq.Location = new System.Drawing.Point(98, 12);
            this.cbVidOperaciq.Name = "cbVidOperaciq";
            this.cbVidOperaciq.Size = new System.Drawing.Size(250, 21);
            this.cbVidOperaciq.TabIndex = 0;
            this.cbVidOperaciq.SelectedIndexChanged += new System.EventHandler(this.cbVidOperaciq_SelectedIndexChanged);
            // 
            // FrmZarabotkiPoNom
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(360, 281);
            this.Controls.Add(groupBox2);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.cbVidOperaciq);
            this.Controls.Add(label7);
            this.Controls.Add(this.grpDanni);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.bZatvori);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmZarabotkiPoNom";
            this.ShowInTaskbar = false;
            this.Text = "Въвеждане на заработки";
            this.Load += new System.EventHandler(this.FrmZarabotkiPoNom_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.grpDanni.ResumeLayout(false);
            this.grpDanni.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.TextBox eGotovaSuma;
        private System.Windows.Forms.CheckBox ckbGotovaSuma;
        private System.Windows.Forms.TextBox eBroi;
        private System.Windows.Forms.ComboBox cbPorachki;
        private System.Windows.Forms.TextBox eNorma;
        private System.Windows.Forms.TextBox eRazcenka;
        private System.Windows.Forms.TextBox eMqrka;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.TextBox eSuma;
        private System.Windows.Forms.TextBox eOtDen;
        private System.Windows.Forms.ErrorProvider errProv;
        private System.Windows.Forms.ComboBox cbOperaciq;
        private System.Windows.Forms.ComboBox cbVidOperaciq;
        private System.Windows.Forms.TextBox eIme;
        private System.Windows.Forms.TextBox eSlNo;
        private System.Windows.Forms.GroupBox grpDanni;
    }
}
