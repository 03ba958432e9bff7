using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Zaplati
{
	public partial class FrmKadri : System.Windows.Forms.Form
	{
		private void InitializeComponent()
		{
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label lDosieNa;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Label label10;
            System.Windows.Forms.Label label11;
            System.Windows.Forms.Label label12;
            System.Windows.Forms.Label label13;
            System.Windows.Forms.Label label14;
            System.Windows.Forms.Label label15;
            System.Windows.Forms.Label label16;
            System.Windows.Forms.Label label18;
            System.Windows.Forms.Label label20;
            System.Windows.Forms.Label label21;
            System.Windows.Forms.Label label22;
            System.Windows.Forms.Label label23;
            System.Windows.Forms.Label label24;
            System.Windows.Forms.Label label25;
            System.Windows.Forms.Label label26;
            System.Windows.Forms.Label label27;
            System.Windows.Forms.Label label28;
            System.Windows.Forms.Label label29;
            System.Windows.Forms.Label label30;
            System.Windows.Forms.Label label31;
            System.Windows.Forms.Label label32;
            System.Windows.Forms.Label label33;
            System.Windows.Forms.Label label34;
            System.Windows.Forms.Label label35;
            System.Windows.Forms.Label label36;
            System.Windows.Forms.Label label37;
            System.Windows.Forms.Label label39;
            System.Windows.Forms.Label label40;
            System.Windows.Forms.Label label41;
            System.Windows.Forms.Label label42;
            System.Windows.Forms.Label label43;
            System.Windows.Forms.Label label44;
            System.Windows.Forms.Label label45;
            System.Windows.Forms.Label label46;
            System.Windows.Forms.Label label47;
            System.Windows.Forms.Label label48;
            System.Windows.Forms.Label label49;
            System.Windows.Forms.Label label51;
            System.Windows.Forms.Label label52;
            System.Windows.Forms.Label label50;
            System.Windows.Forms.Label label53;
            System.Windows.Forms.Label label54;
            System.Windows.Forms.Label label55;
            System.Windows.Forms.Label label56;
            System.Windows.Forms.Label label57;
            System.Windows.Forms.Label label58;
            System.Windows.Forms.Label label59;
            System.Windows.Forms.Label label61;
            System.Windows.Forms.Label label60;
            System.Windows.Forms.Label lIBAN;
            System.Windows.Forms.Label label62;
            System.Windows.Forms.Label label63;
            System.Windows.Forms.Label label64;
            System.Windows.Forms.Label label65;
            System.Windows.Forms.Label label66;
            System.Windows.Forms.Label label67;
            System.Windows.Forms.Label label68;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label19;
            this.TabCKadri = new System.Windows.Forms.TabControl();
            this.TabPLichniDanni = new System.Windows.Forms.TabPage();
            this.edtpRD = new custKalendar.Edit_DateTimePicker();
            this.edtpLKIzd = new custKalendar.Edit_DateTimePicker();
            this.bChange = new System.Windows.Forms.Button();
            this.eNasm = new System.Windows.Forms.TextBox();
            this.eRaion = new System.Windows.Forms.TextBox();
            this.eObstina = new System.Windows.Forms.TextBox();
            this.eOblast = new System.Windows.Forms.TextBox();
            this.eObrazovanie = new System.Windows.Forms.TextBox();
            this.eAdresChujb = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cbStrana = new System.Windows.Forms.ComboBox();
            this.eAdres = new System.Windows.Forms.TextBox();
            this.eEmail = new System.Windows.Forms.TextBox();
            this.ePK = new System.Windows.Forms.TextBox();
            this.cbPol = new System.Windows.Forms.ComboBox();
            this.eLKOt = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.eLKN = new System.Windows.Forms.TextBox();
            this.ckbEgn = new System.Windows.Forms.CheckBox();
            this.eEgn = new System.Windows.Forms.TextBox();
            this.TabPSlujDanni = new System.Windows.Forms.TabPage();
            this.eOID = new System.Windows.Forms.TextBox();
            this.eNKID = new System.Windows.Forms.TextBox();
            this.eNKPD = new System.Windows.Forms.TextBox();
            this.eUvo = new System.Windows.Forms.TextBox();
            this.eNaz = new System.Windows.Forms.TextBox();
            this.bNazUvo = new System.Windows.Forms.Button();
            this.ckbBezSO = new System.Windows.Forms.CheckBox();
            this.bUvoOsn = new System.Windows.Forms.Button();
            this.ePalenRabDen = new System.Windows.Forms.TextBox();
            this.cbUvoOsn = new System.Windows.Forms.ComboBox();
            this.cbSysZap = new System.Windows.Forms.ComboBox();
            this.eRabDen = new System.Windows.Forms.TextBox();
            this.bGrafik = new System.Windows.Forms.Button();
            this.cbKvGrupa = new System.Windows.Forms.ComboBox();
            this.cbGVD = new System.Windows.Forms.ComboBox();
            this.cbGVO = new System.Windows.Forms.ComboBox();
            this.cbVO = new System.Windows.Forms.ComboBox();
            this.cbKlasove = new System.Windows.Forms.ComboBox();
            this.eProekt = new System.Windows.Forms.TextBox();
            this.TabPRazpS = new System.Windows.Forms.TabPage();
            this.eBelejka = new System.Windows.Forms.TextBox();
            this.ckbNoiDekl = new System.Windows.Forms.CheckBox();
            this.eBic = new System.Windows.Forms.TextBox();
            this.eNoiIBAN = new System.Windows.Forms.TextBox();
            this.eIBAN = new System.Windows.Forms.TextBox();
            this.TabPStaj = new System.Windows.Forms.TabPage();
            this.bRaznesiStaj = new System.Windows.Forms.Button();
            this.eTrStajSysDen = new System.Windows.Forms.TextBox();
            this.eTrStajSysMes = new System.Windows.Forms.TextBox();
            this.eTrStajPredprDen = new System.Windows.Forms.TextBox();
            this.eTrStajPredprMes = new System.Windows.Forms.TextBox();
            this.eTrStajKlasDen = new System.Windows.Forms.TextBox();
            this.eTrStajKlasMes = new System.Windows.Forms.TextBox();
            this.eOsStajChas = new System.Windows.Forms.TextBox();
            this.eOsStajDen = new System.Windows.Forms.TextBox();
            this.eOsStajMes = new System.Windows.Forms.TextBox();
            this.eOsStajPMes = new System.Windows.Forms.TextBox();
            this.eTrStajPMes = new System.Windows.Forms.TextBox();
            this.eTrStajPredprGod = new System.Windows.Forms.TextBox();
            this.eTrStajSysGod = new System.Windows.Forms.TextBox();
            this.eTrStajKlasGod = new System.Windows.Forms.TextBox();
            this.eOsStajGod = new System.Windows.Forms.TextBox();
            this.TabPDanniDog = new System.Windows.Forms.TabPage();
            this.edtpZapSrok = new custKalendar.Edit_DateTimePicker();
            this.edtpZapData = new custKalendar.Edit_DateTimePicker();
            this.edtpDopSporazData = new custKalendar.Edit_DateTimePicker();
            this.edtpDogSrok = new custKalendar.Edit_DateTimePicker();
            this.edtpDogData = new custKalendar.Edit_DateTimePicker();
            this.eDogOsn = new System.Windows.Forms.TextBox();
            this.eZapN = new System.Windows.Forms.TextBox();
            this.eDopSporazN = new System.Windows.Forms.TextBox();
            this.bDogOsn = new System.Windows.Forms.Button();
            this.eOTVazn = new System.Windows.Forms.TextBox();
            this.eDogN = new System.Windows.Forms.TextBox();
            this.eSlNo = new System.Windows.Forms.TextBox();
            this.eIme = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bDlajnost = new System.Windows.Forms.Button();
            this.sKadChanges = new System.Windows.Forms.Label();
            this.cbKadChanges = new System.Windows.Forms.ComboBox();
            this.eDlajnost = new System.Windows.Forms.TextBox();
            this.bZapazi = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bSledvasht = new System.Windows.Forms.Button();
            this.bPredishen = new System.Windows.Forms.Button();
            this.bTyrsene = new System.Windows.Forms.Button();
            this.bStariSumi = new System.Windows.Forms.Button();
            this.bNov = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.bRaznesi = new System.Windows.Forms.Button();
            this.bRaznesiKad = new System.Windows.Forms.Button();
            this.bLog = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            lDosieNa = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label15 = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            label18 = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            label21 = new System.Windows.Forms.Label();
            label22 = new System.Windows.Forms.Label();
            label23 = new System.Windows.Forms.Label();
            label24 = new System.Windows.Forms.Label();
            label25 = new System.Windows.Forms.Label();
            label26 = new System.Windows.Forms.Label();
            label27 = new System.Windows.Forms.Label();
            label28 = new System.Windows.Forms.Label();
            label29 = new System.Windows.Forms.Label();
            label30 = new System.Windows.Forms.Label();
            label31 = new System.Windows.Forms.Label();
            label32 = new System.Windows.Forms.Label();
            label33 = new System.Windows.Forms.Label();
            label34 = new System.Windows.Forms.Label();
            label35 = new System.Windows.Forms.Label();
            label36 = new System.Windows.Forms.Label();
            label37 = new System.Windows.Forms.Label();
            label39 = new System.Windows.Forms.Label();
            label40 = new System.Windows.Forms.Label();
            label41 = new System.Windows.Forms.Label();
            label42 = new System.Windows.Forms.Label();
            label43 = new System.Windows.Forms.Label();
            label44 = new System.Windows.Forms.Label();
            label45 = new System.Windows.Forms.Label();
            label46 = new System.Windows.Forms.Label();
            label47 = new System.Windows.Forms.Label();
            label48 = new System.Windows.Forms.Label();
            label49 = new System.Windows.Forms.Label();
            label51 = new System.Windows.Forms.Label();
            label52 = new System.Windows.Forms.Label();
            label50 = new System.Windows.Forms.Label();
            label53 = new System.Windows.Forms.Label();
            label54 = new System.Windows.Forms.Label();
            label55 = new System.Windows.Forms.Label();
            label56 = new System.Windows.Forms.Label();
            label57 = new System.Windows.Forms.Label();
            label58 = new System.Windows.Forms.Label();
            label59 = new System.Windows.Forms.Label();
            label61 = new System.Windows.Forms.Label();
            label60 = new System.Windows.Forms.Label();
            lIBAN = new System.Windows.Forms.Label();
            label62 = new System.Windows.Forms.Label();
            label63 = new System.Windows.Forms.Label();
            label64 = new System.Windows.Forms.Label();
            label65 = new System.Windows.Forms.Label();
            label66 = new System.Windows.Forms.Label();
            label67 = new System.Windows.Forms.Label();
            label68 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            this.TabCKadri.SuspendLayout();
            this.TabPLichniDanni.SuspendLayout();
            this.TabPSlujDanni.SuspendLayout();
            this.TabPRazpS.SuspendLayout();
            this.TabPStaj.SuspendLayout();
            this.TabPDanniDog.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(10, 13);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(74, 13);
            label1.TabIndex = 0;
            label1.Text = "Служебен №:";
            // 
            // lDosieNa
            // 
            lDosieNa.AutoSize = true;
            lDosieNa.Location = new System.Drawing.Point(10, 40);
            lDosieNa.Name = "label2";
            lDosieNa.Size = new System.Drawing.Size(58, 13);
            lDosieNa.TabIndex = 0;
            lDosieNa.Text = "Досие на:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(235, 13);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(98, 13);
            label4.TabIndex = 3;
            label4.Text = "Дата на раждане:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(19, 91);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(87, 13);
            label5.TabIndex = 0;
            label5.Text = "Лична карта №:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(31, 117);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(75, 13);
            label6.TabIndex = 0;
            label6.Text = "Издадена на:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(76, 39);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(30, 13);
            label8.TabIndex = 0;
            label8.Text = "Пол:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(465, 169);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(57, 13);
            label9.TabIndex = 0;
            label9.Text = "Пощ. код:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(286, 40);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(47, 13);
            label10.TabIndex = 0;
            label10.Text = "Област:";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(282, 66);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(51, 13);
            label11.TabIndex = 0;
            label11.Text = "Община:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(239, 92);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(94, 13);
            label12.TabIndex = 0;
            label12.Text = "Населено място:";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(292, 118);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(41, 13);
            label13.TabIndex = 0;
            label13.Text = "Район:";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(68, 222);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(37, 13);
            label14.TabIndex = 0;
            label14.Text = "e-mail:";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(64, 169);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(41, 13);
            label15.TabIndex = 0;
            label15.Text = "Адрес:";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(47, 195);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(58, 13);
            label16.TabIndex = 0;
            label16.Text = "Държава:";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(27, 65);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(78, 13);
            label18.TabIndex = 0;
            label18.Text = "Образование:";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new System.Drawing.Point(71, 117);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(68, 13);
            label20.TabIndex = 0;
            label20.Text = "Договор №:";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new System.Drawing.Point(41, 91);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(98, 13);
            label21.TabIndex = 0;
            label21.Text = "Осн. тр. възнагр.:";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new System.Drawing.Point(59, 143);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(80, 13);
            label22.TabIndex = 0;
            label22.Text = "Дата договор:";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(3, 222);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(136, 13);
            label23.TabIndex = 0;
            label23.Text = "Доп. споразумение дата:";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new System.Drawing.Point(39, 170);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(100, 13);
            label24.TabIndex = 0;
            label24.Text = "Срок на договора:";
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new System.Drawing.Point(54, 13);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(77, 13);
            label25.TabIndex = 0;
            label25.Text = "Назначаване:";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new System.Drawing.Point(65, 39);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(66, 13);
            label26.TabIndex = 0;
            label26.Text = "Уволнение:";
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new System.Drawing.Point(83, 92);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(47, 13);
            label27.TabIndex = 0;
            label27.Text = "Проект:";
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new System.Drawing.Point(276, 12);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(129, 13);
            label28.TabIndex = 0;
            label28.Text = "Система на заплащане:";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Location = new System.Drawing.Point(129, 126);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(92, 13);
            label29.TabIndex = 0;
            label29.Text = "СО вид осигурен";
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Location = new System.Drawing.Point(282, 39);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(123, 13);
            label30.TabIndex = 0;
            label30.Text = "Класове върху типове:";
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Location = new System.Drawing.Point(13, 196);
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size(116, 13);
            label31.TabIndex = 0;
            label31.Text = "Граждански договор:";
            label31.Visible = false;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Location = new System.Drawing.Point(39, 170);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(90, 13);
            label32.TabIndex = 0;
            label32.Text = "Трудов договор:";
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Location = new System.Drawing.Point(68, 222);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(61, 13);
            label33.TabIndex = 0;
            label33.Text = "Вид доход:";
            label33.Visible = false;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Location = new System.Drawing.Point(270, 92);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(71, 13);
            label34.TabIndex = 0;
            label34.Text = "Код по КИД:";
            // 
            // label35
            // 
            label35.Location = new System.Drawing.Point(236, 110);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(103, 29);
            label35.TabIndex = 0;
            label35.Text = "Квалификационна група:";
            label35.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Location = new System.Drawing.Point(262, 143);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(79, 13);
            label36.TabIndex = 0;
            label36.Text = "Код по НКПД:";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Location = new System.Drawing.Point(385, 196);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(73, 13);
            label37.TabIndex = 0;
            label37.Text = "Работен ден:";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Location = new System.Drawing.Point(17, 13);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(109, 13);
            label39.TabIndex = 0;
            label39.Text = "Осигурителен стаж:";
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Location = new System.Drawing.Point(30, 39);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(96, 13);
            label40.TabIndex = 0;
            label40.Text = "Тр. стаж за клас:";
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Location = new System.Drawing.Point(26, 65);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(100, 13);
            label41.TabIndex = 0;
            label41.Text = "Тр. стаж в с-мата:";
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Location = new System.Drawing.Point(21, 91);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(105, 13);
            label42.TabIndex = 0;
            label42.Text = "Тр. стаж в предпр.:";
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Location = new System.Drawing.Point(3, 117);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(217, 13);
            label43.TabIndex = 0;
            label43.Text = "Осигурителен стаж от предишния месец:";
            // 
            // label44
            // 
            label44.Location = new System.Drawing.Point(258, 59);
            label44.Name = "label44";
            label44.Size = new System.Drawing.Size(83, 27);
            label44.TabIndex = 0;
            label44.Text = "Основание за напускане:";
            label44.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Location = new System.Drawing.Point(169, 13);
            label45.Name = "label45";
            label45.Size = new System.Drawing.Size(42, 13);
            label45.TabIndex = 0;
            label45.Text = "години";
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Location = new System.Drawing.Point(259, 13);
            label46.Name = "label46";
            label46.Size = new System.Drawing.Size(45, 13);
            label46.TabIndex = 0;
            label46.Text = "месеца";
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Location = new System.Drawing.Point(439, 13);
            label47.Name = "label47";
            label47.Size = new System.Drawing.Size(30, 13);
            label47.TabIndex = 0;
            label47.Text = "часа";
            // 
            // label48
            // 
            label48.AutoSize = true;
            label48.Location = new System.Drawing.Point(349, 13);
            label48.Name = "label48";
            label48.Size = new System.Drawing.Size(31, 13);
            label48.TabIndex = 0;
            label48.Text = "дена";
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Location = new System.Drawing.Point(349, 39);
            label49.Name = "label49";
            label49.Size = new System.Drawing.Size(31, 13);
            label49.TabIndex = 0;
            label49.Text = "дена";
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Location = new System.Drawing.Point(259, 39);
            label51.Name = "label51";
            label51.Size = new System.Drawing.Size(45, 13);
            label51.TabIndex = 0;
            label51.Text = "месеца";
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Location = new System.Drawing.Point(169, 39);
            label52.Name = "label52";
            label52.Size = new System.Drawing.Size(42, 13);
            label52.TabIndex = 0;
            label52.Text = "години";
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.Location = new System.Drawing.Point(349, 91);
            label50.Name = "label50";
            label50.Size = new System.Drawing.Size(31, 13);
            label50.TabIndex = 0;
            label50.Text = "дена";
            // 
            // label53
            // 
            label53.AutoSize = true;
            label53.Location = new System.Drawing.Point(259, 91);
            label53.Name = "label53";
            label53.Size = new System.Drawing.Size(45, 13);
            label53.TabIndex = 0;
            label53.Text = "месеца";
            // 
            // label54
            // 
            label54.AutoSize = true;
            label54.Location = new System.Drawing.Point(169, 91);
            label54.Name = "label54";
            label54.Size = new System.Drawing.Size(42, 13);
            label54.TabIndex = 0;
            label54.Text = "години";
            // 
            // label55
            // 
            label55.AutoSize = true;
            label55.Location = new System.Drawing.Point(349, 65);
            label55.Name = "label55";
            label55.Size = new System.Drawing.Size(31, 13);
            label55.TabIndex = 0;
            label55.Text = "дена";
            // 
            // label56
            // 
            label56.AutoSize = true;
            label56.Location = new System.Drawing.Point(259, 65);
            label56.Name = "label56";
            label56.Size = new System.Drawing.Size(45, 13);
            label56.TabIndex = 0;
            label56.Text = "месеца";
            // 
            // label57
            // 
            label57.AutoSize = true;
            label57.Location = new System.Drawing.Point(169, 65);
            label57.Name = "label57";
            label57.Size = new System.Drawing.Size(42, 13);
            label57.TabIndex = 0;
            label57.Text = "години";
            // 
            // label58
            // 
            label58.AutoSize = true;
            label58.Location = new System.Drawing.Point(38, 143);
            label58.Name = "label58";
            label58.Size = new System.Drawing.Size(182, 13);
            label58.TabIndex = 0;
            label58.Text = "Трудов стаж от предишния месец:";
            // 
            // label59
            // 
            label59.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            label59.AutoSize = true;
            label59.Location = new System.Drawing.Point(502, 195);
            label59.Name = "label59";
            label59.Size = new System.Drawing.Size(12, 13);
            label59.TabIndex = 0;
            label59.Text = "/";
            // 
            // label61
            // 
            label61.AutoSize = true;
            label61.Location = new System.Drawing.Point(49, 65);
            label61.Name = "label61";
            label61.Size = new System.Drawing.Size(54, 13);
            label61.TabIndex = 26;
            label61.Text = "НОИ BIC:";
            // 
            // label60
            // 
            label60.AutoSize = true;
            label60.Location = new System.Drawing.Point(47, 39);
            label60.Name = "label60";
            label60.Size = new System.Drawing.Size(62, 13);
            label60.TabIndex = 24;
            label60.Text = "НОИ IBAN:";
            // 
            // lIBAN
            // 
            lIBAN.AutoSize = true;
            lIBAN.Location = new System.Drawing.Point(74, 13);
            lIBAN.Name = "label38";
            lIBAN.Size = new System.Drawing.Size(35, 13);
            lIBAN.TabIndex = 22;
            lIBAN.Text = "IBAN:";
            // 
            // label62
            // 
            label62.AutoSize = true;
            label62.Location = new System.Drawing.Point(259, 117);
            label62.Name = "label62";
            label62.Size = new System.Drawing.Size(30, 13);
            label62.TabIndex = 16;
            label62.Text = "часа";
            // 
            // label63
            // 
            label63.AutoSize = true;
            label63.Location = new System.Drawing.Point(259, 143);
            label63.Name = "label63";
            label63.Size = new System.Drawing.Size(31, 13);
            label63.TabIndex = 17;
            label63.Text = "дена";
            // 
            // label64
            // 
            label64.AutoSize = true;
            label64.Location = new System.Drawing.Point(12, 195);
            label64.Name = "label64";
            label64.Size = new System.Drawing.Size(127, 13);
            label64.TabIndex = 8;
            label64.Text = "Доп. споразумение: №:";
            // 
            // label65
            // 
            label65.AutoSize = true;
            label65.Location = new System.Drawing.Point(344, 170);
            label65.Name = "label65";
            label65.Size = new System.Drawing.Size(165, 13);
            label65.TabIndex = 24;
            label65.Text = "Пореден № на Икон. деийност:";
            // 
            // label66
            // 
            label66.AutoSize = true;
            label66.Location = new System.Drawing.Point(351, 166);
            label66.Name = "label66";
            label66.Size = new System.Drawing.Size(106, 13);
            label66.TabIndex = 18;
            label66.Text = "Срок на заповедта:";
            // 
            // label67
            // 
            label67.AutoSize = true;
            label67.Location = new System.Drawing.Point(376, 140);
            label67.Name = "label67";
            label67.Size = new System.Drawing.Size(81, 13);
            label67.TabIndex = 16;
            label67.Text = "Дата заповед:";
            // 
            // label68
            // 
            label68.AutoSize = true;
            label68.Location = new System.Drawing.Point(390, 113);
            label68.Name = "label68";
            label68.Size = new System.Drawing.Size(67, 13);
            label68.TabIndex = 17;
            label68.Text = "Заповед №:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(220, 13);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(63, 13);
            label3.TabIndex = 5;
            label3.Text = "Длъжност:";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new System.Drawing.Point(29, 10);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(110, 13);
            label19.TabIndex = 23;
            label19.Text = "Основание договор:";
            // 
            // TabCKadri
            // 
            this.TabCKadri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabCKadri.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.TabCKadri.Controls.Add(this.TabPLichniDanni);
            this.TabCKadri.Controls.Add(this.TabPSlujDanni);
            this.TabCKadri.Controls.Add(this.TabPRazpS);
            this.TabCKadri.Controls.Add(this.TabPStaj);
            this.TabCKadri.Controls.Add(this.TabPDanniDog);
            this.TabCKadri.HotTrack = true;
            this.TabCKadri.Location = new System.Drawing.Point(9, 99);
            this.TabCKadri.Name = "TabCKadri";
            this.TabCKadri.SelectedIndex = 0;
            this.TabCKadri.Size = new System.Drawing.Size(582, 277);
            this.TabCKadri.TabIndex = 10;
            // 
            // TabPLichniDanni
            // 
            this.TabPLichniDanni.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TabPLichniDanni.Controls.Add(this.edtpRD);
            this.TabPLichniDanni.Controls.Add(this.edtpLKIzd);
            this.TabPLichniDanni.Controls.Add(this.bChange);
            this.TabPLichniDanni.Controls.Add(this.eNasm);
            this.TabPLichniDanni.Controls.Add(this.eRaion);
            this.TabPLichniDanni.Controls.Add(this.eObstina);
            this.TabPLichniDanni.Controls.Add(this.eOblast);
            this.TabPLichniDanni.Controls.Add(label18);
            this.TabPLichniDanni.Controls.Add(this.eObrazovanie);
            this.TabPLichniDanni.Controls.Add(this.eAdresChujb);
            this.TabPLichniDanni.Controls.Add(this.label17);
            this.TabPLichniDanni.Controls.Add(label16);
            this.TabPLichniDanni.Controls.Add(this.cbStrana);
            this.TabPLichniDanni.Controls.Add(this.eAdres);
            this.TabPLichniDanni.Controls.Add(label15);
            this.TabPLichniDanni.Controls.Add(this.eEmail);
            this.TabPLichniDanni.Controls.Add(label14);
            this.TabPLichniDanni.Controls.Add(label13);
            this.TabPLichniDanni.Controls.Add(label12);
            this.TabPLichniDanni.Controls.Add(label11);
            this.TabPLichniDanni.Controls.Add(label10);
            this.TabPLichniDanni.Controls.Add(this.ePK);
            this.TabPLichniDanni.Controls.Add(label9);
            this.TabPLichniDanni.Controls.Add(this.cbPol);
            this.TabPLichniDanni.Controls.Add(label8);
            this.TabPLichniDanni.Controls.Add(this.eLKOt);
            this.TabPLichniDanni.Controls.Add(this.label7);
            this.TabPLichniDanni.Controls.Add(label6);
            this.TabPLichniDanni.Controls.Add(this.eLKN);
            this.TabPLichniDanni.Controls.Add(label5);
            this.TabPLichniDanni.Controls.Add(label4);
            this.TabPLichniDanni.Controls.Add(this.ckbEgn);
            this.TabPLichniDanni.Controls.Add(this.eEgn);
            this.TabPLichniDanni.Location = new System.Drawing.Point(4, 25);
            this.TabPLichniDanni.Name = "TabPLichniDanni";
            this.TabPLichniDanni.Padding = new System.Windows.Forms.Padding(3);
            this.TabPLichniDanni.Size = new System.Drawing.Size(574, 248);
            this.TabPLichniDanni.TabIndex = 0;
            this.TabPLichniDanni.Text = "Лични данни";
            this.TabPLichniDanni.UseVisualStyleBackColor = true;
            // 
            // edtpRD
            // 
            this.edtpRD.data = new System.DateTime(2013, 6, 20, 0, 0, 0, 0);
            this.edtpRD.Location = new System.Drawing.Point(339, 10);
            this.edtpRD.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpRD.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpRD.Name = "edtpRD";
            this.edtpRD.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpRD.Size = new System.Drawing.Size(89, 20);
            this.edtpRD.TabIndex = 31;
            this.edtpRD.text = "20-06-2013г.";
            // 
            // edtpLKIzd
            // 
            this.edtpLKIzd.data = new System.DateTime(2013, 6, 20, 0, 0, 0, 0);
            this.edtpLKIzd.Location = new System.Drawing.Point(112, 114);
            this.edtpLKIzd.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpLKIzd.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpLKIzd.Name = "edtpLKIzd";
            this.edtpLKIzd.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpLKIzd.Size = new System.Drawing.Size(89, 20);
            this.edtpLKIzd.TabIndex = 30;
            this.edtpLKIzd.text = "20-06-2013г.";
            // 
            // bChange
            // 
            this.bChange.Location = new System.Drawing.Point(483, 138);
            this.bChange.Name = "bChange";
            this.bChange.Size = new System.Drawing.Size(75, 23);
            this.bChange.TabIndex = 29;
            this.bChange.Text = "Промени...";
            this.bChange.UseVisualStyleBackColor = true;
            this.bChange.Click += new System.EventHandler(this.bChange_Click);
            // 
            // eNasm
            // 
            this.eNasm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eNasm.Location = new System.Drawing.Point(336, 88);
            this.eNasm.Name = "eNasm";
            this.eNasm.ReadOnly = true;
            this.eNasm.Size = new System.Drawing.Size(222, 20);
            this.eNasm.TabIndex = 28;
            this.eNasm.TabStop = false;
            // 
            // eRaion
            // 
            this.eRaion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eRaion.Location = new System.Drawing.Point(336, 114);
            this.eRaion.Name = "eRaion";
            this.eRaion.ReadOnly = true;
            this.eRaion.Size = new System.Drawing.Size(222, 20);
            this.eRaion.TabIndex = 27;
            this.eRaion.TabStop = false;
            // 
            // eObstina
            // 
            this.eObstina.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eObstina.Location = new System.Drawing.Point(336, 62);
            this.eObstina.Name = "eObstina";
            this.eObstina.ReadOnly = true;
            this.eObstina.Size = new System.Drawing.Size(222, 20);
            this.eObstina.TabIndex = 26;
            this.eObstina.TabStop = false;
            // 
            // eOblast
            // 
            this.eOblast.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.eOblast.Location = new System.Drawing.Point(337, 36);
            this.eOblast.Name = "eOblast";
            this.eOblast.ReadOnly = true;
            this.eOblast.Size = new System.Drawing.Size(222, 20);
            this.eOblast.TabIndex = 25;
            this.eOblast.TabStop = false;
            // 
            // eObrazovanie
            // 
            this.eObrazovanie.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.eObrazovanie.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.eObrazovanie.Location = new System.Drawing.Point(109, 62);
            this.eObrazovanie.MaxLength = 20;
            this.eObrazovanie.Name = "eObrazovanie";
            this.eObrazovanie.Size = new System.Drawing.Size(121, 20);
            this.eObrazovanie.TabIndex = 3;
            this.eObrazovanie.TextChanged += new System.EventHandler(this.eObrazovanie_TextChanged);
            // 
            // eAdresChujb
            // 
            this.eAdresChujb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eAdresChujb.Location = new System.Drawing.Point(282, 192);
            this.eAdresChujb.MaxLength = 50;
            this.eAdresChujb.Name = "eAdresChujb";
            this.eAdresChujb.Size = new System.Drawing.Size(276, 20);
            this.eAdresChujb.TabIndex = 15;
            this.eAdresChujb.TextChanged += new System.EventHandler(this.eAdresChujb_TextChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(238, 195);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(41, 13);
            this.label17.TabIndex = 0;
            this.label17.Text = "Адрес:";
            // 
            // cbStrana
            // 
            this.cbStrana.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbStrana.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbStrana.DropDownWidth = 200;
            this.cbStrana.FormattingEnabled = true;
            this.cbStrana.Items.AddRange(new object[] {
            "",
            "Австралия AU",
            "Австрия AT",
            "Азербайджан AZ",
            "Албания AL",
            "Алжир DZ",
            "Американско Самоа AS",
            "Ангола AO",
            "Ангуила AI",
            "Андора AD",
            "Антарктика AQ",
            "Антигуа и Барбуда AG",
            "Аржентина AR",
            "Армения AM",
            "Аруба AW",
            "Афганистан AF",
            "Бангладеш BD",
            "Барбадос BB",
            "Бахамски острови BS",
            "Бахрейн BH",
            "Беларус BY",
            "Белгия BE",
            "Белиз BZ",
            "Бенин BJ",
            "Бермудски острови BM",
            "Боливия BO",
            "Босна и Херцеговина BA",
            "Ботсуана BW",
            "Бразилия BR",
            "Британска територия в Индийския океан IO",
            "Бруней Даруссалам BN",
            "Буве  остров BV",
            "Буркина Фасо BF",
            "Бурунди BI",
            "Бутан BT",
            "България BG",
            "Вануату VU",
            "Ватикана VA",
            "Великобритания  Обединено кралство GB",
            "Венецуела VE",
            "Виетнам VN",
            "Виржински острови  Британски VG",
            "Виржински острови  САЩ VI",
            "Габон GA",
            "Гамбия GM",
            "Гана GH",
            "Гаяна GY",
            "Гватемала GT",
            "Гвинея GN",
            "Гвинея Бисау GW",
            "Германия DE",
            "Гибралтар GI",
            "Гренада GD",
            "Гренландия GL",
            "Грузия GE",
            "Гуам GU",
            "Гърция GR",
            "Дания DK",
            "Джибути DJ",
            "Доминика DM",
            "Доминиканска република DO",
            "Египет EG",
            "Еквадор EC",
            "Екваториална Гвинея GQ",
            "Еритрея ER",
            "Естония EE",
            "Етиопия ET",
            "Замбия ZM",
            "Зимбабве ZW",
            "Израел IL",
            "Източен Тимор TL",
            "Индия IN",
            "Индонезия ID",
            "Ирак IQ",
            "Иран  ислямска република  IR",
            "Ирландия IE",
            "Исландия IS",
            "Испания ES",
            "Италия IT",
            "Йемен YE",
            "Йордания JO",
            "Кабо Верде CV",
            "Казахстан KZ",
            "Кайманови острови KY",
            "Камбоджа KH",
            "Камерун CM",
            "Канада CA",
            "Катар QA",
            "Кения KE",
            "Кипър CY",
            "Киргизстан KG",
            "Кирибати KI",
            "Китайската народна република CN",
            "Кокосови острови CC",
            "Колумбия CO",
            "Коморски острови KM",
            "Конго CG",
            "Конго  Демократична Република  CD",
            "Косово XK",
            "Коста Рика CR",
            "Кот д\'Ивоар CI",
            "Корея  Демократична народна република  KP",
            "Корея  Република KR",
            "Куба CU",
            "Кувейт KW",
            "Кук  острови  CK",
            "Лаос  народнодемократична република LA",
            "Латвия LV",
            "Лесото LS",
            "Либерия LR",
            "Либийска арабска джамахирия LY",
            "Ливан LB",
            "Литва LT",
            "Лихтенщайн LI",
            "Люксембург LU",
            "Мавритания MR",
            "Мавриций MU",
            "Мадагаскар MG",
            "Майот YT",
            "Макао MO",
            "Македония  бивша Югославска република  MK",
            "Малави MW",
            "Малайзия MY",
            "Малдивски острови MV",
            "Мали ML",
            "Малки острови  принадлежащи на САЩ UM",
            "Малта MT",
            "Мароко MA",
            "Маршалски острови MH",
            "Мексико MX",
            "Мелила XL",
            "Мианмар MM",
            "Микронезия  федеративен съюз FM",
            "Мозамбик MZ",
            "Молдова MD",
            "Монголия MN",
            "Монтсерат MS",
            "Намибия NA",
            "Науру NR",
            "Непал NP",
            "Нигер NE",
            "Нигерия NG",
            "Нидерландия NL",
            "Нидерландски Антили AN",
            "Никарагуа NI",
            "Ниуе  NU",
            "Нова Зеландия NZ",
            "Нова Каледония NC",
            "Норвегия NO",
            "Норфолк  остров NF",
            "Обединени арабски емирства AE",
            "Оман OM",
            "Пакистан PK",
            "Палау PW",
            "Палестинска територия  окупирана  PS",
            "Панама PA",
            "Папуа Нова Гвинея PG",
            "Парагвай PY",
            "Перу PE",
            "Питкерн PN",
            "Полша PL",
            "Португалия PT",
            "Рождественски острови CX",
            "Руанда RW",
            "Румъния RO",
            "Руска Федерация RU",
            "Салвадор SV",
            "Самоа WS",
            "Сан Марино SM",
            "Сао Томе и Принсипи ST",
            "Саудитска Арабия SA",
            "Света Елена SH",
            "Северни Мариански острови MP",
            "Сейнт Винсент и Гренадини VC",
            "Сейнт Китс и Нейвис KN",
            "Сейнт Лусия LC",
            "Сейнт Пиер и Микелон PM",
            "Сейшелски острови SC",
            "Сенегал SN",
            "Сиера Леоне SL",
            "Сингапур SG",
            "Сирийска Арабска Република SY",
            "Словакия SK",
            "Словения SI",
            "Соломонови острови SB",
            "Сомалия SO",
            "Суазиленд SZ",
            "Судан SD",
            "Суринам SR",
            "Сута XC",
            "Съединени Американски Щати (САЩ) US",
            "Сърбия  XS",
            "Таджикистан TJ",
            "Тайван TW",
            "Тайланд TH",
            "Танзания  Обединена Република  TZ",
            "Того TG",
            "Токелау TK",
            "Тонга TO",
            "Тринидад и Тобаго TT",
            "Тувалу TV",
            "Тунис TN",
            "Туркменистан TM",
            "Турция TR",
            "Търкс и Кайкос  острови  TC",
            "Уганда UG",
            "Узбекистан UZ",
            "Украйна UA",
            "Унгария HU",
            "Уолис и Футуна  острови WF",
            "Уругвай UY",
            "Ферьорски острови   FO",
            "Фиджи FJ",
            "Филипини PH",
            "Финландия FI",
            "Фолкландски (Малвински) острови FK",
            "Франция FR",
            "Френска Полинезия PF",
            "Френски Южни територии TF",
            "Хаити HT",
            "Хонконг HK",
            "Хондурас HN",
            "Хърватска HR",
            "Хърд и  Мак Доналд  острови HM",
            "Централноафриканска република CF",
            "Чад TD",
            "Черна гора XM",
            "Чешка република CZ",
            "Чили CL",
            "Швейцария CH",
            "Швеция SE",
            "Шри Ланка LK",
            "Южна Африка  ZA",
            "Южна Джорджия и Южни Сандвичеви острови GS",
            "Ямайка JM",
            "Япония JP"});
            this.cbStrana.Location = new System.Drawing.Point(109, 192);
            this.cbStrana.MaxLength = 30;
            this.cbStrana.Name = "cbStrana";
            this.cbStrana.Size = new System.Drawing.Size(121, 21);
            this.cbStrana.TabIndex = 14;
            // 
            // eAdres
            // 
            this.eAdres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eAdres.Location = new System.Drawing.Point(109, 166);
            this.eAdres.MaxLength = 50;
            this.eAdres.Name = "eAdres";
            this.eAdres.Size = new System.Drawing.Size(350, 20);
            this.eAdres.TabIndex = 13;
            this.eAdres.TextChanged += new System.EventHandler(this.eAdres_TextChanged);
            // 
            // eEmail
            // 
            this.eEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eEmail.Location = new System.Drawing.Point(109, 219);
            this.eEmail.MaxLength = 50;
            this.eEmail.Name = "eEmail";
            this.eEmail.Size = new System.Drawing.Size(449, 20);
            this.eEmail.TabIndex = 16;
            this.eEmail.TextChanged += new System.EventHandler(this.eEmail_TextChanged);
            // 
            // ePK
            // 
            this.ePK.Location = new System.Drawing.Point(524, 166);
            this.ePK.MaxLength = 4;
            this.ePK.Name = "ePK";
            this.ePK.Size = new System.Drawing.Size(34, 20);
            this.ePK.TabIndex = 8;
            this.ePK.TextChanged += new System.EventHandler(this.ePK_TextChanged);
            // 
            // cbPol
            // 
            this.cbPol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPol.FormattingEnabled = true;
            this.cbPol.Items.AddRange(new object[] {
            "",
            "Мъж",
            "Жена"});
            this.cbPol.Location = new System.Drawing.Point(109, 35);
            this.cbPol.Name = "cbPol";
            this.cbPol.Size = new System.Drawing.Size(121, 21);
            this.cbPol.TabIndex = 2;
            // 
            // eLKOt
            // 
            this.eLKOt.Location = new System.Drawing.Point(109, 140);
            this.eLKOt.MaxLength = 20;
            this.eLKOt.Name = "eLKOt";
            this.eLKOt.Size = new System.Drawing.Size(121, 20);
            this.eLKOt.TabIndex = 6;
            this.eLKOt.TextChanged += new System.EventHandler(this.eLKOt_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(83, 143);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(23, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "От:";
            // 
            // eLKN
            // 
            this.eLKN.Location = new System.Drawing.Point(109, 88);
            this.eLKN.MaxLength = 9;
            this.eLKN.Name = "eLKN";
            this.eLKN.Size = new System.Drawing.Size(121, 20);
            this.eLKN.TabIndex = 4;
            this.eLKN.TextChanged += new System.EventHandler(this.eLKN_TextChanged);
            // 
            // ckbEgn
            // 
            this.ckbEgn.Location = new System.Drawing.Point(48, 13);
            this.ckbEgn.Name = "ckbEgn";
            this.ckbEgn.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ckbEgn.Size = new System.Drawing.Size(55, 17);
            this.ckbEgn.TabIndex = 0;
            this.ckbEgn.Text = "ЕГН :";
            this.ckbEgn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckbEgn.UseVisualStyleBackColor = true;
            this.ckbEgn.CheckedChanged += new System.EventHandler(this.ckbEgn_CheckedChanged);
            // 
            // eEgn
            // 
            this.eEgn.Location = new System.Drawing.Point(109, 10);
            this.eEgn.MaxLength = 10;
            this.eEgn.Name = "eEgn";
            this.eEgn.Size = new System.Drawing.Size(121, 20);
            this.eEgn.TabIndex = 1;
            this.eEgn.TextChanged += new System.EventHandler(this.eEgn_TextChanged);
            // 
            // TabPSlujDanni
            // 
            this.TabPSlujDanni.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TabPSlujDanni.Controls.Add(label65);
            this.TabPSlujDanni.Controls.Add(this.eOID);
            this.TabPSlujDanni.Controls.Add(this.eNKID);
            this.TabPSlujDanni.Controls.Add(this.eNKPD);
            this.TabPSlujDanni.Controls.Add(this.eUvo);
            this.TabPSlujDanni.Controls.Add(this.eNaz);
            this.TabPSlujDanni.Controls.Add(this.bNazUvo);
            this.TabPSlujDanni.Controls.Add(this.ckbBezSO);
            this.TabPSlujDanni.Controls.Add(this.bUvoOsn);
            this.TabPSlujDanni.Controls.Add(label59);
            this.TabPSlujDanni.Controls.Add(this.ePalenRabDen);
            this.TabPSlujDanni.Controls.Add(label44);
            this.TabPSlujDanni.Controls.Add(this.cbUvoOsn);
            this.TabPSlujDanni.Controls.Add(this.cbSysZap);
            this.TabPSlujDanni.Controls.Add(label37);
            this.TabPSlujDanni.Controls.Add(this.eRabDen);
            this.TabPSlujDanni.Controls.Add(this.bGrafik);
            this.TabPSlujDanni.Controls.Add(this.cbKvGrupa);
            this.TabPSlujDanni.Controls.Add(label36);
            this.TabPSlujDanni.Controls.Add(label35);
            this.TabPSlujDanni.Controls.Add(label34);
            this.TabPSlujDanni.Controls.Add(this.cbGVD);
            this.TabPSlujDanni.Controls.Add(label33);
            this.TabPSlujDanni.Controls.Add(this.cbGVO);
            this.TabPSlujDanni.Controls.Add(this.cbVO);
            this.TabPSlujDanni.Controls.Add(this.cbKlasove);
            this.TabPSlujDanni.Controls.Add(this.eProekt);
            this.TabPSlujDanni.Controls.Add(label32);
            this.TabPSlujDanni.Controls.Add(label31);
            this.TabPSlujDanni.Controls.Add(label30);
            this.TabPSlujDanni.Controls.Add(label29);
            this.TabPSlujDanni.Controls.Add(label28);
            this.TabPSlujDanni.Controls.Add(label27);
            this.TabPSlujDanni.Controls.Add(label26);
            this.TabPSlujDanni.Controls.Add(label25);
            this.TabPSlujDanni.Location = new System.Drawing.Point(4, 25);
            this.TabPSlujDanni.Name = "TabPSlujDanni";
            this.TabPSlujDanni.Padding = new System.Windows.Forms.Padding(3);
            this.TabPSlujDanni.Size = new System.Drawing.Size(574, 248);
            this.TabPSlujDanni.TabIndex = 1;
            this.TabPSlujDanni.Text = "Служебни данни";
            this.TabPSlujDanni.UseVisualStyleBackColor = true;
            // 
            // eOID
            // 
            this.eOID.Location = new System.Drawing.Point(521, 167);
            this.eOID.Name = "eOID";
            this.eOID.Size = new System.Drawing.Size(37, 20);
            this.eOID.TabIndex = 23;
            // 
            // eNKID
            // 
            this.eNKID.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.eNKID.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.eNKID.Location = new System.Drawing.Point(347, 89);
            this.eNKID.Name = "eNKID";
            this.eNKID.Size = new System.Drawing.Size(211, 20);
            this.eNKID.TabIndex = 22;
            // 
            // eNKPD
            // 
            this.eNKPD.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.eNKPD.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.eNKPD.Location = new System.Drawing.Point(347, 140);
            this.eNKPD.Name = "eNKPD";
            this.eNKPD.Size = new System.Drawing.Size(211, 20);
            this.eNKPD.TabIndex = 21;
            // 
            // eUvo
            // 
            this.eUvo.Location = new System.Drawing.Point(131, 36);
            this.eUvo.Name = "eUvo";
            this.eUvo.ReadOnly = true;
            this.eUvo.Size = new System.Drawing.Size(100, 20);
            this.eUvo.TabIndex = 20;
            // 
            // eNaz
            // 
            this.eNaz.Location = new System.Drawing.Point(132, 10);
            this.eNaz.Name = "eNaz";
            this.eNaz.ReadOnly = true;
            this.eNaz.Size = new System.Drawing.Size(99, 20);
            this.eNaz.TabIndex = 19;
            // 
            // bNazUvo
            // 
            this.bNazUvo.Location = new System.Drawing.Point(131, 59);
            this.bNazUvo.Name = "bNazUvo";
            this.bNazUvo.Size = new System.Drawing.Size(100, 23);
            this.bNazUvo.TabIndex = 18;
            this.bNazUvo.Text = "Назначаване";
            this.bNazUvo.UseVisualStyleBackColor = true;
            this.bNazUvo.Click += new System.EventHandler(this.bNazUvo_Click);
            // 
            // ckbBezSO
            // 
            this.ckbBezSO.AutoSize = true;
            this.ckbBezSO.Location = new System.Drawing.Point(80, 144);
            this.ckbBezSO.Name = "ckbBezSO";
            this.ckbBezSO.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ckbBezSO.Size = new System.Drawing.Size(66, 17);
            this.ckbBezSO.TabIndex = 17;
            this.ckbBezSO.Text = "Без СО:";
            this.ckbBezSO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ckbBezSO.UseVisualStyleBackColor = true;
            // 
            // bUvoOsn
            // 
            this.bUvoOsn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bUvoOsn.Font = new System.Drawing.Font("Times New Roman", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bUvoOsn.Location = new System.Drawing.Point(539, 62);
            this.bUvoOsn.Name = "bUvoOsn";
            this.bUvoOsn.Size = new System.Drawing.Size(20, 21);
            this.bUvoOsn.TabIndex = 13;
            this.bUvoOsn.Text = "...";
            this.bUvoOsn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bUvoOsn.UseVisualStyleBackColor = true;
            this.bUvoOsn.Click += new System.EventHandler(this.bUvoOsn_Click);
            // 
            // ePalenRabDen
            // 
            this.ePalenRabDen.Location = new System.Drawing.Point(521, 193);
            this.ePalenRabDen.MaxLength = 4;
            this.ePalenRabDen.Name = "ePalenRabDen";
            this.ePalenRabDen.Size = new System.Drawing.Size(37, 20);
            this.ePalenRabDen.TabIndex = 5;
            this.ePalenRabDen.TextChanged += new System.EventHandler(this.ePalenRabDen_TextChanged);
            // 
            // cbUvoOsn
            // 
            this.cbUvoOsn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbUvoOsn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbUvoOsn.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbUvoOsn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUvoOsn.FormattingEnabled = true;
            this.cbUvoOsn.Location = new System.Drawing.Point(347, 62);
            this.cbUvoOsn.MaxLength = 50;
            this.cbUvoOsn.Name = "cbUvoOsn";
            this.cbUvoOsn.Size = new System.Drawing.Size(190, 21);
            this.cbUvoOsn.TabIndex = 12;
            // 
            // cbSysZap
            // 
            this.cbSysZap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSysZap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSysZap.FormattingEnabled = true;
            this.cbSysZap.Items.AddRange(new object[] {
            "Щатно",
            "Повременно",
            "Сделно"});
            this.cbSysZap.Location = new System.Drawing.Point(405, 10);
            this.cbSysZap.Name = "cbSysZap";
            this.cbSysZap.Size = new System.Drawing.Size(154, 21);
            this.cbSysZap.TabIndex = 10;
            // 
            // eRabDen
            // 
            this.eRabDen.Location = new System.Drawing.Point(459, 193);
            this.eRabDen.MaxLength = 4;
            this.eRabDen.Name = "eRabDen";
            this.eRabDen.Size = new System.Drawing.Size(37, 20);
            this.eRabDen.TabIndex = 4;
            this.eRabDen.TextChanged += new System.EventHandler(this.eRabDen_TextChanged);
            // 
            // bGrafik
            // 
            this.bGrafik.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bGrafik.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bGrafik.Location = new System.Drawing.Point(459, 217);
            this.bGrafik.Name = "bGrafik";
            this.bGrafik.Size = new System.Drawing.Size(99, 23);
            this.bGrafik.TabIndex = 6;
            this.bGrafik.Text = "График";
            this.bGrafik.UseVisualStyleBackColor = true;
            this.bGrafik.Click += new System.EventHandler(this.bGrafik_Click);
            // 
            // cbKvGrupa
            // 
            this.cbKvGrupa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbKvGrupa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKvGrupa.FormattingEnabled = true;
            this.cbKvGrupa.Location = new System.Drawing.Point(347, 114);
            this.cbKvGrupa.Name = "cbKvGrupa";
            this.cbKvGrupa.Size = new System.Drawing.Size(212, 21);
            this.cbKvGrupa.TabIndex = 15;
            // 
            // cbGVD
            // 
            this.cbGVD.FormattingEnabled = true;
            this.cbGVD.Location = new System.Drawing.Point(131, 219);
            this.cbGVD.MaxLength = 2;
            this.cbGVD.Name = "cbGVD";
            this.cbGVD.Size = new System.Drawing.Size(197, 21);
            this.cbGVD.TabIndex = 9;
            this.cbGVD.Visible = false;
            // 
            // cbGVO
            // 
            this.cbGVO.BackColor = System.Drawing.SystemColors.Window;
            this.cbGVO.FormattingEnabled = true;
            this.cbGVO.Location = new System.Drawing.Point(131, 193);
            this.cbGVO.MaxLength = 2;
            this.cbGVO.Name = "cbGVO";
            this.cbGVO.Size = new System.Drawing.Size(197, 21);
            this.cbGVO.TabIndex = 8;
            this.cbGVO.Visible = false;
            // 
            // cbVO
            // 
            this.cbVO.DropDownWidth = 197;
            this.cbVO.FormattingEnabled = true;
            this.cbVO.Location = new System.Drawing.Point(131, 167);
            this.cbVO.MaxLength = 50;
            this.cbVO.Name = "cbVO";
            this.cbVO.Size = new System.Drawing.Size(197, 21);
            this.cbVO.TabIndex = 7;
            // 
            // cbKlasove
            // 
            this.cbKlasove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbKlasove.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKlasove.FormattingEnabled = true;
            this.cbKlasove.Items.AddRange(new object[] {
            "1 или 2",
            "36, 37 или 10"});
            this.cbKlasove.Location = new System.Drawing.Point(405, 36);
            this.cbKlasove.Name = "cbKlasove";
            this.cbKlasove.Size = new System.Drawing.Size(154, 21);
            this.cbKlasove.TabIndex = 11;
            // 
            // eProekt
            // 
            this.eProekt.Location = new System.Drawing.Point(131, 89);
            this.eProekt.MaxLength = 15;
            this.eProekt.Name = "eProekt";
            this.eProekt.Size = new System.Drawing.Size(100, 20);
            this.eProekt.TabIndex = 3;
            this.eProekt.TextChanged += new System.EventHandler(this.eProekt_TextChanged);
            // 
            // TabPRazpS
            // 
            this.TabPRazpS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TabPRazpS.Controls.Add(this.eBelejka);
            this.TabPRazpS.Controls.Add(this.ckbNoiDekl);
            this.TabPRazpS.Controls.Add(label61);
            this.TabPRazpS.Controls.Add(this.eBic);
            this.TabPRazpS.Controls.Add(label60);
            this.TabPRazpS.Controls.Add(this.eNoiIBAN);
            this.TabPRazpS.Controls.Add(lIBAN);
            this.TabPRazpS.Controls.Add(this.eIBAN);
            this.TabPRazpS.Location = new System.Drawing.Point(4, 25);
            this.TabPRazpS.Name = "TabPRazpS";
            this.TabPRazpS.Padding = new System.Windows.Forms.Padding(3);
            this.TabPRazpS.Size = new System.Drawing.Size(574, 248);
            this.TabPRazpS.TabIndex = 4;
            this.TabPRazpS.Text = "Разплащателни сметки";
            this.TabPRazpS.UseVisualStyleBackColor = true;
            // 
            // eBelejka
            // 
            this.eBelejka.Location = new System.Drawing.Point(6, 88);
            this.eBelejka.MaxLength = 999;
            this.eBelejka.Multiline = true;
            this.eBelejka.Name = "eBelejka";
            this.eBelejka.Size = new System.Drawing.Size(558, 150);
            this.eBelejka.TabIndex = 29;
            // 
            // ckbNoiDekl
            // 
            this.ckbNoiDekl.AutoSize = true;
            this.ckbNoiDekl.Location = new System.Drawing.Point(268, 39);
            this.ckbNoiDekl.Name = "ckbNoiDekl";
            this.ckbNoiDekl.Size = new System.Drawing.Size(125, 17);
            this.ckbNoiDekl.TabIndex = 28;
            this.ckbNoiDekl.Text = "Деклариран в НОИ";
            this.ckbNoiDekl.UseVisualStyleBackColor = true;
            // 
            // eBic
            // 
            this.eBic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eBic.Location = new System.Drawing.Point(109, 62);
            this.eBic.MaxLength = 8;
            this.eBic.Name = "eBic";
            this.eBic.Size = new System.Drawing.Size(153, 20);
            this.eBic.TabIndex = 27;
            this.eBic.TextChanged += new System.EventHandler(this.eBic_TextChanged);
            // 
            // eNoiIBAN
            // 
            this.eNoiIBAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eNoiIBAN.Location = new System.Drawing.Point(109, 36);
            this.eNoiIBAN.MaxLength = 23;
            this.eNoiIBAN.Name = "eNoiIBAN";
            this.eNoiIBAN.Size = new System.Drawing.Size(153, 20);
            this.eNoiIBAN.TabIndex = 25;
            this.eNoiIBAN.TextChanged += new System.EventHandler(this.eNoiIBAN_TextChanged);
            // 
            // eIBAN
            // 
            this.eIBAN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eIBAN.Location = new System.Drawing.Point(109, 10);
            this.eIBAN.MaxLength = 23;
            this.eIBAN.Name = "eIBAN";
            this.eIBAN.Size = new System.Drawing.Size(153, 20);
            this.eIBAN.TabIndex = 23;
            this.eIBAN.TextChanged += new System.EventHandler(this.eIBAN_TextChanged);
            // 
            // TabPStaj
            // 
            this.TabPStaj.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TabPStaj.Controls.Add(this.bRaznesiStaj);
            this.TabPStaj.Controls.Add(label63);
            this.TabPStaj.Controls.Add(label62);
            this.TabPStaj.Controls.Add(label58);
            this.TabPStaj.Controls.Add(label55);
            this.TabPStaj.Controls.Add(label56);
            this.TabPStaj.Controls.Add(label57);
            this.TabPStaj.Controls.Add(this.eTrStajSysDen);
            this.TabPStaj.Controls.Add(this.eTrStajSysMes);
            this.TabPStaj.Controls.Add(label50);
            this.TabPStaj.Controls.Add(label53);
            this.TabPStaj.Controls.Add(label54);
            this.TabPStaj.Controls.Add(this.eTrStajPredprDen);
            this.TabPStaj.Controls.Add(this.eTrStajPredprMes);
            this.TabPStaj.Controls.Add(label49);
            this.TabPStaj.Controls.Add(label51);
            this.TabPStaj.Controls.Add(label52);
            this.TabPStaj.Controls.Add(this.eTrStajKlasDen);
            this.TabPStaj.Controls.Add(this.eTrStajKlasMes);
            this.TabPStaj.Controls.Add(label48);
            this.TabPStaj.Controls.Add(label47);
            this.TabPStaj.Controls.Add(label46);
            this.TabPStaj.Controls.Add(label45);
            this.TabPStaj.Controls.Add(this.eOsStajChas);
            this.TabPStaj.Controls.Add(this.eOsStajDen);
            this.TabPStaj.Controls.Add(this.eOsStajMes);
            this.TabPStaj.Controls.Add(this.eOsStajPMes);
            this.TabPStaj.Controls.Add(this.eTrStajPMes);
            this.TabPStaj.Controls.Add(label43);
            this.TabPStaj.Controls.Add(label42);
            this.TabPStaj.Controls.Add(this.eTrStajPredprGod);
            this.TabPStaj.Controls.Add(label41);
            this.TabPStaj.Controls.Add(this.eTrStajSysGod);
            this.TabPStaj.Controls.Add(label40);
            this.TabPStaj.Controls.Add(this.eTrStajKlasGod);
            this.TabPStaj.Controls.Add(label39);
            this.TabPStaj.Controls.Add(this.eOsStajGod);
            this.TabPStaj.Location = new System.Drawing.Point(4, 25);
            this.TabPStaj.Name = "TabPStaj";
            this.TabPStaj.Size = new System.Drawing.Size(574, 248);
            this.TabPStaj.TabIndex = 3;
            this.TabPStaj.Text = "Стаж";
            this.TabPStaj.UseVisualStyleBackColor = true;
            // 
            // bRaznesiStaj
            // 
            this.bRaznesiStaj.Location = new System.Drawing.Point(321, 218);
            this.bRaznesiStaj.Name = "bRaznesiStaj";
            this.bRaznesiStaj.Size = new System.Drawing.Size(246, 23);
            this.bRaznesiStaj.TabIndex = 18;
            this.bRaznesiStaj.Text = "Разнеси стажовете до тек. месец";
            this.bRaznesiStaj.UseVisualStyleBackColor = true;
            this.bRaznesiStaj.Click += new System.EventHandler(this.bRaznesiStaj_Click);
            // 
            // eTrStajSysDen
            // 
            this.eTrStajSysDen.Location = new System.Drawing.Point(312, 62);
            this.eTrStajSysDen.MaxLength = 2;
            this.eTrStajSysDen.Name = "eTrStajSysDen";
            this.eTrStajSysDen.Size = new System.Drawing.Size(35, 20);
            this.eTrStajSysDen.TabIndex = 10;
            this.eTrStajSysDen.TextChanged += new System.EventHandler(this.eTrStajSysDen_TextChanged);
            // 
            // eTrStajSysMes
            // 
            this.eTrStajSysMes.Location = new System.Drawing.Point(222, 62);
            this.eTrStajSysMes.MaxLength = 2;
            this.eTrStajSysMes.Name = "eTrStajSysMes";
            this.eTrStajSysMes.Size = new System.Drawing.Size(35, 20);
            this.eTrStajSysMes.TabIndex = 9;
            this.eTrStajSysMes.TextChanged += new System.EventHandler(this.eTrStajSysMes_TextChanged);
            // 
            // eTrStajPredprDen
            // 
            this.eTrStajPredprDen.Location = new System.Drawing.Point(312, 88);
            this.eTrStajPredprDen.MaxLength = 2;
            this.eTrStajPredprDen.Name = "eTrStajPredprDen";
            this.eTrStajPredprDen.Size = new System.Drawing.Size(35, 20);
            this.eTrStajPredprDen.TabIndex = 13;
            this.eTrStajPredprDen.TextChanged += new System.EventHandler(this.eTrStajPredprDen_TextChanged);
            // 
            // eTrStajPredprMes
            // 
            this.eTrStajPredprMes.Location = new System.Drawing.Point(222, 88);
            this.eTrStajPredprMes.MaxLength = 2;
            this.eTrStajPredprMes.Name = "eTrStajPredprMes";
            this.eTrStajPredprMes.Size = new System.Drawing.Size(35, 20);
            this.eTrStajPredprMes.TabIndex = 12;
            this.eTrStajPredprMes.TextChanged += new System.EventHandler(this.eTrStajPredprMes_TextChanged);
            // 
            // eTrStajKlasDen
            // 
            this.eTrStajKlasDen.Location = new System.Drawing.Point(312, 36);
            this.eTrStajKlasDen.MaxLength = 2;
            this.eTrStajKlasDen.Name = "eTrStajKlasDen";
            this.eTrStajKlasDen.Size = new System.Drawing.Size(35, 20);
            this.eTrStajKlasDen.TabIndex = 7;
            this.eTrStajKlasDen.TextChanged += new System.EventHandler(this.eTrStajKlasDen_TextChanged);
            // 
            // eTrStajKlasMes
            // 
            this.eTrStajKlasMes.Location = new System.Drawing.Point(222, 36);
            this.eTrStajKlasMes.MaxLength = 2;
            this.eTrStajKlasMes.Name = "eTrStajKlasMes";
            this.eTrStajKlasMes.Size = new System.Drawing.Size(35, 20);
            this.eTrStajKlasMes.TabIndex = 6;
            this.eTrStajKlasMes.TextChanged += new System.EventHandler(this.eTrStajKlasMes_TextChanged);
            // 
            // eOsStajChas
            // 
            this.eOsStajChas.Location = new System.Drawing.Point(402, 10);
            this.eOsStajChas.MaxLength = 4;
            this.eOsStajChas.Name = "eOsStajChas";
            this.eOsStajChas.Size = new System.Drawing.Size(35, 20);
            this.eOsStajChas.TabIndex = 4;
            this.eOsStajChas.TextChanged += new System.EventHandler(this.eOsStajChas_TextChanged);
            // 
            // eOsStajDen
            // 
            this.eOsStajDen.Location = new System.Drawing.Point(312, 10);
            this.eOsStajDen.MaxLength = 2;
            this.eOsStajDen.Name = "eOsStajDen";
            this.eOsStajDen.Size = new System.Drawing.Size(35, 20);
            this.eOsStajDen.TabIndex = 3;
            this.eOsStajDen.TextChanged += new System.EventHandler(this.eOsStajDen_TextChanged);
            // 
            // eOsStajMes
            // 
            this.eOsStajMes.Location = new System.Drawing.Point(222, 10);
            this.eOsStajMes.MaxLength = 2;
            this.eOsStajMes.Name = "eOsStajMes";
            this.eOsStajMes.Size = new System.Drawing.Size(35, 20);
            this.eOsStajMes.TabIndex = 2;
            this.eOsStajMes.TextChanged += new System.EventHandler(this.eOsStajMes_TextChanged);
            // 
            // eOsStajPMes
            // 
            this.eOsStajPMes.Location = new System.Drawing.Point(222, 114);
            this.eOsStajPMes.MaxLength = 5;
            this.eOsStajPMes.Name = "eOsStajPMes";
            this.eOsStajPMes.Size = new System.Drawing.Size(35, 20);
            this.eOsStajPMes.TabIndex = 14;
            this.eOsStajPMes.TextChanged += new System.EventHandler(this.eOsStajPMes_TextChanged);
            // 
            // eTrStajPMes
            // 
            this.eTrStajPMes.Location = new System.Drawing.Point(222, 140);
            this.eTrStajPMes.MaxLength = 2;
            this.eTrStajPMes.Name = "eTrStajPMes";
            this.eTrStajPMes.Size = new System.Drawing.Size(35, 20);
            this.eTrStajPMes.TabIndex = 15;
            this.eTrStajPMes.TextChanged += new System.EventHandler(this.eTrStajPMes_TextChanged);
            // 
            // eTrStajPredprGod
            // 
            this.eTrStajPredprGod.Location = new System.Drawing.Point(132, 88);
            this.eTrStajPredprGod.MaxLength = 2;
            this.eTrStajPredprGod.Name = "eTrStajPredprGod";
            this.eTrStajPredprGod.Size = new System.Drawing.Size(35, 20);
            this.eTrStajPredprGod.TabIndex = 11;
            this.eTrStajPredprGod.TextChanged += new System.EventHandler(this.eTrStajPredprGod_TextChanged);
            // 
            // eTrStajSysGod
            // 
            this.eTrStajSysGod.Location = new System.Drawing.Point(132, 62);
            this.eTrStajSysGod.MaxLength = 2;
            this.eTrStajSysGod.Name = "eTrStajSysGod";
            this.eTrStajSysGod.Size = new System.Drawing.Size(35, 20);
            this.eTrStajSysGod.TabIndex = 8;
            this.eTrStajSysGod.TextChanged += new System.EventHandler(this.eTrStajSysGod_TextChanged);
            // 
            // eTrStajKlasGod
            // 
            this.eTrStajKlasGod.Location = new System.Drawing.Point(132, 36);
            this.eTrStajKlasGod.MaxLength = 2;
            this.eTrStajKlasGod.Name = "eTrStajKlasGod";
            this.eTrStajKlasGod.Size = new System.Drawing.Size(35, 20);
            this.eTrStajKlasGod.TabIndex = 5;
            this.eTrStajKlasGod.TextChanged += new System.EventHandler(this.eTrStajKlasGod_TextChanged);
            // 
            // eOsStajGod
            // 
            this.eOsStajGod.Location = new System.Drawing.Point(132, 10);
            this.eOsStajGod.MaxLength = 2;
            this.eOsStajGod.Name = "eOsStajGod";
            this.eOsStajGod.Size = new System.Drawing.Size(35, 20);
            this.eOsStajGod.TabIndex = 1;
            this.eOsStajGod.TextChanged += new System.EventHandler(this.eOsStajGod_TextChanged);
            // 
            // TabPDanniDog
            // 
            this.TabPDanniDog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TabPDanniDog.Controls.Add(this.edtpZapSrok);
            this.TabPDanniDog.Controls.Add(this.edtpZapData);
            this.TabPDanniDog.Controls.Add(this.edtpDopSporazData);
            this.TabPDanniDog.Controls.Add(this.edtpDogSrok);
            this.TabPDanniDog.Controls.Add(this.edtpDogData);
            this.TabPDanniDog.Controls.Add(label19);
            this.TabPDanniDog.Controls.Add(this.eDogOsn);
            this.TabPDanniDog.Controls.Add(label66);
            this.TabPDanniDog.Controls.Add(label67);
            this.TabPDanniDog.Controls.Add(label68);
            this.TabPDanniDog.Controls.Add(this.eZapN);
            this.TabPDanniDog.Controls.Add(label64);
            this.TabPDanniDog.Controls.Add(this.eDopSporazN);
            this.TabPDanniDog.Controls.Add(this.bDogOsn);
            this.TabPDanniDog.Controls.Add(label24);
            this.TabPDanniDog.Controls.Add(label23);
            this.TabPDanniDog.Controls.Add(label22);
            this.TabPDanniDog.Controls.Add(label21);
            this.TabPDanniDog.Controls.Add(this.eOTVazn);
            this.TabPDanniDog.Controls.Add(label20);
            this.TabPDanniDog.Controls.Add(this.eDogN);
            this.TabPDanniDog.Location = new System.Drawing.Point(4, 25);
            this.TabPDanniDog.Name = "TabPDanniDog";
            this.TabPDanniDog.Padding = new System.Windows.Forms.Padding(3);
            this.TabPDanniDog.Size = new System.Drawing.Size(574, 248);
            this.TabPDanniDog.TabIndex = 2;
            this.TabPDanniDog.Text = "Данни договор";
            this.TabPDanniDog.UseVisualStyleBackColor = true;
            // 
            // edtpZapSrok
            // 
            this.edtpZapSrok.data = new System.DateTime(2013, 6, 20, 0, 0, 0, 0);
            this.edtpZapSrok.Location = new System.Drawing.Point(464, 162);
            this.edtpZapSrok.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpZapSrok.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpZapSrok.Name = "edtpZapSrok";
            this.edtpZapSrok.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpZapSrok.Size = new System.Drawing.Size(100, 20);
            this.edtpZapSrok.TabIndex = 28;
            this.edtpZapSrok.text = "20-06-2013г.";
            // 
            // edtpZapData
            // 
            this.edtpZapData.data = new System.DateTime(2013, 6, 20, 0, 0, 0, 0);
            this.edtpZapData.Location = new System.Drawing.Point(464, 136);
            this.edtpZapData.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpZapData.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpZapData.Name = "edtpZapData";
            this.edtpZapData.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpZapData.Size = new System.Drawing.Size(100, 20);
            this.edtpZapData.TabIndex = 27;
            this.edtpZapData.text = "20-06-2013г.";
            // 
            // edtpDopSporazData
            // 
            this.edtpDopSporazData.data = new System.DateTime(2013, 6, 20, 0, 0, 0, 0);
            this.edtpDopSporazData.Location = new System.Drawing.Point(145, 218);
            this.edtpDopSporazData.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpDopSporazData.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDopSporazData.Name = "edtpDopSporazData";
            this.edtpDopSporazData.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDopSporazData.Size = new System.Drawing.Size(100, 20);
            this.edtpDopSporazData.TabIndex = 26;
            this.edtpDopSporazData.text = "20-06-2013г.";
            // 
            // edtpDogSrok
            // 
            this.edtpDogSrok.data = new System.DateTime(2013, 6, 20, 0, 0, 0, 0);
            this.edtpDogSrok.Location = new System.Drawing.Point(145, 166);
            this.edtpDogSrok.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpDogSrok.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDogSrok.Name = "edtpDogSrok";
            this.edtpDogSrok.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDogSrok.Size = new System.Drawing.Size(100, 20);
            this.edtpDogSrok.TabIndex = 25;
            this.edtpDogSrok.text = "20-06-2013г.";
            // 
            // edtpDogData
            // 
            this.edtpDogData.data = new System.DateTime(2013, 6, 20, 0, 0, 0, 0);
            this.edtpDogData.Location = new System.Drawing.Point(145, 140);
            this.edtpDogData.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpDogData.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDogData.Name = "edtpDogData";
            this.edtpDogData.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDogData.Size = new System.Drawing.Size(100, 20);
            this.edtpDogData.TabIndex = 24;
            this.edtpDogData.text = "20-06-2013г.";
            // 
            // eDogOsn
            // 
            this.eDogOsn.Location = new System.Drawing.Point(145, 10);
            this.eDogOsn.MaxLength = 170;
            this.eDogOsn.Multiline = true;
            this.eDogOsn.Name = "eDogOsn";
            this.eDogOsn.ReadOnly = true;
            this.eDogOsn.Size = new System.Drawing.Size(385, 72);
            this.eDogOsn.TabIndex = 22;
            // 
            // eZapN
            // 
            this.eZapN.Location = new System.Drawing.Point(464, 110);
            this.eZapN.Name = "eZapN";
            this.eZapN.Size = new System.Drawing.Size(100, 20);
            this.eZapN.TabIndex = 19;
            this.eZapN.TextChanged += new System.EventHandler(this.eZapN_TextChanged);
            // 
            // eDopSporazN
            // 
            this.eDopSporazN.Location = new System.Drawing.Point(145, 192);
            this.eDopSporazN.Name = "eDopSporazN";
            this.eDopSporazN.Size = new System.Drawing.Size(100, 20);
            this.eDopSporazN.TabIndex = 9;
            this.eDopSporazN.TextChanged += new System.EventHandler(this.eDopSporazNom_TextChanged);
            // 
            // bDogOsn
            // 
            this.bDogOsn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDogOsn.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.bDogOsn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bDogOsn.Location = new System.Drawing.Point(536, 10);
            this.bDogOsn.Name = "bDogOsn";
            this.bDogOsn.Size = new System.Drawing.Size(28, 20);
            this.bDogOsn.TabIndex = 2;
            this.bDogOsn.Text = "...";
            this.bDogOsn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bDogOsn.UseVisualStyleBackColor = true;
            this.bDogOsn.Click += new System.EventHandler(this.bDogOsn_Click);
            // 
            // eOTVazn
            // 
            this.eOTVazn.Location = new System.Drawing.Point(145, 88);
            this.eOTVazn.Name = "eOTVazn";
            this.eOTVazn.Size = new System.Drawing.Size(100, 20);
            this.eOTVazn.TabIndex = 4;
            this.eOTVazn.TextChanged += new System.EventHandler(this.eOTVazn_TextChanged);
            // 
            // eDogN
            // 
            this.eDogN.Location = new System.Drawing.Point(145, 114);
            this.eDogN.Name = "eDogN";
            this.eDogN.Size = new System.Drawing.Size(100, 20);
            this.eDogN.TabIndex = 3;
            this.eDogN.TextChanged += new System.EventHandler(this.eDogN_TextChanged);
            // 
            // eSlNo
            // 
            this.eSlNo.Location = new System.Drawing.Point(87, 10);
            this.eSlNo.MaxLength = 12;
            this.eSlNo.Name = "eSlNo";
            this.eSlNo.Size = new System.Drawing.Size(84, 20);
            this.eSlNo.TabIndex = 1;
            this.eSlNo.TextChanged += new System.EventHandler(this.eSlNo_TextChanged);
            // 
            // eIme
            // 
            this.eIme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eIme.Location = new System.Drawing.Point(87, 36);
            this.eIme.MaxLength = 50;
            this.eIme.Name = "eIme";
            this.eIme.Size = new System.Drawing.Size(500, 20);
            this.eIme.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(label3);
            this.panel1.Controls.Add(this.bDlajnost);
            this.panel1.Controls.Add(this.sKadChanges);
            this.panel1.Controls.Add(this.cbKadChanges);
            this.panel1.Controls.Add(this.eIme);
            this.panel1.Controls.Add(label1);
            this.panel1.Controls.Add(this.eSlNo);
            this.panel1.Controls.Add(lDosieNa);
            this.panel1.Controls.Add(this.eDlajnost);
            this.panel1.Location = new System.Drawing.Point(-2, -3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(603, 96);
            this.panel1.TabIndex = 0;
            // 
            // bDlajnost
            // 
            this.bDlajnost.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.bDlajnost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bDlajnost.Location = new System.Drawing.Point(558, 10);
            this.bDlajnost.Name = "bDlajnost";
            this.bDlajnost.Size = new System.Drawing.Size(29, 20);
            this.bDlajnost.TabIndex = 3;
            this.bDlajnost.Text = "...";
            this.bDlajnost.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bDlajnost.UseVisualStyleBackColor = true;
            this.bDlajnost.Click += new System.EventHandler(this.bDlajnost_Click);
            // 
            // sKadChanges
            // 
            this.sKadChanges.Location = new System.Drawing.Point(87, 65);
            this.sKadChanges.Name = "sKadChanges";
            this.sKadChanges.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.sKadChanges.Size = new System.Drawing.Size(259, 13);
            this.sKadChanges.TabIndex = 0;
            this.sKadChanges.Text = "Няма промени за този кадър през месеца";
            this.sKadChanges.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbKadChanges
            // 
            this.cbKadChanges.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbKadChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKadChanges.FormattingEnabled = true;
            this.cbKadChanges.Location = new System.Drawing.Point(352, 62);
            this.cbKadChanges.Name = "cbKadChanges";
            this.cbKadChanges.Size = new System.Drawing.Size(235, 21);
            this.cbKadChanges.TabIndex = 4;
            this.cbKadChanges.SelectedIndexChanged += new System.EventHandler(this.cbKadChanges_SelectedIndexChanged);
            // 
            // eDlajnost
            // 
            this.eDlajnost.Location = new System.Drawing.Point(289, 10);
            this.eDlajnost.MaxLength = 12;
            this.eDlajnost.Name = "eDlajnost";
            this.eDlajnost.ReadOnly = true;
            this.eDlajnost.Size = new System.Drawing.Size(263, 20);
            this.eDlajnost.TabIndex = 0;
            this.eDlajnost.TabStop = false;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bZapazi.Location = new System.Drawing.Point(13, 406);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(80, 23);
            this.bZapazi.TabIndex = 6;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bZatvori.Location = new System.Drawing.Point(99, 406);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(80, 23);
            this.bZatvori.TabIndex = 7;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // bSledvasht
            // 
            this.bSledvasht.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSledvasht.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bSledvasht.Location = new System.Drawing.Point(508, 406);
            this.bSledvasht.Name = "bSledvasht";
            this.bSledvasht.Size = new System.Drawing.Size(80, 23);
            this.bSledvasht.TabIndex = 8;
            this.bSledvasht.Text = "Следващ >";
            this.bSledvasht.UseVisualStyleBackColor = true;
            this.bSledvasht.Click += new System.EventHandler(this.bSledvasht_Click);
            // 
            // bPredishen
            // 
            this.bPredishen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPredishen.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bPredishen.Location = new System.Drawing.Point(508, 378);
            this.bPredishen.Name = "bPredishen";
            this.bPredishen.Size = new System.Drawing.Size(80, 23);
            this.bPredishen.TabIndex = 9;
            this.bPredishen.Text = "< Предишен";
            this.bPredishen.UseVisualStyleBackColor = true;
            this.bPredishen.Click += new System.EventHandler(this.bPredishen_Click);
            // 
            // bTyrsene
            // 
            this.bTyrsene.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bTyrsene.Location = new System.Drawing.Point(422, 378);
            this.bTyrsene.Name = "bTyrsene";
            this.bTyrsene.Size = new System.Drawing.Size(80, 23);
            this.bTyrsene.TabIndex = 10;
            this.bTyrsene.Text = "Търсене";
            this.bTyrsene.UseVisualStyleBackColor = true;
            this.bTyrsene.Click += new System.EventHandler(this.bTyrsene_Click);
            // 
            // bStariSumi
            // 
            this.bStariSumi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bStariSumi.Location = new System.Drawing.Point(422, 406);
            this.bStariSumi.Name = "bStariSumi";
            this.bStariSumi.Size = new System.Drawing.Size(80, 23);
            this.bStariSumi.TabIndex = 11;
            this.bStariSumi.Text = "Стари Суми";
            this.bStariSumi.UseVisualStyleBackColor = true;
            this.bStariSumi.Click += new System.EventHandler(this.bStariSumi_Click);
            // 
            // bNov
            // 
            this.bNov.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bNov.Location = new System.Drawing.Point(336, 378);
            this.bNov.Name = "bNov";
            this.bNov.Size = new System.Drawing.Size(80, 23);
            this.bNov.TabIndex = 12;
            this.bNov.Text = "Нов";
            this.bNov.UseVisualStyleBackColor = true;
            this.bNov.Click += new System.EventHandler(this.bNov_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bIztrii.Location = new System.Drawing.Point(336, 406);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(80, 23);
            this.bIztrii.TabIndex = 13;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // bRaznesi
            // 
            this.bRaznesi.Location = new System.Drawing.Point(223, 378);
            this.bRaznesi.Name = "bRaznesi";
            this.bRaznesi.Size = new System.Drawing.Size(107, 23);
            this.bRaznesi.TabIndex = 14;
            this.bRaznesi.Text = "Разнеси данни";
            this.bRaznesi.UseVisualStyleBackColor = true;
            this.bRaznesi.Click += new System.EventHandler(this.bRaznesi_Click);
            // 
            // bRaznesiKad
            // 
            this.bRaznesiKad.Location = new System.Drawing.Point(223, 406);
            this.bRaznesiKad.Name = "bRaznesiKad";
            this.bRaznesiKad.Size = new System.Drawing.Size(107, 23);
            this.bRaznesiKad.TabIndex = 15;
            this.bRaznesiKad.Text = "Разнеси кадър";
            this.bRaznesiKad.UseVisualStyleBackColor = true;
            this.bRaznesiKad.Click += new System.EventHandler(this.bRaznesiKad_Click);
            // 
            // bLog
            // 
            this.bLog.Location = new System.Drawing.Point(13, 378);
            this.bLog.Name = "bLog";
            this.bLog.Size = new System.Drawing.Size(80, 23);
            this.bLog.TabIndex = 16;
            this.bLog.Text = "История...";
            this.bLog.UseVisualStyleBackColor = true;
            this.bLog.Click += new System.EventHandler(this.bLog_Click);
            // 
            // FrmKadri
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(595, 441);
            this.Controls.Add(this.bLog);
            this.Controls.Add(this.bRaznesiKad);
            this.Controls.Add(this.bRaznesi);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bNov);
            this.Controls.Add(this.bStariSumi);
            this.Controls.Add(this.bTyrsene);
            this.Controls.Add(this.bPredishen);
            this.Controls.Add(this.bSledvasht);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.TabCKadri);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmKadri";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Кадрова информация";
            this.Load += new System.EventHandler(this.Kadri_Load);
            this.Activated += new System.EventHandler(this.FrmKadri_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmKadri_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmKadri_KeyDown);
            this.TabCKadri.ResumeLayout(false);
            this.TabPLichniDanni.ResumeLayout(false);
            this.TabPLichniDanni.PerformLayout();
            this.TabPSlujDanni.ResumeLayout(false);
            this.TabPSlujDanni.PerformLayout();
            this.TabPRazpS.ResumeLayout(false);
            this.TabPRazpS.PerformLayout();
            this.TabPStaj.ResumeLayout(false);
            this.TabPStaj.PerformLayout();
            this.TabPDanniDog.ResumeLayout(false);
            this.TabPDanniDog.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

		private System.Windows.Forms.TabControl TabCKadri;
		private System.Windows.Forms.TabPage TabPLichniDanni;
		private custKalendar.Edit_DateTimePicker edtpRD;
		private custKalendar.Edit_DateTimePicker edtpLKIzd;
		private System.Windows.Forms.Button bChange;
		private System.Windows.Forms.TextBox eNasm;
		private System.Windows.Forms.TextBox eRaion;
		private System.Windows.Forms.TextBox eObstina;
		private System.Windows.Forms.TextBox eOblast;
		private System.Windows.Forms.TextBox eObrazovanie;
		private System.Windows.Forms.TextBox eAdresChujb;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.ComboBox cbStrana;
		private System.Windows.Forms.TextBox eAdres;
		private System.Windows.Forms.TextBox eEmail;
		private System.Windows.Forms.TextBox ePK;
		private System.Windows.Forms.ComboBox cbPol;
		private System.Windows.Forms.TextBox eLKOt;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox eLKN;
		private System.Windows.Forms.CheckBox ckbEgn;
		private System.Windows.Forms.TextBox eEgn;
		private System.Windows.Forms.TabPage TabPSlujDanni;
		private System.Windows.Forms.TextBox eOID;
		private System.Windows.Forms.TextBox eNKID;
		private System.Windows.Forms.TextBox eNKPD;
		private System.Windows.Forms.TextBox eUvo;
		private System.Windows.Forms.TextBox eNaz;
		private System.Windows.Forms.Button bNazUvo;
		private System.Windows.Forms.CheckBox ckbBezSO;
		private System.Windows.Forms.Button bUvoOsn;
		private System.Windows.Forms.TextBox ePalenRabDen;
		private System.Windows.Forms.ComboBox cbUvoOsn;
		private System.Windows.Forms.ComboBox cbSysZap;
		private System.Windows.Forms.TextBox eRabDen;
		private System.Windows.Forms.Button bGrafik;
		private System.Windows.Forms.ComboBox cbKvGrupa;
		private System.Windows.Forms.ComboBox cbGVD;
		private System.Windows.Forms.ComboBox cbGVO;
		private System.Windows.Forms.ComboBox cbVO;
		private System.Windows.Forms.ComboBox cbKlasove;
		private System.Windows.Forms.TextBox eProekt;
		private System.Windows.Forms.TabPage TabPRazpS;
		private System.Windows.Forms.TextBox eBelejka;
		private System.Windows.Forms.CheckBox ckbNoiDekl;
		private System.Windows.Forms.TextBox eBic;
		private System.Windows.Forms.TextBox eNoiIBAN;
		private System.Windows.Forms.TextBox eIBAN;
		private System.Windows.Forms.TabPage TabPStaj;
		private System.Windows.Forms.Button bRaznesiStaj;
		private System.Windows.Forms.TextBox eTrStajSysDen;
		private System.Windows.Forms.TextBox eTrStajSysMes;
		private System.Windows.Forms.TextBox eTrStajPredprDen;
		private System.Windows.Forms.TextBox eTrStajPredprMes;
		private System.Windows.Forms.TextBox eTrStajKlasDen;
		private System.Windows.Forms.TextBox eTrStajKlasMes;
		private System.Windows.Forms.TextBox eOsStajChas;
		private System.Windows.Forms.TextBox eOsStajDen;
		private System.Windows.Forms.TextBox eOsStajMes;
		private System.Windows.Forms.TextBox eOsStajPMes;
		private System.Windows.Forms.TextBox eTrStajPMes;
		private System.Windows.Forms.TextBox eTrStajPredprGod;
		private System.Windows.Forms.TextBox eTrStajSysGod;
		private System.Windows.Forms.TextBox eTrStajKlasGod;
		private System.Windows.Forms.TextBox eOsStajGod;
		private System.Windows.Forms.TabPage TabPDanniDog;
		private custKalendar.Edit_DateTimePicker edtpZapSrok;
		private custKalendar.Edit_DateTimePicker edtpZapData;
		private custKalendar.Edit_DateTimePicker edtpDopSporazData;
		private custKalendar.Edit_DateTimePicker edtpDogSrok;
		private custKalendar.Edit_DateTimePicker edtpDogData;
		private System.Windows.Forms.TextBox eDogOsn;
		private System.Windows.Forms.TextBox eZapN;
		private System.Windows.Forms.TextBox eDopSporazN;
		private System.Windows.Forms.Button bDogOsn;
		private System.Windows.Forms.TextBox eOTVazn;
		private System.Windows.Forms.TextBox eDogN;
		private System.Windows.Forms.TextBox eSlNo;
		private System.Windows.Forms.TextBox eIme;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button bDlajnost;
		private System.Windows.Forms.Label sKadChanges;
		private System.Windows.Forms.ComboBox cbKadChanges;
		private System.Windows.Forms.TextBox eDlajnost;
		private System.Windows.Forms.Button bZapazi;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.Button bSledvasht;
		private System.Windows.Forms.Button bPredishen;
		private System.Windows.Forms.Button bTyrsene;
		private System.Windows.Forms.Button bStariSumi;
		private System.Windows.Forms.Button bNov;
		private System.Windows.Forms.Button bIztrii;
		private System.Windows.Forms.Button bRaznesi;
		private System.Windows.Forms.Button bRaznesiKad;
		private System.Windows.Forms.Button bLog;
	}

}
