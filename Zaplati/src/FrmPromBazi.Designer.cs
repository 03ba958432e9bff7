namespace Zaplati
{
    partial class FrmPromBazi
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TabControl tcPromBazi;
        private System.Windows.Forms.TabPage tpSumi;
        private System.Windows.Forms.TabPage tpLO;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.TextBox eBulstat;
        private System.Windows.Forms.TextBox ePredpriqtie;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.TextBox eOid;
        private System.Windows.Forms.TabPage tpRab;
        private System.Windows.Forms.TextBox eMinZap;
        private System.Windows.Forms.TextBox eMaxOsd;
        private System.Windows.Forms.TextBox eMinOsd;
        private System.Windows.Forms.TextBox eDetski;
        private System.Windows.Forms.TextBox eDete2;
        private System.Windows.Forms.TextBox eDete23;
        private System.Windows.Forms.TextBox eSrMes6;
        private System.Windows.Forms.TextBox eSrMes5;
        private System.Windows.Forms.TextBox eRabMesec;
        private System.Windows.Forms.TextBox eBazaOtpusk;
        private System.Windows.Forms.TextBox eSoc;
        private System.Windows.Forms.TextBox eBoln;
        private System.Windows.Forms.TextBox eFrz;
        private System.Windows.Forms.ListBox lstSumSluj;
        private System.Windows.Forms.ComboBox cbNachSluj;
        private System.Windows.Forms.ComboBox cbUdrSluj;
        private System.Windows.Forms.Button bIztriiSluj;
        private System.Windows.Forms.ListBox lstPeraSluj;
        private System.Windows.Forms.Label lPeraZaSluj;
        private System.Windows.Forms.ComboBox cbUdrRab;
        private System.Windows.Forms.Button bIztriiRab;
        private System.Windows.Forms.ListBox lstPeraRab;
        private System.Windows.Forms.ComboBox cbNachRab;
        private System.Windows.Forms.Label lPeraZaRab;
        private System.Windows.Forms.ListBox lstSumRab;
        private System.Windows.Forms.TabPage tpRekapt;
        private System.Windows.Forms.ComboBox cbUdrRekapt;
        private System.Windows.Forms.Button bIztriiRekapt;
        private System.Windows.Forms.ListBox lstPeraRekapt;
        private System.Windows.Forms.ComboBox cbNachRekapt;
        private System.Windows.Forms.Label lPeraZaRekapt;
        private System.Windows.Forms.ListBox lstSumRekapt;
        private System.Windows.Forms.ComboBox cbPromPredpr;
        private System.Windows.Forms.TextBox eBazaIT;
        private System.Windows.Forms.TabPage tpOpcii;
        private System.Windows.Forms.CheckBox ckbDodTip25;
        private System.Windows.Forms.CheckBox ckbIzvKorekcii;
        private System.Windows.Forms.TextBox eOblekchenieDete;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.CheckBox ckbRzSlMesec;
        private System.Windows.Forms.CheckBox ckbDodNachisleni;
        private System.Windows.Forms.HelpProvider hlpPromBazi;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.TextBox ePrZKPO;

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
            this.cbPromPredpr = new System.Windows.Forms.ComboBox();
            this.eRabMesec = new System.Windows.Forms.TextBox();
            this.eOid = new System.Windows.Forms.TextBox();
            this.eBulstat = new System.Windows.Forms.TextBox();
            this.ePredpriqtie = new System.Windows.Forms.TextBox();
            this.tcPromBazi = new System.Windows.Forms.TabControl();
            this.tpSumi = new System.Windows.Forms.TabPage();
            this.eOblekchenieDete = new System.Windows.Forms.TextBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.eBazaIT = new System.Windows.Forms.TextBox();
            this.eBazaOtpusk = new System.Windows.Forms.TextBox();
            this.eSoc = new System.Windows.Forms.TextBox();
            this.eBoln = new System.Windows.Forms.TextBox();
            this.eFrz = new System.Windows.Forms.TextBox();
            this.eDete2 = new System.Windows.Forms.TextBox();
            this.eDete23 = new System.Windows.Forms.TextBox();
            this.eDetski = new System.Windows.Forms.TextBox();
            this.eMinOsd = new System.Windows.Forms.TextBox();
            this.eMaxOsd = new System.Windows.Forms.TextBox();
            this.eSrMes6 = new System.Windows.Forms.TextBox();
            this.eSrMes5 = new System.Windows.Forms.TextBox();
            this.eMinZap = new System.Windows.Forms.TextBox();
            this.tpLO = new System.Windows.Forms.TabPage();
            this.cbUdrSluj = new System.Windows.Forms.ComboBox();
            this.bIztriiSluj = new System.Windows.Forms.Button();
            this.lstPeraSluj = new System.Windows.Forms.ListBox();
            this.cbNachSluj = new System.Windows.Forms.ComboBox();
            this.lPeraZaSluj = new System.Windows.Forms.Label();
            this.lstSumSluj = new System.Windows.Forms.ListBox();
            this.tpRab = new System.Windows.Forms.TabPage();
            this.cbUdrRab = new System.Windows.Forms.ComboBox();
            this.bIztriiRab = new System.Windows.Forms.Button();
            this.lstPeraRab = new System.Windows.Forms.ListBox();
            this.cbNachRab = new System.Windows.Forms.ComboBox();
            this.lPeraZaRab = new System.Windows.Forms.Label();
            this.lstSumRab = new System.Windows.Forms.ListBox();
            this.tpRekapt = new System.Windows.Forms.TabPage();
            this.ePrZKPO = new System.Windows.Forms.TextBox();
            this.cbUdrRekapt = new System.Windows.Forms.ComboBox();
            this.bIztriiRekapt = new System.Windows.Forms.Button();
            this.lstPeraRekapt = new System.Windows.Forms.ListBox();
            this.cbNachRekapt = new System.Windows.Forms.ComboBox();
            this.lPeraZaRekapt = new System.Windows.Forms.Label();
            this.lstSumRekapt = new System.Windows.Forms.ListBox();
            this.tpOpcii = new System.Windows.Forms.TabPage();
            this.ckbDodNachisleni = new System.Windows.Forms.CheckBox();
            this.ckbRzSlMesec = new System.Windows.Forms.CheckBox();
            this.ckbDodTip25 = new System.Windows.Forms.CheckBox();
            this.ckbIzvKorekcii = new System.Windows.Forms.CheckBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.hlpPromBazi = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label27 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel6 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel4 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label14 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel5 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label15 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label17 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label18 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label19 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label20 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label21 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label22 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label23 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label24 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label25 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label26 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label28 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label29 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label30 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label31 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            this.tcPromBazi.SuspendLayout();
            this.tpSumi.SuspendLayout();
            this.tpLO.SuspendLayout();
            this.tpRab.SuspendLayout();
            this.tpRekapt.SuspendLayout();
            this.tpOpcii.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.cbPromPredpr);
            panel1.Controls.Add(label27);
            panel1.Controls.Add(this.eRabMesec);
            panel1.Controls.Add(label16);
            panel1.Controls.Add(panel6);
            panel1.Controls.Add(this.eOid);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(this.eBulstat);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.ePredpriqtie);
            panel1.Controls.Add(label1);
            panel1.Location = new System.Drawing.Point(-3, -2);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(470, 59);
            panel1.TabIndex = 0;
            // 
            // cbPromPredpr
            // 
            this.cbPromPredpr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPromPredpr.FormattingEnabled = true;
            this.cbPromPredpr.Location = new System.Drawing.Point(317, 32);
            this.cbPromPredpr.Name = "cbPromPredpr";
            this.cbPromPredpr.Size = new System.Drawing.Size(37, 21);
            this.cbPromPredpr.Sorted = true;
            this.cbPromPredpr.TabIndex = 10;
            this.cbPromPredpr.SelectedIndexChanged += new System.EventHandler(this.cbPromPredpr_SelectedIndexChanged);
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new System.Drawing.Point(314, 9);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(41, 13);
            label27.TabIndex = 9;
            label27.Text = "Пром.:";
            // 
            // eRabMesec
            // 
            this.eRabMesec.Location = new System.Drawing.Point(370, 32);
            this.eRabMesec.Name = "eRabMesec";
            this.eRabMesec.ReadOnly = true;
            this.eRabMesec.Size = new System.Drawing.Size(84, 20);
            this.eRabMesec.TabIndex = 8;
            this.eRabMesec.TextChanged += new System.EventHandler(this.eRabMesec_TextChanged);
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(367, 9);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(87, 13);
            label16.TabIndex = 7;
            label16.Text = "Работен месец:";
            // 
            // panel6
            // 
            panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel6.Location = new System.Drawing.Point(360, -1);
            panel6.Name = "panel6";
            panel6.Size = new System.Drawing.Size(1, 58);
            panel6.TabIndex = 6;
            // 
            // eOid
            // 
            this.eOid.Location = new System.Drawing.Point(262, 32);
            this.eOid.MaxLength = 2;
            this.eOid.Name = "eOid";
            this.eOid.Size = new System.Drawing.Size(49, 20);
            this.eOid.TabIndex = 5;
            this.eOid.TextChanged += new System.EventHandler(this.eOid_TextChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(207, 35);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(49, 13);
            label3.TabIndex = 4;
            label3.Text = "№ ОИД:";
            // 
            // eBulstat
            // 
            this.eBulstat.Location = new System.Drawing.Point(86, 32);
            this.eBulstat.MaxLength = 13;
            this.eBulstat.Name = "eBulstat";
            this.eBulstat.Size = new System.Drawing.Size(100, 20);
            this.eBulstat.TabIndex = 3;
            this.eBulstat.TextChanged += new System.EventHandler(this.eBulstat_TextChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 35);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(50, 13);
            label2.TabIndex = 2;
            label2.Text = "Булстат:";
            // 
            // ePredpriqtie
            // 
            this.ePredpriqtie.Location = new System.Drawing.Point(86, 6);
            this.ePredpriqtie.Name = "ePredpriqtie";
            this.ePredpriqtie.Size = new System.Drawing.Size(225, 20);
            this.ePredpriqtie.TabIndex = 1;
            this.ePredpriqtie.TextChanged += new System.EventHandler(this.ePredpriqtie_TextChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(77, 13);
            label1.TabIndex = 0;
            label1.Text = "Предприятие:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(6, 9);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(113, 13);
            label4.TabIndex = 0;
            label4.Text = "Минимална заплата:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 101);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(75, 13);
            label5.TabIndex = 2;
            label5.Text = "Максимален:";
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel2.Location = new System.Drawing.Point(218, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(1, 249);
            panel2.TabIndex = 3;
            // 
            // panel3
            // 
            panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel3.Location = new System.Drawing.Point(0, 78);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(219, 1);
            panel3.TabIndex = 4;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            label6.Location = new System.Drawing.Point(35, 82);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(143, 13);
            label6.TabIndex = 5;
            label6.Text = "ОСИГУРИТЕЛЕН ДОХОД:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(6, 127);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(89, 13);
            label7.TabIndex = 7;
            label7.Text = "1/2 Минимален:";
            // 
            // panel4
            // 
            panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel4.Location = new System.Drawing.Point(0, 150);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(219, 1);
            panel4.TabIndex = 4;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(60, 154);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(95, 13);
            label8.TabIndex = 8;
            label8.Text = "КОМПЕНСАЦИИ:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(6, 173);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(99, 13);
            label9.TabIndex = 9;
            label9.Text = "Детски надбавки:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(6, 199);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(109, 13);
            label10.TabIndex = 11;
            label10.Text = "Гл. дете от 2 до 3 г.:";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(6, 225);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(86, 13);
            label11.TabIndex = 12;
            label11.Text = "Гл. дете до 2 г.:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(225, 3);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(200, 13);
            label12.TabIndex = 13;
            label12.Text = "СРЕДНОМЕСЕЧНИ КОЕФИЦИЕНТИ:";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(225, 22);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(106, 13);
            label13.TabIndex = 14;
            label13.Text = "За 5 дн. раб. седм.:";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(225, 48);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(106, 13);
            label14.TabIndex = 15;
            label14.Text = "За 6 дн. раб. седм.:";
            // 
            // panel5
            // 
            panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel5.Location = new System.Drawing.Point(218, 78);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(214, 1);
            panel5.TabIndex = 16;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(243, 92);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(163, 13);
            label15.TabIndex = 17;
            label15.Text = "СИСТЕМНИ СУМАТОРИ (Код):";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(225, 121);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(35, 13);
            label17.TabIndex = 18;
            label17.Text = "ФРЗ:";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(225, 147);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(58, 13);
            label18.TabIndex = 20;
            label18.Text = "Болнични:";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new System.Drawing.Point(225, 173);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(103, 13);
            label19.TabIndex = 23;
            label19.Text = "Социални разходи:";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new System.Drawing.Point(225, 199);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(117, 13);
            label20.TabIndex = 25;
            label20.Text = "База редовен отпуск:";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new System.Drawing.Point(173, 9);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(71, 13);
            label21.TabIndex = 6;
            label21.Text = "Начисления:";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new System.Drawing.Point(173, 36);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(57, 13);
            label22.TabIndex = 7;
            label22.Text = "Удръжки:";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(173, 36);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(57, 13);
            label23.TabIndex = 15;
            label23.Text = "Удръжки:";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new System.Drawing.Point(173, 9);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(71, 13);
            label24.TabIndex = 14;
            label24.Text = "Начисления:";
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new System.Drawing.Point(173, 36);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(57, 13);
            label25.TabIndex = 23;
            label25.Text = "Удръжки:";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new System.Drawing.Point(173, 9);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(71, 13);
            label26.TabIndex = 22;
            label26.Text = "Начисления:";
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new System.Drawing.Point(225, 225);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(124, 13);
            label28.TabIndex = 25;
            label28.Text = "База извънреден труд:";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Location = new System.Drawing.Point(6, 48);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(125, 13);
            label29.TabIndex = 29;
            label29.Text = "Дан. облекч. за 1 дете:";
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Location = new System.Drawing.Point(6, 187);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(101, 13);
            label30.TabIndex = 24;
            label30.Text = "Процент по ЗКПО:";
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Location = new System.Drawing.Point(153, 187);
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size(15, 13);
            label31.TabIndex = 26;
            label31.Text = "%";
            // 
            // tcPromBazi
            // 
            this.tcPromBazi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPromBazi.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tcPromBazi.Controls.Add(this.tpSumi);
            this.tcPromBazi.Controls.Add(this.tpLO);
            this.tcPromBazi.Controls.Add(this.tpRab);
            this.tcPromBazi.Controls.Add(this.tpRekapt);
            this.tcPromBazi.Controls.Add(this.tpOpcii);
            this.tcPromBazi.Location = new System.Drawing.Point(12, 63);
            this.tcPromBazi.Name = "tcPromBazi";
            this.tcPromBazi.SelectedIndex = 0;
            this.tcPromBazi.Size = new System.Drawing.Size(441, 279);
            this.tcPromBazi.TabIndex = 1;
            this.tcPromBazi.SelectedIndexChanged += new System.EventHandler(this.tcPromBazi_SelectedIndexChanged);
            // 
            // tpSumi
            // 
            this.tpSumi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpSumi.Controls.Add(label29);
            this.tpSumi.Controls.Add(this.eOblekchenieDete);
            this.tpSumi.Controls.Add(this.panel7);
            this.tpSumi.Controls.Add(label28);
            this.tpSumi.Controls.Add(label20);
            this.tpSumi.Controls.Add(this.eBazaIT);
            this.tpSumi.Controls.Add(this.eBazaOtpusk);
            this.tpSumi.Controls.Add(label19);
            this.tpSumi.Controls.Add(this.eSoc);
            this.tpSumi.Controls.Add(this.eBoln);
            this.tpSumi.Controls.Add(label18);
            this.tpSumi.Controls.Add(this.eFrz);
            this.tpSumi.Controls.Add(label17);
            this.tpSumi.Controls.Add(label15);
            this.tpSumi.Controls.Add(panel5);
            this.tpSumi.Controls.Add(label14);
            this.tpSumi.Controls.Add(label13);
            this.tpSumi.Controls.Add(label12);
            this.tpSumi.Controls.Add(label11);
            this.tpSumi.Controls.Add(label10);
            this.tpSumi.Controls.Add(this.eDete2);
            this.tpSumi.Controls.Add(this.eDete23);
            this.tpSumi.Controls.Add(this.eDetski);
            this.tpSumi.Controls.Add(label9);
            this.tpSumi.Controls.Add(label8);
            this.tpSumi.Controls.Add(label7);
            this.tpSumi.Controls.Add(this.eMinOsd);
            this.tpSumi.Controls.Add(this.eMaxOsd);
            this.tpSumi.Controls.Add(label6);
            this.tpSumi.Controls.Add(panel4);
            this.tpSumi.Controls.Add(panel3);
            this.tpSumi.Controls.Add(panel2);
            this.tpSumi.Controls.Add(label5);
            this.tpSumi.Controls.Add(this.eSrMes6);
            this.tpSumi.Controls.Add(this.eSrMes5);
            this.tpSumi.Controls.Add(this.eMinZap);
            this.tpSumi.Controls.Add(label4);
            this.tpSumi.Location = new System.Drawing.Point(4, 25);
            this.tpSumi.Name = "tpSumi";
            this.tpSumi.Padding = new System.Windows.Forms.Padding(3);
            this.tpSumi.Size = new System.Drawing.Size(433, 250);
            this.tpSumi.TabIndex = 0;
            this.tpSumi.Text = "Доходи";
            this.tpSumi.UseVisualStyleBackColor = true;
            // 
            // eOblekchenieDete
            // 
            this.eOblekchenieDete.Location = new System.Drawing.Point(131, 45);
            this.eOblekchenieDete.Name = "eOblekchenieDete";
            this.eOblekchenieDete.Size = new System.Drawing.Size(83, 20);
            this.eOblekchenieDete.TabIndex = 28;
            this.eOblekchenieDete.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // panel7
            // 
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Location = new System.Drawing.Point(0, 34);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(218, 1);
            this.panel7.TabIndex = 27;
            // 
            // eBazaIT
            // 
            this.eBazaIT.Location = new System.Drawing.Point(393, 222);
            this.eBazaIT.Name = "eBazaIT";
            this.eBazaIT.ReadOnly = true;
            this.eBazaIT.Size = new System.Drawing.Size(32, 20);
            this.eBazaIT.TabIndex = 26;
            this.eBazaIT.Text = "5";
            // 
            // eBazaOtpusk
            // 
            this.eBazaOtpusk.Location = new System.Drawing.Point(393, 196);
            this.eBazaOtpusk.Name = "eBazaOtpusk";
            this.eBazaOtpusk.ReadOnly = true;
            this.eBazaOtpusk.Size = new System.Drawing.Size(32, 20);
            this.eBazaOtpusk.TabIndex = 24;
            this.eBazaOtpusk.Text = "4";
            // 
            // eSoc
            // 
            this.eSoc.Location = new System.Drawing.Point(393, 170);
            this.eSoc.Name = "eSoc";
            this.eSoc.ReadOnly = true;
            this.eSoc.Size = new System.Drawing.Size(32, 20);
            this.eSoc.TabIndex = 22;
            this.eSoc.Text = "3";
            // 
            // eBoln
            // 
            this.eBoln.Location = new System.Drawing.Point(393, 144);
            this.eBoln.Name = "eBoln";
            this.eBoln.ReadOnly = true;
            this.eBoln.Size = new System.Drawing.Size(32, 20);
            this.eBoln.TabIndex = 21;
            this.eBoln.Text = "2";
            // 
            // eFrz
            // 
            this.eFrz.Location = new System.Drawing.Point(393, 118);
            this.eFrz.Name = "eFrz";
            this.eFrz.ReadOnly = true;
            this.eFrz.Size = new System.Drawing.Size(32, 20);
            this.eFrz.TabIndex = 19;
            this.eFrz.Text = "1";
            // 
            // eDete2
            // 
            this.eDete2.Location = new System.Drawing.Point(129, 222);
            this.eDete2.Name = "eDete2";
            this.eDete2.Size = new System.Drawing.Size(83, 20);
            this.eDete2.TabIndex = 10;
            this.eDete2.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // eDete23
            // 
            this.eDete23.Location = new System.Drawing.Point(129, 196);
            this.eDete23.Name = "eDete23";
            this.eDete23.Size = new System.Drawing.Size(83, 20);
            this.eDete23.TabIndex = 10;
            this.eDete23.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // eDetski
            // 
            this.eDetski.Location = new System.Drawing.Point(129, 170);
            this.eDetski.Name = "eDetski";
            this.eDetski.Size = new System.Drawing.Size(83, 20);
            this.eDetski.TabIndex = 10;
            this.eDetski.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // eMinOsd
            // 
            this.eMinOsd.Location = new System.Drawing.Point(129, 124);
            this.eMinOsd.Name = "eMinOsd";
            this.eMinOsd.Size = new System.Drawing.Size(83, 20);
            this.eMinOsd.TabIndex = 6;
            this.eMinOsd.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // eMaxOsd
            // 
            this.eMaxOsd.Location = new System.Drawing.Point(129, 98);
            this.eMaxOsd.Name = "eMaxOsd";
            this.eMaxOsd.Size = new System.Drawing.Size(83, 20);
            this.eMaxOsd.TabIndex = 6;
            this.eMaxOsd.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // eSrMes6
            // 
            this.eSrMes6.Location = new System.Drawing.Point(342, 45);
            this.eSrMes6.Name = "eSrMes6";
            this.eSrMes6.Size = new System.Drawing.Size(83, 20);
            this.eSrMes6.TabIndex = 1;
            this.eSrMes6.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // eSrMes5
            // 
            this.eSrMes5.Location = new System.Drawing.Point(342, 19);
            this.eSrMes5.Name = "eSrMes5";
            this.eSrMes5.Size = new System.Drawing.Size(83, 20);
            this.eSrMes5.TabIndex = 1;
            this.eSrMes5.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // eMinZap
            // 
            this.eMinZap.Location = new System.Drawing.Point(129, 6);
            this.eMinZap.Name = "eMinZap";
            this.eMinZap.Size = new System.Drawing.Size(83, 20);
            this.eMinZap.TabIndex = 1;
            this.eMinZap.TextChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // tpLO
            // 
            this.tpLO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpLO.Controls.Add(label22);
            this.tpLO.Controls.Add(label21);
            this.tpLO.Controls.Add(this.cbUdrSluj);
            this.tpLO.Controls.Add(this.bIztriiSluj);
            this.tpLO.Controls.Add(this.lstPeraSluj);
            this.tpLO.Controls.Add(this.cbNachSluj);
            this.tpLO.Controls.Add(this.lPeraZaSluj);
            this.tpLO.Controls.Add(this.lstSumSluj);
            this.tpLO.Location = new System.Drawing.Point(4, 25);
            this.tpLO.Name = "tpLO";
            this.tpLO.Padding = new System.Windows.Forms.Padding(3);
            this.tpLO.Size = new System.Drawing.Size(433, 250);
            this.tpLO.TabIndex = 1;
            this.tpLO.Text = "Служител";
            this.tpLO.UseVisualStyleBackColor = true;
            // 
            // cbUdrSluj
            // 
            this.cbUdrSluj.FormattingEnabled = true;
            this.cbUdrSluj.Location = new System.Drawing.Point(244, 33);
            this.cbUdrSluj.Name = "cbUdrSluj";
            this.cbUdrSluj.Size = new System.Drawing.Size(181, 21);
            this.cbUdrSluj.Sorted = true;
            this.cbUdrSluj.TabIndex = 2;
            this.cbUdrSluj.SelectedIndexChanged += new System.EventHandler(this.cbUdrSluj_SelectedIndexChanged);
            // 
            // bIztriiSluj
            // 
            this.bIztriiSluj.Location = new System.Drawing.Point(350, 200);
            this.bIztriiSluj.Name = "bIztriiSluj";
            this.bIztriiSluj.Size = new System.Drawing.Size(75, 23);
            this.bIztriiSluj.TabIndex = 4;
            this.bIztriiSluj.Text = "Изтрий";
            this.bIztriiSluj.UseVisualStyleBackColor = true;
            this.bIztriiSluj.Click += new System.EventHandler(this.bIztriiSluj_Click);
            // 
            // lstPeraSluj
            // 
            this.lstPeraSluj.FormattingEnabled = true;
            this.lstPeraSluj.Location = new System.Drawing.Point(176, 81);
            this.lstPeraSluj.Name = "lstPeraSluj";
            this.lstPeraSluj.Size = new System.Drawing.Size(249, 95);
            this.lstPeraSluj.TabIndex = 3;
            this.lstPeraSluj.DoubleClick += new System.EventHandler(this.bIztriiSluj_Click);
            this.lstPeraSluj.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstPeraSluj_KeyUp);
            // 
            // cbNachSluj
            // 
            this.cbNachSluj.FormattingEnabled = true;
            this.cbNachSluj.Location = new System.Drawing.Point(244, 6);
            this.cbNachSluj.Name = "cbNachSluj";
            this.cbNachSluj.Size = new System.Drawing.Size(181, 21);
            this.cbNachSluj.Sorted = true;
            this.cbNachSluj.TabIndex = 1;
            this.cbNachSluj.SelectedIndexChanged += new System.EventHandler(this.cbNachSluj_SelectedIndexChanged);
            // 
            // lPeraZaSluj
            // 
            this.lPeraZaSluj.AutoSize = true;
            this.lPeraZaSluj.Location = new System.Drawing.Point(173, 65);
            this.lPeraZaSluj.Name = "lPeraZaSluj";
            this.lPeraZaSluj.Size = new System.Drawing.Size(169, 13);
            this.lPeraZaSluj.TabIndex = 1;
            this.lPeraZaSluj.Text = "Пера за \'Извънреден труд 50%\':";
            // 
            // lstSumSluj
            // 
            this.lstSumSluj.FormattingEnabled = true;
            this.lstSumSluj.Items.AddRange(new object[] {
            "Извънреден труд 50%",
            "Извънреден труд 75%",
            "Извънреден труд 100%",
            "Лично осигуряване ДОО",
            "ЛО за ПФ по чл.222 ал.1",
            "Лично ЗО в/у соц. разх.",
            "Лично ДЗПО",
            "Лично ДЗПО по чл.222 ал.1",
            "Лично осиг. в/у соц. разх.",
            "Преизчислен ДОД",
            "Трудова злополука",
            "Професионална болест",
            "Пл. отп. извън редовен отп.",
            "ДОО върху болн. раб.",
            "ДЗПО върху болн. раб.",
            "ЗО върху болн. раб.",
            "Лично ЗО"});
            this.lstSumSluj.Location = new System.Drawing.Point(6, 6);
            this.lstSumSluj.Name = "lstSumSluj";
            this.lstSumSluj.Size = new System.Drawing.Size(162, 199);
            this.lstSumSluj.TabIndex = 0;
            this.lstSumSluj.SelectedIndexChanged += new System.EventHandler(this.lstSumSluj_SelectedIndexChanged);
            // 
            // tpRab
            // 
            this.tpRab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpRab.Controls.Add(label23);
            this.tpRab.Controls.Add(label24);
            this.tpRab.Controls.Add(this.cbUdrRab);
            this.tpRab.Controls.Add(this.bIztriiRab);
            this.tpRab.Controls.Add(this.lstPeraRab);
            this.tpRab.Controls.Add(this.cbNachRab);
            this.tpRab.Controls.Add(this.lPeraZaRab);
            this.tpRab.Controls.Add(this.lstSumRab);
            this.tpRab.Location = new System.Drawing.Point(4, 25);
            this.tpRab.Name = "tpRab";
            this.tpRab.Size = new System.Drawing.Size(433, 250);
            this.tpRab.TabIndex = 2;
            this.tpRab.Text = "Работодател";
            this.tpRab.UseVisualStyleBackColor = true;
            // 
            // cbUdrRab
            // 
            this.cbUdrRab.FormattingEnabled = true;
            this.cbUdrRab.Location = new System.Drawing.Point(244, 33);
            this.cbUdrRab.Name = "cbUdrRab";
            this.cbUdrRab.Size = new System.Drawing.Size(181, 21);
            this.cbUdrRab.Sorted = true;
            this.cbUdrRab.TabIndex = 2;
            this.cbUdrRab.SelectedIndexChanged += new System.EventHandler(this.cbUdrRab_SelectedIndexChanged);
            // 
            // bIztriiRab
            // 
            this.bIztriiRab.Location = new System.Drawing.Point(350, 184);
            this.bIztriiRab.Name = "bIztriiRab";
            this.bIztriiRab.Size = new System.Drawing.Size(75, 23);
            this.bIztriiRab.TabIndex = 4;
            this.bIztriiRab.Text = "Изтрий";
            this.bIztriiRab.UseVisualStyleBackColor = true;
            this.bIztriiRab.Click += new System.EventHandler(this.bIztriiRab_Click);
            // 
            // lstPeraRab
            // 
            this.lstPeraRab.FormattingEnabled = true;
            this.lstPeraRab.Location = new System.Drawing.Point(176, 81);
            this.lstPeraRab.Name = "lstPeraRab";
            this.lstPeraRab.Size = new System.Drawing.Size(249, 95);
            this.lstPeraRab.TabIndex = 3;
            this.lstPeraRab.DoubleClick += new System.EventHandler(this.bIztriiRab_Click);
            this.lstPeraRab.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstPeraRab_KeyUp);
            // 
            // cbNachRab
            // 
            this.cbNachRab.Enabled = false;
            this.cbNachRab.FormattingEnabled = true;
            this.cbNachRab.Location = new System.Drawing.Point(244, 6);
            this.cbNachRab.Name = "cbNachRab";
            this.cbNachRab.Size = new System.Drawing.Size(181, 21);
            this.cbNachRab.Sorted = true;
            this.cbNachRab.TabIndex = 1;
            this.cbNachRab.SelectedIndexChanged += new System.EventHandler(this.cbNachRab_SelectedIndexChanged);
            // 
            // lPeraZaRab
            // 
            this.lPeraZaRab.AutoSize = true;
            this.lPeraZaRab.Location = new System.Drawing.Point(173, 65);
            this.lPeraZaRab.Name = "lPeraZaRab";
            this.lPeraZaRab.Size = new System.Drawing.Size(83, 13);
            this.lPeraZaRab.TabIndex = 10;
            this.lPeraZaRab.Text = "Пера за \'ДОО\':";
            // 
            // lstSumRab
            // 
            this.lstSumRab.FormattingEnabled = true;
            this.lstSumRab.Items.AddRange(new object[] {
            "ДОО",
            "Учителски ПФ",
            "ПФ по чл. 222 ал.1",
            "Професионален ПФ (ДЗПО)",
            "Универсален ПФ (ДЗПО)",
            "ДЗПО чл. 222 ал.1",
            "Болнични",
            "Социални разходи",
            "Здравно осигуряване",
            "ЗО - обезщетения",
            "ЗО - Неплатен отпуск",
            "ЗО - Социални разходи",
            "ТЗПБ",
            "ГВРС",
            "Трудова злополука"});
            this.lstSumRab.Location = new System.Drawing.Point(6, 6);
            this.lstSumRab.Name = "lstSumRab";
            this.lstSumRab.Size = new System.Drawing.Size(162, 199);
            this.lstSumRab.TabIndex = 0;
            this.lstSumRab.SelectedIndexChanged += new System.EventHandler(this.lstSumRab_SelectedIndexChanged);
            // 
            // tpRekapt
            // 
            this.tpRekapt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpRekapt.Controls.Add(label31);
            this.tpRekapt.Controls.Add(this.ePrZKPO);
            this.tpRekapt.Controls.Add(label30);
            this.tpRekapt.Controls.Add(label25);
            this.tpRekapt.Controls.Add(label26);
            this.tpRekapt.Controls.Add(this.cbUdrRekapt);
            this.tpRekapt.Controls.Add(this.bIztriiRekapt);
            this.tpRekapt.Controls.Add(this.lstPeraRekapt);
            this.tpRekapt.Controls.Add(this.cbNachRekapt);
            this.tpRekapt.Controls.Add(this.lPeraZaRekapt);
            this.tpRekapt.Controls.Add(this.lstSumRekapt);
            this.tpRekapt.Location = new System.Drawing.Point(4, 25);
            this.tpRekapt.Name = "tpRekapt";
            this.tpRekapt.Padding = new System.Windows.Forms.Padding(3);
            this.tpRekapt.Size = new System.Drawing.Size(433, 250);
            this.tpRekapt.TabIndex = 3;
            this.tpRekapt.Text = "Рекапитулация";
            this.tpRekapt.UseVisualStyleBackColor = true;
            // 
            // ePrZKPO
            // 
            this.ePrZKPO.Location = new System.Drawing.Point(113, 184);
            this.ePrZKPO.Name = "ePrZKPO";
            this.ePrZKPO.Size = new System.Drawing.Size(34, 20);
            this.ePrZKPO.TabIndex = 25;
            this.ePrZKPO.TextChanged += new System.EventHandler(this.ePrZKPO_TextChanged);
            // 
            // cbUdrRekapt
            // 
            this.cbUdrRekapt.FormattingEnabled = true;
            this.cbUdrRekapt.Location = new System.Drawing.Point(244, 33);
            this.cbUdrRekapt.Name = "cbUdrRekapt";
            this.cbUdrRekapt.Size = new System.Drawing.Size(181, 21);
            this.cbUdrRekapt.Sorted = true;
            this.cbUdrRekapt.TabIndex = 18;
            this.cbUdrRekapt.SelectedIndexChanged += new System.EventHandler(this.cbUdrRekapt_SelectedIndexChanged);
            // 
            // bIztriiRekapt
            // 
            this.bIztriiRekapt.Location = new System.Drawing.Point(350, 182);
            this.bIztriiRekapt.Name = "bIztriiRekapt";
            this.bIztriiRekapt.Size = new System.Drawing.Size(75, 23);
            this.bIztriiRekapt.TabIndex = 20;
            this.bIztriiRekapt.Text = "Изтрий";
            this.bIztriiRekapt.UseVisualStyleBackColor = true;
            this.bIztriiRekapt.Click += new System.EventHandler(this.bIztriiRekapt_Click);
            // 
            // lstPeraRekapt
            // 
            this.lstPeraRekapt.FormattingEnabled = true;
            this.lstPeraRekapt.IntegralHeight = false;
            this.lstPeraRekapt.Location = new System.Drawing.Point(176, 81);
            this.lstPeraRekapt.Name = "lstPeraRekapt";
            this.lstPeraRekapt.Size = new System.Drawing.Size(249, 95);
            this.lstPeraRekapt.TabIndex = 19;
            this.lstPeraRekapt.DoubleClick += new System.EventHandler(this.bIztriiRekapt_Click);
            this.lstPeraRekapt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstPeraRekapt_KeyUp);
            // 
            // cbNachRekapt
            // 
            this.cbNachRekapt.FormattingEnabled = true;
            this.cbNachRekapt.Location = new System.Drawing.Point(244, 6);
            this.cbNachRekapt.Name = "cbNachRekapt";
            this.cbNachRekapt.Size = new System.Drawing.Size(181, 21);
            this.cbNachRekapt.Sorted = true;
            this.cbNachRekapt.TabIndex = 17;
            this.cbNachRekapt.SelectedIndexChanged += new System.EventHandler(this.cbNachRekapt_SelectedIndexChanged);
            // 
            // lPeraZaRekapt
            // 
            this.lPeraZaRekapt.AutoSize = true;
            this.lPeraZaRekapt.Location = new System.Drawing.Point(173, 65);
            this.lPeraZaRekapt.Name = "lPeraZaRekapt";
            this.lPeraZaRekapt.Size = new System.Drawing.Size(83, 13);
            this.lPeraZaRekapt.TabIndex = 21;
            this.lPeraZaRekapt.Text = "Пера за \'ДОО\':";
            // 
            // lstSumRekapt
            // 
            this.lstSumRekapt.FormattingEnabled = true;
            this.lstSumRekapt.IntegralHeight = false;
            this.lstSumRekapt.Items.AddRange(new object[] {
            "По чл. 222 ал. 1",
            "ДОО",
            "По ЗКПО",
            "ЗО - Обезщетения",
            "ЗО - Неплатен отпуск",
            "ЗО - Неплатен отпуск (л.о.)"});
            this.lstSumRekapt.Location = new System.Drawing.Point(6, 6);
            this.lstSumRekapt.Name = "lstSumRekapt";
            this.lstSumRekapt.Size = new System.Drawing.Size(162, 170);
            this.lstSumRekapt.TabIndex = 16;
            this.lstSumRekapt.SelectedIndexChanged += new System.EventHandler(this.lstSumRekapt_SelectedIndexChanged);
            // 
            // tpOpcii
            // 
            this.tpOpcii.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tpOpcii.Controls.Add(this.ckbDodNachisleni);
            this.tpOpcii.Controls.Add(this.ckbRzSlMesec);
            this.tpOpcii.Controls.Add(this.ckbDodTip25);
            this.tpOpcii.Controls.Add(this.ckbIzvKorekcii);
            this.tpOpcii.Location = new System.Drawing.Point(4, 25);
            this.tpOpcii.Name = "tpOpcii";
            this.tpOpcii.Padding = new System.Windows.Forms.Padding(3);
            this.tpOpcii.Size = new System.Drawing.Size(433, 250);
            this.tpOpcii.TabIndex = 4;
            this.tpOpcii.Text = "Опции";
            this.tpOpcii.UseVisualStyleBackColor = true;
            // 
            // ckbDodNachisleni
            // 
            this.ckbDodNachisleni.AutoSize = true;
            this.ckbDodNachisleni.Location = new System.Drawing.Point(6, 29);
            this.ckbDodNachisleni.Name = "ckbDodNachisleni";
            this.ckbDodNachisleni.Size = new System.Drawing.Size(171, 17);
            this.ckbDodNachisleni.TabIndex = 31;
            this.ckbDodNachisleni.Text = "ДОД в/у начислени заплати";
            this.ckbDodNachisleni.UseVisualStyleBackColor = true;
            this.ckbDodNachisleni.CheckedChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // ckbRzSlMesec
            // 
            this.ckbRzSlMesec.AutoSize = true;
            this.ckbRzSlMesec.Location = new System.Drawing.Point(6, 6);
            this.ckbRzSlMesec.Name = "ckbRzSlMesec";
            this.ckbRzSlMesec.Size = new System.Drawing.Size(197, 17);
            this.ckbRzSlMesec.TabIndex = 30;
            this.ckbRzSlMesec.Text = "Плащане на РЗ в следващ месец";
            this.ckbRzSlMesec.UseVisualStyleBackColor = true;
            this.ckbRzSlMesec.CheckedChanged += new System.EventHandler(this.ckbRzSlMesec_CheckedChanged);
            // 
            // ckbDodTip25
            // 
            this.ckbDodTip25.AutoSize = true;
            this.ckbDodTip25.Location = new System.Drawing.Point(6, 55);
            this.ckbDodTip25.Name = "ckbDodTip25";
            this.ckbDodTip25.Size = new System.Drawing.Size(187, 17);
            this.ckbDodTip25.TabIndex = 29;
            this.ckbDodTip25.Text = "ДОД в/у болн. за см. на раб-ля";
            this.ckbDodTip25.UseVisualStyleBackColor = true;
            this.ckbDodTip25.CheckedChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // ckbIzvKorekcii
            // 
            this.ckbIzvKorekcii.AutoSize = true;
            this.ckbIzvKorekcii.Location = new System.Drawing.Point(244, 6);
            this.ckbIzvKorekcii.Name = "ckbIzvKorekcii";
            this.ckbIzvKorekcii.Size = new System.Drawing.Size(175, 17);
            this.ckbIzvKorekcii.TabIndex = 28;
            this.ckbIzvKorekcii.Text = "Без корекции в минал месец";
            this.ckbIzvKorekcii.UseVisualStyleBackColor = true;
            this.ckbIzvKorekcii.CheckedChanged += new System.EventHandler(this.DanniDohodiChanged);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(367, 348);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 2;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(286, 348);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 3;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // hlpPromBazi
            // 
            this.hlpPromBazi.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpPromBazi.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 348);
            this.bHelp.Name = "bHelp";
            this.hlpPromBazi.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 53;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmPromBazi
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(465, 383);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.tcPromBazi);
            this.Controls.Add(panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpPromBazi.SetHelpKeyword(this, "904");
            this.hlpPromBazi.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmPromBazi";
            this.hlpPromBazi.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Променливи бази";
            this.Load += new System.EventHandler(this.FrmPromBazi_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.tcPromBazi.ResumeLayout(false);
            this.tpSumi.ResumeLayout(false);
            this.tpSumi.PerformLayout();
            this.tpLO.ResumeLayout(false);
            this.tpLO.PerformLayout();
            this.tpRab.ResumeLayout(false);
            this.tpRab.PerformLayout();
            this.tpRekapt.ResumeLayout(false);
            this.tpRekapt.PerformLayout();
            this.tpOpcii.ResumeLayout(false);
            this.tpOpcii.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
