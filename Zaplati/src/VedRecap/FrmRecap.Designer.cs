namespace Zaplati.VedRecap {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FrmRecap : Form {
        /// <summary>
        /// The three "..." buttons start disabled; their CheckedChanged handlers are what can turn
        /// them on, so changing the initial Enabled state bypasses that coupling.
        /// </summary>
        Button bDanniPlatejno,
               bIzberiPod,
               bIzberiPera,
               bIzberiParag,
               bHelp;
        CheckBox ckbPlatejni,
                 ckbRezervaPO,
                 ckbPoPodeleniq,
                 ckbIzvPoPera,
                 ckbPoPera,
                 ckbNCC19,
                 ckbSledvastMes,
                 ckbParAvans,
                 ckbParag,
                 ckbOsd,
                 ckbNuleviRedove,
                 ckbKatPers,
                 ckbKor;
        HelpProvider hlpRecap;
        private IContainer components;
        /// <summary>
        /// These six are also constructed inline, but InitializeComponent replaces each with a new
        /// TextBox before layout, so only its instances reach the form.
        /// </summary>
        TextBox ePodeleniq       = new TextBox(),
                eRazredka        = new TextBox(),
                eDoMes           = new TextBox(),
                eOtMes           = new TextBox(),
                eZaMes           = new TextBox(),
                eZveno           = new TextBox();
        ToolTip ttRecap;
        RadioButton rbVsichki,
                    rbSled59,
                    rbPredi60,
                    rbKor,
                    rbDif,
                    rbMesec,
                    rbPeriod,
                    rbPodOtdelni,
                    rbPodObsta;
        Label label2;
        Button bDobavi;
        Button bZatvori;
        Button bOK;        

        /// <summary>
        /// Layout is suspended before controls are configured and resumed afterwards, so each panel
        /// lays out once.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            bDanniPlatejno = new Button();
            ckbPlatejni = new CheckBox();
            ckbRezervaPO = new CheckBox();
            ePodeleniq = new TextBox();
            ckbPoPodeleniq = new CheckBox();
            ckbIzvPoPera = new CheckBox();
            ckbPoPera = new CheckBox();
            ckbNCC19 = new CheckBox();
            bIzberiPod = new Button();
            bIzberiPera = new Button();
            bIzberiParag = new Button();
            ckbSledvastMes = new CheckBox();
            ckbParAvans = new CheckBox();
            ckbParag = new CheckBox();
            rbVsichki = new RadioButton();
            rbSled59 = new RadioButton();
            rbPredi60 = new RadioButton();
            eRazredka = new TextBox();
            ckbOsd = new CheckBox();
            ckbNuleviRedove = new CheckBox();
            ckbKatPers = new CheckBox();
            ckbKor = new CheckBox();
            eDoMes = new TextBox();
            eOtMes = new TextBox();
            eZaMes = new TextBox();
            rbPeriod = new RadioButton();
            rbKor = new RadioButton();
            rbDif = new RadioButton();
            rbMesec = new RadioButton();
            label2 = new Label();
            bDobavi = new Button();
            eZveno = new TextBox();
            rbPodOtdelni = new RadioButton();
            rbPodObsta = new RadioButton();
            bZatvori = new Button();
            bOK = new Button();
            hlpRecap = new HelpProvider();
            bHelp = new Button();
            ttRecap = new ToolTip(components);
            Panel panel1 = new Panel();
            Panel panel7 = new Panel();
            Panel panel6 = new Panel();
            Label label10 = new Label();
            Label label9 = new Label();
            Panel panel8 = new Panel();
            Panel panel5 = new Panel();
            Panel panel4 = new Panel();
            Panel panel3 = new Panel();
            Label label8 = new Label();
            Label label6 = new Label();
            Label label4 = new Label();
            Label label7 = new Label();
            Label label5 = new Label();
            Label label3 = new Label();
            Panel panel2 = new Panel();
            Label label1 = new Label();
            Panel panel9 = new Panel();
            panel1.SuspendLayout();
            panel6.SuspendLayout();
            panel9.SuspendLayout();
            SuspendLayout();

            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.BorderStyle = BorderStyle.Fixed3D;
            panel1.Controls.Add(bDanniPlatejno);
            panel1.Controls.Add(ckbPlatejni);
            panel1.Controls.Add(ckbRezervaPO);
            panel1.Controls.Add(ePodeleniq);
            panel1.Controls.Add(ckbPoPodeleniq);
            panel1.Controls.Add(ckbIzvPoPera);
            panel1.Controls.Add(ckbPoPera);
            panel1.Controls.Add(ckbNCC19);
            panel1.Controls.Add(bIzberiPod);
            panel1.Controls.Add(bIzberiPera);
            panel1.Controls.Add(bIzberiParag);
            panel1.Controls.Add(ckbSledvastMes);
            panel1.Controls.Add(ckbParAvans);
            panel1.Controls.Add(panel7);
            panel1.Controls.Add(ckbParag);
            panel1.Controls.Add(panel6);
            panel1.Controls.Add(eRazredka);
            panel1.Controls.Add(label9);
            panel1.Controls.Add(ckbOsd);
            panel1.Controls.Add(ckbNuleviRedove);
            panel1.Controls.Add(ckbKatPers);
            panel1.Controls.Add(panel8);
            panel1.Controls.Add(panel5);
            panel1.Controls.Add(panel4);
            panel1.Controls.Add(panel3);
            panel1.Controls.Add(label8);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(ckbKor);
            panel1.Controls.Add(eDoMes);
            panel1.Controls.Add(eOtMes);
            panel1.Controls.Add(eZaMes);
            panel1.Controls.Add(rbPeriod);
            panel1.Controls.Add(rbKor);
            panel1.Controls.Add(rbDif);
            panel1.Controls.Add(rbMesec);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(bDobavi);
            panel1.Controls.Add(eZveno);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(panel9);
            panel1.Location = new Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(300, 368);
            panel1.TabIndex = 0;

            bDanniPlatejno.Enabled = false;
            bDanniPlatejno.Location = new Point(107, 277);
            bDanniPlatejno.Name = "bDanniPlatejno";
            bDanniPlatejno.Size = new Size(26, 23);
            bDanniPlatejno.TabIndex = 25;
            bDanniPlatejno.Text = "...";
            ttRecap.SetToolTip(bDanniPlatejno, "Отваря диалог за въвеждане на данните за платежни");
            bDanniPlatejno.UseVisualStyleBackColor = true;
            bDanniPlatejno.Click += new EventHandler(bDanniPlatejno_Click);

            ckbPlatejni.AutoSize = true;
            ckbPlatejni.Location = new Point(3, 281);
            ckbPlatejni.Name = "ckbPlatejni";
            ckbPlatejni.Size = new Size(108, 17);
            ckbPlatejni.TabIndex = 28;
            ckbPlatejni.Text = "Печат платежни";
            ttRecap.SetToolTip(ckbPlatejni, "Позволява директното отпечатване на платежни със сумите на параграфите");
            ckbPlatejni.UseVisualStyleBackColor = true;
            ckbPlatejni.CheckedChanged += new EventHandler(ckbPlatejni_CheckedChanged);

            ckbRezervaPO.AutoSize = true;
            ckbRezervaPO.Location = new Point(3, 164);
            ckbRezervaPO.Name = "ckbRezervaPO";
            ckbRezervaPO.Size = new Size(124, 17);
            ckbRezervaPO.TabIndex = 19;
            ckbRezervaPO.Text = "Резерва пл. отпуск";
            ttRecap.SetToolTip(ckbRezervaPO, "Извежда дни и суми платен отпуск оставащи за текущата и минали години");
            ckbRezervaPO.UseVisualStyleBackColor = true;

            ePodeleniq.Enabled = false;
            ePodeleniq.Location = new Point(146, 27);
            ePodeleniq.Name = "ePodeleniq";
            ePodeleniq.Size = new Size(147, 20);
            ePodeleniq.TabIndex = 6;
            ttRecap.SetToolTip(ePodeleniq, "Въвеждане на поделения / служители, за които да се изчисли рекапитулацията по поделения");

            ckbPoPodeleniq.AutoSize = true;
            ckbPoPodeleniq.Location = new Point(146, 5);
            ckbPoPodeleniq.Name = "ckbPoPodeleniq";
            ckbPoPodeleniq.Size = new Size(97, 17);
            ckbPoPodeleniq.TabIndex = 4;
            ckbPoPodeleniq.Text = "По поделения";
            ttRecap.SetToolTip(ckbPoPodeleniq, "Печат на рекапитулация за определени поделения");
            ckbPoPodeleniq.UseVisualStyleBackColor = true;
            ckbPoPodeleniq.CheckedChanged += new EventHandler(ckbPoPodeleniq_CheckedChanged);

            ckbIzvPoPera.Location = new Point(26, 331);
            ckbIzvPoPera.Name = "ckbIzvPoPera";
            ckbIzvPoPera.Size = new Size(107, 30);
            ckbIzvPoPera.TabIndex = 31;
            ckbIzvPoPera.Text = "Изваждане от основна рек-я";
            ttRecap.SetToolTip(ckbIzvPoPera, "Изважда получените суми от сумите на основната рекапитулация");
            ckbIzvPoPera.UseVisualStyleBackColor = true;

            ckbPoPera.AutoSize = true;
            ckbPoPera.Location = new Point(0, 310);
            ckbPoPera.Name = "ckbPoPera";
            ckbPoPera.Size = new Size(67, 17);
            ckbPoPera.TabIndex = 29;
            ckbPoPera.Text = "По пера";
            ttRecap.SetToolTip(ckbPoPera, "Позволява изчисляване на рекапитулация само върху определени пера");
            ckbPoPera.UseVisualStyleBackColor = true;
            ckbPoPera.CheckedChanged += new EventHandler(ckbPoPera_CheckedChanged);

            ckbNCC19.AutoSize = true;
            ckbNCC19.Checked = true;
            ckbNCC19.CheckState = CheckState.Checked;
            ckbNCC19.Location = new Point(3, 145);
            ckbNCC19.Name = "ckbNCC19";
            ckbNCC19.Size = new Size(104, 17);
            ckbNCC19.TabIndex = 18;
            ckbNCC19.Text = "осиг. по НСС19";
            ttRecap.SetToolTip(ckbNCC19, "Извежда осигуровки върху сумите, изчислени по НСС19");
            ckbNCC19.UseVisualStyleBackColor = true;

            bIzberiPod.Enabled = false;
            bIzberiPod.Location = new Point(267, 3);
            bIzberiPod.Name = "bIzberiPod";
            bIzberiPod.Size = new Size(26, 23);
            bIzberiPod.TabIndex = 5;
            bIzberiPod.Text = "...";
            ttRecap.SetToolTip(bIzberiPod, "Отваря диалог за избор на поделенията за рекапитулация по поделения");
            bIzberiPod.UseVisualStyleBackColor = true;
            bIzberiPod.Click += new EventHandler(bIzberiPod_Click);

            bIzberiPera.Enabled = false;
            bIzberiPera.Location = new Point(107, 306);
            bIzberiPera.Name = "bIzberiPera";
            bIzberiPera.Size = new Size(26, 23);
            bIzberiPera.TabIndex = 30;
            bIzberiPera.Text = "...";
            ttRecap.SetToolTip(bIzberiPera, "Отваря диалог за избор на перата, които да участват в рекапитулацията");
            bIzberiPera.UseVisualStyleBackColor = true;
            bIzberiPera.Click += new EventHandler(bIzberiPera_Click);

            bIzberiParag.Enabled = false;
            bIzberiParag.Location = new Point(107, 218);
            bIzberiParag.Name = "bIzberiParag";
            bIzberiParag.Size = new Size(26, 23);
            bIzberiParag.TabIndex = 25;
            bIzberiParag.Text = "...";
            ttRecap.SetToolTip(bIzberiParag, "Отваря диалог за избор на параграфите, които да бъдат сметнати");
            bIzberiParag.UseVisualStyleBackColor = true;
            bIzberiParag.Click += new EventHandler(bIzberiParag_Click);

            ckbSledvastMes.AutoSize = true;
            ckbSledvastMes.Location = new Point(22, 260);
            ckbSledvastMes.Name = "ckbSledvastMes";
            ckbSledvastMes.Size = new Size(107, 17);
            ckbSledvastMes.TabIndex = 27;
            ckbSledvastMes.Text = "Следващ месец";
            ttRecap.SetToolTip(ckbSledvastMes, "Сумите по параграфите се изчисляват върху сумите на аванс за следващ месец");
            ckbSledvastMes.UseVisualStyleBackColor = true;
            ckbSledvastMes.CheckedChanged += new EventHandler(ckbSledvastMes_CheckedChanged);

            ckbParAvans.AutoSize = true;
            ckbParAvans.Location = new Point(3, 242);
            ckbParAvans.Name = "ckbParAvans";
            ckbParAvans.Size = new Size(73, 17);
            ckbParAvans.TabIndex = 26;
            ckbParAvans.Text = "По аванс";
            ttRecap.SetToolTip(ckbParAvans, "Сумите по параграфите се изчисляват върху сумите на аванс за текущ месец");
            ckbParAvans.UseVisualStyleBackColor = true;
            ckbParAvans.CheckedChanged += new EventHandler(ckbParAvans_CheckedChanged);

            panel7.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel7.BorderStyle = BorderStyle.FixedSingle;
            panel7.Location = new Point(0, 301);
            panel7.Name = "panel7";
            panel7.Size = new Size(139, 1);
            panel7.TabIndex = 13;

            ckbParag.AutoSize = true;
            ckbParag.Location = new Point(3, 222);
            ckbParag.Name = "ckbParag";
            ckbParag.Size = new Size(98, 17);
            ckbParag.TabIndex = 24;
            ckbParag.Text = "По параграфи";
            ttRecap.SetToolTip(ckbParag, "Изчислява суми по параграфите, въведени в Сервиз");
            ckbParag.UseVisualStyleBackColor = true;
            ckbParag.CheckedChanged += new EventHandler(ckbParag_CheckedChanged);

            panel6.Controls.Add(rbVsichki);
            panel6.Controls.Add(rbSled59);
            panel6.Controls.Add(rbPredi60);
            panel6.Controls.Add(label10);
            panel6.Location = new Point(143, 275);
            panel6.Name = "panel6";
            panel6.Size = new Size(151, 86);
            panel6.TabIndex = 23;

            rbVsichki.AutoSize = true;
            rbVsichki.Checked = true;
            rbVsichki.Location = new Point(20, 63);
            rbVsichki.Name = "rbVsichki";
            rbVsichki.Size = new Size(85, 17);
            rbVsichki.TabIndex = 22;
            rbVsichki.TabStop = true;
            rbVsichki.Text = "Безусловно";
            rbVsichki.UseVisualStyleBackColor = true;

            rbSled59.AutoSize = true;
            rbSled59.Location = new Point(20, 40);
            rbSled59.Name = "rbSled59";
            rbSled59.Size = new Size(85, 17);
            rbSled59.TabIndex = 21;
            rbSled59.Text = "След 1959г.";
            rbSled59.UseVisualStyleBackColor = true;

            rbPredi60.AutoSize = true;
            rbPredi60.Location = new Point(20, 17);
            rbPredi60.Name = "rbPredi60";
            rbPredi60.Size = new Size(92, 17);
            rbPredi60.TabIndex = 20;
            rbPredi60.Text = "Преди 1960г.";
            rbPredi60.UseVisualStyleBackColor = true;

            label10.AutoSize = true;
            label10.Location = new Point(4, 1);
            label10.Name = "label10";
            label10.Size = new Size(47, 13);
            label10.TabIndex = 19;
            label10.Text = "Родени:";

            eRazredka.Location = new Point(92, 187);
            eRazredka.Name = "eRazredka";
            eRazredka.Size = new Size(25, 20);
            eRazredka.TabIndex = 20;
            eRazredka.Text = "0";
            ttRecap.SetToolTip(eRazredka, "Брой празни редове, разделящи редовете на рекапитулацията");

            label9.AutoSize = true;
            label9.Location = new Point(3, 190);
            label9.Name = "label9";
            label9.Size = new Size(83, 13);
            label9.TabIndex = 17;
            label9.Text = "Разредка [0-6]:";
            ttRecap.SetToolTip(label9, "Брой празни редове, разделящи редовете на рекапитулацията");

            ckbOsd.AutoSize = true;
            ckbOsd.Checked = true;
            ckbOsd.CheckState = CheckState.Checked;
            ckbOsd.Location = new Point(3, 125);
            ckbOsd.Name = "ckbOsd";
            ckbOsd.Size = new Size(114, 17);
            ckbOsd.TabIndex = 17;
            ckbOsd.Text = "Осигурит. доходи";
            ttRecap.SetToolTip(ckbOsd, "Извежда сумите на осигурителните доходи при осигуровките за сметка на работодателя");
            ckbOsd.UseVisualStyleBackColor = true;

            ckbNuleviRedove.AutoSize = true;
            ckbNuleviRedove.Location = new Point(3, 104);
            ckbNuleviRedove.Name = "ckbNuleviRedove";
            ckbNuleviRedove.Size = new Size(102, 17);
            ckbNuleviRedove.TabIndex = 16;
            ckbNuleviRedove.Text = "Нулеви редове";
            ttRecap.SetToolTip(ckbNuleviRedove, "Извежда и нулевите редове на рекапитулацията");
            ckbNuleviRedove.UseVisualStyleBackColor = true;

            ckbKatPers.AutoSize = true;
            ckbKatPers.Checked = true;
            ckbKatPers.CheckState = CheckState.Checked;
            ckbKatPers.Location = new Point(3, 85);
            ckbKatPers.Name = "ckbKatPers";
            ckbKatPers.Size = new Size(130, 17);
            ckbKatPers.TabIndex = 15;
            ckbKatPers.Text = "Категории персонал";
            ttRecap.SetToolTip(ckbKatPers, "Разделя рекапитулацията на колони по категория персонал");
            ckbKatPers.UseVisualStyleBackColor = true;

            panel8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel8.BorderStyle = BorderStyle.FixedSingle;
            panel8.Location = new Point(140, 81);
            panel8.Name = "panel8";
            panel8.Size = new Size(159, 1);
            panel8.TabIndex = 13;

            panel5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel5.BorderStyle = BorderStyle.FixedSingle;
            panel5.Location = new Point(140, 272);
            panel5.Name = "panel5";
            panel5.Size = new Size(159, 1);
            panel5.TabIndex = 13;

            panel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.Location = new Point(0, 213);
            panel4.Name = "panel4";
            panel4.Size = new Size(139, 1);
            panel4.TabIndex = 13;

            panel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.Location = new Point(0, 81);
            panel3.Name = "panel3";
            panel3.Size = new Size(139, 1);
            panel3.TabIndex = 13;

            label8.AutoSize = true;
            label8.Location = new Point(252, 249);
            label8.Name = "label8";
            label8.Size = new Size(42, 13);
            label8.TabIndex = 12;
            label8.Text = "[мм-гг]";

            label6.AutoSize = true;
            label6.Location = new Point(252, 223);
            label6.Name = "label6";
            label6.Size = new Size(42, 13);
            label6.TabIndex = 12;
            label6.Text = "[мм-гг]";

            label4.AutoSize = true;
            label4.Location = new Point(252, 174);
            label4.Name = "label4";
            label4.Size = new Size(42, 13);
            label4.TabIndex = 12;
            label4.Text = "[мм-гг]";

            label7.AutoSize = true;
            label7.Location = new Point(170, 249);
            label7.Name = "label7";
            label7.Size = new Size(25, 13);
            label7.TabIndex = 11;
            label7.Text = "До:";

            label5.AutoSize = true;
            label5.Location = new Point(170, 223);
            label5.Name = "label5";
            label5.Size = new Size(23, 13);
            label5.TabIndex = 11;
            label5.Text = "От:";

            label3.AutoSize = true;
            label3.Location = new Point(170, 174);
            label3.Name = "label3";
            label3.Size = new Size(23, 13);
            label3.TabIndex = 11;
            label3.Text = "За:";

            ckbKor.AutoSize = true;
            ckbKor.Checked = true;
            ckbKor.CheckState = CheckState.Checked;
            ckbKor.Location = new Point(4, 29);
            ckbKor.Name = "ckbKor";
            ckbKor.Size = new Size(129, 17);
            ckbKor.TabIndex = 2;
            ckbKor.Text = "Кор. от мин. месеци";
            ttRecap.SetToolTip(ckbKor, "Включва в сумите на рекапитулацията корекциите по тип 99 от минали месеци");
            ckbKor.UseVisualStyleBackColor = true;

            eDoMes.Enabled = false;
            eDoMes.Location = new Point(199, 246);
            eDoMes.Name = "eDoMes";
            eDoMes.Size = new Size(47, 20);
            eDoMes.TabIndex = 14;

            eOtMes.Enabled = false;
            eOtMes.Location = new Point(199, 220);
            eOtMes.Name = "eOtMes";
            eOtMes.Size = new Size(47, 20);
            eOtMes.TabIndex = 13;

            eZaMes.Enabled = false;
            eZaMes.Location = new Point(199, 171);
            eZaMes.Name = "eZaMes";
            eZaMes.Size = new Size(47, 20);
            eZaMes.TabIndex = 11;
            ttRecap.SetToolTip(eZaMes, "В рекапитулацията участват само сумите по корекциите от въведения месец");

            rbPeriod.AutoSize = true;
            rbPeriod.Location = new Point(163, 197);
            rbPeriod.Name = "rbPeriod";
            rbPeriod.Size = new Size(77, 17);
            rbPeriod.TabIndex = 12;
            rbPeriod.Text = "За период";
            rbPeriod.UseVisualStyleBackColor = true;
            rbPeriod.CheckedChanged += new EventHandler(rbPeriod_CheckedChanged);

            rbKor.AutoSize = true;
            rbKor.Location = new Point(163, 148);
            rbKor.Name = "rbKor";
            rbKor.Size = new Size(74, 17);
            rbKor.TabIndex = 10;
            rbKor.Text = "Корекции";
            ttRecap.SetToolTip(rbKor, "Извежда рекапитулация само за сумите на корекциите в текущия месец");
            rbKor.UseVisualStyleBackColor = true;
            rbKor.CheckedChanged += new EventHandler(rbKor_CheckedChanged);

            rbDif.AutoSize = true;
            rbDif.Location = new Point(163, 125);
            rbDif.Name = "rbDif";
            rbDif.Size = new Size(108, 17);
            rbDif.TabIndex = 9;
            rbDif.Text = "Диференциална";
            rbDif.UseVisualStyleBackColor = true;
            rbDif.CheckedChanged += new EventHandler(rbDif_CheckedChanged);

            rbMesec.AutoSize = true;
            rbMesec.Checked = true;
            rbMesec.Location = new Point(163, 102);
            rbMesec.Name = "rbMesec";
            rbMesec.Size = new Size(79, 17);
            rbMesec.TabIndex = 8;
            rbMesec.TabStop = true;
            rbMesec.Text = "За месеца";
            rbMesec.UseVisualStyleBackColor = true;
            rbMesec.CheckedChanged += new EventHandler(rbMesec_CheckedChanged);

            label2.AutoSize = true;
            label2.Location = new Point(147, 86);
            label2.Name = "label2";
            label2.Size = new Size(90, 13);
            label2.TabIndex = 4;
            label2.Text = "Рекапитулация: ";

            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Location = new Point(139, -2);
            panel2.Name = "panel2";
            panel2.Size = new Size(1, 368);
            panel2.TabIndex = 3;

            bDobavi.Location = new Point(58, 52);
            bDobavi.Name = "bDobavi";
            bDobavi.Size = new Size(75, 23);
            bDobavi.TabIndex = 3;
            bDobavi.Text = "Добави";
            ttRecap.SetToolTip(bDobavi, "Сумиране на няколко рекапитулации, които се извеждат при натискане на ОК");
            bDobavi.UseVisualStyleBackColor = true;
            bDobavi.Click += new EventHandler(bDobavi_Click);

            eZveno.Location = new Point(50, 3);
            eZveno.Name = "eZveno";
            eZveno.Size = new Size(83, 20);
            eZveno.TabIndex = 1;
            ttRecap.SetToolTip(eZveno, "Поделение или служебен номер за изчисляване на рекапитулацията за определено поделение / служител");

            label1.AutoSize = true;
            label1.Location = new Point(3, 6);
            label1.Name = "label1";
            label1.Size = new Size(41, 13);
            label1.TabIndex = 0;
            label1.Text = "Звено:";
            ttRecap.SetToolTip(label1, "Позволява въвеждане на поделение или служебен номер за изчисляване на рекапитулацията за определено поделение / служител");

            panel9.Controls.Add(rbPodOtdelni);
            panel9.Controls.Add(rbPodObsta);
            panel9.Location = new Point(146, 55);
            panel9.Name = "panel9";
            panel9.Size = new Size(147, 27);
            panel9.TabIndex = 7;

            rbPodOtdelni.AutoSize = true;
            rbPodOtdelni.Checked = true;
            rbPodOtdelni.Enabled = false;
            rbPodOtdelni.Location = new Point(76, 3);
            rbPodOtdelni.Name = "rbPodOtdelni";
            rbPodOtdelni.Size = new Size(68, 17);
            rbPodOtdelni.TabIndex = 1;
            rbPodOtdelni.TabStop = true;
            rbPodOtdelni.Text = "Отделни";
            ttRecap.SetToolTip(rbPodOtdelni, "Извеждат се отделни рекапитулации за всяко поделение");
            rbPodOtdelni.UseVisualStyleBackColor = true;

            rbPodObsta.AutoSize = true;
            rbPodObsta.Enabled = false;
            rbPodObsta.Location = new Point(3, 3);
            rbPodObsta.Name = "rbPodObsta";
            rbPodObsta.Size = new Size(54, 17);
            rbPodObsta.TabIndex = 0;
            rbPodObsta.Text = "Обща";
            ttRecap.SetToolTip(rbPodObsta, "Рекапитулацията извежда общите суми за избраните поделения");
            rbPodObsta.UseVisualStyleBackColor = true;

            bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bZatvori.DialogResult = DialogResult.Cancel;
            bZatvori.Location = new Point(237, 386);
            bZatvori.Name = "bZatvori";
            bZatvori.Size = new Size(75, 23);
            bZatvori.TabIndex = 2;
            bZatvori.Text = "Затвори";
            bZatvori.UseVisualStyleBackColor = true;

            bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bOK.DialogResult = DialogResult.OK;
            bOK.Location = new Point(156, 386);
            bOK.Name = "bOK";
            bOK.Size = new Size(75, 23);
            bOK.TabIndex = 1;
            bOK.Text = "OK";
            bOK.UseVisualStyleBackColor = true;
            bOK.Click += new EventHandler(bOK_Click);

            hlpRecap.HelpNamespace = "Zaplati.chm";

            bHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            bHelp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 204);
            hlpRecap.SetHelpKeyword(bHelp, "");
            bHelp.Location = new Point(12, 386);
            bHelp.Name = "bHelp";
            hlpRecap.SetShowHelp(bHelp, true);
            bHelp.Size = new Size(23, 23);
            bHelp.TabIndex = 58;
            bHelp.Text = "?";
            bHelp.UseVisualStyleBackColor = true;
            bHelp.Click += new EventHandler(bHelp_Click);

            AcceptButton = bOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bZatvori;
            ClientSize = new Size(324, 421);
            Controls.Add(bHelp);
            Controls.Add(bOK);
            Controls.Add(bZatvori);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            hlpRecap.SetHelpKeyword(this, "101");
            hlpRecap.SetHelpNavigator(this, HelpNavigator.TopicId);
            MaximizeBox = false;
            Name = "FrmRecap";
            hlpRecap.SetShowHelp(this, true);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Рекапитулация";
            Load += new EventHandler(FrmRecap_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel9.ResumeLayout(false);
            panel9.PerformLayout();
            ResumeLayout(false);
        }
    }
}
