namespace Zaplati.Spravki
{
    partial class FrmExpSun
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
            System.Windows.Forms.Panel panel2;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label1;
            this.eIzhFile = new System.Windows.Forms.TextBox();
            this.eDepBroiZn = new System.Windows.Forms.TextBox();
            this.eRazdelitel = new System.Windows.Forms.TextBox();
            this.edtpData = new custKalendar.Edit_DateTimePicker();
            this.eOpisanie = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.eImeShema = new System.Windows.Forms.TextBox();
            panel2 = new System.Windows.Forms.Panel();
            label5 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            label6 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.eIzhFile);
            panel2.Controls.Add(label5);
            panel2.Location = new System.Drawing.Point(12, 119);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(268, 30);
            panel2.TabIndex = 17;
            // 
            // eIzhFile
            // 
            this.eIzhFile.Location = new System.Drawing.Point(127, 3);
            this.eIzhFile.Name = "eIzhFile";
            this.eIzhFile.Size = new System.Drawing.Size(134, 20);
            this.eIzhFile.TabIndex = 9;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(1, 6);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(120, 13);
            label5.TabIndex = 8;
            label5.Text = "Име на изходен файл:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 33);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(36, 13);
            label3.TabIndex = 4;
            label3.Text = "Дата:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(60, 13);
            label2.TabIndex = 2;
            label2.Text = "Описание:";
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.eDepBroiZn);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.eRazdelitel);
            panel1.Controls.Add(this.edtpData);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(this.eOpisanie);
            panel1.Controls.Add(label2);
            panel1.Location = new System.Drawing.Point(12, 36);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(268, 82);
            panel1.TabIndex = 16;
            // 
            // eDepBroiZn
            // 
            this.eDepBroiZn.Location = new System.Drawing.Point(154, 55);
            this.eDepBroiZn.Name = "eDepBroiZn";
            this.eDepBroiZn.Size = new System.Drawing.Size(31, 20);
            this.eDepBroiZn.TabIndex = 11;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(3, 58);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(145, 13);
            label6.TabIndex = 10;
            label6.Text = "Департамент (брой знака):";
            // 
            // eRazdelitel
            // 
            this.eRazdelitel.Location = new System.Drawing.Point(216, 29);
            this.eRazdelitel.Name = "eRazdelitel";
            this.eRazdelitel.Size = new System.Drawing.Size(45, 20);
            this.eRazdelitel.TabIndex = 9;
            // 
            // edtpData
            // 
            this.edtpData.data = new System.DateTime(2008, 3, 6, 0, 0, 0, 0);
            this.edtpData.Location = new System.Drawing.Point(45, 29);
            this.edtpData.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpData.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpData.Name = "edtpData";
            this.edtpData.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
            this.edtpData.Size = new System.Drawing.Size(89, 20);
            this.edtpData.TabIndex = 8;
            this.edtpData.text = "06-03-2008г.";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(140, 33);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(70, 13);
            label4.TabIndex = 6;
            label4.Text = "Разделител:";
            // 
            // eOpisanie
            // 
            this.eOpisanie.Location = new System.Drawing.Point(69, 3);
            this.eOpisanie.Name = "eOpisanie";
            this.eOpisanie.Size = new System.Drawing.Size(192, 20);
            this.eOpisanie.TabIndex = 3;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(17, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(42, 13);
            label1.TabIndex = 14;
            label1.Text = "Схема:";
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(205, 155);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 19;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(124, 155);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 18;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // eImeShema
            // 
            this.eImeShema.Location = new System.Drawing.Point(65, 12);
            this.eImeShema.Name = "eImeShema";
            this.eImeShema.ReadOnly = true;
            this.eImeShema.Size = new System.Drawing.Size(215, 20);
            this.eImeShema.TabIndex = 15;
            // 
            // FrmExpSun
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(292, 190);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel2);
            this.Controls.Add(this.eImeShema);
            this.Controls.Add(panel1);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmExpSun";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Протокол SUN";
            this.Load += new System.EventHandler(this.FrmExpSun_Load);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox eIzhFile;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.TextBox eImeShema;
        private custKalendar.Edit_DateTimePicker edtpData;
        private System.Windows.Forms.TextBox eOpisanie;
        private System.Windows.Forms.TextBox eDepBroiZn;
        private System.Windows.Forms.TextBox eRazdelitel;
    }
}
