namespace Zaplati
{
    partial class FrmDRPred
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
            this.dtpLKIzdNa = new System.Windows.Forms.DateTimePicker();
            this.ckbLnch = new System.Windows.Forms.CheckBox();
            this.eLKIzdOt = new System.Windows.Forms.TextBox();
            this.eLKN = new System.Windows.Forms.TextBox();
            this.eEgn = new System.Windows.Forms.TextBox();
            this.eIme = new System.Windows.Forms.TextBox();
            this.bCancel = new System.Windows.Forms.Button();
            this.bSave = new System.Windows.Forms.Button();
            this.eKachestvo = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.dtpLKIzdNa);
            panel1.Controls.Add(this.ckbLnch);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(this.eLKIzdOt);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(this.eLKN);
            panel1.Controls.Add(this.eEgn);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(this.eIme);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.eKachestvo);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(268, 166);
            panel1.TabIndex = 5;
            // 
            // dtpLKIzdNa
            // 
            this.dtpLKIzdNa.CustomFormat = "dd-MM-yyyy";
            this.dtpLKIzdNa.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpLKIzdNa.Location = new System.Drawing.Point(110, 80);
            this.dtpLKIzdNa.Name = "dtpLKIzdNa";
            this.dtpLKIzdNa.ShowUpDown = true;
            this.dtpLKIzdNa.Size = new System.Drawing.Size(87, 20);
            this.dtpLKIzdNa.TabIndex = 4;
            this.dtpLKIzdNa.ValueChanged += new System.EventHandler(this.dtpLKIzdNa_ValueChanged);
            this.dtpLKIzdNa.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dtpLKIzdNa_MouseUp);
            this.dtpLKIzdNa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtpLKIzdNa_KeyDown);
            // 
            // ckbLnch
            // 
            this.ckbLnch.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckbLnch.Location = new System.Drawing.Point(2, 29);
            this.ckbLnch.Name = "ckbLnch";
            this.ckbLnch.Size = new System.Drawing.Size(98, 20);
            this.ckbLnch.TabIndex = 1;
            this.ckbLnch.Text = "ЕГН:";
            this.ckbLnch.UseVisualStyleBackColor = true;
            this.ckbLnch.CheckedChanged += new System.EventHandler(this.ckbLnch_CheckedChanged);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(3, 110);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(74, 13);
            label5.TabIndex = 9;
            label5.Text = "Издадена от:";
            // 
            // eLKIzdOt
            // 
            this.eLKIzdOt.Location = new System.Drawing.Point(110, 107);
            this.eLKIzdOt.MaxLength = 50;
            this.eLKIzdOt.Name = "eLKIzdOt";
            this.eLKIzdOt.Size = new System.Drawing.Size(151, 20);
            this.eLKIzdOt.TabIndex = 5;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 84);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(75, 13);
            label4.TabIndex = 7;
            label4.Text = "Издадена на:";
            // 
            // eLKN
            // 
            this.eLKN.Location = new System.Drawing.Point(110, 55);
            this.eLKN.MaxLength = 10;
            this.eLKN.Name = "eLKN";
            this.eLKN.Size = new System.Drawing.Size(151, 20);
            this.eLKN.TabIndex = 3;
            this.eLKN.TextChanged += new System.EventHandler(this.eLKN_TextChanged);
            // 
            // eEgn
            // 
            this.eEgn.Location = new System.Drawing.Point(110, 29);
            this.eEgn.MaxLength = 10;
            this.eEgn.Name = "eEgn";
            this.eEgn.Size = new System.Drawing.Size(151, 20);
            this.eEgn.TabIndex = 2;
            this.eEgn.TextChanged += new System.EventHandler(this.eEgn_TextChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(32, 13);
            label1.TabIndex = 1;
            label1.Text = "Име:";
            // 
            // eIme
            // 
            this.eIme.Location = new System.Drawing.Point(110, 3);
            this.eIme.MaxLength = 50;
            this.eIme.Name = "eIme";
            this.eIme.Size = new System.Drawing.Size(151, 20);
            this.eIme.TabIndex = 0;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 58);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(108, 13);
            label3.TabIndex = 5;
            label3.Text = "Лична карта номер:";
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(205, 184);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 4;
            this.bCancel.Text = "Затвори";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bSave
            // 
            this.bSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSave.Location = new System.Drawing.Point(124, 184);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(75, 23);
            this.bSave.TabIndex = 3;
            this.bSave.Text = "Запази";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(3, 136);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(58, 13);
            label6.TabIndex = 10;
            label6.Text = "Качество:";
            // 
            // eKachestvo
            // 
            this.eKachestvo.Location = new System.Drawing.Point(110, 133);
            this.eKachestvo.MaxLength = 50;
            this.eKachestvo.Name = "eKachestvo";
            this.eKachestvo.Size = new System.Drawing.Size(150, 20);
            this.eKachestvo.TabIndex = 11;
            // 
            // FrmDRPred
            // 
            this.AcceptButton = this.bSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 219);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDRPred";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmDRPred";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DateTimePicker dtpLKIzdNa;
        private System.Windows.Forms.CheckBox ckbLnch;
        private System.Windows.Forms.TextBox eLKIzdOt;
        private System.Windows.Forms.TextBox eLKN;
        private System.Windows.Forms.TextBox eEgn;
        private System.Windows.Forms.TextBox eIme;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bSave;
        private System.Windows.Forms.TextBox eKachestvo;
    }
}
