namespace Zaplati.NoiNap
{
    partial class FrmNapUTD123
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
            this.components = new System.ComponentModel.Container();
            this.eNovoIme = new System.Windows.Forms.TextBox();
            this.eNovBulstat = new System.Windows.Forms.TextBox();
            this.cbOsnovanie = new System.Windows.Forms.ComboBox();
            this.edtpData = new custKalendar.Edit_DateTimePicker();
            this.eOid = new System.Windows.Forms.TextBox();
            this.eBulstat = new System.Windows.Forms.TextBox();
            this.cbPred = new System.Windows.Forms.ComboBox();
            this.lZapisi = new System.Windows.Forms.Label();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.bDobavi = new System.Windows.Forms.Button();
            this.cbVidDanni = new System.Windows.Forms.ComboBox();
            this.hlpUved123 = new System.Windows.Forms.HelpProvider();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Panel panel4;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label11;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Panel panel5;
            System.Windows.Forms.Panel panel2;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Panel panel3;
            panel4 = new System.Windows.Forms.Panel();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            panel5 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            label4 = new System.Windows.Forms.Label();
            panel3 = new System.Windows.Forms.Panel();
            panel4.SuspendLayout();
            panel1.SuspendLayout();
            panel5.SuspendLayout();
            panel2.SuspendLayout();
            panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel4
            // 
            panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel4.Controls.Add(this.eNovoIme);
            panel4.Controls.Add(this.eNovBulstat);
            panel4.Controls.Add(this.cbOsnovanie);
            panel4.Controls.Add(label8);
            panel4.Controls.Add(label7);
            panel4.Controls.Add(label6);
            panel4.Controls.Add(this.edtpData);
            panel4.Controls.Add(label3);
            panel4.Location = new System.Drawing.Point(12, 75);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(294, 110);
            panel4.TabIndex = 2;
            // 
            // eNovoIme
            // 
            this.eNovoIme.Location = new System.Drawing.Point(75, 56);
            this.eNovoIme.Name = "eNovoIme";
            this.eNovoIme.Size = new System.Drawing.Size(212, 20);
            this.eNovoIme.TabIndex = 4;
            this.toolTip.SetToolTip(this.eNovoIme, "Име на предприятието, към което се прехвърлят служителите.");
            // 
            // eNovBulstat
            // 
            this.eNovBulstat.Location = new System.Drawing.Point(195, 30);
            this.eNovBulstat.Name = "eNovBulstat";
            this.eNovBulstat.Size = new System.Drawing.Size(92, 20);
            this.eNovBulstat.TabIndex = 2;
            this.toolTip.SetToolTip(this.eNovBulstat, "Булстат на предприятието, към което се прехвърлят служителите.");
            // 
            // cbOsnovanie
            // 
            this.cbOsnovanie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOsnovanie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOsnovanie.FormattingEnabled = true;
            this.cbOsnovanie.Items.AddRange(new object[] {
            "Сливане на предприятия",
            "Вливане на едно предприятие в друго",
            "Разпределяне на дейността",
            "Преминаване на обособена част",
            "Смяна на собственика на предприятието",
            "Отдаване на предприятието под наем",
            "Промяна на правната форма"});
            this.cbOsnovanie.Location = new System.Drawing.Point(75, 82);
            this.cbOsnovanie.Name = "cbOsnovanie";
            this.cbOsnovanie.Size = new System.Drawing.Size(212, 21);
            this.cbOsnovanie.TabIndex = 5;
            this.toolTip.SetToolTip(this.cbOsnovanie, "Основание за прехвърляне на служителите към друг работодател.");
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(3, 59);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(59, 13);
            label8.TabIndex = 2;
            label8.Text = "Ново име:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(3, 33);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(72, 13);
            label7.TabIndex = 2;
            label7.Text = "Нов булстат:";
            // 
            // label6
            // 
            label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(3, 85);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(66, 13);
            label6.TabIndex = 2;
            label6.Text = "Основание:";
            // 
            // edtpData
            // 
            this.edtpData.data = new System.DateTime(2010, 9, 10, 0, 0, 0, 0);
            this.hlpUved123.SetHelpKeyword(this.edtpData, "");
            this.hlpUved123.SetHelpString(this.edtpData, "");
            this.edtpData.Location = new System.Drawing.Point(195, 4);
            this.edtpData.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpData.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpData.Name = "edtpData";
            this.edtpData.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
            this.hlpUved123.SetShowHelp(this.edtpData, false);
            this.edtpData.Size = new System.Drawing.Size(92, 20);
            this.edtpData.TabIndex = 1;
            this.edtpData.text = "10-09-2010г.";
            this.toolTip.SetToolTip(this.edtpData, "Датата, от която се променя работодателя.");
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 8);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(180, 13);
            label3.TabIndex = 0;
            label3.Text = "Дата на промяна на работодател:";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(3, 8);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(43, 13);
            label11.TabIndex = 1;
            label11.Text = "Данни:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(177, 8);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(47, 13);
            label5.TabIndex = 6;
            label5.Text = "Записи:";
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
            panel1.Size = new System.Drawing.Size(294, 30);
            panel1.TabIndex = 7;
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(206, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 13);
            label2.TabIndex = 3;
            label2.Text = "ОИД:";
            // 
            // eOid
            // 
            this.eOid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.eOid.Location = new System.Drawing.Point(247, 3);
            this.eOid.Name = "eOid";
            this.eOid.ReadOnly = true;
            this.eOid.Size = new System.Drawing.Size(40, 20);
            this.eOid.TabIndex = 2;
            this.toolTip.SetToolTip(this.eOid, "Пореден номер на икономическа дейност на предприятието.");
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
            this.toolTip.SetToolTip(this.eBulstat, "Булстат на предприятието");
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(3, 8);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(82, 13);
            label9.TabIndex = 0;
            label9.Text = "Представител:";
            // 
            // panel5
            // 
            panel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel5.Controls.Add(this.cbPred);
            panel5.Controls.Add(label9);
            panel5.Location = new System.Drawing.Point(12, 218);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(294, 33);
            panel5.TabIndex = 4;
            // 
            // cbPred
            // 
            this.cbPred.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPred.FormattingEnabled = true;
            this.cbPred.Location = new System.Drawing.Point(93, 5);
            this.cbPred.Name = "cbPred";
            this.cbPred.Size = new System.Drawing.Size(194, 21);
            this.cbPred.TabIndex = 3;
            this.toolTip.SetToolTip(this.cbPred, "Представител на предприятието пред НАП (който носи уведомлението).");
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.lZapisi);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(this.eZveno);
            panel2.Location = new System.Drawing.Point(12, 41);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(294, 35);
            panel2.TabIndex = 1;
            // 
            // lZapisi
            // 
            this.hlpUved123.SetHelpKeyword(this.lZapisi, "402");
            this.hlpUved123.SetHelpNavigator(this.lZapisi, System.Windows.Forms.HelpNavigator.TopicId);
            this.hlpUved123.SetHelpString(this.lZapisi, "Брой записи редовни/коригирани/заличаване.");
            this.lZapisi.Location = new System.Drawing.Point(223, 8);
            this.lZapisi.Name = "lZapisi";
            this.hlpUved123.SetShowHelp(this.lZapisi, true);
            this.lZapisi.Size = new System.Drawing.Size(64, 13);
            this.lZapisi.TabIndex = 7;
            this.lZapisi.Text = "0/0/0";
            this.lZapisi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.lZapisi, "Брой редовни/коригирани/заличаващи записи, попълнени до момента в уведомлението." +
                    "");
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
            this.hlpUved123.SetHelpKeyword(this.eZveno, "");
            this.hlpUved123.SetHelpString(this.eZveno, "");
            this.eZveno.Location = new System.Drawing.Point(59, 5);
            this.eZveno.MaxLength = 12;
            this.eZveno.Name = "eZveno";
            this.hlpUved123.SetShowHelp(this.eZveno, false);
            this.eZveno.Size = new System.Drawing.Size(92, 20);
            this.eZveno.TabIndex = 0;
            this.toolTip.SetToolTip(this.eZveno, "Звено или служител, за които да се изготви уведомлението.");
            // 
            // panel3
            // 
            panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel3.Controls.Add(this.bDobavi);
            panel3.Controls.Add(this.cbVidDanni);
            panel3.Controls.Add(label11);
            panel3.Location = new System.Drawing.Point(12, 185);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(294, 33);
            panel3.TabIndex = 3;
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDobavi.Location = new System.Drawing.Point(212, 3);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 2;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // cbVidDanni
            // 
            this.cbVidDanni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVidDanni.FormattingEnabled = true;
            this.cbVidDanni.Items.AddRange(new object[] {
            "Редовни",
            "Коригирани",
            "Заличаване"});
            this.cbVidDanni.Location = new System.Drawing.Point(93, 5);
            this.cbVidDanni.Name = "cbVidDanni";
            this.cbVidDanni.Size = new System.Drawing.Size(113, 21);
            this.cbVidDanni.TabIndex = 1;
            this.toolTip.SetToolTip(this.cbVidDanni, "Вида на подаваните в НАП данни.");
            // 
            // hlpUved123
            // 
            this.hlpUved123.HelpNamespace = "Zaplati.chm";
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(145, 257);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 5;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(226, 257);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 6;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 200;
            this.toolTip.ReshowDelay = 100;
            // 
            // bHelp
            // 
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 257);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 8;
            this.bHelp.Text = "?";
            this.toolTip.SetToolTip(this.bHelp, "Помощ");
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmNapUTD123
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(318, 292);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(panel4);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel3);
            this.Controls.Add(panel5);
            this.Controls.Add(panel2);
            this.Controls.Add(this.bZatvori);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpUved123.SetHelpKeyword(this, "402");
            this.hlpUved123.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmNapUTD123";
            this.hlpUved123.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Уведомление по чл.123 ал.1";
            this.Load += new System.EventHandler(this.FrmNapUTD123_Load);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.HelpProvider hlpUved123;
        private System.Windows.Forms.ComboBox cbVidDanni;
        private System.Windows.Forms.Button bDobavi;
        private System.Windows.Forms.Label lZapisi;
        private System.Windows.Forms.TextBox eOid;
        private System.Windows.Forms.TextBox eBulstat;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.ComboBox cbPred;
        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.Button bZatvori;
        private custKalendar.Edit_DateTimePicker edtpData;
        private System.Windows.Forms.ComboBox cbOsnovanie;
        private System.Windows.Forms.TextBox eNovoIme;
        private System.Windows.Forms.TextBox eNovBulstat;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button bHelp;
    }
}
