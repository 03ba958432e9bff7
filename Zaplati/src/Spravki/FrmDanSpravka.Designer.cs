namespace Zaplati.Spravki
{
    partial class FrmDanSpravka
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
            this.eZveno = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.eDo = new System.Windows.Forms.TextBox();
            this.eOt = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rbRazlikaDod = new System.Windows.Forms.RadioButton();
            this.ckbDopRab = new System.Windows.Forms.CheckBox();
            this.rbBelejka = new System.Windows.Forms.RadioButton();
            this.rbPeriod = new System.Windows.Forms.RadioButton();
            this.rbGodishnaBaza = new System.Windows.Forms.RadioButton();
            this.bTablicaDod = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.ckbPreizch = new System.Windows.Forms.CheckBox();
            this.ckbSamoZaMes = new System.Windows.Forms.CheckBox();
            this.bHelp = new System.Windows.Forms.Button();
            this.hlpDanSpr = new System.Windows.Forms.HelpProvider();
            this.ckbAvansDec = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(56, 8);
            this.eZveno.MaxLength = 12;
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(98, 20);
            this.eZveno.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Звено:";
            // 
            // eDo
            // 
            this.eDo.Location = new System.Drawing.Point(56, 60);
            this.eDo.Name = "eDo";
            this.eDo.Size = new System.Drawing.Size(50, 20);
            this.eDo.TabIndex = 10;
            // 
            // eOt
            // 
            this.eOt.Location = new System.Drawing.Point(56, 34);
            this.eOt.Name = "eOt";
            this.eOt.Size = new System.Drawing.Size(50, 20);
            this.eOt.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(112, 37);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "[мм-гг]";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(25, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "До:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "От:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(112, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "[мм-гг]";
            // 
            // rbRazlikaDod
            // 
            this.rbRazlikaDod.AutoSize = true;
            this.rbRazlikaDod.Location = new System.Drawing.Point(6, 61);
            this.rbRazlikaDod.Name = "rbRazlikaDod";
            this.rbRazlikaDod.Size = new System.Drawing.Size(97, 17);
            this.rbRazlikaDod.TabIndex = 2;
            this.rbRazlikaDod.Text = "Разлика ДОД";
            this.rbRazlikaDod.UseVisualStyleBackColor = true;
            this.rbRazlikaDod.CheckedChanged += new System.EventHandler(this.rbRazlikaDod_CheckedChanged);
            // 
            // ckbDopRab
            // 
            this.ckbDopRab.AutoSize = true;
            this.ckbDopRab.Location = new System.Drawing.Point(27, 39);
            this.ckbDopRab.Name = "ckbDopRab";
            this.ckbDopRab.Size = new System.Drawing.Size(80, 17);
            this.ckbDopRab.TabIndex = 1;
            this.ckbDopRab.Text = "Доп. раб-л";
            this.ckbDopRab.UseVisualStyleBackColor = true;
            this.ckbDopRab.CheckedChanged += new System.EventHandler(this.ckbDopRab_CheckedChanged);
            // 
            // rbBelejka
            // 
            this.rbBelejka.AutoSize = true;
            this.rbBelejka.Checked = true;
            this.rbBelejka.Location = new System.Drawing.Point(6, 12);
            this.rbBelejka.Name = "rbBelejka";
            this.rbBelejka.Size = new System.Drawing.Size(101, 17);
            this.rbBelejka.TabIndex = 0;
            this.rbBelejka.TabStop = true;
            this.rbBelejka.Text = "Служ. бележка";
            this.rbBelejka.UseVisualStyleBackColor = true;
            this.rbBelejka.CheckedChanged += new System.EventHandler(this.rbBelejka_CheckedChanged);
            // 
            // rbPeriod
            // 
            this.rbPeriod.AutoSize = true;
            this.rbPeriod.Enabled = false;
            this.rbPeriod.Location = new System.Drawing.Point(224, 97);
            this.rbPeriod.Name = "rbPeriod";
            this.rbPeriod.Size = new System.Drawing.Size(77, 17);
            this.rbPeriod.TabIndex = 4;
            this.rbPeriod.Text = "За период";
            this.rbPeriod.UseVisualStyleBackColor = true;
            // 
            // rbGodishnaBaza
            // 
            this.rbGodishnaBaza.AutoSize = true;
            this.rbGodishnaBaza.Enabled = false;
            this.rbGodishnaBaza.Location = new System.Drawing.Point(129, 97);
            this.rbGodishnaBaza.Name = "rbGodishnaBaza";
            this.rbGodishnaBaza.Size = new System.Drawing.Size(89, 17);
            this.rbGodishnaBaza.TabIndex = 3;
            this.rbGodishnaBaza.Text = "На год. база";
            this.rbGodishnaBaza.UseVisualStyleBackColor = true;
            // 
            // bTablicaDod
            // 
            this.bTablicaDod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bTablicaDod.Enabled = false;
            this.bTablicaDod.Location = new System.Drawing.Point(43, 172);
            this.bTablicaDod.Name = "bTablicaDod";
            this.bTablicaDod.Size = new System.Drawing.Size(87, 23);
            this.bTablicaDod.TabIndex = 6;
            this.bTablicaDod.Text = "Таблица ДОД";
            this.bTablicaDod.UseVisualStyleBackColor = true;
            this.bTablicaDod.Click += new System.EventHandler(this.bTablicaDod_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(136, 172);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 7;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(217, 172);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 8;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // ckbPreizch
            // 
            this.ckbPreizch.AutoSize = true;
            this.ckbPreizch.Location = new System.Drawing.Point(12, 98);
            this.ckbPreizch.Name = "ckbPreizch";
            this.ckbPreizch.Size = new System.Drawing.Size(111, 17);
            this.ckbPreizch.TabIndex = 2;
            this.ckbPreizch.Text = "Преизчисляване";
            this.ckbPreizch.UseVisualStyleBackColor = true;
            this.ckbPreizch.CheckedChanged += new System.EventHandler(this.ckbPreizch_CheckedChanged);
            this.ckbPreizch.EnabledChanged += new System.EventHandler(this.ckbPreizch_EnabledChanged);
            // 
            // ckbSamoZaMes
            // 
            this.ckbSamoZaMes.AutoSize = true;
            this.ckbSamoZaMes.Location = new System.Drawing.Point(12, 144);
            this.ckbSamoZaMes.Name = "ckbSamoZaMes";
            this.ckbSamoZaMes.Size = new System.Drawing.Size(103, 17);
            this.ckbSamoZaMes.TabIndex = 5;
            this.ckbSamoZaMes.Text = "Само за месец";
            this.ckbSamoZaMes.UseVisualStyleBackColor = true;
            this.ckbSamoZaMes.CheckedChanged += new System.EventHandler(this.ckbSamoZaMes_CheckedChanged);
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 172);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 9;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // hlpDanSpr
            // 
            this.hlpDanSpr.HelpNamespace = "Zaplati.chm";
            // 
            // ckbAvansDec
            // 
            this.ckbAvansDec.AutoSize = true;
            this.ckbAvansDec.Enabled = false;
            this.ckbAvansDec.Location = new System.Drawing.Point(12, 121);
            this.ckbAvansDec.Name = "ckbAvansDec";
            this.ckbAvansDec.Size = new System.Drawing.Size(270, 17);
            this.ckbAvansDec.TabIndex = 10;
            this.ckbAvansDec.Text = "Добави аванс декември от предходната година";
            this.ckbAvansDec.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.eZveno);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.eDo);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.eOt);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(162, 91);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.rbRazlikaDod);
            this.panel3.Controls.Add(this.ckbDopRab);
            this.panel3.Controls.Add(this.rbBelejka);
            this.panel3.Location = new System.Drawing.Point(161, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(143, 91);
            this.panel3.TabIndex = 1;
            // 
            // FrmDanSpravka
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(304, 207);
            this.Controls.Add(this.ckbAvansDec);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.ckbSamoZaMes);
            this.Controls.Add(this.ckbPreizch);
            this.Controls.Add(this.rbPeriod);
            this.Controls.Add(this.rbGodishnaBaza);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bTablicaDod);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpDanSpr.SetHelpKeyword(this, "105");
            this.hlpDanSpr.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmDanSpravka";
            this.hlpDanSpr.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Данъчни справки";
            this.Load += new System.EventHandler(this.FrmDanSpravka_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox eDo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox eOt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton rbGodishnaBaza;
        private System.Windows.Forms.RadioButton rbPeriod;
        private System.Windows.Forms.RadioButton rbBelejka;
        private System.Windows.Forms.RadioButton rbRazlikaDod;
        private System.Windows.Forms.CheckBox ckbDopRab;
        private System.Windows.Forms.Button bTablicaDod;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.CheckBox ckbPreizch;
        private System.Windows.Forms.CheckBox ckbSamoZaMes;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.HelpProvider hlpDanSpr;
        private System.Windows.Forms.CheckBox ckbAvansDec;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
    }
}
