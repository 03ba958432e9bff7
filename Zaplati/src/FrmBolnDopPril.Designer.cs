namespace Zaplati
{
    partial class FrmBolnDopPril
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.eEgn = new System.Windows.Forms.TextBox();
            this.eSlNo = new System.Windows.Forms.TextBox();
            this.eIme = new System.Windows.Forms.TextBox();
            this.dtpDataZapis = new System.Windows.Forms.DateTimePicker();
            this.eVhNo = new System.Windows.Forms.TextBox();
            this.eGodina = new System.Windows.Forms.TextBox();
            this.eNomer = new System.Windows.Forms.TextBox();
            this.eSeriq = new System.Windows.Forms.TextBox();
            this.eKodove = new System.Windows.Forms.TextBox();
            this.lKodove = new System.Windows.Forms.Label();
            this.bKodove = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lVhNo = new System.Windows.Forms.Label();
            this.lNPril = new System.Windows.Forms.Label();
            this.bIztrii = new System.Windows.Forms.Button();
            this.lbVavedeni = new System.Windows.Forms.ListBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.cbTip = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 71);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(149, 13);
            label1.TabIndex = 3;
            label1.Text = "Тип на основния документ: ";
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.eEgn);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(this.eSlNo);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(this.eIme);
            panel1.Controls.Add(label2);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(268, 56);
            panel1.TabIndex = 4;
            // 
            // eEgn
            // 
            this.eEgn.Location = new System.Drawing.Point(190, 29);
            this.eEgn.Name = "eEgn";
            this.eEgn.ReadOnly = true;
            this.eEgn.Size = new System.Drawing.Size(71, 20);
            this.eEgn.TabIndex = 5;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(153, 33);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(31, 13);
            label4.TabIndex = 4;
            label4.Text = "ЕГН:";
            // 
            // eSlNo
            // 
            this.eSlNo.Location = new System.Drawing.Point(49, 29);
            this.eSlNo.Name = "eSlNo";
            this.eSlNo.ReadOnly = true;
            this.eSlNo.Size = new System.Drawing.Size(98, 20);
            this.eSlNo.TabIndex = 3;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 33);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(40, 13);
            label3.TabIndex = 2;
            label3.Text = "Сл. №:";
            // 
            // eIme
            // 
            this.eIme.Location = new System.Drawing.Point(49, 3);
            this.eIme.Name = "eIme";
            this.eIme.ReadOnly = true;
            this.eIme.Size = new System.Drawing.Size(212, 20);
            this.eIme.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(32, 13);
            label2.TabIndex = 0;
            label2.Text = "Име:";
            // 
            // panel2
            // 
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(groupBox2);
            panel2.Controls.Add(this.groupBox1);
            panel2.Location = new System.Drawing.Point(12, 114);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(268, 202);
            panel2.TabIndex = 5;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.dtpDataZapis);
            groupBox2.Controls.Add(label12);
            groupBox2.Controls.Add(this.eVhNo);
            groupBox2.Controls.Add(label11);
            groupBox2.Controls.Add(this.eGodina);
            groupBox2.Controls.Add(label10);
            groupBox2.Controls.Add(this.eNomer);
            groupBox2.Controls.Add(label9);
            groupBox2.Controls.Add(this.eSeriq);
            groupBox2.Controls.Add(label8);
            groupBox2.Controls.Add(this.eKodove);
            groupBox2.Controls.Add(this.lKodove);
            groupBox2.Controls.Add(this.bKodove);
            groupBox2.Location = new System.Drawing.Point(3, 103);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(258, 92);
            groupBox2.TabIndex = 6;
            groupBox2.TabStop = false;
            groupBox2.Text = "Данни";
            // 
            // dtpDataZapis
            // 
            this.dtpDataZapis.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataZapis.Location = new System.Drawing.Point(170, 14);
            this.dtpDataZapis.Name = "dtpDataZapis";
            this.dtpDataZapis.ShowUpDown = true;
            this.dtpDataZapis.Size = new System.Drawing.Size(82, 20);
            this.dtpDataZapis.TabIndex = 1;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(95, 17);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(69, 13);
            label12.TabIndex = 11;
            label12.Text = "Дата запис:";
            // 
            // eVhNo
            // 
            this.eVhNo.Location = new System.Drawing.Point(56, 14);
            this.eVhNo.Name = "eVhNo";
            this.eVhNo.Size = new System.Drawing.Size(33, 20);
            this.eVhNo.TabIndex = 0;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(9, 17);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(39, 13);
            label11.TabIndex = 9;
            label11.Text = "Вх. №:";
            // 
            // eGodina
            // 
            this.eGodina.Location = new System.Drawing.Point(217, 40);
            this.eGodina.MaxLength = 4;
            this.eGodina.Name = "eGodina";
            this.eGodina.Size = new System.Drawing.Size(38, 20);
            this.eGodina.TabIndex = 4;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(165, 43);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(46, 13);
            label10.TabIndex = 7;
            label10.Text = "Година:";
            // 
            // eNomer
            // 
            this.eNomer.Location = new System.Drawing.Point(107, 40);
            this.eNomer.MaxLength = 7;
            this.eNomer.Name = "eNomer";
            this.eNomer.Size = new System.Drawing.Size(52, 20);
            this.eNomer.TabIndex = 3;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(80, 43);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(21, 13);
            label9.TabIndex = 5;
            label9.Text = "№:";
            // 
            // eSeriq
            // 
            this.eSeriq.Location = new System.Drawing.Point(56, 40);
            this.eSeriq.MaxLength = 1;
            this.eSeriq.Name = "eSeriq";
            this.eSeriq.Size = new System.Drawing.Size(18, 20);
            this.eSeriq.TabIndex = 2;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(9, 43);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(41, 13);
            label8.TabIndex = 3;
            label8.Text = "Серия:";
            // 
            // eKodove
            // 
            this.eKodove.Location = new System.Drawing.Point(107, 66);
            this.eKodove.Name = "eKodove";
            this.eKodove.ReadOnly = true;
            this.eKodove.Size = new System.Drawing.Size(117, 20);
            this.eKodove.TabIndex = 5;
            // 
            // lKodove
            // 
            this.lKodove.AutoSize = true;
            this.lKodove.Location = new System.Drawing.Point(9, 69);
            this.lKodove.Name = "lKodove";
            this.lKodove.Size = new System.Drawing.Size(92, 13);
            this.lKodove.TabIndex = 0;
            this.lKodove.Text = "Кодове на прил.:";
            // 
            // bKodove
            // 
            this.bKodove.Location = new System.Drawing.Point(230, 66);
            this.bKodove.Name = "bKodove";
            this.bKodove.Size = new System.Drawing.Size(25, 20);
            this.bKodove.TabIndex = 6;
            this.bKodove.Text = "...";
            this.bKodove.UseVisualStyleBackColor = true;
            this.bKodove.Click += new System.EventHandler(this.bKodove_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lVhNo);
            this.groupBox1.Controls.Add(this.lNPril);
            this.groupBox1.Controls.Add(label7);
            this.groupBox1.Controls.Add(label6);
            this.groupBox1.Controls.Add(this.bIztrii);
            this.groupBox1.Controls.Add(this.lbVavedeni);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(257, 94);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Въведени";
            // 
            // lVhNo
            // 
            this.lVhNo.Location = new System.Drawing.Point(210, 74);
            this.lVhNo.Name = "lVhNo";
            this.lVhNo.Size = new System.Drawing.Size(41, 13);
            this.lVhNo.TabIndex = 9;
            this.lVhNo.Text = "1000";
            // 
            // lNPril
            // 
            this.lNPril.Location = new System.Drawing.Point(213, 53);
            this.lNPril.Name = "lNPril";
            this.lNPril.Size = new System.Drawing.Size(38, 13);
            this.lNPril.TabIndex = 8;
            this.lNPril.Text = "1";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(147, 74);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(57, 13);
            label7.TabIndex = 7;
            label7.Text = "Сл. вх. №:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(147, 53);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(46, 13);
            label6.TabIndex = 6;
            label6.Text = "Всичко:";
            // 
            // bIztrii
            // 
            this.bIztrii.Location = new System.Drawing.Point(163, 19);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 5;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // lbVavedeni
            // 
            this.lbVavedeni.FormattingEnabled = true;
            this.lbVavedeni.Location = new System.Drawing.Point(6, 18);
            this.lbVavedeni.Name = "lbVavedeni";
            this.lbVavedeni.Size = new System.Drawing.Size(138, 69);
            this.lbVavedeni.TabIndex = 4;
            this.lbVavedeni.SelectedIndexChanged += new System.EventHandler(this.lbVavedeni_SelectedIndexChanged);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(205, 322);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 0;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(124, 322);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 1;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // cbTip
            // 
            this.cbTip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTip.FormattingEnabled = true;
            this.cbTip.Location = new System.Drawing.Point(12, 87);
            this.cbTip.Name = "cbTip";
            this.cbTip.Size = new System.Drawing.Size(268, 21);
            this.cbTip.TabIndex = 2;
            this.cbTip.SelectedIndexChanged += new System.EventHandler(this.cbTip_SelectedIndexChanged);
            // 
            // FrmBolnDopPril
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(292, 357);
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.Controls.Add(label1);
            this.Controls.Add(this.cbTip);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmBolnDopPril";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Допълнителни приложения";
            this.Load += new System.EventHandler(this.FrmBolnDopPril_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.ComboBox cbTip;
        private System.Windows.Forms.TextBox eSlNo;
        private System.Windows.Forms.TextBox eIme;
        private System.Windows.Forms.TextBox eEgn;
        private System.Windows.Forms.Button bKodove;
        private System.Windows.Forms.TextBox eKodove;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox lbVavedeni;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.Label lVhNo;
        private System.Windows.Forms.Label lNPril;
        private System.Windows.Forms.TextBox eNomer;
        private System.Windows.Forms.TextBox eSeriq;
        private System.Windows.Forms.TextBox eGodina;
        private System.Windows.Forms.DateTimePicker dtpDataZapis;
        private System.Windows.Forms.TextBox eVhNo;
        private System.Windows.Forms.Label lKodove;

    }
}
