namespace Zaplati.Spravki
{
    partial class FrmStatistika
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
            this.cbSumObezstGod = new System.Windows.Forms.ComboBox();
            this.cbSumSoc = new System.Windows.Forms.ComboBox();
            this.cbSumOsig = new System.Windows.Forms.ComboBox();
            this.cbSumObezst = new System.Windows.Forms.ComboBox();
            this.cbSumPremii = new System.Windows.Forms.ComboBox();
            this.cbSumDop = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ckbBezVO10 = new System.Windows.Forms.CheckBox();
            this.cbPeriod = new System.Windows.Forms.ComboBox();
            this.eGodina = new System.Windows.Forms.TextBox();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bHelp = new System.Windows.Forms.Button();
            this.hlpStat = new System.Windows.Forms.HelpProvider();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(41, 13);
            label1.TabIndex = 0;
            label1.Text = "Звено:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(126, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(46, 13);
            label2.TabIndex = 2;
            label2.Text = "Година:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(237, 6);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(48, 13);
            label3.TabIndex = 4;
            label3.Text = "Период:";
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(6, 16);
            label5.Margin = new System.Windows.Forms.Padding(3);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(171, 26);
            label5.TabIndex = 8;
            label5.Text = "Допълнителни и други възнаграждения:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            groupBox1.Controls.Add(label9);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(this.cbSumObezstGod);
            groupBox1.Controls.Add(this.cbSumSoc);
            groupBox1.Controls.Add(this.cbSumOsig);
            groupBox1.Controls.Add(this.cbSumObezst);
            groupBox1.Controls.Add(this.cbSumPremii);
            groupBox1.Controls.Add(this.cbSumDop);
            groupBox1.Controls.Add(label5);
            groupBox1.Location = new System.Drawing.Point(-2, 48);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(434, 208);
            groupBox1.TabIndex = 9;
            groupBox1.TabStop = false;
            groupBox1.Text = "Суматори";
            // 
            // label9
            // 
            label9.Location = new System.Drawing.Point(6, 176);
            label9.Margin = new System.Windows.Forms.Padding(3);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(171, 26);
            label9.TabIndex = 10;
            label9.Text = "Обезщ. КТ (вкл. чл. 222, чл. 224 ал.1), ЗДС и КСО (за годишна):";
            // 
            // label8
            // 
            label8.Location = new System.Drawing.Point(5, 144);
            label8.Margin = new System.Windows.Forms.Padding(3);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(171, 26);
            label8.TabIndex = 10;
            label8.Text = "Други социални разходи и надбавки:";
            // 
            // label7
            // 
            label7.Location = new System.Drawing.Point(5, 112);
            label7.Margin = new System.Windows.Forms.Padding(3);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(171, 26);
            label7.TabIndex = 10;
            label7.Text = "Социални и здравни осигуровки:";
            // 
            // label6
            // 
            label6.Location = new System.Drawing.Point(6, 80);
            label6.Margin = new System.Windows.Forms.Padding(3);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(171, 26);
            label6.TabIndex = 10;
            label6.Text = "Обезщетения по КТ, КСО и ЗДС (за тримесечие):";
            // 
            // label4
            // 
            label4.Location = new System.Drawing.Point(6, 48);
            label4.Margin = new System.Windows.Forms.Padding(3);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(171, 26);
            label4.TabIndex = 10;
            label4.Text = "Премии и еднократни възнаграждения:";
            // 
            // cbSumObezstGod
            // 
            this.cbSumObezstGod.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbSumObezstGod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSumObezstGod.DropDownWidth = 120;
            this.cbSumObezstGod.FormattingEnabled = true;
            this.cbSumObezstGod.Location = new System.Drawing.Point(183, 176);
            this.cbSumObezstGod.Name = "cbSumObezstGod";
            this.cbSumObezstGod.Size = new System.Drawing.Size(245, 21);
            this.cbSumObezstGod.TabIndex = 9;
            // 
            // cbSumSoc
            // 
            this.cbSumSoc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbSumSoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSumSoc.DropDownWidth = 120;
            this.cbSumSoc.FormattingEnabled = true;
            this.cbSumSoc.Location = new System.Drawing.Point(183, 144);
            this.cbSumSoc.Name = "cbSumSoc";
            this.cbSumSoc.Size = new System.Drawing.Size(245, 21);
            this.cbSumSoc.TabIndex = 9;
            // 
            // cbSumOsig
            // 
            this.cbSumOsig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbSumOsig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSumOsig.DropDownWidth = 120;
            this.cbSumOsig.FormattingEnabled = true;
            this.cbSumOsig.Location = new System.Drawing.Point(183, 112);
            this.cbSumOsig.Name = "cbSumOsig";
            this.cbSumOsig.Size = new System.Drawing.Size(245, 21);
            this.cbSumOsig.TabIndex = 9;
            // 
            // cbSumObezst
            // 
            this.cbSumObezst.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbSumObezst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSumObezst.DropDownWidth = 120;
            this.cbSumObezst.FormattingEnabled = true;
            this.cbSumObezst.Location = new System.Drawing.Point(183, 80);
            this.cbSumObezst.Name = "cbSumObezst";
            this.cbSumObezst.Size = new System.Drawing.Size(245, 21);
            this.cbSumObezst.TabIndex = 9;
            // 
            // cbSumPremii
            // 
            this.cbSumPremii.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbSumPremii.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSumPremii.DropDownWidth = 120;
            this.cbSumPremii.FormattingEnabled = true;
            this.cbSumPremii.Location = new System.Drawing.Point(183, 48);
            this.cbSumPremii.Name = "cbSumPremii";
            this.cbSumPremii.Size = new System.Drawing.Size(245, 21);
            this.cbSumPremii.TabIndex = 9;
            // 
            // cbSumDop
            // 
            this.cbSumDop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbSumDop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSumDop.DropDownWidth = 120;
            this.cbSumDop.FormattingEnabled = true;
            this.cbSumDop.Location = new System.Drawing.Point(183, 16);
            this.cbSumDop.Name = "cbSumDop";
            this.cbSumDop.Size = new System.Drawing.Size(245, 21);
            this.cbSumDop.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.ckbBezVO10);
            this.panel1.Controls.Add(groupBox1);
            this.panel1.Controls.Add(this.cbPeriod);
            this.panel1.Controls.Add(label3);
            this.panel1.Controls.Add(this.eGodina);
            this.panel1.Controls.Add(label2);
            this.panel1.Controls.Add(this.eZveno);
            this.panel1.Controls.Add(label1);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(434, 258);
            this.panel1.TabIndex = 0;
            // 
            // ckbBezVO10
            // 
            this.ckbBezVO10.AutoSize = true;
            this.ckbBezVO10.Location = new System.Drawing.Point(7, 29);
            this.ckbBezVO10.Name = "ckbBezVO10";
            this.ckbBezVO10.Size = new System.Drawing.Size(273, 17);
            this.ckbBezVO10.TabIndex = 10;
            this.ckbBezVO10.Text = "Пропускане на дог. за упр. и контрол в код 1000";
            this.ckbBezVO10.UseVisualStyleBackColor = true;
            // 
            // cbPeriod
            // 
            this.cbPeriod.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPeriod.FormattingEnabled = true;
            this.cbPeriod.Items.AddRange(new object[] {
            "първо тримесечие",
            "второ тримесечие",
            "трето тримесечие",
            "четвърто тримесечие",
            "годишна"});
            this.cbPeriod.Location = new System.Drawing.Point(291, 3);
            this.cbPeriod.Name = "cbPeriod";
            this.cbPeriod.Size = new System.Drawing.Size(135, 21);
            this.cbPeriod.TabIndex = 5;
            // 
            // eGodina
            // 
            this.eGodina.Location = new System.Drawing.Point(178, 3);
            this.eGodina.MaxLength = 4;
            this.eGodina.Name = "eGodina";
            this.eGodina.Size = new System.Drawing.Size(53, 20);
            this.eGodina.TabIndex = 3;
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(50, 3);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(70, 20);
            this.eZveno.TabIndex = 1;
            // 
            // bOK
            // 
            this.bOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(290, 276);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(371, 276);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 2;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bHelp
            // 
            this.bHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 276);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 4;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // hlpStat
            // 
            this.hlpStat.HelpNamespace = "Zaplati.chm";
            // 
            // FrmStatistika
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(458, 311);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpStat.SetHelpKeyword(this, "112");
            this.hlpStat.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.hlpStat.SetHelpString(this, "");
            this.MaximizeBox = false;
            this.Name = "FrmStatistika";
            this.hlpStat.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Справка 'Статистика'";
            this.Load += new System.EventHandler(this.FrmStatistika_Load);
            groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.ComboBox cbPeriod;
        private System.Windows.Forms.TextBox eGodina;
        private System.Windows.Forms.ComboBox cbSumSoc;
        private System.Windows.Forms.ComboBox cbSumOsig;
        private System.Windows.Forms.ComboBox cbSumObezst;
        private System.Windows.Forms.ComboBox cbSumPremii;
        private System.Windows.Forms.ComboBox cbSumDop;
        private System.Windows.Forms.ComboBox cbSumObezstGod;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.HelpProvider hlpStat;
        private System.Windows.Forms.CheckBox ckbBezVO10;
    }
}
