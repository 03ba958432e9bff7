namespace Zaplati.NoiNap
{
    partial class FrmNoiPOP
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
            this.eOid = new System.Windows.Forms.TextBox();
            this.eBulstat = new System.Windows.Forms.TextBox();
            this.edtpDataPodavane = new custKalendar.Edit_DateTimePicker();
            this.cbZveno = new System.Windows.Forms.ComboBox();
            this.bDobavi = new System.Windows.Forms.Button();
            this.lDopPril = new System.Windows.Forms.Label();
            this.lPromeni = new System.Windows.Forms.Label();
            this.lGlDete = new System.Windows.Forms.Label();
            this.lBrRajdane = new System.Windows.Forms.Label();
            this.lBoln = new System.Windows.Forms.Label();
            this.rbEgn = new System.Windows.Forms.RadioButton();
            this.rbZveno = new System.Windows.Forms.RadioButton();
            this.eEgn = new System.Windows.Forms.TextBox();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.cbPrin = new System.Windows.Forms.ComboBox();
            this.cbPredst = new System.Windows.Forms.ComboBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.hlpPop = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.eOid);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(this.eBulstat);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(281, 30);
            panel1.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(193, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 13);
            label2.TabIndex = 3;
            label2.Text = "ОИД:";
            // 
            // eOid
            // 
            this.eOid.Location = new System.Drawing.Point(234, 3);
            this.eOid.Name = "eOid";
            this.eOid.ReadOnly = true;
            this.eOid.Size = new System.Drawing.Size(40, 20);
            this.eOid.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(50, 13);
            label1.TabIndex = 1;
            label1.Text = "Булстат:";
            // 
            // eBulstat
            // 
            this.eBulstat.Location = new System.Drawing.Point(59, 3);
            this.eBulstat.Name = "eBulstat";
            this.eBulstat.ReadOnly = true;
            this.eBulstat.Size = new System.Drawing.Size(92, 20);
            this.eBulstat.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.edtpDataPodavane);
            panel2.Controls.Add(label12);
            panel2.Controls.Add(this.cbZveno);
            panel2.Controls.Add(this.bDobavi);
            panel2.Controls.Add(this.lDopPril);
            panel2.Controls.Add(this.lPromeni);
            panel2.Controls.Add(this.lGlDete);
            panel2.Controls.Add(this.lBrRajdane);
            panel2.Controls.Add(this.lBoln);
            panel2.Controls.Add(label9);
            panel2.Controls.Add(label8);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(this.rbEgn);
            panel2.Controls.Add(this.rbZveno);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(this.eEgn);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(this.eZveno);
            panel2.Location = new System.Drawing.Point(12, 41);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(281, 108);
            panel2.TabIndex = 1;
            // 
            // edtpDataPodavane
            // 
            this.edtpDataPodavane.data = new System.DateTime(2013, 1, 8, 0, 0, 0, 0);
            this.edtpDataPodavane.Enabled = false;
            this.edtpDataPodavane.Location = new System.Drawing.Point(82, 78);
            this.edtpDataPodavane.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpDataPodavane.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDataPodavane.Name = "edtpDataPodavane";
            this.edtpDataPodavane.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDataPodavane.Size = new System.Drawing.Size(89, 20);
            this.edtpDataPodavane.TabIndex = 7;
            this.edtpDataPodavane.text = "08-01-2013г.";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(1, 62);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(170, 13);
            label12.TabIndex = 10;
            label12.Text = "Дата на подаване на Д1 в НАП:";
            // 
            // cbZveno
            // 
            this.cbZveno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZveno.FormattingEnabled = true;
            this.cbZveno.Location = new System.Drawing.Point(59, 5);
            this.cbZveno.Name = "cbZveno";
            this.cbZveno.Size = new System.Drawing.Size(92, 21);
            this.cbZveno.TabIndex = 1;
            this.cbZveno.Visible = false;
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bDobavi.Location = new System.Drawing.Point(199, 78);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 8;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // lDopPril
            // 
            this.lDopPril.Location = new System.Drawing.Point(249, 62);
            this.lDopPril.Name = "lDopPril";
            this.lDopPril.Size = new System.Drawing.Size(25, 13);
            this.lDopPril.TabIndex = 7;
            this.lDopPril.Text = "0";
            this.lDopPril.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lPromeni
            // 
            this.lPromeni.Location = new System.Drawing.Point(249, 48);
            this.lPromeni.Name = "lPromeni";
            this.lPromeni.Size = new System.Drawing.Size(25, 13);
            this.lPromeni.TabIndex = 7;
            this.lPromeni.Text = "0";
            this.lPromeni.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lGlDete
            // 
            this.lGlDete.Location = new System.Drawing.Point(249, 34);
            this.lGlDete.Name = "lGlDete";
            this.lGlDete.Size = new System.Drawing.Size(25, 13);
            this.lGlDete.TabIndex = 7;
            this.lGlDete.Text = "0";
            this.lGlDete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lBrRajdane
            // 
            this.lBrRajdane.Location = new System.Drawing.Point(249, 20);
            this.lBrRajdane.Name = "lBrRajdane";
            this.lBrRajdane.Size = new System.Drawing.Size(25, 13);
            this.lBrRajdane.TabIndex = 7;
            this.lBrRajdane.Text = "0";
            this.lBrRajdane.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lBoln
            // 
            this.lBoln.Location = new System.Drawing.Point(249, 6);
            this.lBoln.Name = "lBoln";
            this.lBoln.Size = new System.Drawing.Size(25, 13);
            this.lBoln.TabIndex = 7;
            this.lBoln.Text = "0";
            this.lBoln.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(177, 62);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(64, 13);
            label9.TabIndex = 6;
            label9.Text = "Доп. прил.:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(177, 48);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(56, 13);
            label8.TabIndex = 6;
            label8.Text = "Промени:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(177, 34);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(51, 13);
            label7.TabIndex = 6;
            label7.Text = "Гл. дете:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(177, 20);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(67, 13);
            label6.TabIndex = 6;
            label6.Text = "Бр. и ражд.:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(177, 6);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(38, 13);
            label5.TabIndex = 6;
            label5.Text = "Болн.:";
            // 
            // rbEgn
            // 
            this.rbEgn.AutoSize = true;
            this.rbEgn.Location = new System.Drawing.Point(157, 32);
            this.rbEgn.Name = "rbEgn";
            this.rbEgn.Size = new System.Drawing.Size(14, 13);
            this.rbEgn.TabIndex = 5;
            this.rbEgn.UseVisualStyleBackColor = true;
            // 
            // rbZveno
            // 
            this.rbZveno.AutoSize = true;
            this.rbZveno.Checked = true;
            this.rbZveno.Location = new System.Drawing.Point(157, 8);
            this.rbZveno.Name = "rbZveno";
            this.rbZveno.Size = new System.Drawing.Size(14, 13);
            this.rbZveno.TabIndex = 4;
            this.rbZveno.TabStop = true;
            this.rbZveno.UseVisualStyleBackColor = true;
            this.rbZveno.CheckedChanged += new System.EventHandler(this.rbZveno_CheckedChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 34);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(31, 13);
            label3.TabIndex = 3;
            label3.Text = "ЕГН:";
            // 
            // eEgn
            // 
            this.eEgn.Enabled = false;
            this.eEgn.Location = new System.Drawing.Point(59, 31);
            this.eEgn.MaxLength = 10;
            this.eEgn.Name = "eEgn";
            this.eEgn.Size = new System.Drawing.Size(92, 20);
            this.eEgn.TabIndex = 2;
            this.eEgn.TextChanged += new System.EventHandler(this.eEgn_TextChanged);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 8);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(41, 13);
            label4.TabIndex = 1;
            label4.Text = "Звено:";
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(59, 5);
            this.eZveno.MaxLength = 12;
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(92, 20);
            this.eZveno.TabIndex = 0;
            // 
            // panel3
            // 
            panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel3.Controls.Add(this.cbPrin);
            panel3.Controls.Add(this.cbPredst);
            panel3.Controls.Add(label11);
            panel3.Controls.Add(label10);
            panel3.Location = new System.Drawing.Point(12, 149);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(281, 49);
            panel3.TabIndex = 2;
            // 
            // cbPrin
            // 
            this.cbPrin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrin.FormattingEnabled = true;
            this.cbPrin.Location = new System.Drawing.Point(139, 21);
            this.cbPrin.Name = "cbPrin";
            this.cbPrin.Size = new System.Drawing.Size(135, 21);
            this.cbPrin.TabIndex = 1;
            // 
            // cbPredst
            // 
            this.cbPredst.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPredst.FormattingEnabled = true;
            this.cbPredst.Location = new System.Drawing.Point(3, 21);
            this.cbPredst.Name = "cbPredst";
            this.cbPredst.Size = new System.Drawing.Size(130, 21);
            this.cbPredst.TabIndex = 0;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(136, 1);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(71, 13);
            label11.TabIndex = 0;
            label11.Text = "Приносител:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(3, 1);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(92, 13);
            label10.TabIndex = 0;
            label10.Text = "Представляващ:";
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(132, 204);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(213, 204);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // hlpPop
            // 
            this.hlpPop.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 204);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 5;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmNoiPOP
            // 
            this.AcceptButton = this.bDobavi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(305, 239);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(panel3);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.HelpButton = true;
            this.hlpPop.SetHelpKeyword(this, "306");
            this.hlpPop.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmNoiPOP";
            this.hlpPop.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "НИИПОПНОИ - болнични листове";
            this.Load += new System.EventHandler(this.NoiPOP_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox eOid;
        private System.Windows.Forms.TextBox eBulstat;
        private System.Windows.Forms.Label lBoln;
        private System.Windows.Forms.RadioButton rbEgn;
        private System.Windows.Forms.RadioButton rbZveno;
        private System.Windows.Forms.TextBox eEgn;
        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.Label lDopPril;
        private System.Windows.Forms.Label lPromeni;
        private System.Windows.Forms.Label lGlDete;
        private System.Windows.Forms.Label lBrRajdane;
        private System.Windows.Forms.Button bDobavi;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.ComboBox cbZveno;
        private System.Windows.Forms.ComboBox cbPrin;
        private System.Windows.Forms.ComboBox cbPredst;
        private custKalendar.Edit_DateTimePicker edtpDataPodavane;
        private System.Windows.Forms.HelpProvider hlpPop;
        private System.Windows.Forms.Button bHelp;
    }
}
