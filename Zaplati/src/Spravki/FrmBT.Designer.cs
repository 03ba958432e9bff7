namespace Zaplati.Spravki
{
    partial class FrmBT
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
            this.eDoData = new System.Windows.Forms.TextBox();
            this.eOtData = new System.Windows.Forms.TextBox();
            this.eRykovoditel = new System.Windows.Forms.TextBox();
            this.eGlSchet = new System.Windows.Forms.TextBox();
            this.eTelefon = new System.Windows.Forms.TextBox();
            this.eIzgotvil = new System.Windows.Forms.TextBox();
            this.eSlNo = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 8);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(95, 13);
            label3.TabIndex = 3;
            label3.Text = "Служебен номер:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            groupBox1.Controls.Add(this.eDoData);
            groupBox1.Controls.Add(this.eOtData);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(label6);
            groupBox1.Location = new System.Drawing.Point(3, 31);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(220, 45);
            groupBox1.TabIndex = 10;
            groupBox1.TabStop = false;
            groupBox1.Text = "Период";
            // 
            // eDoData
            // 
            this.eDoData.Location = new System.Drawing.Point(139, 19);
            this.eDoData.Name = "eDoData";
            this.eDoData.Size = new System.Drawing.Size(65, 20);
            this.eDoData.TabIndex = 2;
            // 
            // eOtData
            // 
            this.eOtData.Location = new System.Drawing.Point(37, 19);
            this.eOtData.Name = "eOtData";
            this.eOtData.Size = new System.Drawing.Size(65, 20);
            this.eOtData.TabIndex = 1;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(108, 22);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(25, 13);
            label7.TabIndex = 0;
            label7.Text = "До:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(6, 22);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(23, 13);
            label6.TabIndex = 0;
            label6.Text = "От:";
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.eRykovoditel);
            panel2.Controls.Add(label8);
            panel2.Controls.Add(this.eGlSchet);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(this.eTelefon);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(this.eIzgotvil);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(groupBox1);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(this.eSlNo);
            panel2.Location = new System.Drawing.Point(12, 12);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(230, 247);
            panel2.TabIndex = 1;
            // 
            // eRykovoditel
            // 
            this.eRykovoditel.Location = new System.Drawing.Point(12, 212);
            this.eRykovoditel.MaxLength = 50;
            this.eRykovoditel.Name = "eRykovoditel";
            this.eRykovoditel.Size = new System.Drawing.Size(211, 20);
            this.eRykovoditel.TabIndex = 20;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(9, 196);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(77, 13);
            label8.TabIndex = 19;
            label8.Text = "Ръководител:";
            // 
            // eGlSchet
            // 
            this.eGlSchet.Location = new System.Drawing.Point(12, 173);
            this.eGlSchet.MaxLength = 50;
            this.eGlSchet.Name = "eGlSchet";
            this.eGlSchet.Size = new System.Drawing.Size(211, 20);
            this.eGlSchet.TabIndex = 18;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(9, 157);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(118, 13);
            label5.TabIndex = 17;
            label5.Text = "Главен счетоводител:";
            // 
            // eTelefon
            // 
            this.eTelefon.Location = new System.Drawing.Point(12, 134);
            this.eTelefon.MaxLength = 50;
            this.eTelefon.Name = "eTelefon";
            this.eTelefon.Size = new System.Drawing.Size(211, 20);
            this.eTelefon.TabIndex = 16;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(9, 118);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(55, 13);
            label2.TabIndex = 15;
            label2.Text = "Телефон:";
            // 
            // eIzgotvil
            // 
            this.eIzgotvil.Location = new System.Drawing.Point(12, 95);
            this.eIzgotvil.MaxLength = 50;
            this.eIzgotvil.Name = "eIzgotvil";
            this.eIzgotvil.Size = new System.Drawing.Size(211, 20);
            this.eIzgotvil.TabIndex = 14;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(9, 79);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(58, 13);
            label1.TabIndex = 13;
            label1.Text = "Изготвил:";
            // 
            // eSlNo
            // 
            this.eSlNo.Location = new System.Drawing.Point(104, 5);
            this.eSlNo.MaxLength = 12;
            this.eSlNo.Name = "eSlNo";
            this.eSlNo.Size = new System.Drawing.Size(119, 20);
            this.eSlNo.TabIndex = 2;
            this.eSlNo.TextChanged += new System.EventHandler(this.eSlNo_TextChanged);
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(81, 265);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(162, 265);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 3;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // FrmBT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(254, 300);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.Name = "FrmBT";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Справка за бюро по труда";
            this.Load += new System.EventHandler(this.FrmBT_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox eSlNo;
        private System.Windows.Forms.TextBox eDoData;
        private System.Windows.Forms.TextBox eOtData;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.TextBox eRykovoditel;
        private System.Windows.Forms.TextBox eGlSchet;
        private System.Windows.Forms.TextBox eTelefon;
        private System.Windows.Forms.TextBox eIzgotvil;
    }
}
