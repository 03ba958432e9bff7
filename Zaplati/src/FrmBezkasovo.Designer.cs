using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using System.Globalization;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    /// <summary>
    /// Форма за изготвяне на файл за безкасово плащане
    /// </summary>
    public class FrmBezkasovo:Form
    {
        private System.ComponentModel.IContainer components;

        #region Constructor and Dispose methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lNoSpisak = new System.Windows.Forms.Label();
			this.lKodVnoska = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lDataPlastane = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lReferenciq = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
			this.lPremAvans = new System.Windows.Forms.Label();
			this.lBanka = new System.Windows.Forms.Label();
			this.pOpcii = new System.Windows.Forms.Panel();
			this.rbOsigAvansSled = new System.Windows.Forms.RadioButton();
			this.rbOsigZap = new System.Windows.Forms.RadioButton();
			this.cbKodAv = new System.Windows.Forms.ComboBox();
			this.cbKod = new System.Windows.Forms.ComboBox();
			this.rbOsigAvansTek = new System.Windows.Forms.RadioButton();
			this.rbPremia = new System.Windows.Forms.RadioButton();
			this.rbDoplastane = new System.Windows.Forms.RadioButton();
			this.rbAvansSledvast = new System.Windows.Forms.RadioButton();
			this.rbAvansTekust = new System.Windows.Forms.RadioButton();
			this.rbZaplata = new System.Windows.Forms.RadioButton();
			this.eZveno = new System.Windows.Forms.TextBox();
			this.cbBanka = new System.Windows.Forms.ComboBox();
			this.pDanniDCK = new System.Windows.Forms.Panel();
			this.eKodVnoska = new System.Windows.Forms.TextBox();
			this.eData = new custKalendar.Edit_DateTimePicker();
			this.eBIC = new System.Windows.Forms.TextBox();
			this.lBIC = new System.Windows.Forms.Label();
			this.eNoSpisak = new System.Windows.Forms.TextBox();
			this.lData = new System.Windows.Forms.Label();
			this.eIBAN = new System.Windows.Forms.TextBox();
			this.lIBAN = new System.Windows.Forms.Label();
			this.bOK = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.pDanniSI = new System.Windows.Forms.Panel();
			this.eOsnovanie = new System.Windows.Forms.TextBox();
			this.lOsnovanie = new System.Windows.Forms.Label();
			this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.hlpBezk = new System.Windows.Forms.HelpProvider();
			this.bHelp = new System.Windows.Forms.Button();
			this.eImePlatec = new System.Windows.Forms.TextBox();
			this.pDanniBulbank = new System.Windows.Forms.Panel();
			this.edtpKrainaData = new custKalendar.Edit_DateTimePicker();
			this.edtpPlastane = new custKalendar.Edit_DateTimePicker();
			this.edtpPismo = new custKalendar.Edit_DateTimePicker();
			this.lDataPismo = new System.Windows.Forms.Label();
			this.eReferenciq = new System.Windows.Forms.TextBox();
			this.ckbSpisak = new System.Windows.Forms.CheckBox();
			this.pOpcii.SuspendLayout();
			this.pDanniDCK.SuspendLayout();
			this.pDanniSI.SuspendLayout();
			this.pDanniBulbank.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(3, 151);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(45, 13);
			label3.TabIndex = 8;
			label3.Text = "По код:";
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
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(15, 27);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(49, 13);
			label4.TabIndex = 11;
			label4.Text = "Заплата";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(123, 27);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(38, 13);
			label6.TabIndex = 12;
			label6.Text = "Аванс";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(204, 27);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(99, 13);
			label7.TabIndex = 12;
			label7.Text = "Осигуровки върху";
			// 
			// panel1
			// 
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel1.Location = new System.Drawing.Point(0, 43);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(348, 1);
			panel1.TabIndex = 13;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(14, 42);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(47, 13);
			label2.TabIndex = 58;
			label2.Text = "Платец:";
			// 
			// lDataPlastane
			// 
			lDataPlastane.AutoSize = true;
			lDataPlastane.Location = new System.Drawing.Point(3, 55);
			lDataPlastane.Name = "lDataPlastane";
			lDataPlastane.Size = new System.Drawing.Size(57, 13);
			lDataPlastane.TabIndex = 10;
			lDataPlastane.Text = "Плащане:";
			// 
			// lReferenciq
			// 
			lReferenciq.AutoSize = true;
			lReferenciq.Location = new System.Drawing.Point(163, 30);
			lReferenciq.Name = "lReferenciq";
			lReferenciq.Size = new System.Drawing.Size(44, 13);
			lReferenciq.TabIndex = 8;
			lReferenciq.Text = "Кл. р-я:";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(163, 55);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(47, 13);
			label8.TabIndex = 8;
			label8.Text = "Крайна:";
			// 
			// lNoSpisak
			// 
			this.lNoSpisak.AutoSize = true;
			this.lNoSpisak.Location = new System.Drawing.Point(171, 30);
			this.lNoSpisak.Name = "lNoSpisak";
			this.lNoSpisak.Size = new System.Drawing.Size(61, 13);
			this.lNoSpisak.TabIndex = 6;
			this.lNoSpisak.Text = "№ списък:";
			// 
			// lKodVnoska
			// 
			this.lKodVnoska.AutoSize = true;
			this.lKodVnoska.Location = new System.Drawing.Point(172, 54);
			this.lKodVnoska.Name = "lKodVnoska";
			this.lKodVnoska.Size = new System.Drawing.Size(68, 13);
			this.lKodVnoska.TabIndex = 11;
			this.lKodVnoska.Text = "Код вноска:";
			// 
			// lPremAvans
			// 
			this.lPremAvans.AutoSize = true;
			this.lPremAvans.Location = new System.Drawing.Point(3, 124);
			this.lPremAvans.Name = "lPremAvans";
			this.lPremAvans.Size = new System.Drawing.Size(62, 13);
			this.lPremAvans.TabIndex = 8;
			this.lPremAvans.Text = "Код аванс:";
			// 
			// lBanka
			// 
			this.lBanka.AutoSize = true;
			this.lBanka.Location = new System.Drawing.Point(12, 15);
			this.lBanka.Name = "lBanka";
			this.lBanka.Size = new System.Drawing.Size(65, 13);
			this.lBanka.TabIndex = 1;
			this.lBanka.Text = "Към банка:";
			// 
			// pOpcii
			// 
			this.pOpcii.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pOpcii.Controls.Add(this.rbOsigAvansSled);
			this.pOpcii.Controls.Add(panel1);
			this.pOpcii.Controls.Add(label7);
			this.pOpcii.Controls.Add(label6);
			this.pOpcii.Controls.Add(label4);
			this.pOpcii.Controls.Add(this.rbOsigZap);
			this.pOpcii.Controls.Add(this.cbKodAv);
			this.pOpcii.Controls.Add(this.lPremAvans);
			this.pOpcii.Controls.Add(this.cbKod);
			this.pOpcii.Controls.Add(label3);
			this.pOpcii.Controls.Add(this.rbOsigAvansTek);
			this.pOpcii.Controls.Add(this.rbPremia);
			this.pOpcii.Controls.Add(this.rbDoplastane);
			this.pOpcii.Controls.Add(this.rbAvansSledvast);
			this.pOpcii.Controls.Add(this.rbAvansTekust);
			this.pOpcii.Controls.Add(this.rbZaplata);
			this.pOpcii.Controls.Add(this.eZveno);
			this.pOpcii.Controls.Add(label1);
			this.pOpcii.Enabled = false;
			this.pOpcii.Location = new System.Drawing.Point(12, 65);
			this.pOpcii.Name = "pOpcii";
			this.pOpcii.Size = new System.Drawing.Size(310, 176);
			this.pOpcii.TabIndex = 1;
			// 
			// rbOsigAvansSled
			// 
			this.rbOsigAvansSled.AutoSize = true;
			this.rbOsigAvansSled.Location = new System.Drawing.Point(204, 73);
			this.rbOsigAvansSled.Name = "rbOsigAvansSled";
			this.rbOsigAvansSled.Size = new System.Drawing.Size(104, 17);
			this.rbOsigAvansSled.TabIndex = 14;
			this.rbOsigAvansSled.TabStop = true;
			this.rbOsigAvansSled.Text = "Аванс следващ";
			this.rbOsigAvansSled.UseVisualStyleBackColor = true;
			// 
			// rbOsigZap
			// 
			this.rbOsigZap.AutoSize = true;
			this.rbOsigZap.Location = new System.Drawing.Point(204, 96);
			this.rbOsigZap.Name = "rbOsigZap";
			this.rbOsigZap.Size = new System.Drawing.Size(99, 17);
			this.rbOsigZap.TabIndex = 10;
			this.rbOsigZap.TabStop = true;
			this.rbOsigZap.Text = "Върху заплата";
			this.rbOsigZap.UseVisualStyleBackColor = true;
			// 
			// cbKodAv
			// 
			this.cbKodAv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKodAv.Enabled = false;
			this.cbKodAv.FormattingEnabled = true;
			this.cbKodAv.Location = new System.Drawing.Point(69, 121);
			this.cbKodAv.Name = "cbKodAv";
			this.cbKodAv.Size = new System.Drawing.Size(234, 21);
			this.cbKodAv.TabIndex = 9;
			// 
			// cbKod
			// 
			this.cbKod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbKod.FormattingEnabled = true;
			this.cbKod.Location = new System.Drawing.Point(69, 148);
			this.cbKod.Name = "cbKod";
			this.cbKod.Size = new System.Drawing.Size(234, 21);
			this.cbKod.TabIndex = 9;
			// 
			// rbOsigAvansTek
			// 
			this.rbOsigAvansTek.AutoSize = true;
			this.rbOsigAvansTek.Location = new System.Drawing.Point(204, 50);
			this.rbOsigAvansTek.Name = "rbOsigAvansTek";
			this.rbOsigAvansTek.Size = new System.Drawing.Size(90, 17);
			this.rbOsigAvansTek.TabIndex = 6;
			this.rbOsigAvansTek.Text = "Аванс текущ";
			this.rbOsigAvansTek.UseVisualStyleBackColor = true;
			this.rbOsigAvansTek.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbPremia
			// 
			this.rbPremia.AutoSize = true;
			this.rbPremia.Enabled = false;
			this.rbPremia.Location = new System.Drawing.Point(3, 73);
			this.rbPremia.Name = "rbPremia";
			this.rbPremia.Size = new System.Drawing.Size(65, 17);
			this.rbPremia.TabIndex = 3;
			this.rbPremia.Text = "Премия";
			this.rbPremia.UseVisualStyleBackColor = true;
			this.rbPremia.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbDoplastane
			// 
			this.rbDoplastane.AutoSize = true;
			this.rbDoplastane.Location = new System.Drawing.Point(3, 96);
			this.rbDoplastane.Name = "rbDoplastane";
			this.rbDoplastane.Size = new System.Drawing.Size(85, 17);
			this.rbDoplastane.TabIndex = 7;
			this.rbDoplastane.Text = "Доплащане";
			this.rbDoplastane.UseVisualStyleBackColor = true;
			this.rbDoplastane.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbAvansSledvast
			// 
			this.rbAvansSledvast.AutoSize = true;
			this.rbAvansSledvast.Location = new System.Drawing.Point(92, 73);
			this.rbAvansSledvast.Name = "rbAvansSledvast";
			this.rbAvansSledvast.Size = new System.Drawing.Size(106, 17);
			this.rbAvansSledvast.TabIndex = 5;
			this.rbAvansSledvast.Text = "Следващ месец";
			this.rbAvansSledvast.UseVisualStyleBackColor = true;
			this.rbAvansSledvast.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbAvansTekust
			// 
			this.rbAvansTekust.AutoSize = true;
			this.rbAvansTekust.Location = new System.Drawing.Point(92, 50);
			this.rbAvansTekust.Name = "rbAvansTekust";
			this.rbAvansTekust.Size = new System.Drawing.Size(93, 17);
			this.rbAvansTekust.TabIndex = 4;
			this.rbAvansTekust.Text = "Текущ месец";
			this.rbAvansTekust.UseVisualStyleBackColor = true;
			this.rbAvansTekust.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// rbZaplata
			// 
			this.rbZaplata.AutoSize = true;
			this.rbZaplata.Location = new System.Drawing.Point(3, 50);
			this.rbZaplata.Name = "rbZaplata";
			this.rbZaplata.Size = new System.Drawing.Size(67, 17);
			this.rbZaplata.TabIndex = 2;
			this.rbZaplata.Text = "Заплата";
			this.rbZaplata.UseVisualStyleBackColor = true;
			this.rbZaplata.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			// 
			// eZveno
			// 
			this.eZveno.Location = new System.Drawing.Point(69, 2);
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(92, 20);
			this.eZveno.TabIndex = 1;
			// 
			// cbBanka
			// 
			this.cbBanka.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBanka.FormattingEnabled = true;
			this.cbBanka.Location = new System.Drawing.Point(83, 12);
			this.cbBanka.Name = "cbBanka";
			this.cbBanka.Size = new System.Drawing.Size(239, 21);
			this.cbBanka.Sorted = true;
			this.cbBanka.TabIndex = 0;
			this.cbBanka.SelectedIndexChanged += new System.EventHandler(this.cbBanka_SelectedIndexChanged);
			// 
			// pDanniDCK
			// 
			this.pDanniDCK.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pDanniDCK.Controls.Add(this.eKodVnoska);
			this.pDanniDCK.Controls.Add(this.lKodVnoska);
			this.pDanniDCK.Controls.Add(this.eData);
			this.pDanniDCK.Controls.Add(this.eBIC);
			this.pDanniDCK.Controls.Add(this.lBIC);
			this.pDanniDCK.Controls.Add(this.eNoSpisak);
			this.pDanniDCK.Controls.Add(this.lNoSpisak);
			this.pDanniDCK.Controls.Add(this.lData);
			this.pDanniDCK.Controls.Add(this.eIBAN);
			this.pDanniDCK.Controls.Add(this.lIBAN);
			this.pDanniDCK.Location = new System.Drawing.Point(12, 256);
			this.pDanniDCK.Name = "pDanniDCK";
			this.pDanniDCK.Size = new System.Drawing.Size(310, 102);
			this.pDanniDCK.TabIndex = 2;
			this.pDanniDCK.Visible = false;
			// 
			// eKodVnoska
			// 
			this.eKodVnoska.Location = new System.Drawing.Point(273, 51);
			this.eKodVnoska.MaxLength = 2;
			this.eKodVnoska.Name = "eKodVnoska";
			this.eKodVnoska.Size = new System.Drawing.Size(30, 20);
			this.eKodVnoska.TabIndex = 12;
			this.eKodVnoska.Text = "07";
			// 
			// eData
			// 
			this.eData.data = new System.DateTime(2013, 5, 31, 0, 0, 0, 0);
			this.eData.Location = new System.Drawing.Point(45, 27);
			this.eData.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.eData.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.eData.Name = "eData";
			this.eData.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.eData.Size = new System.Drawing.Size(95, 20);
			this.eData.TabIndex = 10;
			this.eData.text = "31-05-2013г.";
			// 
			// eBIC
			// 
			this.eBIC.Location = new System.Drawing.Point(45, 51);
			this.eBIC.Name = "eBIC";
			this.eBIC.Size = new System.Drawing.Size(95, 20);
			this.eBIC.TabIndex = 9;
			// 
			// lBIC
			// 
			this.lBIC.AutoSize = true;
			this.lBIC.Location = new System.Drawing.Point(12, 54);
			this.lBIC.Name = "lBIC";
			this.lBIC.Size = new System.Drawing.Size(27, 13);
			this.lBIC.TabIndex = 8;
			this.lBIC.Text = "BIC:";
			// 
			// eNoSpisak
			// 
			this.eNoSpisak.Location = new System.Drawing.Point(272, 27);
			this.eNoSpisak.Name = "eNoSpisak";
			this.eNoSpisak.Size = new System.Drawing.Size(30, 20);
			this.eNoSpisak.TabIndex = 7;
			// 
			// lData
			// 
			this.lData.AutoSize = true;
			this.lData.Location = new System.Drawing.Point(3, 30);
			this.lData.Name = "lData";
			this.lData.Size = new System.Drawing.Size(36, 13);
			this.lData.TabIndex = 2;
			this.lData.Text = "Дата:";
			// 
			// eIBAN
			// 
			this.eIBAN.Location = new System.Drawing.Point(45, 3);
			this.eIBAN.Name = "eIBAN";
			this.eIBAN.Size = new System.Drawing.Size(258, 20);
			this.eIBAN.TabIndex = 1;
			// 
			// lIBAN
			// 
			this.lIBAN.AutoSize = true;
			this.lIBAN.Location = new System.Drawing.Point(3, 6);
			this.lIBAN.Name = "lIBAN";
			this.lIBAN.Size = new System.Drawing.Size(35, 13);
			this.lIBAN.TabIndex = 0;
			this.lIBAN.Text = "IBAN:";
			// 
			// bOK
			// 
			this.bOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(166, 364);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 3;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(247, 364);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 4;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// pDanniSI
			// 
			this.pDanniSI.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pDanniSI.Controls.Add(this.eOsnovanie);
			this.pDanniSI.Controls.Add(this.lOsnovanie);
			this.pDanniSI.Location = new System.Drawing.Point(323, 256);
			this.pDanniSI.Name = "pDanniSI";
			this.pDanniSI.Size = new System.Drawing.Size(313, 102);
			this.pDanniSI.TabIndex = 2;
			this.pDanniSI.Visible = false;
			// 
			// eOsnovanie
			// 
			this.eOsnovanie.Location = new System.Drawing.Point(73, 75);
			this.eOsnovanie.Name = "eOsnovanie";
			this.eOsnovanie.Size = new System.Drawing.Size(230, 20);
			this.eOsnovanie.TabIndex = 1;
			// 
			// lOsnovanie
			// 
			this.lOsnovanie.AutoSize = true;
			this.lOsnovanie.Location = new System.Drawing.Point(1, 78);
			this.lOsnovanie.Name = "lOsnovanie";
			this.lOsnovanie.Size = new System.Drawing.Size(66, 13);
			this.lOsnovanie.TabIndex = 0;
			this.lOsnovanie.Text = "Основание:";
			// 
			// saveFileDlg
			// 
			this.saveFileDlg.AddExtension = false;
			this.saveFileDlg.RestoreDirectory = true;
			this.saveFileDlg.Title = "Изберете къде да бъде записан файла";
			// 
			// hlpBezk
			// 
			this.hlpBezk.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.hlpBezk.SetHelpKeyword(this.bHelp, "700");
			this.hlpBezk.SetHelpNavigator(this.bHelp, System.Windows.Forms.HelpNavigator.TopicId);
			this.bHelp.Location = new System.Drawing.Point(12, 364);
			this.bHelp.Name = "bHelp";
			this.hlpBezk.SetShowHelp(this.bHelp, true);
			this.bHelp.Size = new System.Drawing.Size(23, 23);
			this.bHelp.TabIndex = 56;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// eImePlatec
			// 
			this.eImePlatec.Location = new System.Drawing.Point(83, 39);
			this.eImePlatec.Name = "eImePlatec";
			this.eImePlatec.Size = new System.Drawing.Size(239, 20);
			this.eImePlatec.TabIndex = 57;
			// 
			// pDanniBulbank
			// 
			this.pDanniBulbank.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pDanniBulbank.Controls.Add(this.edtpKrainaData);
			this.pDanniBulbank.Controls.Add(this.edtpPlastane);
			this.pDanniBulbank.Controls.Add(lDataPlastane);
			this.pDanniBulbank.Controls.Add(this.edtpPismo);
			this.pDanniBulbank.Controls.Add(this.lDataPismo);
			this.pDanniBulbank.Controls.Add(this.eReferenciq);
			this.pDanniBulbank.Controls.Add(label8);
			this.pDanniBulbank.Controls.Add(lReferenciq);
			this.pDanniBulbank.Location = new System.Drawing.Point(323, 143);
			this.pDanniBulbank.Name = "pDanniBulbank";
			this.pDanniBulbank.Size = new System.Drawing.Size(310, 102);
			this.pDanniBulbank.TabIndex = 2;
			this.pDanniBulbank.Visible = false;
			// 
			// edtpKrainaData
			// 
			this.edtpKrainaData.data = new System.DateTime(2013, 5, 31, 0, 0, 0, 0);
			this.edtpKrainaData.Location = new System.Drawing.Point(214, 52);
			this.edtpKrainaData.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpKrainaData.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpKrainaData.Name = "edtpKrainaData";
			this.edtpKrainaData.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpKrainaData.Size = new System.Drawing.Size(89, 20);
			this.edtpKrainaData.TabIndex = 13;
			this.edtpKrainaData.text = "31-05-2013г.";
			// 
			// edtpPlastane
			// 
			this.edtpPlastane.data = new System.DateTime(2013, 5, 31, 0, 0, 0, 0);
			this.edtpPlastane.Location = new System.Drawing.Point(77, 52);
			this.edtpPlastane.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpPlastane.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpPlastane.Name = "edtpPlastane";
			this.edtpPlastane.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpPlastane.Size = new System.Drawing.Size(80, 20);
			this.edtpPlastane.TabIndex = 12;
			this.edtpPlastane.text = "31-05-2013г.";
			// 
			// edtpPismo
			// 
			this.edtpPismo.data = new System.DateTime(2013, 5, 31, 0, 0, 0, 0);
			this.edtpPismo.Location = new System.Drawing.Point(77, 27);
			this.edtpPismo.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpPismo.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpPismo.Name = "edtpPismo";
			this.edtpPismo.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpPismo.Size = new System.Drawing.Size(80, 20);
			this.edtpPismo.TabIndex = 11;
			this.edtpPismo.text = "31-05-2013г.";
			// 
			// lDataPismo
			// 
			this.lDataPismo.AutoSize = true;
			this.lDataPismo.Location = new System.Drawing.Point(3, 30);
			this.lDataPismo.Name = "lDataPismo";
			this.lDataPismo.Size = new System.Drawing.Size(71, 13);
			this.lDataPismo.TabIndex = 10;
			this.lDataPismo.Text = "Дата писмо:";
			// 
			// eReferenciq
			// 
			this.eReferenciq.Location = new System.Drawing.Point(213, 27);
			this.eReferenciq.Name = "eReferenciq";
			this.eReferenciq.Size = new System.Drawing.Size(90, 20);
			this.eReferenciq.TabIndex = 9;
			// 
			// ckbSpisak
			// 
			this.ckbSpisak.AutoSize = true;
			this.ckbSpisak.Checked = true;
			this.ckbSpisak.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbSpisak.Location = new System.Drawing.Point(41, 368);
			this.ckbSpisak.Name = "ckbSpisak";
			this.ckbSpisak.Size = new System.Drawing.Size(120, 17);
			this.ckbSpisak.TabIndex = 59;
			this.ckbSpisak.Text = "Изготвяне списък";
			this.ckbSpisak.UseVisualStyleBackColor = true;
			// 
			// FrmBezkasovo
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(334, 399);
			this.Controls.Add(this.ckbSpisak);
			this.Controls.Add(label2);
			this.Controls.Add(this.eImePlatec);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(this.pDanniBulbank);
			this.Controls.Add(this.pDanniDCK);
			this.Controls.Add(this.pDanniSI);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.cbBanka);
			this.Controls.Add(this.lBanka);
			this.Controls.Add(this.pOpcii);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.hlpBezk.SetHelpKeyword(this, "700");
			this.hlpBezk.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.MaximizeBox = false;
			this.Name = "FrmBezkasovo";
			this.hlpBezk.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Безкасово плащане";
			this.Load += new System.EventHandler(this.FrmBezkasovo_Load);
			this.pOpcii.ResumeLayout(false);
			this.pOpcii.PerformLayout();
			this.pDanniDCK.ResumeLayout(false);
			this.pDanniDCK.PerformLayout();
			this.pDanniSI.ResumeLayout(false);
			this.pDanniSI.PerformLayout();
			this.pDanniBulbank.ResumeLayout(false);
			this.pDanniBulbank.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Надпис - към банка
		/// </summary>
		protected Label lBanka;

		protected System.Windows.Forms.ComboBox cbBanka;

		/// <summary>
		/// Панел с групбокс и полета и нужното допълнително попълване според банката
		/// </summary>
		protected System.Windows.Forms.Panel pOpcii;

		System.Windows.Forms.TextBox eZveno;

		protected System.Windows.Forms.RadioButton rbPremia;
		protected System.Windows.Forms.RadioButton rbDoplastane;
		protected System.Windows.Forms.RadioButton rbAvansSledvast;
		protected System.Windows.Forms.RadioButton rbAvansTekust;
		protected System.Windows.Forms.RadioButton rbZaplata;
		System.Windows.Forms.Panel pDanniDCK;
		System.Windows.Forms.Button bOK;
		System.Windows.Forms.Button bZatvori;

		System.Windows.Forms.Label lIBAN;
		System.Windows.Forms.Label lData;
		protected System.Windows.Forms.TextBox eIBAN;
		protected System.Windows.Forms.TextBox eBIC;
		System.Windows.Forms.TextBox eNoSpisak;
		System.Windows.Forms.Label lNoSpisak;

		/// <summary>
		/// Панел с банковите данни. Показва се при зареждане и при смяна на банката
		/// </summary>
		protected System.Windows.Forms.Panel pDanniSI;

		System.Windows.Forms.Label lBIC;

		/// <summary>
		/// Текстово поле за въвеждане на основание
		/// </summary>
		protected System.Windows.Forms.TextBox eOsnovanie;

		/// <summary>
		/// Надпис - основание
		/// </summary>
		protected System.Windows.Forms.Label lOsnovanie;

		System.Windows.Forms.Label lPremAvans;

		/// <summary>
		/// Спускащ се списък с пера за плащане
		/// </summary>
		protected System.Windows.Forms.ComboBox cbKod;

		/// <summary>
		/// Спускащ се списък с пера за аванс или премия
		/// </summary>
		protected System.Windows.Forms.ComboBox cbKodAv;

		/// <summary>
		/// Диалог за избиране на име за файла при записването му
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFileDlg;
		private System.Windows.Forms.HelpProvider hlpBezk;
		private System.Windows.Forms.Button bHelp;

		/// <summary>
		/// Име на платеца
		/// </summary>
		protected System.Windows.Forms.TextBox eImePlatec;

		System.Windows.Forms.Panel pDanniBulbank;
		System.Windows.Forms.TextBox eKodVnoska;
		System.Windows.Forms.Label lKodVnoska;

		custKalendar.Edit_DateTimePicker edtpPismo;
		System.Windows.Forms.Label lDataPismo;
		System.Windows.Forms.TextBox eReferenciq;
		custKalendar.Edit_DateTimePicker edtpPlastane;
		custKalendar.Edit_DateTimePicker edtpKrainaData;
		/// <summary>
		/// Поле за дата на плащането
		/// </summary>
		protected custKalendar.Edit_DateTimePicker eData;

		/// <summary>
		/// Радиобутон за избор на вид на плащането
		/// </summary>
		protected System.Windows.Forms.RadioButton rbOsigAvansTek;

		/// <summary>
		/// Радиобутон за избор на вид на плащането
		/// </summary>
		protected System.Windows.Forms.RadioButton rbOsigZap;

		/// <summary>
		/// Радиобутон за избор на вид на плащане
		/// </summary>
		protected System.Windows.Forms.RadioButton rbOsigAvansSled;

		/// <summary>
		/// Отметка за изготвяне на списък
		/// </summary>
		private System.Windows.Forms.CheckBox ckbSpisak;

		/// <summary>
		/// Избраният вид плащане
		/// </summary>
		protected System.Windows.Forms.RadioButton izbranoPlastane;

		/// <summary>
		/// Клас за запазване на специфичните настройки по подходящ начин според избраната банка или вид безкасово плащане
		/// </summary>
		protected NastroikiBezk nastr;

		/// <summary>
		/// Колекция с пера за Заплата
		/// </summary>
		private ZPClasses.PeroCollection peraBezk;

		/// <summary>
		/// Колекция с пера за Аванси
		/// </summary>
		private ZPClasses.PeroCollection peraAvans;

		/// <summary>
		/// Колекция с пера за Премии
		/// </summary>
		private ZPClasses.PeroCollection peraPrem;

		#region Constructor and initialization methods

		/// <summary>
		/// Конструктор
		/// </summary>
		public FrmBezkasovo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			nastr = new NastroikiBezk("");

		}

		/// <summary>
		/// Инициализиране на свойствата и входните данни на формата при зареждане
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void FrmBezkasovo_Load(object sender, System.EventArgs e)
		{
			izbranoPlastane = rbZaplata;

			// Зареждаме колекцията с пера
			PeroCollection PeraSviSpis = new PeroCollection(TipPeroCollection.vsichki);
			peraBezk = PeraSviSpis.PeraPoTip(TIP_PERO.t49_BEZKP_TYPE, TIP_PERO.t45_UDRIBAN_TYPE);
			// Попълваме спускашия се списък
			cbKod.Items.Clear();
			peraBezk.PopalniSpisak(cbKod.Items);
			
			peraAvans = PeraSviSpis.PeraPoTip(TIP_PERO.t42_AVANS_TYPE);
			peraPrem = PeraSviSpis.PeraPoTip(TIP_PERO.t18_PREMIA_TYPE);
			
			// Кодна страница под Windows
			iEncCodePage = Encoding.GetEncoding(1251).CodePage;

			// Данни за платеца
			eImePlatec.Text = Global.predpriqtie;

			PopalniSpisakBanki();
			
			eData.data = DateTime.Today;
			
			izbranoPlastane.Checked = true;
			
			edtpPismo.data = edtpPlastane.data = DateTime.Today;
		}
		
		/// <summary>
		/// Попълване на полетата с банковите данни на платеца
		/// </summary>
		protected virtual void PopalniDanniBanka()
		{
			eIBAN.Text = nastr.sIBAN;
			eBIC.Text= nastr.sBIC;
			eOsnovanie.Text = nastr.sOsnovanie;
			eNoSpisak.Text = nastr.iDck_noSpisak.ToString();
		}

		/// <summary>
		/// Popalnqva banki
		/// </summary>
		protected virtual void PopalniSpisakBanki()
		{
			// Попълваме банките
			cbBanka.Items.Clear();

			if (rbOsigAvansTek.Checked || rbOsigZap.Checked || rbOsigAvansSled.Checked)
			{
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Пощенска) > 0)
				{
					cbBanka.Items.Add("БЪЛГАРСКА ПОЩЕНСКА БАНКА");
				}
			}
			else
			{
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Алианц) > 0)
				{
					cbBanka.Items.Add("АЛИАНЦ БЪЛГАРИЯ");
				}

				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_ОББ) > 0)
				{
					cbBanka.Items.Add("ОББ");
				}

				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_ДСК) > 0)
				{
					cbBanka.Items.Add("ДСК");
				}

				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_ДСК_външни) > 0)
				{
					cbBanka.Items.Add("ДСК външни");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Креди_Агрикол) > 0)
				{
					cbBanka.Items.Add("КРЕДИ АГРИКОЛ");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Инвестбанк) > 0)
				{
					cbBanka.Items.Add("Инвестбанк");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_КТБ) > 0)
				{
					cbBanka.Items.Add("КОРПОРАТИВНА ТЪРГОВСКА БАНКА");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Райфайзен) > 0)
				{
					cbBanka.Items.Add("РАЙФАЙЗЕН БАНК");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_СИБанк) > 0)
				{
					cbBanka.Items.Add("СИБАНК");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Токуда) > 0)
				{
					cbBanka.Items.Add("ТОКУДА БАНК АД");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_ЦКБ) > 0)
				{
					cbBanka.Items.Add("ЦКБ");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Пощенска) > 0)
				{
					cbBanka.Items.Add("БЪЛГАРСКА ПОЩЕНСКА БАНКА");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Булбанк) > 0)
				{
					cbBanka.Items.Add("УниКредит Булбанк");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Общинска_Банка) > 0)
				{
					cbBanka.Items.Add("Общинска Банка");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_Експрес_Банк) > 0)
				{
					cbBanka.Items.Add("ЕКСПРЕС БАНК");
				}
				if ((Global.registraciq.zapModuli & ZaplatiModuli.Безкасово_ПИ_Банка) > 0)
				{
					cbBanka.Items.Add("ПЪРВА ИНВЕСТИЦИОННА БАНКА");
				}

				cbBanka.Items.Add("Търговска банка Д");
			}
			
			cbBanka.SelectedIndex = cbBanka.FindStringExact(nastr.sBanka);
			if (cbBanka.SelectedIndex == -1 && cbBanka.Items.Count > 0)
				cbBanka.SelectedIndex = 0;
		}

		/// <summary>
		/// Смяна на банката. Сменят се полетата, които да се попълнят, и кодовата страница
		/// </summary>
		/// <param name="sender">Текстовото поле от което е изпратиет събитието</param>
		/// <param name="e">Класът съдържащ данни за събитието</param>
		protected virtual void cbBanka_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			pOpcii.Enabled = true;
            SkriiPaneli();
            lData.Text = "Дата:";
            eOsnovanie.SetBounds(73, 75, 230, 20);
            lOsnovanie.Location = new System.Drawing.Point(3, 78);

			switch(cbBanka.Text)
			{
				case "":
					return;
				case "УниКредит Булбанк":
					PokajiPanel(pDanniBulbank);
					eOsnovanie.Parent = pDanniBulbank;
					lOsnovanie.Parent = pDanniBulbank;
					lData.Text = "Дата на писмо:";
					eData.Hide();
					lData.Hide();
					eBIC.Hide();
					lBIC.Hide();
					pDanniBulbank.Show();

                    iEncCodePage = 1251;
					break;
				case "ДСК":
					PokajiPanel(pDanniDCK);
					eOsnovanie.Parent = pDanniDCK;
					lOsnovanie.Parent = pDanniDCK;
                    edtpKrainaData.data = edtpPismo.data = edtpPlastane.data = DateTime.Today;
			        lData.SetBounds(lData.Location.X, 30, lData.Size.Width, lData.Size.Height);
			        eData.SetBounds(eData.Location.X, 27, eData.Size.Width, eData.Size.Height);
			        lNoSpisak.SetBounds(lNoSpisak.Location.X, 30, lNoSpisak.Size.Width, lNoSpisak.Size.Height);
			        eNoSpisak.SetBounds(eNoSpisak.Location.X, 27, eNoSpisak.Size.Width, eNoSpisak.Size.Height);
					pDanniDCK.Show();

                    iEncCodePage = 866;
					break;
				case "ДСК външни":
                case "ПЪРВА ИНВЕСТИЦИОННА БАНКА":
					PokajiPanel(pDanniDCK);
					eOsnovanie.Parent = pDanniDCK;
					lOsnovanie.Parent = pDanniDCK;
                    edtpKrainaData.data = edtpPismo.data = edtpPlastane.data = DateTime.Today;
			        lData.SetBounds(lData.Location.X, 30, lData.Size.Width, lData.Size.Height);
			        eData.SetBounds(eData.Location.X, 27, eData.Size.Width, eData.Size.Height);
			        lNoSpisak.SetBounds(lNoSpisak.Location.X, 30, lNoSpisak.Size.Width, lNoSpisak.Size.Height);
			        eNoSpisak.SetBounds(eNoSpisak.Location.X, 27, eNoSpisak.Size.Width, eNoSpisak.Size.Height);
					pDanniDCK.Show();
					eBIC.Visible = false;
					lBIC.Visible = false;
					eKodVnoska.Visible = false;
					lKodVnoska.Visible = false;
					iEncCodePage = 1251;
					break;
				case "АЛИАНЦ БЪЛГАРИЯ":
				case "КОРПОРАТИВНА ТЪРГОВСКА БАНКА":
				case "ОББ":
                case "РАЙФАЙЗЕН БАНК":
				case "СИБАНК":
				case "ТОКУДА БАНК АД":
				case "КРЕДИ АГРИКОЛ":
				case "БЪЛГАРСКА ПОЩЕНСКА БАНКА":
				case "Общинска Банка":
				case "ЦКБ":
					PokajiPanel(pDanniSI);
					eOsnovanie.Parent = pDanniSI;
					lOsnovanie.Parent = pDanniSI;
					pDanniSI.Show();
                    iEncCodePage = Encoding.GetEncoding(1251).CodePage;
					break;
				case "Инвестбанк":
					PokajiPanel(pDanniSI);
					eData.Visible = false;
					lData.Visible = false;
					eBIC.Visible = false;
					lBIC.Visible = false;
					eOsnovanie.Parent = pDanniSI;
					lOsnovanie.Parent = pDanniSI;
					pDanniSI.Show();
					iEncCodePage = 866;
					break;
				case "ЕКСПРЕС БАНК":
					PokajiPanel(pDanniSI);
					eData.Visible = true;
					lData.Visible = true;
					eBIC.Visible = false;
					lBIC.Visible = false;
					eOsnovanie.Visible = false;
					lOsnovanie.Visible = false;
					pDanniSI.Show();
					iEncCodePage = 866;
					break;
				case "Търговска банка Д":
					PokajiPanel(pDanniSI);
					eData.Visible = true;
					lData.Visible = true;
					eBIC.Visible = false;
					lBIC.Visible = false;
					eOsnovanie.Parent = pDanniSI;
					lOsnovanie.Parent = pDanniSI;
					pDanniSI.Show();
                    iEncCodePage = Encoding.GetEncoding(1251).CodePage;
					break;
				default:
					pOpcii.Enabled = false;
					break;
			}

			nastr = new NastroikiBezk("-" + cbBanka.Text.Replace(" ", ""));
			PopalniDanniBanka();
			Text = Zaglavie();
		}

		/// <summary>
		/// Скрива всички панели с банкови данни
		/// </summary>
		protected void SkriiPaneli()
		{
			pDanniDCK.Hide();
			pDanniSI.Hide();
			pDanniBulbank.Hide();
		}

		/// <summary>
		/// Показва избрания панел с банкови данни
		/// </summary>
		/// <param name="panel"></param>
		protected void PokajiPanel(System.Windows.Forms.Panel panel)
		{
			panel.Parent = this;
			eIBAN.Parent = panel;
			lIBAN.Parent = panel;
			eData.Parent = panel;
			lData.Parent = panel;
			eBIC.Parent = panel;
			lBIC.Parent = panel;
			foreach (System.Windows.Forms.Control cntrl in panel.Controls)
				cntrl.Visible = true;
			panel.Location = new System.Drawing.Point(12, 256);
		}

		#region Filling Databox

		/// <summary>
		/// Попълване на таблицата с пера в зависимост от избрания режим на плащне
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void rb_CheckedChanged(object sender, System.EventArgs e)
		{
			cbKod.Enabled = true;
			// Попълваме спускащият се списък с пера за плащане според избраното.
			if (rbZaplata.Checked)
				cbKodAv.Enabled = false;
			else if (rbPremia.Checked)
			{
				lPremAvans.Text = "Код премия:";
				cbKodAv.Items.Clear();
				peraPrem.PopalniSpisak(cbKodAv.Items);
				cbKodAv.Enabled = true;
			}
			else if (rbAvansSledvast.Checked | rbAvansTekust.Checked)
			{
				lPremAvans.Text = "Код аванс:";
				cbKodAv.Items.Clear();
				peraAvans.PopalniSpisak(cbKodAv.Items);
				cbKodAv.Enabled = true;
			}
			else
				cbKodAv.Enabled = false;

			if (((RadioButton)sender).Checked)
				izbranoPlastane = (RadioButton) sender;

			if(rbOsigAvansTek.Checked || rbOsigZap.Checked || rbOsigAvansSled.Checked)
			{
				lOsnovanie.Text = "ТД на НАП:";
				SkriiPaneli();
				PokajiPanel(pDanniSI);
				eOsnovanie.Parent = pDanniSI;
				lOsnovanie.Parent = pDanniSI;
				pDanniSI.Show();
				iEncCodePage = Encoding.GetEncoding(1251).CodePage;
			}
			else
			{
				lOsnovanie.Text = "Основание:";
				int index = cbBanka.SelectedIndex;
				cbBanka.SelectedIndex = -1;
				cbBanka.SelectedIndex = index;
			}

			cbKodAv.SelectedIndex = cbKodAv.FindStringExact(nastr.sPeroAv);
			if (cbKodAv.Enabled && cbKodAv.SelectedIndex == -1 && cbKodAv.Items.Count > 0)
				cbKodAv.SelectedIndex = 0;
			
			cbKod.SelectedIndex = cbKod.FindStringExact(nastr.sPero);
			if (cbKod.Enabled && cbKod.SelectedIndex == -1 && cbKod.Items.Count > 0)
				cbKod.SelectedIndex = 0;
			PopalniSpisakBanki();
			Text = Zaglavie();
		}
		#endregion

		#endregion
		
		#region Methods to create the file

		/// <summary>
		/// Определяне на името на изходния файл според избраната банка
		/// </summary>
		/// <returns></returns>
		protected virtual string ImeFile()
		{
			if (rbOsigZap.Checked || rbOsigAvansTek.Checked || rbOsigAvansSled.Checked)
				return "bezkosig.txt";

			switch(cbBanka.Text)
			{
				case "АЛИАНЦ БЪЛГАРИЯ":
					return "Alianc.txt";
				case "ДСК":
                case "ДСК външни":
					return string.Format("{0}{1}.{2}", eData.data.ToString("yyMMdd"), eKodVnoska.Text, iNoSpisak.ToString("00"));
				case "КОРПОРАТИВНА ТЪРГОВСКА БАНКА":
					return "corp.txt";
				case "ОББ":
					return "MPLSSAL.txt";
				case "РАЙФАЙЗЕН БАНК":
					return "reif.txt";
				case "СИБАНК":
					return "SI.txt";
				case "ТОКУДА БАНК АД":
				case "КРЕДИ АГРИКОЛ":
					return "O" + eData.data.ToString("ddMMyy") + ".DP0";
				case "ЦКБ":
					return "sss1.txt";
				case "Инвестбанк":
					return "invest.txt";
				case "БЪЛГАРСКА ПОЩЕНСКА БАНКА":
					return "BPB.txt";
				case "УниКредит Булбанк":
					return "bulbank.txt";
				case "Общинска Банка":
					return "abank.txt";
				case "ЕКСПРЕС БАНК":
					return "ZAPDEP.dat";
                case "ПЪРВА ИНВЕСТИЦИОННА БАНКА":
                    return "o" + eData.data.ToString("ddMMyy") + "p.dp" + eNoSpisak.Text;
                case "Търговска банка Д":
                    return "inkout_zap.sys";
				default:
					return "zaplati.txt";
			}
		}

		/// <summary>
		/// Със сменяне на банката се сменя и заглавието на формата
		/// </summary>
		/// <returns></returns>
		protected virtual string Zaglavie()
		{
			return (rbOsigAvansTek.Checked || rbOsigZap.Checked || rbOsigAvansSled.Checked) ? "Безкасово плащане - осигуровки" : "Безкасово плащане - " + cbBanka.Text;
		}

		/// <summary>
		/// Проверка за коректно въведени данни
		/// </summary>
		/// <returns>0 при коректни данни, 1 при грешка</returns>
		protected virtual int ProverkaDanni()
		{
			// Проверяваме DCK налчини данни
			if (!rbOsigAvansSled.Checked && !rbOsigAvansTek.Checked && !rbOsigZap.Checked)
			{
				switch (cbBanka.Text)
				{
					case "ДСК":
                    case "ДСК външни":
						if (ProverkaDCK() != 0)
							return 1;
						nastr.iDck_noSpisak = iNoSpisak;
						break;
				}
			}

			// IBAN
			if (eIBAN.Text == "")
			{
				MessageBox.Show(this, "Некоректен IBAN!", Text, MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				eIBAN.Focus();
				return 1;
			}
			IBAN iban_c = new IBAN(eIBAN.Text);
			if (!iban_c.IsIbanCorrect())
			{
				MessageBox.Show(this, "Некоректен IBAN!", Text, MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				eIBAN.Focus();
				return 1;
			}
			sIBAN = eIBAN.Text;
			nastr.sIBAN = sIBAN;

			// BIC
			switch (cbBanka.Text)
			{
				case "УниКредит Булбанк":
					sBIC = "UNCRBGSF";
					if(eReferenciq.Text.Length < 1)
					{
						MessageBox.Show(this, "Не е въведена клиентска референция!", Text, MessageBoxButtons.OK,
						                MessageBoxIcon.Warning);
						eReferenciq.Focus();
						return 1;
					}
					break;
				case "Инвестбанк":
					break;
				case "ЕКСПРЕС БАНК":
					break;
				case "ДСК":
					break;
				case "ДСК външни":
					break;
                case "ПЪРВА ИНВЕСТИЦИОННА БАНКА":
                    break;
                case "Търговска банка Д":
                    break;
				default:
					if (eBIC.Text == "")
					{
						MessageBox.Show(this, "Некоректен BIC!", Text, MessageBoxButtons.OK,
						                MessageBoxIcon.Warning);
						eBIC.Focus();
						return 1;
					}
					else
					{
						sBIC = eBIC.Text;
						nastr.sBIC = sBIC;
					}
					break;
			}

			// ПЕРО
			if(cbKod.SelectedIndex == -1 && !rbOsigAvansSled.Checked && !rbOsigAvansTek.Checked && !rbOsigZap.Checked)
			{ 
				MessageBox.Show(this, "Не сте избрали перо за безкасово плащне!", Text, MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				cbKod.Focus();
				return 1;
			}
			nastr.sPero = cbKod.Text;
			if (cbKodAv.SelectedIndex == -1)
				if(rbAvansSledvast.Checked | rbAvansTekust.Checked)
				{
					MessageBox.Show(this, "Не сте избрали перо за сумата на аванса!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					cbKodAv.Focus();
					return 1;
				}
			nastr.sPeroAv = cbKodAv.Text;

			// Основание
			if (eOsnovanie.Visible && eOsnovanie.Text == "")
			{
				MessageBox.Show(this, "Некоректно основание!", Text, MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				eOsnovanie.Focus();
				return 1;
			}
			sOsnovanie = eOsnovanie.Text;
			nastr.sOsnovanie = sOsnovanie;

			// Дата
			if (eData.text == "")
			{
				MessageBox.Show(this, "Некоректна дата!", Text, MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				eData.textBox.Focus();
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Връща текста за вида плащане според избраното RadioBuuton
		/// </summary>
		/// <param name="rb">Избраният RadioButton</param>
		/// <returns>Текст</returns>
		protected string VidPlastaneText(System.Windows.Forms.RadioButton rb)
		{
			switch (rb.Name)
			{
				case "rbZaplata":
					return "Заплати";
				case "rbDoplastane":
					return "Доплащане";
				case "rbAvansTekust":
					return "Аванс текущ месец";
				case "rbAvansSledvast":
					return "Аванс следващ месец";
				case "rbOsigAvansTek":
					return "Осигуровки върху аванс текущ месец";
				case "rbOsigAvansSled":
					return "Осигуровки върху аванс следващ месец";
				case "rbOsigZap":
					return "Осигуровки върху заплати";
				default:
					return "";
			}
		}
		
		/// <summary>
		/// Натиснат е бутонa OK на формата. Започва създаването на файла, предварително обработени за грешки при попълването на формата.
		/// </summary>
		/// <param name="sender">Бутона от който е изпратиет събитието</param>
		/// <param name="e">Класът съдържащ данни за събитието</param>
		protected virtual void bOK_Click(object sender, System.EventArgs e)
		{
			// Проверяваме за невалидни и липсващи данни
			if (ProverkaDanni() != 0)
			{
				DialogResult = DialogResult.None;
				return;
			}

			//Запазването на начастройките за фирмените данни за безкасово плащане
			nastr.sBanka = cbBanka.Text;
			nastr.Zapazvane();

			// Име на файла
			string imeFile = ImeFile();
			if (imeFile == "")
			{
				MessageBox.Show(this, "Неизвестен изходен файл!", Text, MessageBoxButtons.OK,
				                MessageBoxIcon.Stop);
				DialogResult = DialogResult.None;
				return;
			}
			
			Pero pero_bezk = cbKod.SelectedIndex == -1 ? null : cbKod.SelectedItem as Pero;
			Pero peroAv = cbKodAv.SelectedIndex == -1 ? null : cbKodAv.SelectedItem as Pero;
			
			FrmInfoEkran frmInfo;
			KadriPoRedCollection kadri;
			// Обработка и изход към файл
			if (rbOsigAvansTek.Checked || rbOsigZap.Checked || rbOsigAvansSled.Checked)
			{
				kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
				
				string zaglavie = Zaglavie();
				SpravkaMetodBool metod = FileOsigurovki;
				object[] param = new object[] {kadri, rbOsigAvansTek.Checked ? (short)0 : rbOsigAvansSled.Checked ? (short)1 : (short)2, imeFile, eData.data, eZveno.Text, eImePlatec.Text, cbBanka.Text};
				
				frmInfo = new FrmInfoEkran(zaglavie, metod, param);
			}
			else
			{
                List<int> kadri_id = Schetovodna.KadriSKod(eZveno.Text, Global.rabMesec, pero_bezk.peroId, "", null);
                if (rbAvansSledvast.Checked || rbAvansTekust.Checked)
                {
                    List<int> kadri_id_av = Schetovodna.KadriSKod(eZveno.Text, Global.rabMesec, peroAv.peroId, "", null);
                    for (int i = 0; i < kadri_id.Count; i++)
                        if (!kadri_id_av.Contains(kadri_id[i]))
                            kadri_id.RemoveAt(i--);
                }
                
				kadri = new KadriPoRedCollection(kadri_id, Global.rabMesec, 0);
				
				string zaglavie = Zaglavie();
				SpravkaMetodBool metod = FileBezkasovo;
				object[] param = new object[] {kadri, izbranoPlastane, pero_bezk, cbBanka.Text, imeFile, eData.data, eZveno.Text, eImePlatec.Text, peroAv};
				
				frmInfo = new FrmInfoEkran(zaglavie, metod, param);
			}
			
			frmInfo.ShowDialog(this);
			
			if (frmInfo.prekasvane)
			{
				DialogResult = DialogResult.None;
			}
			else
			{
				// Записваме файла, ако е нужно, и показваме съдържанието му
				saveFileDlg.FileName = imeFile;
				Zaplati.Pechat.FrmDocument fDoc;
				if (this is FrmBezkSpisak || saveFileDlg.ShowDialog(this) != DialogResult.OK)
				{
					fDoc = new Zaplati.Pechat.FrmDocument(imeFile, Encoding.GetEncoding(iEncCodePage));
				}
				else
				{
					System.IO.File.Copy(imeFile, saveFileDlg.FileName, true);
					fDoc = new Zaplati.Pechat.FrmDocument(saveFileDlg.FileName, Encoding.GetEncoding(iEncCodePage));
				}
				
				fDoc.MdiParent = Owner;
				fDoc.Text = imeFile;
				fDoc.Show();

				if (ckbSpisak.Checked && !(rbOsigAvansTek.Checked || rbOsigZap.Checked || rbOsigAvansSled.Checked))
				{
					Zaplati.Pechat.FrmDocument fDocSpisak = new Zaplati.Pechat.FrmDocument(FrmBezkSpisak.sRefFN, Encoding.GetEncoding(iEncCodePage));
					fDocSpisak.MdiParent = Owner;
					fDocSpisak.Text = FrmBezkSpisak.sRefFN;
					fDocSpisak.Show();
				}
			}
		}
		
		/// <summary>
		/// Създаване на файл за безкасово плащане
		/// </summary>
		/// <param name="param">Параметри на метода - колекция с кадрови данни, вид плащане, пера, банка, име на файла,
		/// дата, звено и платец</param>
		/// <returns>Булева стойност за успешното създаване на файла</returns>
		protected virtual bool FileBezkasovo(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, object[] param)
		{
			#region Set local variables
			KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
			Pero pero_bezk = (Pero)param[2];
			Pero pero_av = (Pero)param[8];
			string bankata = (string)param[3];
			string imeFile = (string)param[4];
			DateTime data_kreir = (DateTime)param[5];
            string zveno = (string)param[6];
            string platecText = (string)param[7];
            
			string bulstat = new Bulstat(Global.rabMesec).bulstat;
			
			System.Collections.Specialized.StringCollection datiKadri = new System.Collections.Specialized.StringCollection();
			System.IO.StreamWriter fileKadri = null;
			TplFile tplKadri = new TplFile(FrmBezkSpisak.sTplBPL);
			string format_krat = "";

			#endregion

			if (tplKadri.KraiNaFile)
			{
				MessageBox.Show("Файлът '" + FrmBezkSpisak.sTplBPL + "' не беше намерен! Няма да бъде изготвен списък.", "Грешка при отваряне на файл", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				tplKadri.Close();
				return false;
			}

			#region Изготвяне на списък
			fileKadri = new System.IO.StreamWriter(FrmBezkSpisak.sRefFN, false, Encoding.GetEncoding(iEncCodePage));
			format_krat = tplKadri.SledvastFormat(fileKadri);

			string line = string.Format(format_krat, pero_bezk.imePero, Global.rabMesec.ToString("MM.yyyy г."));

			fileKadri.WriteLine(line);

			for (int i = 0; i < line.Length; i++)
				fileKadri.Write("=");
			fileKadri.WriteLine();

			format_krat = tplKadri.SledvastFormat(fileKadri);
			fileKadri.WriteLine(format_krat, Podelenie.ImePodelenie(zveno, Global.rabMesec, true));

			tplKadri.Define("CONT");
			string vidPlastane = VidPlastaneText((RadioButton)param[1]);
			format_krat = tplKadri.SledvastFormat(fileKadri);
			fileKadri.WriteLine(format_krat, vidPlastane);

			format_krat = tplKadri.SledvastFormat(fileKadri);
			#endregion

			decimal ob_suma = 0;
			for (int i = 0; i < kadri.Count; i++)
			{
				if (worker.CancellationPending)
				{
					fileKadri.Close();
					tplKadri.Close();
					e.Cancel = true;
					return false;
				}
				
				string iban_sl = KadarCollection.GetIBANDB(kadri[i].kadID, Global.rabMesec);
				string bic_sl = IBAN.GetBIC(iban_sl);
				string banka_sl = bankata;
				
				worker.ReportProgress((int)((i+1) / (float) kadri.Count * 100), kadri[i]);
				System.Windows.Forms.Application.DoEvents();
				decimal suma = SmetniSuma(pero_bezk, pero_av, ((RadioButton)param[1]).Name, kadri[i].kadID, Global.rabMesec, ref iban_sl, ref bic_sl, ref banka_sl);

				if (iban_sl.Length > 22)
					iban_sl = iban_sl.Remove(22);
				if (iban_sl == "" || suma < 0.01M)
					continue;
				
				if (!new IBAN(iban_sl).IsIbanCorrect())
				{
					MessageBox.Show("Невалиден IBAN, служителят се пропуска!", "Безкасово плащане", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					continue;
				}
				fileKadri.WriteLine(format_krat, datiKadri.Count + 1, kadri[i].ime, iban_sl, suma);
				
				ob_suma += suma;
				switch (bankata)
				{
					case "ДСК":
                        datiKadri.Add(DCKEdinichenRed(iban_sl, suma));
						break;
					case "ДСК външни":
						datiKadri.Add(DCKVanshniEdRed(iban_sl, suma, kadri[i].ime, kadri[i].EGN));
						break;
					case "АЛИАНЦ БЪЛГАРИЯ":
					case "КОРПОРАТИВНА ТЪРГОВСКА БАНКА":
					case "СИБАНК":
					case "ТОКУДА БАНК АД":
					case "КРЕДИ АГРИКОЛ":
					case "БЪЛГАРСКА ПОЩЕНСКА БАНКА":
					case "Общинска Банка":
						datiKadri.Add(SIBEdinichenRed(kadri[i].ime, iban_sl, bic_sl, suma, banka_sl, data_kreir));
						break;
					case "РАЙФАЙЗЕН БАНК":
						datiKadri.Add(RBBEdinichenRed_prost(kadri[i].ime, kadri[i].EGN, suma, iban_sl));
						break;
					case "ОББ":
						datiKadri.Add(OBBEdinichenRed(iban_sl, bic_sl, kadri[i].EGN, kadri[i].ime, suma));
						break;
					case "ЦКБ":
						datiKadri.Add(CKBEdinichenRed(kadri[i].ime, iban_sl, bic_sl, suma, kadri[i].EGN));
						break;
					case "Инвестбанк":
						datiKadri.Add(InvestEdinichenRed(iban_sl, kadri[i].EGN, kadri[i].ime, suma));
						break;
					case "УниКредит Булбанк":
						datiKadri.Add(BulbankEdinichenRed(iban_sl, bic_sl, kadri[i].EGN, kadri[i].ime, suma));
						break;
					case "ЕКСПРЕС БАНК":
						datiKadri.Add(ExprEdinichenRed(kadri[i].ime, iban_sl, suma, kadri[i].EGN, data_kreir));
						break;
                    case "ПЪРВА ИНВЕСТИЦИОННА БАНКА":
                        datiKadri.Add(PIBEdinichenRed(kadri[i].ime, iban_sl, suma));
                        break;
                    case "Търговска банка Д":
                        datiKadri.Add(DBankEdinichenRed(kadri[i].ime, iban_sl, suma, kadri[i].EGN, data_kreir,sOsnovanie,platecText,bulstat,datiKadri.Count+1));
                        break;
                     default:
						fileKadri.Close();
                        tplKadri.Close();
						return false;
				}
			}
			if (ob_suma <= 0)
			{
				MessageBox.Show("Няма служители за безкасово плащане!", "Безкасово плащане",
				                MessageBoxButtons.OK, MessageBoxIcon.Warning);
				DialogResult = DialogResult.None;
				fileKadri.Close();
				tplKadri.Close();
				return false;
			}
			
			format_krat = tplKadri.SledvastFormat(fileKadri);
			string str = string.Format(format_krat, ob_suma);
			fileKadri.WriteLine(str);
			fileKadri.Write(DanniRab.DlLicaText(str.Length));
			fileKadri.Close();
			tplKadri.Close();

			System.IO.StreamWriter fileDati = new System.IO.StreamWriter(imeFile, false, Encoding.GetEncoding(iEncCodePage));
			try
			{
				switch (bankata)
				{
					case "ДСК":
						fileDati.WriteLine(DCKZaglavenRed(datiKadri.Count, ob_suma));
						break;
					case "ДСК външни":
						fileDati.WriteLine(DCKVanshniZaglRed(datiKadri.Count, ob_suma, data_kreir, platecText));
						break;
					case "АЛИАНЦ БЪЛГАРИЯ":
					case "КОРПОРАТИВНА ТЪРГОВСКА БАНКА":
					case "СИБАНК":
					case "ТОКУДА БАНК АД":
					case "КРЕДИ АГРИКОЛ":
					case "БЪЛГАРСКА ПОЩЕНСКА БАНКА":
					case "Общинска Банка":
						fileDati.WriteLine(SIBZaglavenRed(datiKadri.Count, ob_suma, data_kreir, platecText));
						break;
					case "РАЙФАЙЗЕН БАНК":
						fileDati.WriteLine(RBBZaglavenRed_prost(datiKadri.Count, ob_suma, data_kreir, platecText));
						break;
					case "ОББ":
						fileDati.WriteLine(OBBZaglavenRed(datiKadri.Count, ob_suma, data_kreir));
						break;
					case "ЦКБ":
						fileDati.WriteLine(CKBZaglavenRed(datiKadri.Count, ob_suma, data_kreir, platecText));
						break;
					case "Инвестбанк":
						fileDati.WriteLine(InvestZaglavenRed(bulstat, platecText, ob_suma));
						break;
					case "УниКредит Булбанк":
						fileDati.WriteLine(BulbankZaglavenRed(datiKadri.Count, ob_suma));
						break;
					case "ЕКСПРЕС БАНК":
						if (platecText.Length > 50)
							fileDati.WriteLine(platecText.Remove(50));
						else
							fileDati.WriteLine(platecText);
						fileDati.WriteLine(ExprZaglavenRed(datiKadri.Count, ob_suma, data_kreir));
						break;
                    case "ПЪРВА ИНВЕСТИЦИОННА БАНКА":
                        break;
                    case "Търговска банка Д":
			            break;
                    default:
						break;
				}
				
				foreach (string s in datiKadri)
					fileDati.WriteLine(s);

                if (bankata == "Търговска банка Д")
                    fileDati.WriteLine(DBankObstRed(ob_suma));
				fileDati.Close();
			}
			finally
			{
				if (fileDati != null)
					((IDisposable)fileDati).Dispose();
			}
			MessageBox.Show("Брой записи: " + datiKadri.Count + ";\r\nОбща сума: " + ob_suma.ToString("0.00"),
			                "Безкасово плащане", System.Windows.Forms.MessageBoxButtons.OK,
			                System.Windows.Forms.MessageBoxIcon.Information);
			return true;
		}

		/// <summary>
		/// Смята сумата за плащане според начно избран вид плащане
		/// </summary>
		/// <param name="pero_bezk"></param>
		/// <param name="operaciq"></param>
		/// <param name="kadID"></param>
		/// <param name="mesec"></param>
		/// <returns></returns>
		protected virtual decimal SmetniSuma(Pero pero_bezk, Pero peroAv, string operaciq, int kadID, DateTime mesec, ref string iban_sl, ref string bic_sl, ref string banka_sl)
		{
			decimal suma = 0;
			decimal korekcii = 0;
			SchetovodnaCollection scCol = new SchetovodnaCollection(kadID, mesec, false);
			for (int j = 0; j < scCol.Count; j++)
			{
				Schetovodna sc = scCol[j];
				sc.SmetniSumi();

				Pero perK = sc.pera[pero_bezk.kodPero, false];
				if (perK == null) continue;

				// Спомагателна сметка от пера 45 и 49
				if (pero_bezk.tipPero == TIP_PERO.t45_UDRIBAN_TYPE)
				{
					ZPClasses.Tip45 tip45 = perK as ZPClasses.Tip45;
					iban_sl = tip45.IBAN;
					bic_sl = IBAN.GetBIC(iban_sl);
					if (tip45.BIC != "")
						bic_sl = tip45.BIC;
					if (tip45.banka != "")
						banka_sl = tip45.banka;
				}

				else if (pero_bezk.tipPero == TIP_PERO.t49_BEZKP_TYPE)
				{
					ZPClasses.Tip49 tip49 = perK as ZPClasses.Tip49;
					if (tip49.IBAN.Trim() != "")
					{
						iban_sl = tip49.IBAN;
						bic_sl = IBAN.GetBIC(iban_sl);
					}
					if (tip49.BIC != "" && tip49.BIC != null)
						bic_sl = tip49.BIC;

					if (tip49.banka != "")
						banka_sl = tip49.banka;
				}
				
				// Смятаме сумата
				if (operaciq == "rbDoplastane")
				{
					Zaplati.VedRecap.Doplastane dp = new Zaplati.VedRecap.Doplastane(kadID, mesec);
					suma = dp.chistaSuma;
				}
				else
				{
					switch (operaciq)
					{
						case "rbZaplata":
							suma += perK.sumaPero;
							suma += sc.KorekciiPoKod(pero_bezk.kodPero, false, out korekcii);
							break;
						case "rbAvansTekust":
							ZPClasses.Tip42 peroA1 = sc.pera[peroAv.kodPero, false] as ZPClasses.Tip42;
							if (peroA1 != null)
								suma += peroA1.sumaTekMesec;
							break;
						case "rbAvansSledvast":
							ZPClasses.Tip42 peroA2 = sc.pera[peroAv.kodPero, false] as ZPClasses.Tip42;
							if (peroA2 != null)
								suma += peroA2.sumaSledvast;
							break;
					}
				}
			}
			
			return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
		}
		
		/// <summary>
		/// Създаване на файл за безкасово плащане на осигурувки
		/// </summary>
		/// <param name="param">Параметри на метода - колекция с кадрови данни, вид осигуровки, име на файла,
		/// дата, звено, платец и банка</param>
		/// <returns>Булева стойност за успешното създаване на файла</returns>
		protected virtual bool FileOsigurovki(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, object[] param)
		{
			#region Set local variables
			KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
			short TD_NAP = (short)param[1];
			string imeFile = (string)param[2];
			DateTime data_kreir = (DateTime)param[3];
            string platecText = (string)param[5];

			System.Collections.Specialized.StringCollection datiKadri = new System.Collections.Specialized.StringCollection();
			decimal obshta_suma = 0;

			#endregion

			//Парагрофите за вид плащане - списъкови осигуровки
			var parList = Paragraf.ParagrafiBezkasovo(Global.rabMesec);
			if (parList.Count == 0)
				return false;

			var osiguroviki = new System.Collections.Generic.List<decimal>(parList.Count + 1);
			for (int q = 0; q < parList.Count; q++)
				osiguroviki.Add(0);

			// Обработка и изход към файл
			// Обработваме данните от Шеметната, смятаме сумите.
			for (int i = 0; i < kadri.Count; i++)
			{
				if (worker.CancellationPending)
				{
					e.Cancel = true;
					return false;
				}
				
				worker.ReportProgress((int)((i+1) / (float) kadri.Count * 100), kadri[i]);
				System.Windows.Forms.Application.DoEvents();
				
				if (kadri[i].dataRajdane == new DateTime(1753, 1, 1))
				{
					MessageBox.Show("Невалидна дата на раждане, служителят " + kadri[i] + ", сл.№ " + kadri[i].kadSlNo + ", ЕГН " + kadri[i].EGN + " се пропуска!", "Безкасово плащане", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					continue;
				}

				//Данни за осигуровки за съответната дата
                SchetovodnaCollection scc = new SchetovodnaCollection(kadri[i].kadID, Global.rabMesec, false);
                Schetovodna sc;
                if(scc.Count > 1)
                {
                    sc = scc[scc.Count - 1].SazdaiObsta();
                }
                else
                {
                    sc = scc[0];
                }
				// smetni sumi za da poluchim i osigrovki
				sc.SmetniSumi();

				for (int j = 0; j < parList.Count; j++)
					if ((kadri[i].dataRajdane.Year < 1960 || parList[j].rodeni != FilterRodeni.predi60)
					    && (kadri[i].dataRajdane.Year >= 1960 || parList[j].rodeni != FilterRodeni.sled59)
					    && (TD_NAP == 2 || parList[j].SadarjaAvans()))
				{
					parList[j].SmetniParagraf(sc, TD_NAP == 1, true, sc.rabMesec);

					if (TD_NAP != 2)
						osiguroviki[j] += parList[j].obstoOsigAvans;
					else
						osiguroviki[j] += parList[j].obstoOsigOstatak;
				}
			}
			
			string bulstat = new Bulstat(Global.rabMesec).bulstat;
			for (int i = 0; i < osiguroviki.Count; i++) {
				if (osiguroviki[i] <= 0)
					continue;

				obshta_suma += osiguroviki[i];
				datiKadri.Add(OsigEdinichenRed(parList[i], osiguroviki[i], TD_NAP != 2, bulstat, platecText));
			}
			
			if (obshta_suma <= 0) {
				MessageBox.Show("Няма служители за безкасово плащане!", "Безкасово плащане",
				                MessageBoxButtons.OK, MessageBoxIcon.Warning);
				DialogResult = DialogResult.None;
				return false;
			}

			System.IO.StreamWriter fileDati = new System.IO.StreamWriter(imeFile, false, Encoding.GetEncoding(iEncCodePage));
			try
			{
				fileDati.WriteLine(OsigZaglavenRed(datiKadri.Count, obshta_suma, data_kreir, platecText));

				foreach (string s in datiKadri)
					fileDati.WriteLine(s);
				fileDati.Close();
			}
			finally
			{
				if (fileDati != null)
					((IDisposable)fileDati).Dispose();
			}
			
			MessageBox.Show("Брой записи: " + datiKadri.Count + ";\r\nОбща сума: " + obshta_suma.ToString("0.00"),
			                "Безкасово плащане", System.Windows.Forms.MessageBoxButtons.OK,
			                System.Windows.Forms.MessageBoxIcon.Information);

			return true;
		}

		#region DCK methods

		/// <summary>
		/// Проверка за коректно попълнени данни за ДСК файл
		/// </summary>
		/// <returns></returns>
		private int ProverkaDCK()
		{
			if (cbBanka.Text == "ДСК")
			{
				int kod_vnoska = -1;

				if (!int.TryParse(eKodVnoska.Text, out kod_vnoska) || kod_vnoska<0 || kod_vnoska>99)
				{
					eKodVnoska.Focus();
					return 1;
				}

				eKodVnoska.Text = kod_vnoska.ToString("00");
			}

			short no_spisak;
			if (!short.TryParse(eNoSpisak.Text, out no_spisak) || no_spisak <= 0)
			{
				MessageBox.Show(this, "Некоректни данни!", Text, MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				eNoSpisak.Focus();
				return 1;
			}
			iNoSpisak = no_spisak;

			return 0;
		}

		/// <summary>
		/// Генеира заглавен запис за файла за безкасово плащане по формат   - ДСК
		/// </summary>
		/// <param name="broi">Брой служители от списъка за безкасово плащане</param>
		/// <param name="suma">Сумата която трябва да се преведе</param>
		private string DCKZaglavenRed(int broi, decimal suma)
		{
			return "0000000" + sIBAN + "I"
				+ eKodVnoska.Text
					+ (rbAvansSledvast.Checked || rbOsigAvansSled.Checked ? Global.rabMesec.AddMonths(1).ToString("MM")
					   : Global.rabMesec.ToString("MM")
					   ) + iNoSpisak.ToString("00") + ((int)(suma * 100)).ToString("00000000000000")
						+ broi.ToString("000000");
		}

		/// <summary>
		/// Генеира един запис за файла за безкасово плащане по формат   - ДСК за безкасово плащане вътрешно
		/// </summary>
		/// <param name="iban">IBAN на сметката на служителя</param>
		/// <param name="suma">Сумата която трябва да се преведе</param>
		/// <returns>Един ред ДСК за безкасово плащане вътрешни</returns>
		private string DCKEdinichenRed(string iban, decimal suma)
		{
			return iban + "I" + ((int)(suma * 100)).ToString("000000000000");
		}

		/// <summary>
		/// Генеира заглавен запис за файла за безкасово плащане по формат   - ДСК за безкасово плащане външно
		/// </summary>
		/// <param name="broi">Брой служители от списъка за безкасово плащане</param>
		/// <param name="suma">Сумата която трябва да се преведе</param>
		/// <param name="data">Дата на която трябва да постъпят сумите</param>
		/// <param name="platec">Име на платеца</param>
		/// <returns>Един заглавен ред ДСК за безкасово плащане външни</returns>
		private string DCKVanshniZaglRed(int broi, decimal suma, DateTime data, string platec)
		{
			return string.Format("DP{0}{1}      {2}{3}{4}{5}{6,7}", data.ToString("yyyyMMdd"),
			                     sIBAN, ObstiFunkcii.PodravnqvaneText(platec, 35, HorizontalAlignment.Left), "   ",
			                     (((int)(suma * 100)).ToString("000000000000000000")), broi.ToString("000000"), "");
		}

        /// <summary>
		/// Генеира един запис за файла за безкасово плащане по формат   - ДСК за безкасово плащане външно
		/// </summary>
		/// <param name="iban">Сметка за плащане</param>
		/// <param name="suma">Сума за плащане</param>
		/// <param name="ime">Име на служителя</param>
		/// <param name="egn">ЕГН на служителя</param>
		/// <returns>Един запис за доставка по формат ДСК за безкасово плащане външно</returns>
		private string DCKVanshniEdRed(string iban, decimal suma, string ime, string egn)
		{
			return string.Format("PORD{0}{1}{2}{3}{4, 25}{5}",
			                     iban, ObstiFunkcii.PodravnqvaneText(ime, 35, HorizontalAlignment.Left),
			                     ((int)(suma * 100)).ToString("00000000000000"), egn, "",
			                     ObstiFunkcii.PodravnqvaneText(sOsnovanie, 35, HorizontalAlignment.Left));
		}
		#endregion

		#region ЦКБ

		/// <summary>
		/// Генериране на заглавен запис за файл за безкасово плащане в ЦКБ
		/// </summary>
		/// <param name="broi">Брой записи</param>
		/// <param name="suma">Обща сума за плащане</param>
		/// <param name="data">Дата</param>
		/// <param name="platec">Име на платеца</param>
		/// <returns>Един заглавен ред за безкасово плащане</returns>
		private string CKBZaglavenRed(int broi, decimal suma, DateTime data, string platec)
		{
			return string.Format("OMPDP{0}{1}{2, 6}{3, -35}{4, 13:F2}{5, 6}{6, 8}{7}",
			                     data.ToString("ddMMyyyy"),
			                     sIBAN,
			                     "",
			                     platec.Length <= 35 ? platec : platec.Remove(35),
			                     suma.ToString("0.00"),
			                     broi,
			                     "",
			                     "FIXED");
		}

		/// <summary>
		/// Генериране на един запис за файл за безкасово плащане в ЦКБ
		/// </summary>
		/// <param name="ime">Име на служителя</param>
		/// <param name="iban">IBAN на служителя</param>
		/// <param name="bic">BIC код на банката на служителя</param>
		/// <param name="suma">Сума за плащане</param>
		/// <param name="egn">ЕГН на служителя</param>
		/// <returns>Един ред за плащане</returns>
		private string CKBEdinichenRed(string ime, string iban, string bic, decimal suma, string egn)
		{
			ime = ime.Length <= 35 ? ime : ime.Remove(35);
			string osnovanie = sOsnovanie.Length <= 35 ? sOsnovanie : sOsnovanie.Remove(35);

			return string.Format("{0}{1}{2, 13:F2}{3, -35}{4, -35}{5, -35}{6, 6}{7, 18}{8, 8}{9, 8}{10, 8}{11, 35}{12, 13}{13}{14, 10}",
			                     bic, iban, suma, ime, osnovanie,
			                     "", "", "", "", "", "", "", "",
			                     egn, "");
		}
		#endregion

		#region ОББ

		/// <summary>
		/// Генериране на заглавен запис за файл за безкасово плащане в ОББ
		/// </summary>
		/// <param name="broi">Брой записи</param>
		/// <param name="suma">Обща сума за плащане</param>
		/// <param name="data">Дата</param>
		/// <returns>Един заглавен ред за безкасово плащане</returns>
		private string OBBZaglavenRed(int broi, decimal suma, DateTime data)
		{
			return string.Format("{0}{1}{2, -21:F2}{3}", data.ToString("yyyyMMdd"), sIBAN, suma, broi.ToString("00000"));
		}

		/// <summary>
		/// Генериране на един запис за файл за безкасово плащане в ОББ
		/// </summary>
		/// <param name="iban">IBAN на служителя</param>
		/// <param name="bic">BIC код на банката на служителя</param>
		/// <param name="egn">ЕГН на служителя</param>
		/// <param name="ime">Име на служителя</param>
		/// <param name="suma">Сума за плащане</param>
		/// <returns>Един ред за плащане</returns>
		private string OBBEdinichenRed(string iban, string bic, string egn, string ime, decimal suma)
		{
			if (ime.Length > 35) ime = ime.Remove(35);
			return string.Format("{0}{1}{2}{3, -35}{4, -15:F2}{5, -70}", bic, iban, egn, ime, suma, sOsnovanie);
		}
		#endregion

		#region Райфайзен банк

		/// <summary>
		/// Генериране на заглавен запис за файл за безкасово плащане в Райфайзен банк
		/// </summary>
		/// <param name="broi">Брой записи</param>
		/// <param name="suma">Обща сума за плащане</param>
		/// <param name="data">Дата</param>
		/// <param name="platec">Име на платеца</param>
		/// <returns>Един заглавен ред за безкасово плащане</returns>
		private string RBBZaglavenRed_prost(int broi, decimal suma, DateTime data, string platec)
		{
			return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}",
			                     sBIC,
			                     sIBAN,
			                     platec.Length <= 35 ? platec : platec.Remove(35),
			                     suma.ToString("0.00"),
			                     broi.ToString(),
			                     data.ToString("dd.MM.yyyy"));
		}

		/// <summary>
		/// Генериране на един запис за файл за безкасово плащане в Райфайзен банк
		/// </summary>
		/// <param name="ime">Име на служителя</param>
		/// <param name="egn">ЕГН на служителя</param>
		/// <param name="suma">Сума за плащане</param>
		/// <param name="iban">IBAN на служителя</param>
		/// <returns>Един ред за плащане</returns>
		private string RBBEdinichenRed_prost(string ime, string egn, decimal suma, string iban)
		{
			if (ime.Length > 35) ime = ime.Remove(35);
			return string.Format("{0}\t{1}\t{2}\t{3}\t{4}", iban, suma.ToString("0.00"), ime, egn, sOsnovanie);
		}
		#endregion

		#region СИБАНК и всички отпочващи от него Банки - СИБанк, Корпоративна, ТИБ, Кредит Агрикол

		/// <summary>
		/// Генеиране на заглавен запис за файл за безкасово плащане в банки: СИБанк, Корпоративна, ТИБ, Кредит Агрикол при способ на плащане регулярен
		/// </summary>
		/// <param name="broi">Брой записи</param>
		/// <param name="suma">Обща сума за плащане</param>
		/// <param name="data">Дата</param>
		/// <param name="platec">Име на платеца</param>
		/// <returns>Един заглавен ред за безкасово плащане</returns>
		private string SIBZaglavenRed(int broi, decimal suma, DateTime data, string platec)
		{
			return string.Format(@"OMP;DP;{0};{1};{2};{3};{4};{5};{6};{7};",
			                     data.ToString("yyyyMMdd"),
			                     sBIC,
			                     sIBAN,
			                     platec.Length <= 35 ? platec : platec.Remove(35),
			                     "BGN",
			                     suma.ToString("0.00"),
			                     broi,
			                     "");
		}

		/// <summary>
		/// Генериране на един запис за файл за безкасово плащане при способ на плащане регулерен
		/// </summary>
		/// <param name="ime">Име на служителя</param>
		/// <param name="iban">IBAN на служителя</param>
		/// <param name="bic">BIC  код на таргетна банка</param>
		/// <param name="suma">Доставна сума</param>
		/// <param name="banka">Име на таргетната банка в която е сметката на служителя</param>
		/// <param name="data">Дата</param>
		/// <returns>Едно ред за доставка</returns>
		private string SIBEdinichenRed(string ime, string iban, string bic, decimal suma, string banka, DateTime data)
		{
			ime = ime.Length <= 35 ? ime : ime.Remove(35);
			banka = banka.Length <= 35 ? banka : banka.Remove(35);

			return string.Format(@"DP;{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};",
			                     ime,
			                     bic,
			                     iban,
			                     banka,
			                     suma.ToString("0.00"),
			                     sOsnovanie,
			                     "",
			                     "БИСЕРА",
			                     "002",
			                     "");
		}
		#endregion
		
		#region Инвестбанк
		
		/// <summary>
		/// Заглавен ред за безкасово плащане в Инвестбанк
		/// </summary>
		/// <param name="bulstat"></param>
		/// <param name="platec"></param>
		/// <param name="suma"></param>
		/// <returns></returns>
		private string InvestZaglavenRed(string bulstat, string platec, decimal suma)
		{
			if(platec.Length > 35) platec = platec.Remove(35);
			string osnovanie;
			if(sOsnovanie.Length > 50) osnovanie = sOsnovanie.Remove(50); else osnovanie = sOsnovanie;
			return string.Format("{0, -13}{1, -35}{2, 6}{3, 8}{4, 22}{5, 19:F2}{6, -50}",
			                     bulstat, platec, "", sIBAN.Substring(4, 8), sIBAN, suma, osnovanie);
		}
		
		/// <summary>
		/// Едничен ред за безкасово плащане в Инвестбанк
		/// </summary>
		/// <param name="iban"></param>
		/// <param name="egn"></param>
		/// <param name="ime"></param>
		/// <param name="suma"></param>
		/// <returns></returns>
		private string InvestEdinichenRed(string iban, string egn, string ime, decimal suma)
		{
			if(ime.Length > 35) ime = ime.Remove(35);
			string osnovanie;
			if(sOsnovanie.Length > 52) osnovanie = sOsnovanie.Remove(52); else osnovanie = sOsnovanie;
			return string.Format("{0, 10}{1, -35}{2, 8}{3, 22}{4, 19:F2}{5, -52}",
			                     egn, ime, iban.Substring(4, 8), iban, suma, osnovanie);
		}
		#endregion

		#region Булбанк

		/// <summary>
		/// Генеиране на заглавен запис за файл за безкасово плащане Бул банк
		/// </summary>
		/// <param name="cnt">Брой записи</param>
		/// <param name="suma">Обща сума за плащане</param>
		/// <returns>Един заглавен ред за безкасово плащане</returns>
		private string BulbankZaglavenRed(int cnt, decimal suma)
		{
			System.Globalization.DateTimeFormatInfo dfi = new System.Globalization.DateTimeFormatInfo();
			dfi.DateSeparator = "/";
			
			return string.Format("FIX WIN BULBANK {0} {1, -12} {2} {3} {4, -5} {5, -12:F2} {6, -22} BGN {7, -35}",
			                     edtpPismo.data.ToString("dd/MM/yyyy", dfi),
			                     ObstiFunkcii.PodravnqvaneText(eReferenciq.Text.ToUpper(), 12, HorizontalAlignment.Left),
			                     edtpPlastane.data.ToString("dd/MM/yyyy", dfi),
			                     edtpKrainaData.data.ToString("dd/MM/yyyy", dfi),
			                     cnt.ToString("00000"),
			                     suma.ToString("0.00"),
			                     eIBAN.Text,
			                     eOsnovanie.Text);
		}

		/// <summary>
		/// Генериране на един запис за файл за безкасово плащане при Булбанк
		/// </summary>
		/// <param name="iban">IBAN на служителя</param>
		/// <param name="bic">BIC  код на таргетна банка</param>
		/// <param name="egn">ЕГН на служителя</param>
		/// <param name="ime">Име на служителя</param>
		/// <param name="suma">Доставна сума</param>
		/// <returns>Едно ред за доставка</returns>
		private string BulbankEdinichenRed(string iban, string bic, string egn, string ime, decimal suma)
		{
			return string.Format("{0, -22} {1, -10} {2, -35} {3, -12:F2} {4, -70} {5}", iban, egn, ObstiFunkcii.PodravnqvaneText(ime.ToUpper(), 35, HorizontalAlignment.Left), suma.ToString("0.00"), eOsnovanie.Text, bic);
		}
		#endregion

		#region Експресбанк
		
		/// <summary>
		/// Заглавен ред за безкасово плащане в ЕкспресБанк
		/// </summary>
		/// <param name="broi"></param>
		/// <param name="suma"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		private string ExprZaglavenRed(int broi, decimal suma, DateTime data)
		{
			return string.Format("01{0}{1, -25}{2}{3}",
			                     suma.ToString("00000000000000000.00"),
			                     sIBAN,
			                     broi.ToString("00000"),
			                     data.ToString("yyyyMMdd"));
		}
		
		/// <summary>
		/// Едничен ред за безкасово плащане в ЕкспресБанк
		/// </summary>
		/// <param name="ime">Име на служителя</param>
		/// <param name="iban">IBAN код на сметката на служителя</param>
		/// <param name="suma">Сума за плащане</param>
		/// <param name="egn">ЕГН на служителя</param>
		/// <param name="data">Дата за плащане</param>
		/// <returns>ред за плащане при избрана банка ЕкспресБанк</returns>
		private string ExprEdinichenRed(string ime, string iban, decimal suma, string egn, DateTime data)
		{
			return string.Format("02{0}{1, -26}                                  {2}{3}0{4, -25}",
			                     egn,
			                     ime.Length > 26 ? ime.Remove(26) : ime,
			                     data.ToString("yyyyMMdd"),
			                     suma.ToString("00000000000000000.00"),
			                     iban);
		}
		#endregion

        #region Първа Инвестиционна Банка

        /// <summary>
        /// Едничен ред за безкасово плащане в "Първа Инвестиционна Банка"
        /// </summary>
        /// <param name="ime">Име на служителя</param>
        /// <param name="iban">IBAN код на сметката на служителя</param>
        /// <param name="suma">Сума за плащане</param>
        /// <returns>ред за плащане при избрана банка "Първа Инвестиционна Банка"</returns>
        private string PIBEdinichenRed(string ime, string iban, decimal suma)
        {
            return string.Format("{0} {1, 13:F2} {2, -35} {3, -35}", iban, suma, ime, sOsnovanie);
        }
        #endregion

        #region Търговска банка Д

        /// <summary>
        /// Едничен ред за безкасово плащане в "Търговска Банка Д"
        /// </summary>
        /// <param name="ime">Име на служителя</param>
        /// <param name="iban">IBAN код на сметката на служителя</param>
        /// <param name="suma">Сума за плащане</param>
        /// <param name="egn">ЕГН на служителя</param>
        /// <param name="data">Дата за плащане</param>
        /// <param name="osnovanie">Основание за плащане</param>
        /// <param name="platec">Наименование на Платеца</param>
        /// <param name="bulstat">Булстат на Платеца</param>
        /// <param name="nomer">Пореден номер на плащането</param>
        /// <returns>ред за плащане при избрана банка "Търговска Банка Д"</returns>
        private string DBankEdinichenRed(string ime, string iban, decimal suma, string egn, DateTime data, string osnovanie, string platec, string bulstat, int nomer)
        {
            System.Globalization.DateTimeFormatInfo dfi = new System.Globalization.DateTimeFormatInfo();
            dfi.DateSeparator = "/";
            return string.Format("{0, -34}{1, 10}{2, -26}{3}{4, 15}{5}{6, -34}{7, -10}{8, -26}{3}{9, -52}{10:D6}", 
                iban.Substring(4), 
                egn, 
                (ime.Length > 26 ? ime.Remove(26) : ime).ToUpper(), 
                data.ToString("dd/MM/yy", dfi), 
                suma.ToString("0.00"),
                "BGN",
                sIBAN.Substring(4), 
                bulstat, 
                (platec.Length > 26 ? platec.Remove(26) : platec).ToUpper(), 
                osnovanie.ToUpper(), 
                nomer);
        }

        private string DBankObstRed(decimal obstaSuma)
        {
            return string.Format("{0, 26}{1, 7}{2, 16}{1, 183}", "ОБЩА СУМА:", "", obstaSuma.ToString("0.00"));
        }

        #endregion

		#region OSIGUROVKI
		
		/// <summary>
		/// Един заглавен запис за файла за безкасово плащане
		/// </summary>
		/// <param name="broi">Брой записи в файла</param>
		/// <param name="suma">Сумата която трябва да се преведе</param>
		/// <param name="data">Дата на плащането</param>
		/// <param name="platec">Името на платеца на средствата, съкратено до 35 знака</param>
		/// <returns>Формата на един заглавен ред за файл за безкасово плащане при плащане на осигуровки</returns>
		protected virtual string OsigZaglavenRed(int broi, decimal suma, DateTime data, string platec)
		{
			return string.Format("OBP;BP;{0};{1};{2};{3};{4};{5};{6};{7};{8};", data.ToString("yyyyMMdd"), sBIC,
			                     sIBAN, "0 ", platec.Length <= 35 ? platec : platec.Remove(35),
			                     "BGN", suma.ToString("0.00"), broi, "");
		}

		/// <summary>
		/// Един запис за файла за безкасово плащане
		/// </summary>
		/// <param name="par">Клас параграф на МОН - списъкови осигуровки</param>
		/// <param name="suma">Сумата която трябва да се преведе</param>
		/// <param name="avans">Флаг за начина че начисляване - при аванс или заплата</param>
		/// <returns>Формата на един запис за файл за безкасово плащане при плащане на осигуровки</returns>
		protected virtual string OsigEdinichenRed(Paragraf par, decimal suma, bool avans, string bulstat, string platec)
		{
			DateTime nachisli = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
			return string.Format("BP;{0};{1};{2};{3};{4};{5};{6};313;9;;{7};{8};{9};;;{10};БИСЕРА;002;;",
			                     sOsnovanie, par.bic, par.iban, par.ime, "СИБАНК", suma.ToString("0.00"), par.osnovanieBezkasovo,
			                     Global.rabMesec.ToString("yyyyMMdd"), nachisli.ToString("yyyyMMdd"), bulstat, platec.Length <= 35 ? platec : platec.Remove(35));
		}

		#endregion

		/// <summary>
		/// Извиква файл за помощ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bHelp_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Help.ShowHelp(this, hlpBezk.HelpNamespace, System.Windows.Forms.HelpNavigator.TopicId, "700");
		}
		#endregion

		#region Classes

		protected class NastroikiBezk: ZPGlobal.Nastroiki
		{
			public string sBanka;
			public string sPero;
			public string sPeroAv;
			public string sIBAN;
			public string sBIC;
			public string sOsnovanie;
			public int iDck_noSpisak;
			public string sBulbankRef;

			internal NastroikiBezk(string suffix)
				: base(suffix) { }

			protected override void ZarediNastroiki()
			{
				if (config == null)
				{
					sPero = sIBAN = sBIC = sOsnovanie = sBanka = sBulbankRef = "";
					iDck_noSpisak = 0;
					return;
				}

				if (config.Stoinosti["sBanka"] != null)
					sBanka = config.Stoinosti["sBanka"].Value;
				else
					sBanka = "";
				if (config.Stoinosti["sPero"] != null)
					sPero = config.Stoinosti["sPero"].Value;
				else
					sPero = "";
				if (config.Stoinosti["sPeroAv"] != null)
					sPeroAv = config.Stoinosti["sPeroAv"].Value;
				else
					sPeroAv = "";
				if (config.Stoinosti["sIBAN"] != null)
					sIBAN = config.Stoinosti["sIBAN"].Value;
				else
					sIBAN = "";
				if (config.Stoinosti["sBIC"] != null)
					sBIC = config.Stoinosti["sBIC"].Value;
				else
					sBIC = "";
				if (config.Stoinosti["sOsnovanie"] != null)
					sOsnovanie = config.Stoinosti["sOsnovanie"].Value;
				else
					sOsnovanie = "";
				if (config.Stoinosti["iDck_noSpisak"] != null)
					Int32.TryParse(config.Stoinosti["iDck_noSpisak"].Value, out iDck_noSpisak);
				else
					iDck_noSpisak = 0;

				if (config.Stoinosti["sBulbankRef"] != null)
					sBulbankRef = config.Stoinosti["sBulbankRef"].Value;
				else
					sBulbankRef = "";
			}

			protected override void ZapazvaneNastroiki()
			{
				if (config.Stoinosti["sBanka"] == null)
					config.Stoinosti.Add("sBanka", sBanka);
				else
					config.Stoinosti["sBanka"].Value = sBanka;
				if (config.Stoinosti["sPero"] == null)
					config.Stoinosti.Add("sPero", sPero);
				else
					config.Stoinosti["sPero"].Value = sPero;
				if (config.Stoinosti["sPeroAv"] == null)
					config.Stoinosti.Add("sPeroAv", sPeroAv);
				else
					config.Stoinosti["sPeroAv"].Value = sPeroAv;
				if (config.Stoinosti["sIBAN"] == null)
					config.Stoinosti.Add("sIBAN", sIBAN);
				else
					config.Stoinosti["sIBAN"].Value = sIBAN;
				if (config.Stoinosti["sBIC"] == null)
					config.Stoinosti.Add("sBIC", sBIC);
				else
					config.Stoinosti["sBIC"].Value = sBIC;
				if (config.Stoinosti["sOsnovanie"] == null)
					config.Stoinosti.Add("sOsnovanie", sOsnovanie);
				else
					config.Stoinosti["sOsnovanie"].Value = sOsnovanie;
				if (config.Stoinosti["iDck_noSpisak"] == null)
					config.Stoinosti.Add("iDck_noSpisak", iDck_noSpisak.ToString());
				else
					config.Stoinosti["iDck_noSpisak"].Value = iDck_noSpisak.ToString();
				if (config.Stoinosti["sBulbankRef"] == null)
					config.Stoinosti.Add("sBulbankRef", sBulbankRef);
				else
					config.Stoinosti["sBulbankRef"].Value = sBulbankRef;
			}

			protected override void SetSectionName()
			{
				sectionName = "NastroikiBezk";
			}
		}
		#endregion

		#region Member variables

		#region Properties

		/// <summary>
		/// Сметка (IBAN) на платеца
		/// </summary>
		protected volatile string sIBAN;

		/// <summary>
		/// BIC на банката на платеца
		/// </summary>
		protected volatile string sBIC;

		/// <summary>
		/// Основание за плащане, ако има такова
		/// </summary>
		protected volatile string sOsnovanie;

		/// <summary>
		/// Кодова страница на изходните файлове
		/// </summary>
		protected volatile int iEncCodePage;

		/// <summary>
		/// Номер на спсъка ползващ се при плащанияч ДСК
		/// </summary>
		private volatile short iNoSpisak;
		#endregion

		#endregion
	}

}
