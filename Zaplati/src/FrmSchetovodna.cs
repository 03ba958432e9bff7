/*
 * Shows and edits the accruals and deductions of one employee for one period of the working month,
 * or their running totals up to a period. Load, Activated, navigation, search, group entry and
 * Refresh all call ZarediDanni. ZarediDanni sets which controls are enabled, fills cbPeriod and
 * picks an index. That choice runs cbPeriod_SelectedIndexChanged, which assigns schet and data,
 * shows the employee header and redraws the lists. Every editing handler changes schet, then calls
 * SmetniSumi and PokajiPera in that order. The handlers share three fields: schet, data and bInit;
 * bInit mutes the period handler whenever code sets cbPeriod itself.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;

using System.Windows.Forms.VisualStyles;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.VedRecap;
using Microsoft.VisualBasic;

namespace Zaplati
{
	/// <summary>
	/// Accounting screen for the current employee (Global.CurrentKadIx) in the working month; schet
	/// is the period shown, or its cumulative form when ckbObstaSchet is ticked.
	/// </summary>
	public class FrmSchetovodna : System.Windows.Forms.Form
	{
		/// <summary>
		/// Container for the tooltip and both hover timers, since they are built with it; Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bIztrii;
		private System.Windows.Forms.Button bStariSumi;
		private System.Windows.Forms.Button bTyrsene;
		private System.Windows.Forms.Button bPredishen;
		private System.Windows.Forms.Button bSledvasht;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.ComboBox cbNach;
		private System.Windows.Forms.ComboBox cbUdr;
		private System.Windows.Forms.ListBox lbNach;
		private System.Windows.Forms.ListBox lbUdr;
		private System.Windows.Forms.Label sRabMesec;
		private System.Windows.Forms.Label sDlyjnost;
		private System.Windows.Forms.Label sSlujNo;
		private System.Windows.Forms.Label sIme;
		private System.Windows.Forms.Label lNachSuma;
		private System.Windows.Forms.Label lUdrSuma;
		private System.Windows.Forms.Label lVsichkoSuma;
		private System.Windows.Forms.RadioButton rbSumi;
		private System.Windows.Forms.RadioButton rbDanni;
		private System.Windows.Forms.RadioButton rbPeraVsichki;
		private System.Windows.Forms.RadioButton rbPeraFish;
		private System.Windows.Forms.RadioButton rbPeraDrugi;
		private System.Windows.Forms.Button bGrupa;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label lSlNo;
		private System.Windows.Forms.Label lDlajnost;
		private System.Windows.Forms.Label lIme;
		private System.Windows.Forms.Label lRabMesec;
		private System.Windows.Forms.ComboBox cbPeriod;
		private System.Windows.Forms.CheckBox ckbObstaSchet;
		private System.Windows.Forms.Label lOtDo;
		private System.Windows.Forms.ComboBox cbDenPromqna;
		private System.Windows.Forms.CheckBox ckbPromqna;
		private System.Windows.Forms.Button bPromqna;
		private System.Windows.Forms.Button bShablon;
		private System.Windows.Forms.RadioButton rbNCC19;
		private System.Windows.Forms.HelpProvider hlpSchetovodna;
		private System.Windows.Forms.Button bHelp;
		private System.Windows.Forms.ToolTip ttPeroDanni;
		private System.Windows.Forms.Timer timerHoverNach;
		private System.Windows.Forms.Timer timerHoverUdr;

		/// <summary>
		/// Holds either an entry of the employee's period list or a cumulative object built by
		/// SazdaiObsta. It is left null while ZarediDanni prepares the screen, and
		/// ckbObstaSchet_CheckedChanged treats null as "ignore this change".
		/// </summary>
		private Schetovodna schet;
		/// <summary>
		/// Start date of the shown period, set by cbPeriod_SelectedIndexChanged. It is used to read
		/// the employee's number, name, gender and insured kind as of that date.
		/// </summary>
		private DateTime data;
		/// <summary>
		/// Set to true around each cbPeriod.SelectedIndex assignment made by code, so
		/// cbPeriod_SelectedIndexChanged returns early and the caller assigns schet itself.
		/// </summary>
		private bool bInit;


		/// <summary>
		/// Disposes the components container only when called with disposing true, then lets the
		/// base form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bPromqna = new System.Windows.Forms.Button();
			this.cbDenPromqna = new System.Windows.Forms.ComboBox();
			this.ckbPromqna = new System.Windows.Forms.CheckBox();
			this.lOtDo = new System.Windows.Forms.Label();
			this.ckbObstaSchet = new System.Windows.Forms.CheckBox();
			this.cbPeriod = new System.Windows.Forms.ComboBox();
			this.lRabMesec = new System.Windows.Forms.Label();
			this.lIme = new System.Windows.Forms.Label();
			this.lDlajnost = new System.Windows.Forms.Label();
			this.lSlNo = new System.Windows.Forms.Label();
			this.sRabMesec = new System.Windows.Forms.Label();
			this.sDlyjnost = new System.Windows.Forms.Label();
			this.sSlujNo = new System.Windows.Forms.Label();
			this.sIme = new System.Windows.Forms.Label();
			this.rbNCC19 = new System.Windows.Forms.RadioButton();
			this.rbPeraFish = new System.Windows.Forms.RadioButton();
			this.rbPeraVsichki = new System.Windows.Forms.RadioButton();
			this.rbPeraDrugi = new System.Windows.Forms.RadioButton();
			this.lVsichkoSuma = new System.Windows.Forms.Label();
			this.lNachSuma = new System.Windows.Forms.Label();
			this.rbSumi = new System.Windows.Forms.RadioButton();
			this.rbDanni = new System.Windows.Forms.RadioButton();
			this.bIztrii = new System.Windows.Forms.Button();
			this.bStariSumi = new System.Windows.Forms.Button();
			this.bTyrsene = new System.Windows.Forms.Button();
			this.bPredishen = new System.Windows.Forms.Button();
			this.bSledvasht = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.cbNach = new System.Windows.Forms.ComboBox();
			this.cbUdr = new System.Windows.Forms.ComboBox();
			this.lbNach = new System.Windows.Forms.ListBox();
			this.lbUdr = new System.Windows.Forms.ListBox();
			this.lUdrSuma = new System.Windows.Forms.Label();
			this.bGrupa = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.bShablon = new System.Windows.Forms.Button();
			this.hlpSchetovodna = new System.Windows.Forms.HelpProvider();
			this.bHelp = new System.Windows.Forms.Button();
			this.ttPeroDanni = new System.Windows.Forms.ToolTip(this.components);
			this.timerHoverNach = new System.Windows.Forms.Timer(this.components);
			this.timerHoverUdr = new System.Windows.Forms.Timer(this.components);
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
			System.Windows.Forms.GroupBox gbPeraPokazvane = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox3 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			panel1.SuspendLayout();
			gbPeraPokazvane.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			label4.Location = new System.Drawing.Point(145, 98);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(89, 17);
			label4.TabIndex = 24;
			label4.Text = "Начисления";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			label5.Location = new System.Drawing.Point(501, 98);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(66, 17);
			label5.TabIndex = 25;
			label5.Text = "Удръжки";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(6, 8);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(108, 13);
			label1.TabIndex = 30;
			label1.Text = "Всичко начисления:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(6, 8);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(93, 13);
			label2.TabIndex = 31;
			label2.Text = "Всичко удръжки:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(6, 8);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(112, 13);
			label3.TabIndex = 35;
			label3.Text = "Сума за получаване:";
			// 
			// panel1
			// 
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(this.bPromqna);
			panel1.Controls.Add(label6);
			panel1.Controls.Add(this.cbDenPromqna);
			panel1.Controls.Add(this.ckbPromqna);
			panel1.Controls.Add(panel3);
			panel1.Controls.Add(this.lOtDo);
			panel1.Controls.Add(this.ckbObstaSchet);
			panel1.Controls.Add(this.cbPeriod);
			panel1.Controls.Add(this.lRabMesec);
			panel1.Controls.Add(this.lIme);
			panel1.Controls.Add(this.lDlajnost);
			panel1.Controls.Add(this.lSlNo);
			panel1.Controls.Add(this.sRabMesec);
			panel1.Controls.Add(this.sDlyjnost);
			panel1.Controls.Add(this.sSlujNo);
			panel1.Controls.Add(this.sIme);
			panel1.Controls.Add(panel2);
			panel1.Location = new System.Drawing.Point(-2, -2);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(736, 97);
			panel1.TabIndex = 6;
			// 
			// bPromqna
			// 
			this.bPromqna.Location = new System.Drawing.Point(278, 67);
			this.bPromqna.Name = "bPromqna";
			this.bPromqna.Size = new System.Drawing.Size(75, 23);
			this.bPromqna.TabIndex = 18;
			this.bPromqna.Text = "Промяна";
			this.bPromqna.UseVisualStyleBackColor = true;
			this.bPromqna.Click += new System.EventHandler(this.bPromqna_Click);
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(134, 72);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(86, 13);
			label6.TabIndex = 17;
			label6.Text = "Ден от месеца:";
			// 
			// cbDenPromqna
			// 
			this.cbDenPromqna.FormattingEnabled = true;
			this.cbDenPromqna.Location = new System.Drawing.Point(226, 69);
			this.cbDenPromqna.Name = "cbDenPromqna";
			this.cbDenPromqna.Size = new System.Drawing.Size(35, 21);
			this.cbDenPromqna.TabIndex = 16;
			// 
			// ckbPromqna
			// 
			this.ckbPromqna.AutoSize = true;
			this.ckbPromqna.Location = new System.Drawing.Point(16, 71);
			this.ckbPromqna.Name = "ckbPromqna";
			this.ckbPromqna.Size = new System.Drawing.Size(112, 17);
			this.ckbPromqna.TabIndex = 15;
			this.ckbPromqna.Text = "Промяна от дата";
			this.ckbPromqna.UseVisualStyleBackColor = true;
			this.ckbPromqna.CheckedChanged += new System.EventHandler(this.ckbPromqna_CheckedChanged);
			// 
			// panel3
			// 
			panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel3.Location = new System.Drawing.Point(366, 61);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(4, 33);
			panel3.TabIndex = 0;
			// 
			// lOtDo
			// 
			this.lOtDo.AutoSize = true;
			this.lOtDo.Location = new System.Drawing.Point(584, 72);
			this.lOtDo.Name = "lOtDo";
			this.lOtDo.Size = new System.Drawing.Size(23, 13);
			this.lOtDo.TabIndex = 14;
			this.lOtDo.Text = "От:";
			// 
			// ckbObstaSchet
			// 
			this.ckbObstaSchet.AutoSize = true;
			this.ckbObstaSchet.Location = new System.Drawing.Point(377, 71);
			this.ckbObstaSchet.Name = "ckbObstaSchet";
			this.ckbObstaSchet.Size = new System.Drawing.Size(119, 17);
			this.ckbObstaSchet.TabIndex = 13;
			this.ckbObstaSchet.Text = "Данни за периода";
			this.ckbObstaSchet.UseVisualStyleBackColor = true;
			this.ckbObstaSchet.CheckedChanged += new System.EventHandler(this.ckbObstaSchet_CheckedChanged);
			// 
			// cbPeriod
			// 
			this.cbPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPeriod.FormattingEnabled = true;
			this.cbPeriod.Location = new System.Drawing.Point(613, 69);
			this.cbPeriod.Name = "cbPeriod";
			this.cbPeriod.Size = new System.Drawing.Size(105, 21);
			this.cbPeriod.TabIndex = 11;
			this.cbPeriod.SelectedIndexChanged += new System.EventHandler(this.cbPeriod_SelectedIndexChanged);
			// 
			// lRabMesec
			// 
			this.lRabMesec.Location = new System.Drawing.Point(607, 38);
			this.lRabMesec.Name = "lRabMesec";
			this.lRabMesec.Size = new System.Drawing.Size(104, 13);
			this.lRabMesec.TabIndex = 10;
			this.lRabMesec.Text = "Септември, 2006г.";
			this.lRabMesec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lIme
			// 
			this.lIme.Location = new System.Drawing.Point(76, 38);
			this.lIme.Name = "lIme";
			this.lIme.Size = new System.Drawing.Size(397, 13);
			this.lIme.TabIndex = 9;
			// 
			// lDlajnost
			// 
			this.lDlajnost.Location = new System.Drawing.Point(267, 7);
			this.lDlajnost.Name = "lDlajnost";
			this.lDlajnost.Size = new System.Drawing.Size(302, 13);
			this.lDlajnost.TabIndex = 8;
			// 
			// lSlNo
			// 
			this.lSlNo.Location = new System.Drawing.Point(92, 7);
			this.lSlNo.Name = "lSlNo";
			this.lSlNo.Size = new System.Drawing.Size(100, 13);
			this.lSlNo.TabIndex = 7;
			// 
			// sRabMesec
			// 
			this.sRabMesec.AutoSize = true;
			this.sRabMesec.Location = new System.Drawing.Point(511, 38);
			this.sRabMesec.Name = "sRabMesec";
			this.sRabMesec.Size = new System.Drawing.Size(90, 13);
			this.sRabMesec.TabIndex = 6;
			this.sRabMesec.Text = "Работен месец: ";
			// 
			// sDlyjnost
			// 
			this.sDlyjnost.AutoSize = true;
			this.sDlyjnost.Location = new System.Drawing.Point(198, 7);
			this.sDlyjnost.Name = "sDlyjnost";
			this.sDlyjnost.Size = new System.Drawing.Size(63, 13);
			this.sDlyjnost.TabIndex = 5;
			this.sDlyjnost.Text = "Длъжност:";
			// 
			// sSlujNo
			// 
			this.sSlujNo.AutoSize = true;
			this.sSlujNo.Location = new System.Drawing.Point(12, 7);
			this.sSlujNo.Name = "sSlujNo";
			this.sSlujNo.Size = new System.Drawing.Size(74, 13);
			this.sSlujNo.TabIndex = 1;
			this.sSlujNo.Text = "Служебен №:";
			// 
			// sIme
			// 
			this.sIme.AutoSize = true;
			this.sIme.Location = new System.Drawing.Point(12, 38);
			this.sIme.Name = "sIme";
			this.sIme.Size = new System.Drawing.Size(58, 13);
			this.sIme.TabIndex = 2;
			this.sIme.Text = "Досие на:";
			// 
			// panel2
			// 
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel2.Location = new System.Drawing.Point(-2, 59);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(738, 4);
			panel2.TabIndex = 12;
			// 
			// gbPeraPokazvane
			// 
			gbPeraPokazvane.Controls.Add(this.rbNCC19);
			gbPeraPokazvane.Controls.Add(this.rbPeraFish);
			gbPeraPokazvane.Controls.Add(this.rbPeraVsichki);
			gbPeraPokazvane.Controls.Add(this.rbPeraDrugi);
			gbPeraPokazvane.Location = new System.Drawing.Point(12, 356);
			gbPeraPokazvane.Name = "gbPeraPokazvane";
			gbPeraPokazvane.Size = new System.Drawing.Size(354, 27);
			gbPeraPokazvane.TabIndex = 43;
			gbPeraPokazvane.TabStop = false;
			// 
			// rbNCC19
			// 
			this.rbNCC19.AutoSize = true;
			this.rbNCC19.Location = new System.Drawing.Point(283, 8);
			this.rbNCC19.Name = "rbNCC19";
			this.rbNCC19.Size = new System.Drawing.Size(59, 17);
			this.rbNCC19.TabIndex = 42;
			this.rbNCC19.TabStop = true;
			this.rbNCC19.Text = "НСС19";
			this.rbNCC19.UseVisualStyleBackColor = true;
			this.rbNCC19.CheckedChanged += new System.EventHandler(this.rbPeraVsichki_CheckedChanged);
			// 
			// rbPeraFish
			// 
			this.rbPeraFish.AutoSize = true;
			this.rbPeraFish.Location = new System.Drawing.Point(104, 8);
			this.rbPeraFish.Name = "rbPeraFish";
			this.rbPeraFish.Size = new System.Drawing.Size(76, 17);
			this.rbPeraFish.TabIndex = 40;
			this.rbPeraFish.Text = "Пера фиш";
			this.rbPeraFish.UseVisualStyleBackColor = true;
			this.rbPeraFish.CheckedChanged += new System.EventHandler(this.rbPeraVsichki_CheckedChanged);
			// 
			// rbPeraVsichki
			// 
			this.rbPeraVsichki.AutoSize = true;
			this.rbPeraVsichki.Checked = true;
			this.rbPeraVsichki.Location = new System.Drawing.Point(9, 8);
			this.rbPeraVsichki.Name = "rbPeraVsichki";
			this.rbPeraVsichki.Size = new System.Drawing.Size(89, 17);
			this.rbPeraVsichki.TabIndex = 39;
			this.rbPeraVsichki.TabStop = true;
			this.rbPeraVsichki.Text = "Пера всички";
			this.rbPeraVsichki.UseVisualStyleBackColor = true;
			this.rbPeraVsichki.CheckedChanged += new System.EventHandler(this.rbPeraVsichki_CheckedChanged);
			// 
			// rbPeraDrugi
			// 
			this.rbPeraDrugi.AutoSize = true;
			this.rbPeraDrugi.Location = new System.Drawing.Point(195, 8);
			this.rbPeraDrugi.Name = "rbPeraDrugi";
			this.rbPeraDrugi.Size = new System.Drawing.Size(82, 17);
			this.rbPeraDrugi.TabIndex = 41;
			this.rbPeraDrugi.Text = "Пера други";
			this.rbPeraDrugi.UseVisualStyleBackColor = true;
			this.rbPeraDrugi.CheckedChanged += new System.EventHandler(this.rbPeraVsichki_CheckedChanged);
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(label3);
			groupBox2.Controls.Add(this.lVsichkoSuma);
			groupBox2.Location = new System.Drawing.Point(12, 335);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(706, 27);
			groupBox2.TabIndex = 45;
			groupBox2.TabStop = false;
			// 
			// lVsichkoSuma
			// 
			this.lVsichkoSuma.Location = new System.Drawing.Point(547, 8);
			this.lVsichkoSuma.Name = "lVsichkoSuma";
			this.lVsichkoSuma.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.lVsichkoSuma.Size = new System.Drawing.Size(149, 13);
			this.lVsichkoSuma.TabIndex = 34;
			this.lVsichkoSuma.Text = "лв.";
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(label1);
			groupBox3.Controls.Add(this.lNachSuma);
			groupBox3.Location = new System.Drawing.Point(12, 314);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(354, 27);
			groupBox3.TabIndex = 46;
			groupBox3.TabStop = false;
			// 
			// lNachSuma
			// 
			this.lNachSuma.Location = new System.Drawing.Point(195, 8);
			this.lNachSuma.Name = "lNachSuma";
			this.lNachSuma.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.lNachSuma.Size = new System.Drawing.Size(149, 13);
			this.lNachSuma.TabIndex = 32;
			this.lNachSuma.Text = "лв.";
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.rbSumi);
			groupBox1.Controls.Add(this.rbDanni);
			groupBox1.Location = new System.Drawing.Point(368, 356);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(350, 27);
			groupBox1.TabIndex = 48;
			groupBox1.TabStop = false;
			// 
			// rbSumi
			// 
			this.rbSumi.AutoSize = true;
			this.rbSumi.Location = new System.Drawing.Point(293, 8);
			this.rbSumi.Name = "rbSumi";
			this.rbSumi.Size = new System.Drawing.Size(51, 17);
			this.rbSumi.TabIndex = 36;
			this.rbSumi.TabStop = true;
			this.rbSumi.Text = "Суми";
			this.rbSumi.UseVisualStyleBackColor = true;
			this.rbSumi.CheckedChanged += new System.EventHandler(this.rbSumi_CheckedChanged);
			// 
			// rbDanni
			// 
			this.rbDanni.AutoSize = true;
			this.rbDanni.Checked = true;
			this.rbDanni.Location = new System.Drawing.Point(206, 8);
			this.rbDanni.Name = "rbDanni";
			this.rbDanni.Size = new System.Drawing.Size(58, 17);
			this.rbDanni.TabIndex = 37;
			this.rbDanni.TabStop = true;
			this.rbDanni.Text = "Данни";
			this.rbDanni.UseVisualStyleBackColor = true;
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bIztrii.Location = new System.Drawing.Point(466, 418);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(80, 23);
			this.bIztrii.TabIndex = 21;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
			// 
			// bStariSumi
			// 
			this.bStariSumi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bStariSumi.Location = new System.Drawing.Point(552, 418);
			this.bStariSumi.Name = "bStariSumi";
			this.bStariSumi.Size = new System.Drawing.Size(80, 23);
			this.bStariSumi.TabIndex = 19;
			this.bStariSumi.Text = "Стари Суми";
			this.bStariSumi.UseVisualStyleBackColor = true;
			this.bStariSumi.Click += new System.EventHandler(this.bStariSumi_Click);
			// 
			// bTyrsene
			// 
			this.bTyrsene.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bTyrsene.Location = new System.Drawing.Point(552, 389);
			this.bTyrsene.Name = "bTyrsene";
			this.bTyrsene.Size = new System.Drawing.Size(80, 23);
			this.bTyrsene.TabIndex = 18;
			this.bTyrsene.Text = "Търсене";
			this.bTyrsene.UseVisualStyleBackColor = true;
			this.bTyrsene.Click += new System.EventHandler(this.bTyrsene_Click);
			// 
			// bPredishen
			// 
			this.bPredishen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bPredishen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bPredishen.Location = new System.Drawing.Point(638, 389);
			this.bPredishen.Name = "bPredishen";
			this.bPredishen.Size = new System.Drawing.Size(80, 23);
			this.bPredishen.TabIndex = 17;
			this.bPredishen.Text = "< Предишен";
			this.bPredishen.UseVisualStyleBackColor = true;
			this.bPredishen.Click += new System.EventHandler(this.bPredishen_Click);
			// 
			// bSledvasht
			// 
			this.bSledvasht.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bSledvasht.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bSledvasht.Location = new System.Drawing.Point(638, 418);
			this.bSledvasht.Name = "bSledvasht";
			this.bSledvasht.Size = new System.Drawing.Size(80, 23);
			this.bSledvasht.TabIndex = 16;
			this.bSledvasht.Text = "Следващ >";
			this.bSledvasht.UseVisualStyleBackColor = true;
			this.bSledvasht.Click += new System.EventHandler(this.bSledvasht_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.bZatvori.Location = new System.Drawing.Point(12, 418);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(80, 23);
			this.bZatvori.TabIndex = 15;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// cbNach
			// 
			this.cbNach.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cbNach.FormattingEnabled = true;
			this.cbNach.Location = new System.Drawing.Point(12, 118);
			this.cbNach.Name = "cbNach";
			this.cbNach.Size = new System.Drawing.Size(354, 22);
			this.cbNach.TabIndex = 22;
			this.cbNach.SelectedIndexChanged += new System.EventHandler(this.cbNach_SelectedIndexChanged);
			this.cbNach.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbNach_KeyDown);
			// 
			// cbUdr
			// 
			this.cbUdr.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cbUdr.FormattingEnabled = true;
			this.cbUdr.Location = new System.Drawing.Point(368, 118);
			this.cbUdr.Name = "cbUdr";
			this.cbUdr.Size = new System.Drawing.Size(350, 22);
			this.cbUdr.TabIndex = 23;
			this.cbUdr.SelectedIndexChanged += new System.EventHandler(this.cbUdr_SelectedIndexChanged);
			this.cbUdr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbUdr_KeyDown);
			// 
			// lbNach
			// 
			this.lbNach.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbNach.FormattingEnabled = true;
			this.lbNach.HorizontalScrollbar = true;
			this.lbNach.ItemHeight = 14;
			this.lbNach.Location = new System.Drawing.Point(12, 140);
			this.lbNach.Name = "lbNach";
			this.lbNach.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbNach.Size = new System.Drawing.Size(354, 172);
			this.lbNach.TabIndex = 26;
			this.lbNach.SelectedIndexChanged += new System.EventHandler(this.lbNach_SelectedIndexChanged);
			this.lbNach.DoubleClick += new System.EventHandler(this.lbNach_DoubleClick);
			this.lbNach.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbNach_MouseMove);
			this.lbNach.MouseLeave += new System.EventHandler(this.lbNach_MouseLeave);
			this.lbNach.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lb_KeyUp);
			// 
			// lbUdr
			// 
			this.lbUdr.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.lbUdr.FormattingEnabled = true;
			this.lbUdr.HorizontalScrollbar = true;
			this.lbUdr.ItemHeight = 14;
			this.lbUdr.Location = new System.Drawing.Point(368, 140);
			this.lbUdr.Name = "lbUdr";
			this.lbUdr.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbUdr.Size = new System.Drawing.Size(350, 172);
			this.lbUdr.TabIndex = 27;
			this.lbUdr.SelectedIndexChanged += new System.EventHandler(this.lbUdr_SelectedIndexChanged);
			this.lbUdr.DoubleClick += new System.EventHandler(this.lbUdr_DoubleClick);
			this.lbUdr.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbUdr_MouseMove);
			this.lbUdr.MouseLeave += new System.EventHandler(this.lbUdr_MouseLeave);
			this.lbUdr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lb_KeyUp);
			// 
			// lUdrSuma
			// 
			this.lUdrSuma.Location = new System.Drawing.Point(195, 8);
			this.lUdrSuma.Name = "lUdrSuma";
			this.lUdrSuma.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.lUdrSuma.Size = new System.Drawing.Size(149, 13);
			this.lUdrSuma.TabIndex = 33;
			this.lUdrSuma.Text = "лв.";
			// 
			// bGrupa
			// 
			this.bGrupa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bGrupa.Location = new System.Drawing.Point(380, 389);
			this.bGrupa.Name = "bGrupa";
			this.bGrupa.Size = new System.Drawing.Size(80, 23);
			this.bGrupa.TabIndex = 42;
			this.bGrupa.Text = "Група";
			this.bGrupa.UseVisualStyleBackColor = true;
			this.bGrupa.Click += new System.EventHandler(this.bGrupa_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(label2);
			this.groupBox4.Controls.Add(this.lUdrSuma);
			this.groupBox4.Location = new System.Drawing.Point(368, 314);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(350, 27);
			this.groupBox4.TabIndex = 47;
			this.groupBox4.TabStop = false;
			// 
			// bShablon
			// 
			this.bShablon.Location = new System.Drawing.Point(466, 389);
			this.bShablon.Name = "bShablon";
			this.bShablon.Size = new System.Drawing.Size(80, 23);
			this.bShablon.TabIndex = 49;
			this.bShablon.Text = "Шаблон";
			this.bShablon.UseVisualStyleBackColor = true;
			this.bShablon.Click += new System.EventHandler(this.bShablon_Click);
			// 
			// hlpSchetovodna
			// 
			this.hlpSchetovodna.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.bHelp.Location = new System.Drawing.Point(12, 389);
			this.bHelp.Name = "bHelp";
			this.bHelp.Size = new System.Drawing.Size(23, 23);
			this.bHelp.TabIndex = 50;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// timerHoverNach
			// 
			this.timerHoverNach.Interval = 300;
			this.timerHoverNach.Tick += new System.EventHandler(this.timerHover_Tick);
			// 
			// timerHoverUdr
			// 
			this.timerHoverUdr.Tick += new System.EventHandler(this.timerHoverUdr_Tick);
			// 
			// FrmSchetovodna
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(730, 453);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(this.bShablon);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(groupBox3);
			this.Controls.Add(this.bGrupa);
			this.Controls.Add(this.lbUdr);
			this.Controls.Add(this.lbNach);
			this.Controls.Add(label5);
			this.Controls.Add(label4);
			this.Controls.Add(this.cbUdr);
			this.Controls.Add(this.cbNach);
			this.Controls.Add(this.bIztrii);
			this.Controls.Add(this.bStariSumi);
			this.Controls.Add(this.bTyrsene);
			this.Controls.Add(this.bPredishen);
			this.Controls.Add(this.bSledvasht);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(panel1);
			this.Controls.Add(groupBox2);
			this.Controls.Add(gbPeraPokazvane);
			this.Controls.Add(groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.hlpSchetovodna.SetHelpKeyword(this, "30");
			this.hlpSchetovodna.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "FrmSchetovodna";
			this.hlpSchetovodna.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.Text = "Счетоводна информация";
			this.Load += new System.EventHandler(this.FrmSchetovodna_Load);
			this.Activated += new System.EventHandler(this.FrmSchetovodna_Activated);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmSchetovodna_KeyDown);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			gbPeraPokazvane.ResumeLayout(false);
			gbPeraPokazvane.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		

		/// <summary>
		/// Only builds the controls; no data is read until the Load event.
		/// </summary>
		public FrmSchetovodna()
		{
			InitializeComponent();
		}


		private void bZatvori_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}


		/// <summary>
		/// Applies the list colours and font size from OpciiUI to both lists. It then loads the
		/// current employee before filling the two item combo boxes.
		/// </summary>
		private void FrmSchetovodna_Load(object sender, System.EventArgs e)
		{

			schet = null;

			lbNach.BackColor = OpciiUI.lstCvqtFon;
			lbNach.ForeColor = OpciiUI.lstCvqtText;
			lbNach.Font = new Font(lbNach.Font.FontFamily,OpciiUI.lstFontSize);
			lbUdr.BackColor = OpciiUI.lstCvqtFon;
			lbUdr.ForeColor = OpciiUI.lstCvqtText;
			lbUdr.Font = new Font(lbNach.Font.FontFamily,OpciiUI.lstFontSize);


			ZarediDanni();
			PopalniCB();
		}


		/// <summary>
		/// Fills both item combo boxes from a full item collection. BeginUpdate and EndUpdate keep
		/// the boxes from repainting while they are cleared and refilled.
		/// </summary>
		public void PopalniCB()
		{
			PeroCollection pc = new PeroCollection(TipPeroCollection.vsichki);
			this.cbNach.BeginUpdate();
			this.cbUdr.BeginUpdate();

			this.cbNach.Items.Clear();
			this.cbUdr.Items.Clear();

			// Absence kinds are removed before filling, so neither combo box can create an
			// absence.
			pc.IztriiPoTipPero(Konstanti.tipoveOtsastviq);

			pc.PopalniSpisakNach(this.cbNach.Items);
			pc.PopalniSpisakUdr(this.cbUdr.Items);

			// RemoveAt(i--) keeps i on the item that slides into the freed slot, so adjacent
			// matches are not skipped.
			for (int i = 0; i < this.cbUdr.Items.Count; i++)
			{
				// Items whose kind gives 3 are dropped from the deductions list; the deletion code
				// treats such items as held on both sides.
				if(Pero.NachUdr(((Pero)this.cbUdr.Items[i]).tipPero) == 3)
					this.cbUdr.Items.RemoveAt(i--);
			}

			this.cbNach.EndUpdate();
			this.cbUdr.EndUpdate();
		}

		/// <summary>
		/// Writes one date string per entry of Global.kad.schet, so list indices match period
		/// indices. The format "dd-MM-yyyyг." is also used by bPromqna_Click to find an entry by
		/// its text.
		/// </summary>
		public void PopalniPeriodi(bool otdo)
		{
			this.cbPeriod.Items.Clear();

			if(otdo)
			{
				// In "from" mode the first period starts at Global.rabMesec and each later one the
				// day after the previous end, so periods ending on the 14th and the 30th list the
				// first start and the 15th.
				this.cbPeriod.Items.Add(
					Global.rabMesec.ToString("dd-MM-yyyyг.")
					);

				// Runs Count-1 times, so both branches add exactly one entry per period;
				// cbPeriod's index is used directly as an index into Global.kad.schet.
				for(int i = 0; i < Global.kad.schet.Count-1; i++)
				{
					this.cbPeriod.Items.Add(
						Global.kad.schet[i].doData.AddDays(1).ToString("dd-MM-yyyyг.")
						);
				}
				return;
			}

			// In "to" mode each entry is a period end. Periods ending on the 10th, 20th and 31st
			// list those three days, and entry i stands for the totals up to period i.
			for(int i = 0; i < Global.kad.schet.Count; i++)
			{
				this.cbPeriod.Items.Add(
					Global.kad.schet[i].doData.ToString("dd-MM-yyyyг.")
					);
			}
		}


		/// <summary>
		/// Reloads the whole screen for Global.CurrentKadIx. It sets enablement from the rights,
		/// clears the screen when no employee is selected, and works out the arrow buttons. It then
		/// rebuilds the period list and picks a period through cbPeriod, whose handler loads schet
		/// and draws the lists. When the cumulative view is ticked, it finally switches to the
		/// cumulative form.
		/// </summary>
		private void ZarediDanni()
		{
            // A negative index means no employee is selected; every action except closing, help
            // and the filter-free controls is turned off.
            bool enabled = Global.CurrentKadIx >= 0;
            // Editing needs the edit right, and in a month earlier than the current one it also
            // needs izvajdaneKorekcii to be off.
            bool canChange = Global.prava.schetRedak && (!(Global.rabMesec < Global.tekMesec) || !Global.promBaziRMesec.izvajdaneKorekcii);

            this.bStariSumi.Enabled = enabled && Global.prava.SSOtvarqne;

            this.bPredishen.Enabled = enabled;
            this.bSledvasht.Enabled=enabled;
            this.bTyrsene.Enabled = enabled;
            // Delete, template and group entry change data, so they need canChange as well as a
            // selected employee.
            this.bGrupa.Enabled = this.bIztrii.Enabled = this.bShablon.Enabled = enabled ? canChange : false;
            this.ckbObstaSchet.Enabled = this.rbDanni.Enabled = this.rbSumi.Enabled = enabled;
            this.rbPeraDrugi.Enabled = this.rbPeraFish.Enabled = this.rbPeraVsichki.Enabled = enabled;
            this.ckbPromqna.Enabled = this.cbNach.Enabled = this.cbUdr.Enabled = enabled ? canChange : false;
            // The change-from-date controls always start off. Ticking ckbPromqna turns them on,
            // and only in period mode.
            this.ckbPromqna.Checked = this.bPromqna.Enabled = this.cbDenPromqna.Enabled = false;

			// With no employee, schet becomes null, and the combo handlers return early because
			// CurrentKadIx is negative.
			if(Global.CurrentKadIx < 0)
			{
				lSlNo.Text = "";
				lIme.Text = "";
				lDlajnost.Text = "";
				lRabMesec.Text = Global.rabMesec.ToString("MMM,yyyyг.");
				lbNach.Items.Clear();
				lbUdr.Items.Clear();
				schet = null;
				return;
			}

            // When dismissed staff are hidden, each arrow is enabled only if some employee not
            // dismissed in the working month exists in that direction.
            if (Global.appSettings.pokajiUvolneni > 0)
            {
                // When dismissed staff are listed, a plain bounds check is enough.
                bPredishen.Enabled = Global.CurrentKadIx > 0;
                bSledvasht.Enabled = Global.CurrentKadIx < Global.kadList.Count-1;
            }
            else
            {
                this.bPredishen.Enabled = false;
                // Scans backwards from the current position. If the current index is 5, entries 4
                // and 3 are dismissed and entry 2 is not, the scan stops at entry 2 and the button
                // is enabled.
                for (int i = Global.CurrentKadIx; i > 0; i--)
                {
                    if (!KadarCollection.IsUvo((long)Global.kadList[i - 1].kadID, Global.rabMesec))
                    {
                        this.bPredishen.Enabled = true;
                        break;
                    }
                }
                this.bSledvasht.Enabled = false;
                for (int i = Global.CurrentKadIx; i < Global.kadList.Count - 1; i++)
                {
                    if (!KadarCollection.IsUvo((long)Global.kadList[i + 1].kadID, Global.rabMesec))
                    {
                        this.bSledvasht.Enabled = true;
                        break;
                    }
                }
            }

			// The list mode follows the checkbox: unticked lists start dates, ticked lists end
			// dates.
			PopalniPeriodi(!ckbObstaSchet.Checked);

			// With a single period there is nothing to choose or add up, so the period list and
			// the cumulative view are both disabled.
			if (Global.kad.schet.Count > 1)
			{
				ckbObstaSchet.Enabled = true;
				cbPeriod.Enabled = true;
			}
			else
			{
				ckbObstaSchet.Enabled = false;
				cbPeriod.Enabled = false;
			}

			schet = null;
			// Setting Checked while schet is null makes ckbObstaSchet_CheckedChanged return at
			// once, so unticking here does not rebuild the period list or swap in a period a
			// second time.
			if(Global.kad.schet.Count == 1)
				this.ckbObstaSchet.Checked = false;

			// Uses the last period as the source of schetovodni, recomputes each entry's sums, and
			// uses their indices as cbPeriod indices below.
			schet = Global.kad.schet[Global.kad.schet.Count - 1];

			for (int i = 0; i < schet.schetovodni.Count; i++)
				schet.schetovodni[i].SmetniSumi();

			// Resetting to -1 first makes the assignment below a real change, so
			// cbPeriod_SelectedIndexChanged always runs and loads schet, the staff data and the
			// list even when the same index is picked again.
			cbPeriod.SelectedIndex = -1;

			// Picks the last period in which the employee is not dismissed, and the last period
			// when none qualifies.
			for (int i = schet.schetovodni.Count - 1; i >=0 ; i--)
			{
				// IsUvo is checked over the period's start day and end day, so an employee
				// dismissed inside the period counts as dismissed for it.
				if(!Global.kad.IsUvo( this.schet.schetovodni[i].otDen, this.schet.schetovodni[i].doData.Day))
				{
					cbPeriod.SelectedIndex = i;
					break;
				}
			}
			// Every period showed the employee as dismissed, so the last one is chosen.
			if(cbPeriod.SelectedIndex == -1)
				cbPeriod.SelectedIndex = schet.schetovodni.Count-1;

			// After the period handler has run, the cumulative view is built from the current
			// schet, recomputed and drawn again.
			if(ckbObstaSchet.Checked)
			{
				schet = schet.SazdaiObsta();
				schet.SmetniSumi();
				PokajiPera();
			}
		}


		/// <summary>
		/// Rebuilds both lists from the current view filter; net pay is accruals minus deductions,
		/// so 1200.00 less 250.00 shows 950.00 in the current culture's currency format.
		/// </summary>
		private void PokajiPera()
		{
			PeroCollection pc = null;

			// The NCC19 view lists only NCC19 items with their insurance rows and ignores the
			// other filters.
			if(rbNCC19.Checked)
			{
				pc = schet.pera.PeraPoTip(TIP_PERO.t12_CC19_TYPE);
				pc.Dobavi(this.schet.osigNCC19);
			}
			else
			{
				// The other views show a copy of pera plus absences and corrections.
				pc = new PeroCollection(schet.pera, false);
				pc.Dobavi(schet.otsastviq);
				pc.Dobavi(schet.korekcii);
			}

			// Sorting happens before the rows are split, so both lists keep the same relative
			// order of items.
			pc = pc.SortiranPoSumiraKorekciiKod();
			
			lbNach.BeginUpdate();
			lbUdr.BeginUpdate();

			lbNach.Items.Clear();
			lbUdr.Items.Clear();

			// rbPeraFish keeps items with sumira set and rbPeraDrugi keeps the rest. The all-items
			// and NCC19 views let every row through.
			for (int i = 0; i < pc.Count; i++)
			{
				if(this.rbPeraVsichki.Checked ||
					(this.rbPeraFish.Checked && pc[i].sumira) ||
					(this.rbPeraDrugi.Checked && !pc[i].sumira) ||
					this.rbNCC19.Checked)
				{
					// The nachislenie flag decides the side; rbSumi chooses whether each row is
					// drawn as a sum or as data.
					if(pc[i].nachislenie)
						pc[i].DobaviVSpisak(this.lbNach.Items, this.rbSumi.Checked);
					else
						pc[i].DobaviVSpisak(this.lbUdr.Items, this.rbSumi.Checked);
				}
			}

			lbNach.EndUpdate();
			lbUdr.EndUpdate();

			// The totals come from schet's fields, not from the visible rows, so the filters never
			// change them. SmetniSumi must run before this method, and every caller does so.
			this.lNachSuma.Text = schet.sumaNachisleniq.ToString("C");
			this.lUdrSuma.Text = schet.sumaUdrajki.ToString("C");
			this.lVsichkoSuma.Text = (schet.sumaNachisleniq - schet.sumaUdrajki).ToString("C");
		}


		/// <summary>
		/// Relies on data having been set first; ownerKad indexed by a date gives the employee
		/// record valid on that date.
		/// </summary>
		private void PokajiDanniSlujitel()
		{
			lSlNo.Text = schet.ownerKad[this.data].slNo;
			lDlajnost.Text = schet.ownerKad[schet.doData].dlajnost.ime;
			lIme.Text = schet.ownerKad[this.data].ime;
			lRabMesec.Text = Global.rabMesec.ToString("MMM, yyyyг.");
		}

		#region Event Handlers

		/// <summary>
		/// Opens the dialog for the accrual picked in cbNach. If the period already holds that
		/// code, the existing item is edited in place; otherwise a new item of the right class is
		/// created for this period.
		/// </summary>
		private void cbNach_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if(cbNach.SelectedIndex == -1 || Global.CurrentKadIx<0)		return;

			bool add=false;
			Pero pero1 = (Pero)cbNach.SelectedItem;
			// Looks up an accrual with the same code in pera; the true argument selects the
			// accrual side.
			Pero pero = schet.pera[pero1.kodPero, true];

			if(pero == null)
			{
				// The new item is bound to schet before its dialog opens, so the dialog works on
				// this period.
				pero = Pero.ClasPoTip(pero1.tipPero, pero1.peroId);
				pero.ZarediSchetovodna(schet);
				add = true;
			}

			// Checked before the dialog, so the user is not asked to fill in a correction that
			// would be refused.
			if(pero.IsKorekciq() && schet.ixClSchetovodna > 0)
			{
				MessageBox.Show(this, "Корекции могат да се добавят само в първия период на счетоводната за месеца!",
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// On cancel nothing is stored, and a newly created item is simply dropped.
			if(pero.PokajiDialog(this) != DialogResult.OK)	return;

			// Corrections go to korekcii, not pera, after their flags are set; other items are
			// stored only when newly created.
			if(add && !pero.IsKorekciq())		this.schet.pera.Dobavi(pero);
			else if(pero.IsKorekciq())
			{
				pero.ZadaiFlagove();
				this.schet.korekcii.Dobavi(pero);
			}

			// The sums are recomputed before redrawing, because PokajiPera only reads them.
			this.schet.SmetniSumi();
			PokajiPera();
			// Clearing the selection lets the same item be picked again; the re-entrant call stops
			// at the -1 guard.
			this.cbNach.SelectedIndex = -1;

		}


		/// <summary>
		/// Turns a code typed into cbNach into a selection, which then runs the same path as a
		/// mouse pick.
		/// </summary>
		private void cbNach_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down ||e.KeyCode == Keys.Up)
			{
				// Marks Return, Up and Down as handled so the combo box does not move its own
				// selection while a typed code is resolved.
				e.Handled = true;
				// An empty box is ignored, though the key is still marked as handled.
				if(this.cbNach.Text == "")		return;

				int i;
				string str;
				
				// Only the text before the first '.' is parsed, so "105. name" and "105" both mean
				// code 105.
				if(this.cbNach.Text.Contains("."))
					str = this.cbNach.Text.Remove(cbNach.Text.IndexOf('.'));
				else
					str = this.cbNach.Text;

				if(!int.TryParse(str, out i))
				{
					MessageBox.Show(this, "Невалиден код на перо!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// Builds an accrual-side item from the code; a peroId below 1 means no item has
				// that code.
				Pero temp = new Pero(i, true);

				if(temp.peroId < 1)
				{
					MessageBox.Show(this, "Несъществуващ код на перо!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// An item not found gives -1, which the selection handler ignores; a match runs
				// that handler as if picked with the mouse.
				this.cbNach.SelectedIndex = this.cbNach.FindStringExact(temp.ToString());

			}
		}


		/// <summary>
		/// Deduction counterpart of cbNach_SelectedIndexChanged. It adds a one-per-period income
		/// tax rule and can copy income tax and Bezk items to the other periods.
		/// </summary>
		private void cbUdr_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbUdr.SelectedIndex == -1 || Global.CurrentKadIx<0)	return;

			bool add=false;
			Pero pero1 = (Pero)cbUdr.SelectedItem;
			Pero pero = schet.pera[pero1.kodPero, false];

			if(pero == null)
			{
				pero = Pero.ClasPoTip(pero1.tipPero, pero1.peroId);
				pero.ZarediSchetovodna(schet);
				add = true;
			}

			// Only new items are checked; editing an existing income tax item is always allowed.
			if(add && pero.IsDOD())
			{
				// A period may hold only one income tax item of the three kinds. Checked before the
				// dialog, because the dialog's OK already writes a new item to the database.
				if( schet.pera[TIP_PERO.t40_DOD_TYPE] != null || schet.pera[TIP_PERO.t41_DODI_TYPE] != null ||
					schet.pera[TIP_PERO.t48_ADOD_TYPE] != null)
				{
					MessageBox.Show(this, "Вече имате въведено перо за данък общ доход!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}

			if(pero.PokajiDialog(this) != DialogResult.OK)	return;

			// Copying is offered only when the month has more than one period.
			if(Global.kad.schet.Count > 1)
			{
				if(pero.IsDOD() || pero.IsBezk())
				{
					// Income tax and Bezk items may be copied to the other periods; periods that
					// already hold the code are left unchanged.
					if(MessageBox.Show(this, "Искате ли перото " + pero.palnoIme +
						" да бъде добавено и в другите периоди?\n(Ако перото вече присъства в някой период то няма да бъде променено.)",
						"Добавяне на перо", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						for(int i = 0; i < Global.kad.schet.Count; i++)
						{
							if(i!=schet.ixClSchetovodna && Global.kad.schet[i].pera[pero.kodPero, pero.nachislenie]==null)
							{
								// The item's schetovodna is pointed at each target period before
								// DobaviDB, so each insert is made for that period.
								pero.schetovodna = Global.kad.schet[i];
								pero.DobaviDB(null);
								Global.kad.schet[i].pera.Dobavi(pero);
							}
						}
					}
				}
			}

			// New ordinary items go to pera. Corrections of kind 98 or 99 go to korekcii whether
			// they are new or not.
			if(add && pero.tipPero!=TIP_PERO.t99_CORDOP_TYPE && pero.tipPero!=TIP_PERO.t98_CORRECT_TYPE)		schet.pera.Dobavi(pero);
			else if(pero.tipPero==TIP_PERO.t99_CORDOP_TYPE || pero.tipPero==TIP_PERO.t98_CORRECT_TYPE)		this.schet.korekcii.Dobavi(pero);

			this.schet.SmetniSumi();
			PokajiPera();
			this.cbUdr.SelectedIndex = -1;
		}


		/// <summary>
		/// Same code-to-selection path as cbNach_KeyDown, on the deduction side; the error message
		/// also shows the typed code.
		/// </summary>
		private void cbUdr_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down ||e.KeyCode == Keys.Up)
			{
				e.Handled = true;
				if(this.cbUdr.Text == "")		return;

				int i;
				string str;
				
				if(this.cbUdr.Text.Contains("."))
					str = this.cbUdr.Text.Remove(cbUdr.Text.IndexOf('.'));
				else
					str = this.cbUdr.Text;

				if(!int.TryParse(str, out i))
				{
					MessageBox.Show(this, "Невалиден код на перо!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				Pero temp = new Pero(i, false);

				if(temp.peroId < 1)
				{
					MessageBox.Show(this, "Несъществуващ код на перо - " + i.ToString() +"!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				this.cbUdr.SelectedIndex = this.cbUdr.FindStringExact(temp.ToString());

			}
		}


		/// <summary>
		/// Steps to the previous employee and reloads. When dismissed staff are hidden, it keeps
		/// stepping back until it reaches one who is not dismissed in the working month, or index
		/// 0.
		/// </summary>
		private void bPredishen_Click(object sender, System.EventArgs e)
		{
			if(Global.CurrentKadIx > 0)
			{
                if (Global.appSettings.pokajiUvolneni > 0)
                    Global.CurrentKadIx--;
                else
                {
                    int prm = 0;
                    // prm counts the usable employees found, so the loop stops at the first one.
                    while (prm < 1 && Global.CurrentKadIx > 0)
                    {
                        Global.CurrentKadIx--;
                        if (!KadarCollection.IsUvo((long)Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec))
                            prm++;
                    }
                }

                this.ZarediDanni();
			}
		}

		/// <summary>
		/// Mirror of bPredishen_Click: it steps forward, skipping dismissed staff when they are
		/// hidden, and stops at the last index.
		/// </summary>
		private void bSledvasht_Click(object sender, System.EventArgs e)
		{
			if(Global.CurrentKadIx<Global.kadList.Count-1)
			{
                if (Global.appSettings.pokajiUvolneni > 0)
                    Global.CurrentKadIx++;
                else
                {
                    int prm = 0;
                    while (prm < 1 && Global.CurrentKadIx < Global.kadList.Count-1)
                    {
                        Global.CurrentKadIx++;
                        if (!KadarCollection.IsUvo((long)Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec))
                            prm++;
                    }
                }

				this.ZarediDanni();
			}
		}


		/// <summary>
		/// Only rbSumi is wired, but it fires both when it is checked and when rbDanni takes the
		/// check, so either switch redraws the lists.
		/// </summary>
		private void rbSumi_CheckedChanged(object sender, System.EventArgs e)
		{
			// The top rows are kept so switching between sums and data does not scroll the lists.
			int i = lbNach.TopIndex;
			int j = lbUdr.TopIndex;
			PokajiPera();
			lbNach.TopIndex = i;
			lbUdr.TopIndex = j;
		}

		#endregion

		/// <summary>
		/// Deletes the selected rows of one list. Absences lose the chosen entry and its days in
		/// the attendance string. Corrections are removed together with any twin entry. Ordinary
		/// items are deleted from the database first and then from memory. If the period is then
		/// left empty and is not the first one, the user may delete the whole period.
		/// </summary>
		private void bIztrii_Click(object sender, System.EventArgs e)
		{
			// The Delete key reaches this method directly through lb_KeyUp, so the button state is
			// checked here.
			if(bIztrii.Enabled == false)		return;

			if(this.lbNach.SelectedIndex == -1 && this.lbUdr.SelectedIndex == -1)
			{
				MessageBox.Show(this, "Не сте избрали перо!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			ListBox lb;
			// The two lists clear each other's selection, so at most one of them holds selected
			// rows.
			if(this.lbNach.SelectedIndex == -1)		lb = this.lbUdr;
			else									lb = this.lbNach;

			// The list items are not redrawn until the end of the method, so this selection stays
			// stable while the loop deletes from schet.
			ListBox.SelectedObjectCollection soc = lb.SelectedItems;

			
			for (int i = 0; i < soc.Count; i++)
			{

				SchetPero sp = (SchetPero)soc[i];

				if(sp.pero.IsOtsastvie())
				{
					byte ix=0;
					// ix counts the earlier rows with the same code, so the selected row maps to
					// the ix-th entry of that absence's own list.
					for (int j = 0; j < lb.Items.IndexOf(soc[i]); j++)
					{
						if(((SchetPero)lb.Items[j]).pero.kodPero == sp.pero.kodPero)
							ix++;
					}

					// lb==lbNach passes the side flag, so the absence is found on the side whose
					// list the row came from.
					Otsastvie os = (Otsastvie)schet.otsastviq[sp.pero.kodPero, lb==lbNach];

					// Clamps the absence to the working month: a start before the month gives day
					// 1 and an end after it gives the last day, so an absence from the 25th of the
					// previous month to the 5th clears days 1 to 5.
					int denOt = os[ix].otData < schet.rabMesec ? 1 : os[ix].otData.Day;

					int denDo = os[ix].doData > (new DateTime(schet.rabMesec.Year, schet.rabMesec.Month,
						DateTime.DaysInMonth(schet.rabMesec.Year, schet.rabMesec.Month))) ?
						DateTime.DaysInMonth(schet.rabMesec.Year, schet.rabMesec.Month) :
						os[ix].doData.Day;

					// With no ZapazvaneIstoriq setting, or with "False", the entry is dropped and
					// the stored record updated; otherwise the record is deleted and written again
					// without the entry.
					if (Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.ZapazvaneIstoriq.ToString()] == null ||
						Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.ZapazvaneIstoriq.ToString()].Value == "False")
					{
						os.otsastviq.RemoveAt(ix);
						schet.otsastviq[sp.pero.kodPero, lb==lbNach].ObnoviDB(null);
					}
					else
					{
						// In the history branch the stored record is deleted, the entry is removed
						// in memory, and the record is inserted again without it.
						os.IztriiDB(null);
						os.otsastviq.RemoveAt(ix);
						os.DobaviDB(null);
					}

					schet.otsastviq = schet.otsastviq;
                    // otraboteniDni holds one ';'-separated slot per day, and slot k is day k+1,
                    // so the code is removed only from the days the absence covered.
                    string[] ottmp = schet.ownerKad.otraboteniDni.Split(';');
					// For an absence from the 3rd to the 5th, k runs over 2, 3 and 4, which are
					// the slots of days 3 to 5.
					for (int k = denOt-1; k < denDo; k++ )
                        ottmp[k] = ottmp[k].Replace(sp.pero.kodPero.ToString(), "");

					// The edited slots are joined back through Grafik.MasivKamString and stored on
					// the employee with SetOtrDni.
					schet.ownerKad.SetOtrDni(Grafik.MasivKamString(ottmp));
				}
				else			// ne e otsastvie
				{
					if(sp.pero.IsKorekciq())
					{
						Pero kor = sp.pero;

						// The correction is removed from korekcii only when its database delete
						// succeeds.
						if(kor.IztriiDB(null))
						{
							schet.korekcii.IztriiPoStoinost(kor);

							if(kor.tipPero==TIP_PERO.t99_CORDOP_TYPE)
							{
								// A correction of a kind 3 item also has a twin with the opposite
								// korNach, which is removed the same way.
								if(Pero.NachUdr(((Tip99)kor).korPero.tipPero)==3)
								{
									((Tip99)kor).korNach = !((Tip99)kor).korNach;
									schet.korekcii.IztriiPoStoinost(kor);
								}
							}
							else if((kor.tipPero==TIP_PERO.t98_CORRECT_TYPE))
							{
								if(Pero.NachUdr(((Tip98)kor).korPero.tipPero)==3)
								{
									((Tip98)kor).korNach = !((Tip98)kor).korNach;
									schet.korekcii.IztriiPoStoinost(kor);
								}
							}
						}
					}
					else	// ne e otsastvie i ne e korekciq
					{
						// Items leave memory only when the database delete succeeds, so the two
						// stay in step.
						if( schet.pera.SadarjaPero(sp.pero) && sp.pero.IztriiDB(null))
						{
							// Items of kind 3 live on both sides; flipping nachislenie removes the
							// twin entry on the other side as well.
							if(Pero.NachUdr(sp.pero.tipPero)==3)
							{
								schet.pera.IztriiPoStoinost(sp.pero);
								sp.pero.nachislenie = !sp.pero.nachislenie;
								schet.pera.IztriiPoStoinost(sp.pero);
							}
							else
							{
								schet.pera.IztriiPoStoinost(sp.pero);
							}

							// For income tax and Bezk items, the user may also delete the same
							// code in every other period. Each copy leaves memory only when its
							// own database delete succeeds.
							if(Global.kad.schet.Count>1)
							{
								if(sp.pero.IsDOD() || sp.pero.IsBezk())
								{
									if(MessageBox.Show(this, "Искате ли перото " + sp.pero.palnoIme + " да бъде изтрито и от другите периоди?",
										"Изтриване на перо", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
									{
										for (int j = 0; j < Global.kad.schet.Count; j++)
										{
											if(Global.kad.schet[j].pera[sp.pero.kodPero, sp.pero.nachislenie]!=null)
											{
												if(Global.kad.schet[j].pera[sp.pero.kodPero, sp.pero.nachislenie].IztriiDB(null))
													Global.kad.schet[j].pera.IztriiPoStoinost(sp.pero);
											}
										}
									}
								}
							}

                            // Deleting the deduction whose code is set in NastroikiMinusi may also
                            // delete the matching overcharged sum, found by employee, month and
                            // amount; an open FrmNadvzetiSumi is redrawn to show it.
                            if (!sp.pero.nachislenie && sp.pero.kodPero == new FrmNadvzetiSumi.NastroikiMinusi().kodPero && MessageBox.Show(this, "Искате ли да изтриете съответстваща надвзета сума ако има такава?", "Изтриване на възстановен минус", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                new Minus((int)Global.kad.kadID, Global.rabMesec, sp.pero.sumaPero, Minus.TipMinus.VazstanovenaSumaVed, "").IztriiDB();
                                if (Application.OpenForms["FrmNadvzetiSumi"] != null)
                                    Application.OpenForms["FrmNadvzetiSumi"].Refresh();
                            }
						}
					}
				}
			}

			// The first period (index 0) is never offered for deletion, even when it is empty.
			if(schet.pera.Count == 0 && schet.ixClSchetovodna > 0)
			{
				if(MessageBox.Show(this, "Изтрихте всички пера за този период от счетоводната информация.\nИскате ли да изтриете периода?",
					this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					if(schet.IztriiPromenena(null))
					{
						// After the removal, the previous entry becomes the shown period.
						int i = cbPeriod.SelectedIndex - 1;
						cbPeriod.Items.RemoveAt(cbPeriod.SelectedIndex);
						// bInit stops cbPeriod_SelectedIndexChanged from running, because schet is
						// set directly on the next line.
						bInit = true;
						cbPeriod.SelectedIndex = i;
						bInit = false;
						schet = schet.ownerKad.schet[i];

						// With one period left, choosing a period and the cumulative view are
						// turned off, as in ZarediDanni.
						if(cbPeriod.Items.Count == 1)
						{
							cbPeriod.Enabled = false;
							ckbObstaSchet.Enabled = false;
						}
					}
				}
			}

			// Runs even when nothing was deleted, so the lists always match schet after the
			// method.
			schet.SmetniSumi();
			PokajiPera();
		}

		/// <summary>
		/// The -1 guard stops the two selection handlers from calling each other in a loop when
		/// each clears the other list.
		/// </summary>
		private void lbNach_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lbNach.SelectedIndex == -1)		return;

			lbUdr.SelectedIndex = -1;
		}

		private void lbUdr_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lbUdr.SelectedIndex == -1)		return;

			lbNach.SelectedIndex = -1;

		}

		/// <summary>
		/// Opens the edit dialog for the accrual row under the selection and redraws the lists
		/// without moving their scroll positions.
		/// </summary>
		private void lbNach_DoubleClick(object sender, System.EventArgs e)
		{
			// The cumulative view cannot be edited, so double-click does nothing there.
			if(lbNach.SelectedIndex == -1 || schet.obsta)		return;

			// For absences the row's item is replaced below by the period's absence collection,
			// because the dialog edits one entry of that collection.
			Pero pero = ((SchetPero)lbNach.SelectedItem).pero;

			if(pero.IsOtsastvie())
			{
				// The item code is read from the first three characters of the row text, so "  7
				// ..." gives 7; the row layout must keep the code there.
				pero = schet.otsastviq[Int32.Parse(lbNach.SelectedItem.ToString().Remove(3).Trim()), true];

				// ix counts the earlier rows with the same code. It then moves past entries whose
				// dniSchet is 0, so it lands on an entry with counted days.
				byte ix=0;
				for (int i = 0; i < lbNach.SelectedIndex; i++)
				{
					if(Int32.Parse(lbNach.Items[i].ToString().Remove(3).Trim()) == pero.kodPero)
						ix++;
				}
				while(((Otsastvie)pero)[ix].dniSchet == 0)		ix++;

				if(((Otsastvie)pero).PokajiDialog(((Otsastvie)pero).otsastviq[ix], this) == DialogResult.OK)
				{
					this.schet.SmetniSumi();

					// The top rows are saved before PokajiPera clears the lists and restored
					// afterwards.
					int TopIndex = this.lbNach.TopIndex;
					int TopIndex2 = this.lbUdr.TopIndex;

					PokajiPera();

					this.lbNach.TopIndex = TopIndex;
					this.lbUdr.TopIndex = TopIndex2;
				}
			}
			else
			{
				if(pero.PokajiDialog(this) == DialogResult.OK)
				{
					this.schet.SmetniSumi();

					int TopIndex = this.lbNach.TopIndex;
					int TopIndex2 = this.lbUdr.TopIndex;

					PokajiPera();

					this.lbNach.TopIndex = TopIndex;
					this.lbUdr.TopIndex = TopIndex2;
				}
			}
		}

		/// <summary>
		/// Deduction rows have no absence branch; every row opens its item's own dialog.
		/// </summary>
		private void lbUdr_DoubleClick(object sender, System.EventArgs e)
		{
			if(lbUdr.SelectedIndex == -1 || schet.obsta)	return;

			Pero pero = ((SchetPero)lbUdr.SelectedItem).pero;

			if(pero.PokajiDialog(this) == DialogResult.OK)
			{
				this.schet.SmetniSumi();

				int TopIndex = this.lbNach.TopIndex;
				int TopIndex2 = this.lbUdr.TopIndex;

				PokajiPera();

				this.lbNach.TopIndex = TopIndex;
				this.lbUdr.TopIndex = TopIndex2;
			}
		}


		/// <summary>
		/// Shared by the four filter radio buttons. The unchecked button fires too, so the list is
		/// redrawn only for the checked one, which stops a double redraw.
		/// </summary>
		private void rbPeraVsichki_CheckedChanged(object sender, System.EventArgs e)
		{
			if(((RadioButton)sender).Checked)
			{
				PokajiPera();
			}
		}

		/// <summary>
		/// Shows the current employee's old sums in a modal window; nothing is reloaded afterwards.
		/// </summary>
		private void bStariSumi_Click(object sender, System.EventArgs e)
		{
			FrmStariSumi f = new FrmStariSumi(Global.kad.stariSumi);

			f.ShowDialog();
		}


		/// <summary>
		/// Delete removes the selected rows and Enter opens the editor of the list that has focus.
		/// </summary>
		private void lb_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Delete: 
					bIztrii_Click(sender, e);
					break;
				case Keys.Enter:
					// Dispatch goes by control Name, so renaming lbNach sends Enter to the
					// deductions handler.
					if(((ListBox)sender).Name == "lbNach")
						lbNach_DoubleClick(sender, e);
					else
						lbUdr_DoubleClick(sender, e);
					break;

			}
		}


		/// <summary>
		/// Switches between a single period and the running totals while keeping the same list
		/// index. bInit keeps the period handler quiet, and schet is assigned directly.
		/// </summary>
		private void ckbObstaSchet_CheckedChanged(object sender, System.EventArgs e)
		{
			// A null schet means ZarediDanni is changing the checkbox itself, so nothing is
			// rebuilt.
			if(schet == null)		return;
			
			int i;

			if(!this.ckbObstaSchet.Checked)
			{
				// The index carries over because both list modes have one entry per period.
				i = this.cbPeriod.SelectedIndex;

				this.ckbObstaSchet.Text = "Данни за периода";
				this.lOtDo.Text = "От:";
				this.PopalniPeriodi(true);
				// bInit stops cbPeriod_SelectedIndexChanged from running; schet is set explicitly
				// below.
				this.bInit = true;
				this.cbPeriod.SelectedIndex = i;
				this.bInit = false;
				this.rbDanni.Enabled = true;
				// Back in period mode these need the same right as in ZarediDanni.
				this.bIztrii.Enabled = this.bShablon.Enabled = this.bGrupa.Enabled = Global.prava.schetRedak &&
					(!(Global.rabMesec < Global.tekMesec) || !Global.promBaziRMesec.izvajdaneKorekcii);

				// The period is taken from ownerKad's list, which works even while schet still
				// holds a cumulative object.
				this.schet = this.schet.ownerKad.schet[i];
				this.schet.SmetniSumi();
				this.PokajiPera();
			}
			else
			{
				i = this.cbPeriod.SelectedIndex;

				this.ckbObstaSchet.Text = "Общи суми от началото на месеца";
				this.lOtDo.Text = "До:";
				this.PopalniPeriodi(false);
				this.bInit = true;
				this.cbPeriod.SelectedIndex = i;
				this.bInit = false;
				// The cumulative view is read-only: only sums are shown and deleting, templates
				// and group entry are off.
				this.rbSumi.Checked = true;
				this.rbDanni.Enabled = false;
				this.bIztrii.Enabled = false;
				this.bShablon.Enabled = false;
				this.bGrupa.Enabled = false;

				// The totals are built from the period shown before the switch, which sits at the
				// same index as the new "to" entry.
				this.schet = this.schet.SazdaiObsta();
				this.schet.SmetniSumi();
				this.PokajiPera();

			}
		}

		/// <summary>
		/// Activated also fires after dialogs opened from this form close, so their changes appear
		/// without a manual reload.
		/// </summary>
		private void FrmSchetovodna_Activated(object sender, System.EventArgs e)
		{
			// Runs every time the form is activated, so returning from another window reloads the
			// employee and resets the chosen period.
			ZarediDanni();
		}

		/// <summary>
		/// Opens the shared search dialog and moves to the chosen employee.
		/// </summary>
		private void bTyrsene_Click(object sender, System.EventArgs e)
		{

			if(Global.frmTyrsene.ShowDialog() != DialogResult.OK)
				return;

			// An ID not in the list gives -1 and leaves the current employee in place.
			int i = Global.kadList.IndexOf(Global.frmTyrsene.newKadID);

			// IndexOf returns -1 for an unknown ID, which fails the check and leaves the current
			// employee shown.
			if(i >=0 && i < Global.kadList.Count)
			{
				Global.CurrentKadIx = i;
				this.ZarediDanni();
			}
		}

		/// <summary>
		/// Change-from-date is allowed only in period mode; in the cumulative view the controls
		/// stay off.
		/// </summary>
		private void ckbPromqna_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ckbObstaSchet.Checked == false && ckbPromqna.Checked)
			{
				this.cbDenPromqna.Enabled = this.bPromqna.Enabled =  true;
				this.cbDenPromqna.Items.Clear();
				// Offers days from the day after the period start to the period end, so the split
				// always falls inside the period: a period from the 1st to the 30th offers 2 to
				// 30.
				for (int i = (this.schet.otDen + 1); i <= this.schet.doData.Day; i++)
					this.cbDenPromqna.Items.Add(i.ToString());
			}
			else
				this.cbDenPromqna.Enabled = this.bPromqna.Enabled = false;
		}

		/// <summary>
		/// Splits the shown period at the chosen day, then rebuilds the period list in "from" mode
		/// and selects the period that starts on that day.
		/// </summary>
		private void bPromqna_Click(object sender, System.EventArgs e)
		{
			int den=0;
			// The day must parse and lie from 2 to the number of days in the working month; in a
			// 30-day month, 1 and 31 are refused.
			if(!int.TryParse(this.cbDenPromqna.Text, out den) || den < 2 || den > DateTime.DaysInMonth(schet.rabMesec.Year, schet.rabMesec.Month))
			{
				MessageBox.Show(this, "Избрали сте невалиден ден за промяната!", "Промяна на счетоводна информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(MessageBox.Show(this, "Сигурни ли сте, че искате да промените счетоводната информация от " + new DateTime(schet.rabMesec.Year, schet.rabMesec.Month, den).ToString("dd.MM.yyyyг.") + "?", "Промяна на счетоводна информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			// The split is made only after the user confirms the exact date.
			this.schet.Promqna(den);

			this.ckbPromqna.Checked = false;

			// The new start date exists only in "from" mode: unticking rebuilds the list through
			// its handler, otherwise it is rebuilt here.
			if(this.ckbObstaSchet.Checked)
				this.ckbObstaSchet.Checked = false;
			else
				this.PopalniPeriodi(true);

			// The text must match the format used by PopalniPeriodi, or nothing is selected.
			cbPeriod.SelectedItem = new DateTime(schet.rabMesec.Year, schet.rabMesec.Month, den).ToString("dd-MM-yyyyг.");
			
			// Both controls are turned on even if a single period had left them off.
			cbPeriod.Enabled = true;
			ckbObstaSchet.Enabled = true;
		}

		/// <summary>
		/// Loads the period, or the totals up to it, for the selected index, sets the window title
		/// for dismissed staff, shows the employee header and draws the lists.
		/// </summary>
		private void cbPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbPeriod.SelectedIndex == -1 || bInit)		return;


			// Period mode uses the index directly; cumulative mode builds totals up to the period
			// at that index.
			if(!this.ckbObstaSchet.Checked)
				schet = schet.ownerKad.schet[cbPeriod.SelectedIndex];
			else
				schet = schet.ownerKad.schet[cbPeriod.SelectedIndex].SazdaiObsta();

			// Number and name are taken as of the period start, while the position uses the period
			// end.
			data = schet.otData;
			// Dismissal is checked over the period's start and end days, as in ZarediDanni.
			if(Global.kad.IsUvo(schet.otDen, schet.doData.Day))
			{
                // pol 2 picks the feminine form of "dismissed" for the title.
                if (Global.kad[data].pol == 2)
                    this.Text = "Счетоводна информация - (Уволненa)";
                else
				    this.Text = "Счетоводна информация (Уволнен)";
			}
			else
				this.Text = "Счетоводна информация";

			// Must follow the assignment of data, because the header reads the employee record as
			// of that date.
			PokajiDanniSlujitel();

			schet.SmetniSumi();
			PokajiPera();
		}

		/// <summary>
		/// Gathers the selected rows of both lists that are stored in pera and opens group entry
		/// for them. Afterwards it reloads the employee with a wait cursor.
		/// </summary>
		private void bGrupa_Click(object sender, System.EventArgs e)
		{
			PeroCollection pc = new PeroCollection();

			Pero pero;

			if(this.lbNach.SelectedItems.Count > 0)
			{
				// Only items stored in pera are collected; absences and corrections give null from
				// this lookup and are skipped.
				for (int i = 0; i < lbNach.SelectedItems.Count; i++)
				{
					// The code is read from the first three characters of the row text, as in
					// lbNach_DoubleClick.
					pero = schet.pera[Int32.Parse(lbNach.SelectedItems[i].ToString().Remove(3).Trim()), true];
					if(pero != null)
						pc.Dobavi(pero);
				}
			}

			if(this.lbUdr.SelectedItems.Count > 0)
			{
				for (int i = 0; i < lbUdr.SelectedItems.Count; i++)
				{
					pero = schet.pera[Int32.Parse(lbUdr.SelectedItems[i].ToString().Remove(3).Trim()), false];
					if(pero != null)
						pc.Dobavi(pero);
				}
			}

			// If nothing qualifies, no dialog opens and nothing is reloaded.
			if(pc.Count > 0)
			{
				new FrmGrupaVavejdane(pc).ShowDialog(this);
				this.Cursor = Cursors.WaitCursor;
				Global.CurrentKadIx = Global.CurrentKadIx;
				ZarediDanni();
				this.Cursor = Cursors.Default;
			}

		}

		/// <summary>
		/// Optionally saves the selected rows as a template, then applies a chosen template to the
		/// shown period. It asks before going on when the insured kind or the birth-year group does
		/// not match, and for each code the period already holds.
		/// </summary>
		private void bShablon_Click(object sender, System.EventArgs e)
		{
			// With more than one row selected in either list, the user may first save those rows
			// as a new template.
			if(lbNach.SelectedItems.Count > 1 || lbUdr.SelectedItems.Count > 1)
			{
				if(MessageBox.Show(this, "Искате ли да генерирате шаблон за избраните пера?", "Шаблони - счетоводна", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					PeroCollection pc = new PeroCollection();
					foreach (SchetPero item in lbNach.SelectedItems)
					{
						pc.Dobavi(item.pero);
					}
					foreach (SchetPero item in this.lbUdr.SelectedItems)
					{
						pc.Dobavi(item.pero);
					}

					// The input box is placed at the centre of this form.
					string imeShablon = Interaction.InputBox("Име на шаблон:", "Въведете име за новия шаблон", "", this.Left + this.Width/2, this.Top + this.Height/2);

					// An empty name, also returned when the input box is cancelled, saves no
					// template.
					if(imeShablon != "")
					{
						// The template gets the employee's insured kind as of the period start and
						// the predi60 flag of Global.kad.
						GeneriraneShablon(imeShablon, Global.kad[data].VO, Global.kad.predi60, pc);
					}
				}
			}

			FrmShablonVO f = new FrmShablonVO(true);
			
			if(f.ShowDialog(this) != DialogResult.OK)	return;

			Shablon_VO shablon = f.izbranShablon;

            // The insured kind is read as of the period end; the user can still go on after the
            // warning.
            if(!shablon.vo.SadarjaVid(this.schet.ownerKad[this.schet.doData].VO) &&
                MessageBox.Show(this, "Избраният шаблон не е за вид осигурен " + this.schet.ownerKad[this.schet.doData].VO.id + "! Сигурни ли сте, че искате да добавите перата от този шаблон?", 
                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			// The birth date is taken from the employee record valid at the period end.
			DateTime rojden = schet.ownerKad[schet.doData].RojdenaData;

			// Predi60 templates are meant for people born before 1960 and Sled60 for those born in
			// 1960 or later; a mismatch asks before going on.
			if( (rojden.Year > 1959 && shablon.rodeni == FilterRodeni.predi60) ||
				(rojden.Year < 1960 && shablon.rodeni == FilterRodeni.sled59))
				if(MessageBox.Show(this, "Избраният шаблон е за родени " + (
                    shablon.rodeni==FilterRodeni.predi60 ? "преди 1960г.!" : "след 1959г.!") + " Сигурни ли сте, че искате да добавите перата от този шаблон?",
            		    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				return;

			// Template items are worked on through a new collection built from the template's pera
			// and are then bound to this period one by one.
			PeroCollection pc_temp = new PeroCollection(shablon.pera, true);
			
			for (int i = 0; i < pc_temp.Count; i++)
			{
				if(schet.pera[pc_temp[i].kodPero, pc_temp[i].nachislenie] != null)
				{
					switch(MessageBox.Show(this, "В счетоводната информация вече присъства перо '" + pc_temp[i].palnoIme + "'! Искате ли да го припокриете?",
						this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
					{
						// Cancel sets i to Count, which ends the loop; items already applied stay.
						case DialogResult.Cancel: i = pc_temp.Count; break;
						case DialogResult.No: break;
						case DialogResult.Yes:
							// Yes replaces the stored item with the template's, binds it to this
							// period and updates its database record.
							schet.pera[pc_temp[i].kodPero, pc_temp[i].nachislenie] = pc_temp[i];
							pc_temp[i].schetovodna = this.schet;
							pc_temp[i].ObnoviDB(null);
							break;
					}
				}
				else
				{
					pc_temp[i].schetovodna = this.schet;
					// A new item joins the period only if the database insert succeeds.
					if(pc_temp[i].DobaviDB(null))
						schet.pera.Dobavi(pc_temp[i]);
				}
			}
			schet.SmetniSumi();
			PokajiPera();
		}

		/// <summary>
		/// Builds a template for one insured kind and one birth-year group in the working month and
		/// writes it with DobaviDB; the result of the write is not checked here.
		/// </summary>
		private void GeneriraneShablon(string imeShablon, Vid_osiguren vo, bool predi60, PeroCollection pera)
		{
			VOCollection voc = new VOCollection(false);
			voc.Dobavi(vo);

			Shablon_VO shablon = new Shablon_VO(imeShablon, predi60 ? FilterRodeni.predi60 : FilterRodeni.sled59, voc, pera, Global.rabMesec);

			shablon.DobaviDB(null);
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form before the focused control. PageUp and
		/// PageDown step like the arrow buttons. With Ctrl they jump to the first or last employee,
		/// skipping dismissed staff when they are hidden.
		/// </summary>
		private void FrmSchetovodna_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.PageUp)
			{
				// The arrow button is enabled only if a usable employee lies that way, so the loop
				// below always stops.
				if(bPredishen.Enabled == false)		return;

				if(e.Modifiers != Keys.Control)
					this.bPredishen_Click(sender, e);
				else
				{
					if(Global.CurrentKadIx > 0)
					{
						Global.CurrentKadIx = 0;
                        if (Global.appSettings.pokajiUvolneni == 0)
                        {
                            // Moves forward from index 0 past dismissed staff; the guard on
                            // bPredishen.Enabled above means one who is not dismissed exists.
                            while (KadarCollection.IsUvo((long)Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec))
                            {
                                Global.CurrentKadIx++;
                            }
                        }

						ZarediDanni();
						e.Handled = true;
					}
				}
			}
			else if(e.KeyCode == Keys.PageDown)
			{
				if(bSledvasht.Enabled == false)		return;

				if(e.Modifiers != Keys.Control)
					this.bSledvasht_Click(sender, e);
				else
				{
					if(Global.CurrentKadIx < Global.kadList.Count-1)
					{
						Global.CurrentKadIx = Global.kadList.Count-1;
                        if (Global.appSettings.pokajiUvolneni == 0)
                        {
                            // Moves back from the last index past dismissed staff; the guard on
                            // bSledvasht.Enabled means one who is not dismissed exists.
                            while (Zaplati.ZPClasses.KadarCollection.IsUvo((long)Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec))
                            {
                                Global.CurrentKadIx--;
                            }
                        }
						ZarediDanni();
						e.Handled = true;
					}
				}

			}
		}

		/// <summary>
		/// Opens the same help file and topic that the help provider uses for F1 on this form.
		/// </summary>
		private void bHelp_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp (this, hlpSchetovodna.HelpNamespace, HelpNavigator.TopicId, "30");
		}

		#region Refresh
		/// <summary>
		/// Other code can call Refresh on open forms; the base repaint always happens.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh ();
			// Reloads only while Global.bOpresniFormi is set.
			if(Global.bOpresniFormi)	ZarediDanni();
		}
		#endregion

		#region ToolTips

		/// <summary>
		/// Hover tooltips: moving the mouse starts a timer, and its tick shows the hidden text of
		/// the row under the cursor.
		/// </summary>
		private void lbNach_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Start does not restart a running timer, so the tip shows once the interval passes
			// after the first move; Tick stops it.
			timerHoverNach.Start();
		}

		private void lbNach_MouseLeave(object sender, System.EventArgs e)
		{
			// Stopping the timer as well as hiding the tip keeps a pending tick from showing it
			// after the mouse has left.
			ttPeroDanni.Hide(lbNach);
			timerHoverNach.Stop();
		}

		private void timerHover_Tick(object sender, System.EventArgs e)
		{
			// Uses the current cursor position, so the tip follows the row under the mouse when
			// the timer fires, not where it started.
			Point p = lbNach.PointToClient(Cursor.Position);
			
			int v = lbNach.IndexFromPoint(p);

			// IndexFromPoint gives -1 below the last row. The timer is left running, so the check
			// repeats on the next tick.
			if(v < 0 || v >= this.lbNach.Items.Count)
				return;

			this.ttPeroDanni.Show(((SchetPero)this.lbNach.Items[v]).drugText, this.lbNach,
				new Point(p.X+5,p.Y+5));

			timerHoverNach.Stop();
		}

		private void lbUdr_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			timerHoverUdr.Start();
		}

		/// <summary>
		/// Same as lbNach_MouseLeave, for the deduction list and its own timer.
		/// </summary>
		private void lbUdr_MouseLeave(object sender, System.EventArgs e)
		{
			ttPeroDanni.Hide(lbUdr);
			timerHoverUdr.Stop();
		}
		
		private void timerHoverUdr_Tick(object sender, System.EventArgs e)
		{
			// timerHoverUdr has no Interval set in the designer, so it uses the Timer default of
			// 100 ms, while the accruals timer uses 300 ms.
			Point p = lbUdr.PointToClient(Cursor.Position);
			
			int v = lbUdr.IndexFromPoint(p);

			if(v < 0 || v >= this.lbUdr.Items.Count)
				return;

			this.ttPeroDanni.Show(((SchetPero)this.lbUdr.Items[v]).drugText, this.lbUdr,
				new Point(p.X+5,p.Y+5));

			timerHoverUdr.Stop();
		}

		#endregion
	}

}
