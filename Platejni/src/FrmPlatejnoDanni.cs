/*
 * A Windows Forms dialog for editing a budget payment order held in a Platejno record, with fields
 * grouped into recipient, payer and payment data. On load, the record's values are copied into the
 * controls. The print button checks the sum, writes every control back into the same record and
 * opens a report dialog for it. The record is either created empty or supplied by the caller, and
 * it stays in a public field after the dialog. One text box holds whichever of three identifiers
 * the radio buttons select.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

namespace Platejni
{
	
	public class FrmPlatejnoDanni : Form
	{
		IContainer components;
		/// <summary>
		/// The record that the load handler reads and the print handler overwrites; it is public so
		/// the caller can read the edited values afterwards.
		/// </summary>
		public Platejno platejno;
		GroupBox grpPoluchatel;
		GroupBox grpNareditel;
		GroupBox grpPlastane;
		Button bPechat;
		Label label1;
		Label label2;
		Label label3;
		Label label4;
		Label label5;
		Label label6;
		Label label7;
		Label label8;
		Label label9;
		Label label10;
		Label label11;
		Label label12;
		Label label13;
		Label label14;
		Label label15;
		Label label16;
		Label label17;
		Label label18;
		Label label19;
		Label label20;
		Label label21;
		TextBox ePoluchatel;
		TextBox ePolBIC;
		TextBox ePolBanka;
		TextBox ePolIBAN;
		TextBox eNarBIC;
		TextBox eKlon;
		TextBox eAdres;
		TextBox eBulstat;
		TextBox eNarIBAN;
		TextBox eNarBanka;
		RadioButton rbLnch;
		RadioButton rbEgn;
		RadioButton rbBulstat;
		TextBox eSuma;
		TextBox eVidPlastane;
		TextBox eTaksi;
		TextBox eVidDoc;
		TextBox ePoqsneniq;
		TextBox eOsnovanie;
		DateTimePicker dtpDataDoc;
		TextBox ePlSistema;
		TextBox eNomDoc;
		DateTimePicker dtpPeriodDo;
		DateTimePicker dtpPeriodOt;
		Label label22;
		DateTimePicker dtpDataPredst;
		Label label23;
		TextBox eNareditel;
		Label label24;
		TextBox eZadaljenoLice;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		void InitializeComponent()
		{
            this.grpPoluchatel = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ePoluchatel = new System.Windows.Forms.TextBox();
            this.ePolBIC = new System.Windows.Forms.TextBox();
            this.ePolBanka = new System.Windows.Forms.TextBox();
            this.ePolIBAN = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.grpNareditel = new System.Windows.Forms.GroupBox();
            this.rbLnch = new System.Windows.Forms.RadioButton();
            this.rbEgn = new System.Windows.Forms.RadioButton();
            this.rbBulstat = new System.Windows.Forms.RadioButton();
            this.eNareditel = new System.Windows.Forms.TextBox();
            this.eZadaljenoLice = new System.Windows.Forms.TextBox();
            this.eNarBIC = new System.Windows.Forms.TextBox();
            this.eKlon = new System.Windows.Forms.TextBox();
            this.eAdres = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.eBulstat = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.eNarIBAN = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.eNarBanka = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.grpPlastane = new System.Windows.Forms.GroupBox();
            this.dtpPeriodDo = new System.Windows.Forms.DateTimePicker();
            this.dtpPeriodOt = new System.Windows.Forms.DateTimePicker();
            this.dtpDataPredst = new System.Windows.Forms.DateTimePicker();
            this.dtpDataDoc = new System.Windows.Forms.DateTimePicker();
            this.eVidPlastane = new System.Windows.Forms.TextBox();
            this.eTaksi = new System.Windows.Forms.TextBox();
            this.eVidDoc = new System.Windows.Forms.TextBox();
            this.ePoqsneniq = new System.Windows.Forms.TextBox();
            this.eOsnovanie = new System.Windows.Forms.TextBox();
            this.ePlSistema = new System.Windows.Forms.TextBox();
            this.eNomDoc = new System.Windows.Forms.TextBox();
            this.eSuma = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.bPechat = new System.Windows.Forms.Button();
            this.grpPoluchatel.SuspendLayout();
            this.grpNareditel.SuspendLayout();
            this.grpPlastane.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Получател:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "IBAN:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(304, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "BIC:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Банка:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Банка:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(282, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Клон:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Адрес:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 151);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "IBAN:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(304, 151);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(27, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "BIC:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 99);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(150, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "ЕИК / Булстат / ЕГН / ЛНЧ:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Сума:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 100);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(66, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "Основание:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(118, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 13);
            this.label13.TabIndex = 2;
            this.label13.Text = "Вид плащане:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(334, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(80, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "Вид документ:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(257, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "Такси:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(235, 100);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(66, 13);
            this.label16.TabIndex = 2;
            this.label16.Text = "Пояснения:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 48);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(45, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "№ док.:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(135, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(87, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "Платежна с-ма:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(284, 48);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(60, 13);
            this.label19.TabIndex = 2;
            this.label19.Text = "Дата док.:";
            // 
            // grpPoluchatel
            // 
            this.grpPoluchatel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPoluchatel.Controls.Add(this.ePolBIC);
            this.grpPoluchatel.Controls.Add(this.ePolBanka);
            this.grpPoluchatel.Controls.Add(this.ePolIBAN);
            this.grpPoluchatel.Controls.Add(this.label3);
            this.grpPoluchatel.Controls.Add(this.label4);
            this.grpPoluchatel.Controls.Add(this.label2);
            this.grpPoluchatel.Controls.Add(this.ePoluchatel);
            this.grpPoluchatel.Controls.Add(this.label1);
            this.grpPoluchatel.Location = new System.Drawing.Point(12, 12);
            this.grpPoluchatel.Name = "grpPoluchatel";
            this.grpPoluchatel.Size = new System.Drawing.Size(441, 100);
            this.grpPoluchatel.TabIndex = 0;
            this.grpPoluchatel.TabStop = false;
            this.grpPoluchatel.Text = "Данни получател";
            // 
            // ePoluchatel
            // 
            this.ePoluchatel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ePoluchatel.Location = new System.Drawing.Point(75, 19);
            this.ePoluchatel.Name = "ePoluchatel";
            this.ePoluchatel.Size = new System.Drawing.Size(360, 20);
            this.ePoluchatel.TabIndex = 1;
            // 
            // ePolBIC
            // 
            this.ePolBIC.Location = new System.Drawing.Point(337, 45);
            this.ePolBIC.Name = "ePolBIC";
            this.ePolBIC.Size = new System.Drawing.Size(98, 20);
            this.ePolBIC.TabIndex = 4;
            // 
            // ePolBanka
            // 
            this.ePolBanka.Location = new System.Drawing.Point(53, 71);
            this.ePolBanka.Name = "ePolBanka";
            this.ePolBanka.Size = new System.Drawing.Size(382, 20);
            this.ePolBanka.TabIndex = 5;
            // 
            // ePolIBAN
            // 
            this.ePolIBAN.Location = new System.Drawing.Point(53, 45);
            this.ePolIBAN.Name = "ePolIBAN";
            this.ePolIBAN.Size = new System.Drawing.Size(245, 20);
            this.ePolIBAN.TabIndex = 3;
            // 
            // grpNareditel
            // 
            this.grpNareditel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpNareditel.Controls.Add(this.rbLnch);
            this.grpNareditel.Controls.Add(this.rbEgn);
            this.grpNareditel.Controls.Add(this.rbBulstat);
            this.grpNareditel.Controls.Add(this.eNareditel);
            this.grpNareditel.Controls.Add(this.eZadaljenoLice);
            this.grpNareditel.Controls.Add(this.eNarBIC);
            this.grpNareditel.Controls.Add(this.eKlon);
            this.grpNareditel.Controls.Add(this.eAdres);
            this.grpNareditel.Controls.Add(this.label24);
            this.grpNareditel.Controls.Add(this.eBulstat);
            this.grpNareditel.Controls.Add(this.label23);
            this.grpNareditel.Controls.Add(this.eNarIBAN);
            this.grpNareditel.Controls.Add(this.label9);
            this.grpNareditel.Controls.Add(this.eNarBanka);
            this.grpNareditel.Controls.Add(this.label7);
            this.grpNareditel.Controls.Add(this.label10);
            this.grpNareditel.Controls.Add(this.label8);
            this.grpNareditel.Controls.Add(this.label6);
            this.grpNareditel.Controls.Add(this.label5);
            this.grpNareditel.Location = new System.Drawing.Point(12, 118);
            this.grpNareditel.Name = "grpNareditel";
            this.grpNareditel.Size = new System.Drawing.Size(441, 174);
            this.grpNareditel.TabIndex = 1;
            this.grpNareditel.TabStop = false;
            this.grpNareditel.Text = "Данни наредител";
            // 
            // rbLnch
            // 
            this.rbLnch.AutoSize = true;
            this.rbLnch.Location = new System.Drawing.Point(386, 97);
            this.rbLnch.Name = "rbLnch";
            this.rbLnch.Size = new System.Drawing.Size(49, 17);
            this.rbLnch.TabIndex = 6;
            this.rbLnch.Text = "ЛНЧ";
            this.rbLnch.UseVisualStyleBackColor = true;
            // 
            // rbEgn
            // 
            this.rbEgn.AutoSize = true;
            this.rbEgn.Location = new System.Drawing.Point(334, 97);
            this.rbEgn.Name = "rbEgn";
            this.rbEgn.Size = new System.Drawing.Size(46, 17);
            this.rbEgn.TabIndex = 6;
            this.rbEgn.Text = "ЕГН";
            this.rbEgn.UseVisualStyleBackColor = true;
            // 
            // rbBulstat
            // 
            this.rbBulstat.AutoSize = true;
            this.rbBulstat.Checked = true;
            this.rbBulstat.Location = new System.Drawing.Point(281, 97);
            this.rbBulstat.Name = "rbBulstat";
            this.rbBulstat.Size = new System.Drawing.Size(47, 17);
            this.rbBulstat.TabIndex = 6;
            this.rbBulstat.TabStop = true;
            this.rbBulstat.Text = "ЕИК";
            this.rbBulstat.UseVisualStyleBackColor = true;
            // 
            // eNareditel
            // 
            this.eNareditel.Location = new System.Drawing.Point(107, 122);
            this.eNareditel.Name = "eNareditel";
            this.eNareditel.Size = new System.Drawing.Size(328, 20);
            this.eNareditel.TabIndex = 7;
            // 
            // eZadaljenoLice
            // 
            this.eZadaljenoLice.Location = new System.Drawing.Point(107, 71);
            this.eZadaljenoLice.Name = "eZadaljenoLice";
            this.eZadaljenoLice.Size = new System.Drawing.Size(328, 20);
            this.eZadaljenoLice.TabIndex = 4;
            // 
            // eNarBIC
            // 
            this.eNarBIC.Location = new System.Drawing.Point(337, 148);
            this.eNarBIC.Name = "eNarBIC";
            this.eNarBIC.Size = new System.Drawing.Size(98, 20);
            this.eNarBIC.TabIndex = 9;
            // 
            // eKlon
            // 
            this.eKlon.Location = new System.Drawing.Point(323, 19);
            this.eKlon.Name = "eKlon";
            this.eKlon.Size = new System.Drawing.Size(112, 20);
            this.eKlon.TabIndex = 2;
            // 
            // eAdres
            // 
            this.eAdres.Location = new System.Drawing.Point(53, 45);
            this.eAdres.Name = "eAdres";
            this.eAdres.Size = new System.Drawing.Size(382, 20);
            this.eAdres.TabIndex = 3;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 125);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(65, 13);
            this.label24.TabIndex = 2;
            this.label24.Text = "Наредител:";
            // 
            // eBulstat
            // 
            this.eBulstat.Location = new System.Drawing.Point(162, 96);
            this.eBulstat.Name = "eBulstat";
            this.eBulstat.Size = new System.Drawing.Size(113, 20);
            this.eBulstat.TabIndex = 5;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 74);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(95, 13);
            this.label23.TabIndex = 2;
            this.label23.Text = "Задължено лице:";
            // 
            // eNarIBAN
            // 
            this.eNarIBAN.Location = new System.Drawing.Point(53, 148);
            this.eNarIBAN.Name = "eNarIBAN";
            this.eNarIBAN.Size = new System.Drawing.Size(245, 20);
            this.eNarIBAN.TabIndex = 8;
            // 
            // eNarBanka
            // 
            this.eNarBanka.Location = new System.Drawing.Point(53, 19);
            this.eNarBanka.Name = "eNarBanka";
            this.eNarBanka.Size = new System.Drawing.Size(223, 20);
            this.eNarBanka.TabIndex = 1;
            // 
            // grpPlastane
            // 
            this.grpPlastane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPlastane.Controls.Add(this.dtpPeriodDo);
            this.grpPlastane.Controls.Add(this.dtpPeriodOt);
            this.grpPlastane.Controls.Add(this.dtpDataPredst);
            this.grpPlastane.Controls.Add(this.dtpDataDoc);
            this.grpPlastane.Controls.Add(this.eVidPlastane);
            this.grpPlastane.Controls.Add(this.eTaksi);
            this.grpPlastane.Controls.Add(this.eVidDoc);
            this.grpPlastane.Controls.Add(this.ePoqsneniq);
            this.grpPlastane.Controls.Add(this.eOsnovanie);
            this.grpPlastane.Controls.Add(this.ePlSistema);
            this.grpPlastane.Controls.Add(this.eNomDoc);
            this.grpPlastane.Controls.Add(this.eSuma);
            this.grpPlastane.Controls.Add(this.label16);
            this.grpPlastane.Controls.Add(this.label12);
            this.grpPlastane.Controls.Add(this.label15);
            this.grpPlastane.Controls.Add(this.label14);
            this.grpPlastane.Controls.Add(this.label22);
            this.grpPlastane.Controls.Add(this.label19);
            this.grpPlastane.Controls.Add(this.label18);
            this.grpPlastane.Controls.Add(this.label21);
            this.grpPlastane.Controls.Add(this.label20);
            this.grpPlastane.Controls.Add(this.label17);
            this.grpPlastane.Controls.Add(this.label13);
            this.grpPlastane.Controls.Add(this.label11);
            this.grpPlastane.Location = new System.Drawing.Point(12, 298);
            this.grpPlastane.Name = "grpPlastane";
            this.grpPlastane.Size = new System.Drawing.Size(441, 123);
            this.grpPlastane.TabIndex = 2;
            this.grpPlastane.TabStop = false;
            this.grpPlastane.Text = "Данни плащане";
            // 
            // dtpPeriodDo
            // 
            this.dtpPeriodDo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpPeriodDo.Location = new System.Drawing.Point(157, 71);
            this.dtpPeriodDo.Name = "dtpPeriodDo";
            this.dtpPeriodDo.Size = new System.Drawing.Size(82, 20);
            this.dtpPeriodDo.TabIndex = 8;
            // 
            // dtpPeriodOt
            // 
            this.dtpPeriodOt.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpPeriodOt.Location = new System.Drawing.Point(35, 71);
            this.dtpPeriodOt.Name = "dtpPeriodOt";
            this.dtpPeriodOt.Size = new System.Drawing.Size(85, 20);
            this.dtpPeriodOt.TabIndex = 7;
            // 
            // dtpDataPredst
            // 
            this.dtpDataPredst.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataPredst.Location = new System.Drawing.Point(350, 71);
            this.dtpDataPredst.Name = "dtpDataPredst";
            this.dtpDataPredst.Size = new System.Drawing.Size(85, 20);
            this.dtpDataPredst.TabIndex = 9;
            // 
            // dtpDataDoc
            // 
            this.dtpDataDoc.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataDoc.Location = new System.Drawing.Point(350, 45);
            this.dtpDataDoc.Name = "dtpDataDoc";
            this.dtpDataDoc.Size = new System.Drawing.Size(85, 20);
            this.dtpDataDoc.TabIndex = 6;
            // 
            // eVidPlastane
            // 
            this.eVidPlastane.Location = new System.Drawing.Point(201, 19);
            this.eVidPlastane.Name = "eVidPlastane";
            this.eVidPlastane.Size = new System.Drawing.Size(50, 20);
            this.eVidPlastane.TabIndex = 1;
            // 
            // eTaksi
            // 
            this.eTaksi.Location = new System.Drawing.Point(304, 19);
            this.eTaksi.MaxLength = 3;
            this.eTaksi.Name = "eTaksi";
            this.eTaksi.Size = new System.Drawing.Size(24, 20);
            this.eTaksi.TabIndex = 2;
            this.eTaksi.Text = "002";
            // 
            // eVidDoc
            // 
            this.eVidDoc.Location = new System.Drawing.Point(420, 19);
            this.eVidDoc.MaxLength = 1;
            this.eVidDoc.Name = "eVidDoc";
            this.eVidDoc.Size = new System.Drawing.Size(15, 20);
            this.eVidDoc.TabIndex = 3;
            this.eVidDoc.Text = "9";
            // 
            // ePoqsneniq
            // 
            this.ePoqsneniq.Location = new System.Drawing.Point(307, 97);
            this.ePoqsneniq.Name = "ePoqsneniq";
            this.ePoqsneniq.Size = new System.Drawing.Size(128, 20);
            this.ePoqsneniq.TabIndex = 11;
            // 
            // eOsnovanie
            // 
            this.eOsnovanie.Location = new System.Drawing.Point(78, 97);
            this.eOsnovanie.Name = "eOsnovanie";
            this.eOsnovanie.Size = new System.Drawing.Size(151, 20);
            this.eOsnovanie.TabIndex = 10;
            // 
            // ePlSistema
            // 
            this.ePlSistema.AutoCompleteCustomSource.AddRange(new string[] {
            "БИСЕРА",
            "СЕБРА"});
            this.ePlSistema.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ePlSistema.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.ePlSistema.Location = new System.Drawing.Point(228, 45);
            this.ePlSistema.Name = "ePlSistema";
            this.ePlSistema.Size = new System.Drawing.Size(50, 20);
            this.ePlSistema.TabIndex = 5;
            this.ePlSistema.Text = "БИСЕРА";
            // 
            // eNomDoc
            // 
            this.eNomDoc.Location = new System.Drawing.Point(57, 45);
            this.eNomDoc.Name = "eNomDoc";
            this.eNomDoc.Size = new System.Drawing.Size(72, 20);
            this.eNomDoc.TabIndex = 4;
            // 
            // eSuma
            // 
            this.eSuma.Location = new System.Drawing.Point(48, 19);
            this.eSuma.Name = "eSuma";
            this.eSuma.Size = new System.Drawing.Size(64, 20);
            this.eSuma.TabIndex = 0;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 74);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(23, 13);
            this.label20.TabIndex = 2;
            this.label20.Text = "От:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(126, 74);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(25, 13);
            this.label21.TabIndex = 2;
            this.label21.Text = "До:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(245, 74);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(104, 13);
            this.label22.TabIndex = 2;
            this.label22.Text = "Дата представяне:";
            // 
            // bPechat
            // 
            this.bPechat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPechat.Location = new System.Drawing.Point(378, 427);
            this.bPechat.Name = "bPechat";
            this.bPechat.Size = new System.Drawing.Size(75, 23);
            this.bPechat.TabIndex = 3;
            this.bPechat.Text = "Печат";
            this.bPechat.UseVisualStyleBackColor = true;
            this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
            // 
            // FrmPlatejnoDanni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 462);
            this.Controls.Add(this.bPechat);
            this.Controls.Add(this.grpPlastane);
            this.Controls.Add(this.grpNareditel);
            this.Controls.Add(this.grpPoluchatel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmPlatejnoDanni";
            this.ShowIcon = false;
            this.Text = "Бюджетно платежно";
            this.Load += new System.EventHandler(this.FrmPlatejnoDanni_Load);
            this.grpPoluchatel.ResumeLayout(false);
            this.grpPoluchatel.PerformLayout();
            this.grpNareditel.ResumeLayout(false);
            this.grpNareditel.PerformLayout();
            this.grpPlastane.ResumeLayout(false);
            this.grpPlastane.PerformLayout();
            this.ResumeLayout(false);
        }
		
		public FrmPlatejnoDanni()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			platejno = new Platejno();
		}
		
		/// <summary>
		/// Keeps the caller's record rather than creating one, so the form opens with that record's
		/// values.
		/// </summary>
		public FrmPlatejnoDanni(Platejno pl)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			platejno = pl;
		}
		void FrmPlatejnoDanni_Load(object sender, EventArgs e)
		{
			eNarBanka.Text = platejno.bankaIme;
			eKlon.Text = platejno.bankaKlon;
			eAdres.Text = platejno.bankaAdres;
			eNarBIC.Text = platejno.nareditelBIC;
			eNarIBAN.Text = platejno.nareditelIBAN;
			eZadaljenoLice.Text = platejno.zadaljenoLice;
			// Checked in the order bulstat, EGN, LNCH: the first value not equal to "" fills the
			// shared box and selects its radio button. If the first two are empty, LNCH is shown
			// even when it is empty too.
			if (platejno.bulstat != "") {
				eBulstat.Text = platejno.bulstat;
				rbBulstat.Checked = true;
				rbEgn.Checked = rbLnch.Checked = false;
			} else if (platejno.EGN != "") {
				eBulstat.Text = platejno.EGN;
				rbEgn.Checked = true;
				rbBulstat.Checked = rbLnch.Checked = false;
			} else {
				eBulstat.Text = platejno.LNCH;
				rbLnch.Checked = true;
				rbBulstat.Checked = rbEgn.Checked = false;
			}
			eNareditel.Text = platejno.nareditel;
			ePoluchatel.Text = platejno.poluchatel;
			ePolBanka.Text = platejno.poluchatelBanka;
			ePolIBAN.Text = platejno.poluchatelIBAN;
			ePolBIC.Text = platejno.poluchatelBIC;
			// Formatted with the current culture, so the separator may be a comma; for example
			// 12.5 becomes "12.50" or "12,50", and the parse on print accepts both.
			eSuma.Text = platejno.suma.ToString("0.00");
			eVidPlastane.Text = platejno.vidPlastane;
			eVidDoc.Text = platejno.vidDokument.ToString();
			// A code of 2 is shown as "002", which fits the box's three-character limit.
			eTaksi.Text = platejno.taksiKod.ToString("000");
			eNomDoc.Text = platejno.nomerDokument;
			ePlSistema.Text = platejno.platejnaSistema;
			dtpDataDoc.Value = platejno.dataDokument;
			dtpDataPredst.Value = platejno.dataPredstavqne;
			dtpPeriodOt.Value = platejno.periodOt;
			dtpPeriodDo.Value = platejno.periodDo;
			eOsnovanie.Text = platejno.osnovanie;
			ePoqsneniq.Text = platejno.poqsneniq;
		}
		void bPechat_Click(object sender, EventArgs e)
		{
			decimal suma;
			// Commas become points before an invariant-culture parse, so " 12,5 " gives 12.5. Text
			// with both separators, such as "1,234.50", becomes "1.234.50" and is rejected.
			if (!decimal.TryParse(eSuma.Text.Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out suma)) {
				MessageBox.Show(this, "Невалидна сума.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				eSuma.Focus();
				return;
			}
			platejno.bankaIme = eNarBanka.Text;
			platejno.bankaKlon = eKlon.Text;
			platejno.bankaAdres = eAdres.Text;
			platejno.dataPredstavqne = dtpDataPredst.Value;
			platejno.poluchatel = ePoluchatel.Text;
			platejno.poluchatelBanka = ePolBanka.Text;
			platejno.poluchatelIBAN = ePolIBAN.Text;
			platejno.poluchatelBIC = ePolBIC.Text;
			// The sum was read at the start, accepting either comma or point as the decimal
			// separator, so no field is overwritten when it is empty or non-numeric.
			platejno.suma = suma;
			platejno.osnovanie = eOsnovanie.Text;
			platejno.poqsneniq = ePoqsneniq.Text;
			platejno.dataDokument = dtpDataDoc.Value;
			platejno.periodOt = dtpPeriodOt.Value;
			platejno.periodDo = dtpPeriodDo.Value;
			platejno.zadaljenoLice = eZadaljenoLice.Text;
			// Mirrors the load logic: the selected identifier gets the box text and the other two
			// are set to "".
			if (rbBulstat.Checked) {
				platejno.bulstat = eBulstat.Text;
				platejno.EGN = platejno.LNCH = "";
			} else if (rbEgn.Checked) {
				platejno.EGN = eBulstat.Text;
				platejno.bulstat = platejno.LNCH = "";
			} else {
				platejno.LNCH = eBulstat.Text;
				platejno.bulstat = platejno.EGN = "";
			}
			platejno.nareditel = eNareditel.Text;
			platejno.nareditelIBAN = eNarIBAN.Text;
			platejno.nareditelBIC = eNarBIC.Text;
			platejno.nomerDokument = eNomDoc.Text;
			platejno.platejnaSistema = ePlSistema.Text;
			platejno.vidPlastane = eVidPlastane.Text;
			// int.Parse throws a FormatException on empty or non-numeric text; by then the fields
			// above have already been written to the record.
			platejno.vidDokument = int.Parse(eVidDoc.Text);
			platejno.taksiKod = int.Parse(eTaksi.Text);
			// Shown modally with this form as owner, so this handler returns only after the report
			// dialog closes.
			new FrmPlatejnoReport(platejno, "Печат платежно", true).ShowDialog(this);
		}
	}
}
