namespace Zaplati.Spravki
{
    partial class FrmDopRab
    {
        /// <summary>
        /// Необходима променлива от дизайнера.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободете всички използвани ресурси.
        /// </summary>
        /// <param name="disposing">true ако управляваните ресурси трябва да се освободят; иначе false.</param>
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
            
            this.lIme = new System.Windows.Forms.Label();
            this.lSlNo = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox groupBox3 = new System.Windows.Forms.GroupBox();
            this.eVastanovenDod = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label18 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox grpDanOblekcheniq = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.eOsChujbina = new System.Windows.Forms.TextBox();
            this.eDar15 = new System.Windows.Forms.TextBox();
            this.eDar50 = new System.Windows.Forms.TextBox();
            this.eDar5 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.eOsigStaj = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox5 = new System.Windows.Forms.GroupBox();
            this.eOblDoh1 = new System.Windows.Forms.TextBox();
            this.eBuls1 = new System.Windows.Forms.TextBox();
            this.eIme1 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.GroupBox groupBox6 = new System.Windows.Forms.GroupBox();
            this.eOblDoh2 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            this.eBuls2 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
            this.eIme2 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            this.eOblDoh3 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            this.eBuls3 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            this.eIme3 = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox7 = new System.Windows.Forms.GroupBox();
            this.eUdarjanDod = new System.Windows.Forms.TextBox();
            this.eZdravno = new System.Windows.Forms.TextBox();
            this.eJivot = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label17 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label15 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label14 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
            this.eBezrab = new System.Windows.Forms.TextBox();
            this.ePens = new System.Windows.Forms.TextBox();
            this.eDZPO = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            this.eZO = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            this.eLO = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            this.bNulirai = new System.Windows.Forms.Button();
            this.bNuliraiVs = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            panel1.SuspendLayout();
            groupBox3.SuspendLayout();
            grpDanOblekcheniq.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.lIme);
            panel1.Controls.Add(this.lSlNo);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(505, 40);
            panel1.TabIndex = 0;
            // 
            // lIme
            // 
            this.lIme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lIme.Location = new System.Drawing.Point(3, 21);
            this.lIme.Name = "lIme";
            this.lIme.Size = new System.Drawing.Size(495, 15);
            this.lIme.TabIndex = 1;
            this.lIme.Text = "Име";
            this.lIme.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lSlNo
            // 
            this.lSlNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lSlNo.Location = new System.Drawing.Point(3, 0);
            this.lSlNo.Name = "lSlNo";
            this.lSlNo.Size = new System.Drawing.Size(495, 15);
            this.lSlNo.TabIndex = 0;
            this.lSlNo.Text = "Сл. №";
            this.lSlNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(4, 22);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(86, 13);
            label1.TabIndex = 0;
            label1.Text = "Наименование:";
            // 
            // groupBox2
            // 
            groupBox2.Location = new System.Drawing.Point(0, 58);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(219, 100);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            groupBox2.Text = "Данъчни облекчения";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this.eVastanovenDod);
            groupBox3.Controls.Add(label18);
            groupBox3.Controls.Add(groupBox2);
            groupBox3.Location = new System.Drawing.Point(12, 394);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(236, 45);
            groupBox3.TabIndex = 4;
            groupBox3.TabStop = false;
            groupBox3.Text = "Основен работодател";
            // 
            // eVastanovenDod
            // 
            this.eVastanovenDod.Location = new System.Drawing.Point(130, 19);
            this.eVastanovenDod.Name = "eVastanovenDod";
            this.eVastanovenDod.Size = new System.Drawing.Size(100, 20);
            this.eVastanovenDod.TabIndex = 4;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(5, 22);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(111, 13);
            label18.TabIndex = 3;
            label18.Text = "Възстановен данък:";
            // 
            // grpDanOblekcheniq
            // 
            grpDanOblekcheniq.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            grpDanOblekcheniq.Controls.Add(this.label23);
            grpDanOblekcheniq.Controls.Add(this.label22);
            grpDanOblekcheniq.Controls.Add(this.label21);
            grpDanOblekcheniq.Controls.Add(this.label20);
            grpDanOblekcheniq.Controls.Add(this.eOsChujbina);
            grpDanOblekcheniq.Controls.Add(this.eDar15);
            grpDanOblekcheniq.Controls.Add(this.eDar50);
            grpDanOblekcheniq.Controls.Add(this.eDar5);
            grpDanOblekcheniq.Controls.Add(this.label19);
            grpDanOblekcheniq.Controls.Add(this.eOsigStaj);
            grpDanOblekcheniq.Location = new System.Drawing.Point(254, 291);
            grpDanOblekcheniq.Name = "grpDanOblekcheniq";
            grpDanOblekcheniq.Size = new System.Drawing.Size(263, 148);
            grpDanOblekcheniq.TabIndex = 6;
            grpDanOblekcheniq.TabStop = false;
            grpDanOblekcheniq.Text = "Данъчни облекчения";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 125);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(136, 13);
            this.label23.TabIndex = 3;
            this.label23.Text = "Осиг. вноски от чужбина:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 99);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(164, 13);
            this.label22.TabIndex = 3;
            this.label22.Text = "Дарение с облекчение до 50%:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 73);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(164, 13);
            this.label21.TabIndex = 3;
            this.label21.Text = "Дарение с облекчение до 15%:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 47);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(158, 13);
            this.label20.TabIndex = 3;
            this.label20.Text = "Дарение с облекчение до 5%:";
            // 
            // eOsChujbina
            // 
            this.eOsChujbina.Location = new System.Drawing.Point(176, 122);
            this.eOsChujbina.Name = "eOsChujbina";
            this.eOsChujbina.Size = new System.Drawing.Size(81, 20);
            this.eOsChujbina.TabIndex = 2;
            // 
            // eDar15
            // 
            this.eDar15.Location = new System.Drawing.Point(176, 70);
            this.eDar15.Name = "eDar15";
            this.eDar15.Size = new System.Drawing.Size(81, 20);
            this.eDar15.TabIndex = 2;
            // 
            // eDar50
            // 
            this.eDar50.Location = new System.Drawing.Point(176, 96);
            this.eDar50.Name = "eDar50";
            this.eDar50.Size = new System.Drawing.Size(81, 20);
            this.eDar50.TabIndex = 2;
            // 
            // eDar5
            // 
            this.eDar5.Location = new System.Drawing.Point(176, 44);
            this.eDar5.Name = "eDar5";
            this.eDar5.Size = new System.Drawing.Size(81, 20);
            this.eDar5.TabIndex = 2;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 21);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(151, 13);
            this.label19.TabIndex = 1;
            this.label19.Text = "Добр. вноски за осиг. стаж:";
            // 
            // eOsigStaj
            // 
            this.eOsigStaj.Location = new System.Drawing.Point(176, 18);
            this.eOsigStaj.Name = "eOsigStaj";
            this.eOsigStaj.Size = new System.Drawing.Size(81, 20);
            this.eOsigStaj.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(4, 48);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(50, 13);
            label2.TabIndex = 2;
            label2.Text = "Булстат:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 74);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(93, 13);
            label3.TabIndex = 4;
            label3.Text = "Облагаем доход:";
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(this.eOblDoh1);
            groupBox5.Controls.Add(label3);
            groupBox5.Controls.Add(this.eBuls1);
            groupBox5.Controls.Add(label2);
            groupBox5.Controls.Add(this.eIme1);
            groupBox5.Controls.Add(label1);
            groupBox5.Location = new System.Drawing.Point(12, 58);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new System.Drawing.Size(236, 97);
            groupBox5.TabIndex = 1;
            groupBox5.TabStop = false;
            groupBox5.Text = "Обл. доход от първи доп.  раб-л";
            // 
            // eOblDoh1
            // 
            this.eOblDoh1.Location = new System.Drawing.Point(130, 71);
            this.eOblDoh1.Name = "eOblDoh1";
            this.eOblDoh1.Size = new System.Drawing.Size(100, 20);
            this.eOblDoh1.TabIndex = 5;
            // 
            // eBuls1
            // 
            this.eBuls1.Location = new System.Drawing.Point(130, 45);
            this.eBuls1.MaxLength = 14;
            this.eBuls1.Name = "eBuls1";
            this.eBuls1.Size = new System.Drawing.Size(100, 20);
            this.eBuls1.TabIndex = 3;
            // 
            // eIme1
            // 
            this.eIme1.Location = new System.Drawing.Point(96, 19);
            this.eIme1.MaxLength = 50;
            this.eIme1.Name = "eIme1";
            this.eIme1.Size = new System.Drawing.Size(134, 20);
            this.eIme1.TabIndex = 1;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(this.eOblDoh2);
            groupBox6.Controls.Add(label10);
            groupBox6.Controls.Add(this.eBuls2);
            groupBox6.Controls.Add(label11);
            groupBox6.Controls.Add(this.eIme2);
            groupBox6.Controls.Add(label12);
            groupBox6.Location = new System.Drawing.Point(12, 178);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new System.Drawing.Size(236, 97);
            groupBox6.TabIndex = 2;
            groupBox6.TabStop = false;
            groupBox6.Text = "Обл. доход от втори доп.  раб-л";
            // 
            // eOblDoh2
            // 
            this.eOblDoh2.Location = new System.Drawing.Point(130, 71);
            this.eOblDoh2.Name = "eOblDoh2";
            this.eOblDoh2.Size = new System.Drawing.Size(100, 20);
            this.eOblDoh2.TabIndex = 5;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(3, 74);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(93, 13);
            label10.TabIndex = 4;
            label10.Text = "Облагаем доход:";
            // 
            // eBuls2
            // 
            this.eBuls2.Location = new System.Drawing.Point(130, 45);
            this.eBuls2.MaxLength = 14;
            this.eBuls2.Name = "eBuls2";
            this.eBuls2.Size = new System.Drawing.Size(100, 20);
            this.eBuls2.TabIndex = 3;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(4, 48);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(50, 13);
            label11.TabIndex = 2;
            label11.Text = "Булстат:";
            // 
            // eIme2
            // 
            this.eIme2.Location = new System.Drawing.Point(96, 19);
            this.eIme2.MaxLength = 50;
            this.eIme2.Name = "eIme2";
            this.eIme2.Size = new System.Drawing.Size(134, 20);
            this.eIme2.TabIndex = 1;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(4, 22);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(86, 13);
            label12.TabIndex = 0;
            label12.Text = "Наименование:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.eOblDoh3);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(this.eBuls3);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(this.eIme3);
            groupBox1.Controls.Add(label6);
            groupBox1.Location = new System.Drawing.Point(12, 291);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(236, 97);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "Обл. доход от трети доп.  раб-л";
            // 
            // eOblDoh3
            // 
            this.eOblDoh3.Location = new System.Drawing.Point(130, 71);
            this.eOblDoh3.Name = "eOblDoh3";
            this.eOblDoh3.Size = new System.Drawing.Size(100, 20);
            this.eOblDoh3.TabIndex = 5;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 74);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(93, 13);
            label4.TabIndex = 4;
            label4.Text = "Облагаем доход:";
            // 
            // eBuls3
            // 
            this.eBuls3.Location = new System.Drawing.Point(130, 45);
            this.eBuls3.MaxLength = 14;
            this.eBuls3.Name = "eBuls3";
            this.eBuls3.Size = new System.Drawing.Size(100, 20);
            this.eBuls3.TabIndex = 3;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(4, 48);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(50, 13);
            label5.TabIndex = 2;
            label5.Text = "Булстат:";
            // 
            // eIme3
            // 
            this.eIme3.Location = new System.Drawing.Point(96, 19);
            this.eIme3.MaxLength = 50;
            this.eIme3.Name = "eIme3";
            this.eIme3.Size = new System.Drawing.Size(134, 20);
            this.eIme3.TabIndex = 1;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(4, 22);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(86, 13);
            label6.TabIndex = 0;
            label6.Text = "Наименование:";
            // 
            // groupBox7
            // 
            groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            groupBox7.Controls.Add(this.eUdarjanDod);
            groupBox7.Controls.Add(this.eZdravno);
            groupBox7.Controls.Add(this.eJivot);
            groupBox7.Controls.Add(label17);
            groupBox7.Controls.Add(label16);
            groupBox7.Controls.Add(label15);
            groupBox7.Controls.Add(label14);
            groupBox7.Controls.Add(label13);
            groupBox7.Controls.Add(this.eBezrab);
            groupBox7.Controls.Add(this.ePens);
            groupBox7.Controls.Add(this.eDZPO);
            groupBox7.Controls.Add(label9);
            groupBox7.Controls.Add(this.eZO);
            groupBox7.Controls.Add(label8);
            groupBox7.Controls.Add(this.eLO);
            groupBox7.Controls.Add(label7);
            groupBox7.Location = new System.Drawing.Point(254, 58);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new System.Drawing.Size(263, 227);
            groupBox7.TabIndex = 5;
            groupBox7.TabStop = false;
            groupBox7.Text = "Други суми от доп. раб-л";
            // 
            // eUdarjanDod
            // 
            this.eUdarjanDod.Location = new System.Drawing.Point(176, 201);
            this.eUdarjanDod.Name = "eUdarjanDod";
            this.eUdarjanDod.Size = new System.Drawing.Size(81, 20);
            this.eUdarjanDod.TabIndex = 11;
            // 
            // eZdravno
            // 
            this.eZdravno.Location = new System.Drawing.Point(176, 175);
            this.eZdravno.Name = "eZdravno";
            this.eZdravno.Size = new System.Drawing.Size(81, 20);
            this.eZdravno.TabIndex = 10;
            // 
            // eJivot
            // 
            this.eJivot.Location = new System.Drawing.Point(176, 149);
            this.eJivot.Name = "eJivot";
            this.eJivot.Size = new System.Drawing.Size(81, 20);
            this.eJivot.TabIndex = 9;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(6, 204);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(88, 13);
            label17.TabIndex = 8;
            label17.Text = "Удържан данък";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(6, 178);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(139, 13);
            label16.TabIndex = 8;
            label16.Text = "Добр. вноски за здравно:";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(6, 152);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(109, 13);
            label15.TabIndex = 8;
            label15.Text = "Застраховка живот:";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(6, 126);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(136, 13);
            label14.TabIndex = 8;
            label14.Text = "Добр. вноски за безраб.:";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(6, 100);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(151, 13);
            label13.TabIndex = 8;
            label13.Text = "Добр. вноски за пенсионно:";
            // 
            // eBezrab
            // 
            this.eBezrab.Location = new System.Drawing.Point(176, 123);
            this.eBezrab.Name = "eBezrab";
            this.eBezrab.Size = new System.Drawing.Size(81, 20);
            this.eBezrab.TabIndex = 7;
            // 
            // ePens
            // 
            this.ePens.Location = new System.Drawing.Point(176, 97);
            this.ePens.Name = "ePens";
            this.ePens.Size = new System.Drawing.Size(81, 20);
            this.ePens.TabIndex = 6;
            // 
            // eDZPO
            // 
            this.eDZPO.Location = new System.Drawing.Point(176, 71);
            this.eDZPO.Name = "eDZPO";
            this.eDZPO.Size = new System.Drawing.Size(81, 20);
            this.eDZPO.TabIndex = 5;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(6, 74);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(78, 13);
            label9.TabIndex = 4;
            label9.Text = "Фонд \'ДЗПО\':";
            // 
            // eZO
            // 
            this.eZO.Location = new System.Drawing.Point(176, 45);
            this.eZO.Name = "eZO";
            this.eZO.Size = new System.Drawing.Size(81, 20);
            this.eZO.TabIndex = 3;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(6, 48);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(136, 13);
            label8.TabIndex = 2;
            label8.Text = "Вноски за здравно осиг.:";
            // 
            // eLO
            // 
            this.eLO.Location = new System.Drawing.Point(176, 19);
            this.eLO.Name = "eLO";
            this.eLO.Size = new System.Drawing.Size(81, 20);
            this.eLO.TabIndex = 1;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(6, 22);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(123, 13);
            label7.TabIndex = 0;
            label7.Text = "Вноски за лично осиг.:";
            // 
            // bNulirai
            // 
            this.bNulirai.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bNulirai.Location = new System.Drawing.Point(12, 445);
            this.bNulirai.Name = "bNulirai";
            this.bNulirai.Size = new System.Drawing.Size(106, 23);
            this.bNulirai.TabIndex = 9;
            this.bNulirai.Text = "Нулирай";
            this.bNulirai.UseVisualStyleBackColor = true;
            this.bNulirai.Click += new System.EventHandler(this.bNulirai_Click);
            // 
            // bNuliraiVs
            // 
            this.bNuliraiVs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bNuliraiVs.Location = new System.Drawing.Point(142, 445);
            this.bNuliraiVs.Name = "bNuliraiVs";
            this.bNuliraiVs.Size = new System.Drawing.Size(106, 23);
            this.bNuliraiVs.TabIndex = 10;
            this.bNuliraiVs.Text = "Нулирай всички";
            this.bNuliraiVs.UseVisualStyleBackColor = true;
            this.bNuliraiVs.Click += new System.EventHandler(this.bNuliraiVs_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(361, 445);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 7;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(442, 445);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 8;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // FrmDopRab
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(529, 480);
            this.Controls.Add(groupBox1);
            this.Controls.Add(groupBox6);
            this.Controls.Add(groupBox5);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bNuliraiVs);
            this.Controls.Add(this.bNulirai);
            this.Controls.Add(groupBox7);
            this.Controls.Add(grpDanOblekcheniq);
            this.Controls.Add(groupBox3);
            this.Controls.Add(panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmDopRab";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Допълнителни данни";
            this.Load += new System.EventHandler(this.FrmDopRab_Load);
            panel1.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            grpDanOblekcheniq.ResumeLayout(false);
            grpDanOblekcheniq.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lSlNo;
        private System.Windows.Forms.Label lIme;
        private System.Windows.Forms.TextBox eIme1;
        private System.Windows.Forms.Button bNulirai;
        private System.Windows.Forms.Button bNuliraiVs;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.TextBox eBuls1;
        private System.Windows.Forms.TextBox eOblDoh1;
        private System.Windows.Forms.TextBox eOblDoh2;
        private System.Windows.Forms.TextBox eBuls2;
        private System.Windows.Forms.TextBox eIme2;
        private System.Windows.Forms.TextBox eOblDoh3;
        private System.Windows.Forms.TextBox eBuls3;
        private System.Windows.Forms.TextBox eIme3;
        private System.Windows.Forms.TextBox eBezrab;
        private System.Windows.Forms.TextBox ePens;
        private System.Windows.Forms.TextBox eDZPO;
        private System.Windows.Forms.TextBox eZO;
        private System.Windows.Forms.TextBox eLO;
        private System.Windows.Forms.TextBox eUdarjanDod;
        private System.Windows.Forms.TextBox eZdravno;
        private System.Windows.Forms.TextBox eJivot;
        private System.Windows.Forms.TextBox eVastanovenDod;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox eDar5;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox eOsigStaj;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox eOsChujbina;
        private System.Windows.Forms.TextBox eDar15;
        private System.Windows.Forms.TextBox eDar50;
    }
}
