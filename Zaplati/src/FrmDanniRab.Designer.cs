namespace Zaplati
{
	partial class FrmDanniRab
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
			this.components = new System.ComponentModel.Container();
			this.bDlLica = new System.Windows.Forms.Button();
			this.bContact = new System.Windows.Forms.Button();
			this.bAddress = new System.Windows.Forms.Button();
			this.bRabotodatel = new System.Windows.Forms.Button();
			this.bPredstavliavasht = new System.Windows.Forms.Button();
			this.bPrinositel = new System.Windows.Forms.Button();
			this.bUpylnomoshten = new System.Windows.Forms.Button();
			this.bUpylnomoshtitel = new System.Windows.Forms.Button();
			this.bPredstavitel = new System.Windows.Forms.Button();
			this.groupAddress = new System.Windows.Forms.GroupBox();
			this.eAdrReg = new System.Windows.Forms.TextBox();
			this.cbNasm = new System.Windows.Forms.ComboBox();
			this.bsNasm = new System.Windows.Forms.BindingSource(this.components);
			this.cbRaion = new System.Windows.Forms.ComboBox();
			this.bsRaioni = new System.Windows.Forms.BindingSource(this.components);
			this.eAdrKor = new System.Windows.Forms.TextBox();
			this.ePK = new System.Windows.Forms.TextBox();
			this.sEgnLabelPred = new System.Windows.Forms.Label();
			this.sEgnLabelPrin = new System.Windows.Forms.Label();
			this.eDLIme4 = new System.Windows.Forms.TextBox();
			this.eDlaj4 = new System.Windows.Forms.TextBox();
			this.eDLIme3 = new System.Windows.Forms.TextBox();
			this.eDlaj3 = new System.Windows.Forms.TextBox();
			this.eDLIme2 = new System.Windows.Forms.TextBox();
			this.eDlaj2 = new System.Windows.Forms.TextBox();
			this.eDLIme1 = new System.Windows.Forms.TextBox();
			this.eDlaj1 = new System.Windows.Forms.TextBox();
			this.eRabBulstat = new System.Windows.Forms.TextBox();
			this.eRabIme = new System.Windows.Forms.TextBox();
			this.ckbGV = new System.Windows.Forms.CheckBox();
			this.bClose = new System.Windows.Forms.Button();
			this.bApply = new System.Windows.Forms.Button();
			this.ckbOsigKasa = new System.Windows.Forms.CheckBox();
			this.cbTpNoi = new System.Windows.Forms.ComboBox();
			this.eTpNoiKod = new System.Windows.Forms.TextBox();
			this.eEmail = new System.Windows.Forms.TextBox();
			this.eTelefon = new System.Windows.Forms.TextBox();
			this.eGSM = new System.Windows.Forms.TextBox();
			this.bDelPrin = new System.Windows.Forms.Button();
			this.bEditPrin = new System.Windows.Forms.Button();
			this.bAddPrin = new System.Windows.Forms.Button();
			this.lbPrin = new System.Windows.Forms.ListBox();
			this.sLKIzdNaPrin = new System.Windows.Forms.Label();
			this.sLKIzdOtPrin = new System.Windows.Forms.Label();
			this.sLKNPrin = new System.Windows.Forms.Label();
			this.sImePrin = new System.Windows.Forms.Label();
			this.sEgnPrin = new System.Windows.Forms.Label();
			this.sKachPred = new System.Windows.Forms.Label();
			this.bDelPred = new System.Windows.Forms.Button();
			this.sEgnPred = new System.Windows.Forms.Label();
			this.bEditPred = new System.Windows.Forms.Button();
			this.bAddPred = new System.Windows.Forms.Button();
			this.lbPred = new System.Windows.Forms.ListBox();
			this.sLKIzdNaPred = new System.Windows.Forms.Label();
			this.sLKIzdOtPred = new System.Windows.Forms.Label();
			this.sLKNPred = new System.Windows.Forms.Label();
			this.sImePred = new System.Windows.Forms.Label();
			this.groupRabotodatel = new System.Windows.Forms.GroupBox();
			this.ckbBiujPredpr = new System.Windows.Forms.CheckBox();
			this.eOidIme = new System.Windows.Forms.TextBox();
			this.eOid = new System.Windows.Forms.TextBox();
			this.groupContact = new System.Windows.Forms.GroupBox();
			this.groupDlLica = new System.Windows.Forms.GroupBox();
			this.groupPrinositel = new System.Windows.Forms.GroupBox();
			this.sDlajnostPrin = new System.Windows.Forms.Label();
			this.groupPredstavliavasht = new System.Windows.Forms.GroupBox();
			this.groupUpylnomoshtitel = new System.Windows.Forms.GroupBox();
			this.sStranaUpl = new System.Windows.Forms.Label();
			this.sOblastUpl = new System.Windows.Forms.Label();
			this.sAddressUpl = new System.Windows.Forms.Label();
			this.sNasmUpl = new System.Windows.Forms.Label();
			this.sObshtinaUpl = new System.Windows.Forms.Label();
			this.bDelUpl = new System.Windows.Forms.Button();
			this.lbUpl = new System.Windows.Forms.ListBox();
			this.bEditUpl = new System.Windows.Forms.Button();
			this.bAddUpl = new System.Windows.Forms.Button();
			this.sEgnLabelUpl = new System.Windows.Forms.Label();
			this.sEgnUpl = new System.Windows.Forms.Label();
			this.sImeUpl = new System.Windows.Forms.Label();
			this.sLKNUpl = new System.Windows.Forms.Label();
			this.sLKIzdOtUpl = new System.Windows.Forms.Label();
			this.sLKIzdNaUpl = new System.Windows.Forms.Label();
			this.groupUpylnomoshten = new System.Windows.Forms.GroupBox();
			this.sStranaUpn = new System.Windows.Forms.Label();
			this.sOblastUpn = new System.Windows.Forms.Label();
			this.sAddressUpn = new System.Windows.Forms.Label();
			this.sNasmUpn = new System.Windows.Forms.Label();
			this.sObshtinaUpn = new System.Windows.Forms.Label();
			this.bDelUpn = new System.Windows.Forms.Button();
			this.lbUpn = new System.Windows.Forms.ListBox();
			this.bEditUpn = new System.Windows.Forms.Button();
			this.bAddUpn = new System.Windows.Forms.Button();
			this.sEgnLabelUpn = new System.Windows.Forms.Label();
			this.sEgnUpn = new System.Windows.Forms.Label();
			this.sImeUpn = new System.Windows.Forms.Label();
			this.sLKNUpn = new System.Windows.Forms.Label();
			this.sLKIzdOtUpn = new System.Windows.Forms.Label();
			this.sLKIzdNaUpn = new System.Windows.Forms.Label();
			this.groupPredstavitel = new System.Windows.Forms.GroupBox();
			this.bDelPrl = new System.Windows.Forms.Button();
			this.lbPrl = new System.Windows.Forms.ListBox();
			this.bEditPrl = new System.Windows.Forms.Button();
			this.bAddPrl = new System.Windows.Forms.Button();
			this.sEgnLabelPrl = new System.Windows.Forms.Label();
			this.sEgnPrl = new System.Windows.Forms.Label();
			this.sImePrl = new System.Windows.Forms.Label();
			this.sLKNPrl = new System.Windows.Forms.Label();
			this.sLKIzdOtPrl = new System.Windows.Forms.Label();
			this.sLKIzdNaPrl = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label18 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label19 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label17 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label15 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label14 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label20 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label21 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label22 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label23 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label24 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label31 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label32 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label33 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label26 = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox3 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.GroupBox groupBox4 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label25 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label27 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label30 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label38 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label39 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label40 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label44 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label28 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label34 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label35 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label36 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label43 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label45 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label46 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label49 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label29 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label37 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label41 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label48 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label42 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label47 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label50 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label52 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox3.SuspendLayout();
			groupBox4.SuspendLayout();
			this.groupAddress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsNasm)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsRaioni)).BeginInit();
			this.groupRabotodatel.SuspendLayout();
			this.groupContact.SuspendLayout();
			this.groupDlLica.SuspendLayout();
			this.groupPrinositel.SuspendLayout();
			this.groupPredstavliavasht.SuspendLayout();
			this.groupUpylnomoshtitel.SuspendLayout();
			this.groupUpylnomoshten.SuspendLayout();
			this.groupPredstavitel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label7
			// 
			label7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(6, 159);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(41, 13);
			label7.TabIndex = 11;
			label7.Text = "Район:";
			// 
			// label6
			// 
			label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(6, 105);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(84, 13);
			label6.TabIndex = 10;
			label6.Text = "Пощенски код:";
			// 
			// label5
			// 
			label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(6, 131);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(94, 13);
			label5.TabIndex = 9;
			label5.Text = "Населено място:";
			// 
			// label4
			// 
			label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(6, 60);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(110, 13);
			label4.TabIndex = 7;
			label4.Text = "За кореспонденция:";
			// 
			// label3
			// 
			label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(6, 18);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(91, 13);
			label3.TabIndex = 5;
			label3.Text = "По регистрация:";
			// 
			// label2
			// 
			label2.Anchor = System.Windows.Forms.AnchorStyles.None;
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(7, 55);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(50, 13);
			label2.TabIndex = 1;
			label2.Text = "Булстат:";
			// 
			// label1
			// 
			label1.Anchor = System.Windows.Forms.AnchorStyles.None;
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(7, 29);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(32, 13);
			label1.TabIndex = 0;
			label1.Text = "Име:";
			// 
			// label10
			// 
			label10.Location = new System.Drawing.Point(6, 118);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(100, 13);
			label10.TabIndex = 6;
			label10.Text = "Име:......................";
			// 
			// label11
			// 
			label11.Location = new System.Drawing.Point(6, 154);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(100, 13);
			label11.TabIndex = 8;
			label11.Text = "Лична карта №:....";
			// 
			// label12
			// 
			label12.Location = new System.Drawing.Point(6, 172);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(100, 13);
			label12.TabIndex = 10;
			label12.Text = "Издадена на:........";
			// 
			// label13
			// 
			label13.Location = new System.Drawing.Point(6, 190);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(100, 13);
			label13.TabIndex = 12;
			label13.Text = "Издадена от:........";
			// 
			// label18
			// 
			label18.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label18.AutoSize = true;
			label18.Location = new System.Drawing.Point(172, 115);
			label18.Name = "label18";
			label18.Size = new System.Drawing.Size(10, 13);
			label18.TabIndex = 11;
			label18.Text = ":";
			// 
			// label19
			// 
			label19.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label19.AutoSize = true;
			label19.Location = new System.Drawing.Point(172, 89);
			label19.Name = "label19";
			label19.Size = new System.Drawing.Size(10, 13);
			label19.TabIndex = 8;
			label19.Text = ":";
			// 
			// label17
			// 
			label17.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label17.AutoSize = true;
			label17.Location = new System.Drawing.Point(172, 63);
			label17.Name = "label17";
			label17.Size = new System.Drawing.Size(10, 13);
			label17.TabIndex = 5;
			label17.Text = ":";
			// 
			// label16
			// 
			label16.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label16.AutoSize = true;
			label16.Location = new System.Drawing.Point(172, 37);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(10, 13);
			label16.TabIndex = 2;
			label16.Text = ":";
			// 
			// label15
			// 
			label15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label15.AutoSize = true;
			label15.Location = new System.Drawing.Point(184, 18);
			label15.Name = "label15";
			label15.Size = new System.Drawing.Size(29, 13);
			label15.TabIndex = 1;
			label15.Text = "Име";
			// 
			// label14
			// 
			label14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label14.AutoSize = true;
			label14.Location = new System.Drawing.Point(6, 18);
			label14.Name = "label14";
			label14.Size = new System.Drawing.Size(60, 13);
			label14.TabIndex = 0;
			label14.Text = "Длъжност";
			// 
			// label20
			// 
			label20.Anchor = System.Windows.Forms.AnchorStyles.None;
			label20.AutoSize = true;
			label20.Location = new System.Drawing.Point(7, 177);
			label20.Name = "label20";
			label20.Size = new System.Drawing.Size(67, 13);
			label20.TabIndex = 16;
			label20.Text = "ТП на НОИ:";
			// 
			// label21
			// 
			label21.Anchor = System.Windows.Forms.AnchorStyles.None;
			label21.AutoSize = true;
			label21.Location = new System.Drawing.Point(7, 204);
			label21.Name = "label21";
			label21.Size = new System.Drawing.Size(94, 13);
			label21.TabIndex = 17;
			label21.Text = "ТП на НОИ - код:";
			// 
			// label22
			// 
			label22.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label22.AutoSize = true;
			label22.Location = new System.Drawing.Point(6, 70);
			label22.Name = "label22";
			label22.Size = new System.Drawing.Size(103, 13);
			label22.TabIndex = 18;
			label22.Text = "Електронен адрес:";
			// 
			// label23
			// 
			label23.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label23.AutoSize = true;
			label23.Location = new System.Drawing.Point(6, 18);
			label23.Name = "label23";
			label23.Size = new System.Drawing.Size(55, 13);
			label23.TabIndex = 14;
			label23.Text = "Телефон:";
			// 
			// label24
			// 
			label24.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			label24.AutoSize = true;
			label24.Location = new System.Drawing.Point(6, 44);
			label24.Name = "label24";
			label24.Size = new System.Drawing.Size(34, 13);
			label24.TabIndex = 16;
			label24.Text = "GSM:";
			// 
			// label8
			// 
			label8.Location = new System.Drawing.Point(6, 118);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(100, 13);
			label8.TabIndex = 23;
			label8.Text = "Име:......................";
			// 
			// label31
			// 
			label31.Location = new System.Drawing.Point(6, 208);
			label31.Name = "label31";
			label31.Size = new System.Drawing.Size(100, 13);
			label31.TabIndex = 26;
			label31.Text = "Издадена от:........";
			// 
			// label32
			// 
			label32.Location = new System.Drawing.Point(6, 190);
			label32.Name = "label32";
			label32.Size = new System.Drawing.Size(100, 13);
			label32.TabIndex = 25;
			label32.Text = "Издадена на:........";
			// 
			// label33
			// 
			label33.Location = new System.Drawing.Point(6, 172);
			label33.Name = "label33";
			label33.Size = new System.Drawing.Size(100, 13);
			label33.TabIndex = 24;
			label33.Text = "Лична карта №:....";
			// 
			// label26
			// 
			label26.Location = new System.Drawing.Point(6, 154);
			label26.Name = "label26";
			label26.Size = new System.Drawing.Size(100, 13);
			label26.TabIndex = 29;
			label26.Text = "Качество:.................";
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.bDlLica);
			groupBox1.Controls.Add(this.bContact);
			groupBox1.Controls.Add(this.bAddress);
			groupBox1.Controls.Add(this.bRabotodatel);
			groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			groupBox1.Location = new System.Drawing.Point(12, 12);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(131, 139);
			groupBox1.TabIndex = 13;
			groupBox1.TabStop = false;
			groupBox1.Text = "Работодател";
			// 
			// bDlLica
			// 
			this.bDlLica.Location = new System.Drawing.Point(6, 106);
			this.bDlLica.Name = "bDlLica";
			this.bDlLica.Size = new System.Drawing.Size(119, 23);
			this.bDlLica.TabIndex = 34;
			this.bDlLica.Text = "Длъжностни лица";
			this.bDlLica.UseVisualStyleBackColor = true;
			this.bDlLica.Click += new System.EventHandler(this.bDlLica_Click);
			// 
			// bContact
			// 
			this.bContact.Location = new System.Drawing.Point(6, 77);
			this.bContact.Name = "bContact";
			this.bContact.Size = new System.Drawing.Size(119, 23);
			this.bContact.TabIndex = 34;
			this.bContact.Text = "За контакт";
			this.bContact.UseVisualStyleBackColor = true;
			this.bContact.Click += new System.EventHandler(this.bContact_Click);
			// 
			// bAddress
			// 
			this.bAddress.Location = new System.Drawing.Point(6, 48);
			this.bAddress.Name = "bAddress";
			this.bAddress.Size = new System.Drawing.Size(119, 23);
			this.bAddress.TabIndex = 34;
			this.bAddress.Text = "Адрес";
			this.bAddress.UseVisualStyleBackColor = true;
			this.bAddress.Click += new System.EventHandler(this.bAddress_Click);
			// 
			// bRabotodatel
			// 
			this.bRabotodatel.Location = new System.Drawing.Point(6, 19);
			this.bRabotodatel.Name = "bRabotodatel";
			this.bRabotodatel.Size = new System.Drawing.Size(119, 23);
			this.bRabotodatel.TabIndex = 34;
			this.bRabotodatel.Text = "Работодател";
			this.bRabotodatel.UseVisualStyleBackColor = true;
			this.bRabotodatel.Click += new System.EventHandler(this.bRabotodatel_Click);
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.bPredstavliavasht);
			groupBox2.Controls.Add(this.bPrinositel);
			groupBox2.Location = new System.Drawing.Point(12, 157);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(131, 81);
			groupBox2.TabIndex = 20;
			groupBox2.TabStop = false;
			groupBox2.Text = "Описи ПОП";
			// 
			// bPredstavliavasht
			// 
			this.bPredstavliavasht.Location = new System.Drawing.Point(6, 48);
			this.bPredstavliavasht.Name = "bPredstavliavasht";
			this.bPredstavliavasht.Size = new System.Drawing.Size(119, 23);
			this.bPredstavliavasht.TabIndex = 34;
			this.bPredstavliavasht.Text = "Представляващ";
			this.bPredstavliavasht.UseVisualStyleBackColor = true;
			this.bPredstavliavasht.Click += new System.EventHandler(this.bPredstavliavasht_Click);
			// 
			// bPrinositel
			// 
			this.bPrinositel.Location = new System.Drawing.Point(6, 19);
			this.bPrinositel.Name = "bPrinositel";
			this.bPrinositel.Size = new System.Drawing.Size(119, 23);
			this.bPrinositel.TabIndex = 34;
			this.bPrinositel.Text = "Приносител";
			this.bPrinositel.UseVisualStyleBackColor = true;
			this.bPrinositel.Click += new System.EventHandler(this.bPrinositel_Click);
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(this.bUpylnomoshten);
			groupBox3.Controls.Add(this.bUpylnomoshtitel);
			groupBox3.Location = new System.Drawing.Point(12, 244);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(131, 81);
			groupBox3.TabIndex = 21;
			groupBox3.TabStop = false;
			groupBox3.Text = "Декларация НОИ";
			// 
			// bUpylnomoshten
			// 
			this.bUpylnomoshten.Location = new System.Drawing.Point(6, 48);
			this.bUpylnomoshten.Name = "bUpylnomoshten";
			this.bUpylnomoshten.Size = new System.Drawing.Size(119, 23);
			this.bUpylnomoshten.TabIndex = 24;
			this.bUpylnomoshten.Text = "Упълномощен";
			this.bUpylnomoshten.UseVisualStyleBackColor = true;
			this.bUpylnomoshten.Click += new System.EventHandler(this.bUpylnomoshten_Click);
			// 
			// bUpylnomoshtitel
			// 
			this.bUpylnomoshtitel.Location = new System.Drawing.Point(6, 19);
			this.bUpylnomoshtitel.Name = "bUpylnomoshtitel";
			this.bUpylnomoshtitel.Size = new System.Drawing.Size(119, 23);
			this.bUpylnomoshtitel.TabIndex = 23;
			this.bUpylnomoshtitel.Text = "Упълномощител";
			this.bUpylnomoshtitel.UseVisualStyleBackColor = true;
			this.bUpylnomoshtitel.Click += new System.EventHandler(this.bUpylnomoshtitel_Click);
			// 
			// groupBox4
			// 
			groupBox4.Controls.Add(this.bPredstavitel);
			groupBox4.Location = new System.Drawing.Point(12, 331);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new System.Drawing.Size(131, 52);
			groupBox4.TabIndex = 22;
			groupBox4.TabStop = false;
			groupBox4.Text = "Уведомления";
			// 
			// bPredstavitel
			// 
			this.bPredstavitel.Location = new System.Drawing.Point(6, 19);
			this.bPredstavitel.Name = "bPredstavitel";
			this.bPredstavitel.Size = new System.Drawing.Size(119, 23);
			this.bPredstavitel.TabIndex = 0;
			this.bPredstavitel.Text = "Представител";
			this.bPredstavitel.UseVisualStyleBackColor = true;
			this.bPredstavitel.Click += new System.EventHandler(this.bPredstavitel_Click);
			// 
			// label9
			// 
			label9.Location = new System.Drawing.Point(6, 244);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(100, 13);
			label9.TabIndex = 8;
			label9.Text = "Лична карта №:....";
			// 
			// label25
			// 
			label25.Location = new System.Drawing.Point(6, 262);
			label25.Name = "label25";
			label25.Size = new System.Drawing.Size(100, 13);
			label25.TabIndex = 10;
			label25.Text = "Издадена на:........";
			// 
			// label27
			// 
			label27.Location = new System.Drawing.Point(6, 280);
			label27.Name = "label27";
			label27.Size = new System.Drawing.Size(100, 13);
			label27.TabIndex = 12;
			label27.Text = "Издадена от:........";
			// 
			// label30
			// 
			label30.Location = new System.Drawing.Point(6, 118);
			label30.Name = "label30";
			label30.Size = new System.Drawing.Size(100, 13);
			label30.TabIndex = 6;
			label30.Text = "Име:......................";
			// 
			// label38
			// 
			label38.Location = new System.Drawing.Point(6, 154);
			label38.Name = "label38";
			label38.Size = new System.Drawing.Size(100, 13);
			label38.TabIndex = 20;
			label38.Text = "Адрес:...................";
			// 
			// label39
			// 
			label39.Location = new System.Drawing.Point(6, 190);
			label39.Name = "label39";
			label39.Size = new System.Drawing.Size(100, 13);
			label39.TabIndex = 21;
			label39.Text = "Община:................";
			// 
			// label40
			// 
			label40.Location = new System.Drawing.Point(6, 172);
			label40.Name = "label40";
			label40.Size = new System.Drawing.Size(100, 13);
			label40.TabIndex = 22;
			label40.Text = "Населено място:..";
			// 
			// label44
			// 
			label44.Location = new System.Drawing.Point(6, 208);
			label44.Name = "label44";
			label44.Size = new System.Drawing.Size(100, 13);
			label44.TabIndex = 26;
			label44.Text = "Област:.................";
			// 
			// label28
			// 
			label28.Location = new System.Drawing.Point(6, 208);
			label28.Name = "label28";
			label28.Size = new System.Drawing.Size(100, 13);
			label28.TabIndex = 26;
			label28.Text = "Област:.................";
			// 
			// label34
			// 
			label34.Location = new System.Drawing.Point(6, 154);
			label34.Name = "label34";
			label34.Size = new System.Drawing.Size(100, 13);
			label34.TabIndex = 20;
			label34.Text = "Адрес:...................";
			// 
			// label35
			// 
			label35.Location = new System.Drawing.Point(6, 190);
			label35.Name = "label35";
			label35.Size = new System.Drawing.Size(100, 13);
			label35.TabIndex = 21;
			label35.Text = "Община:................";
			// 
			// label36
			// 
			label36.Location = new System.Drawing.Point(6, 172);
			label36.Name = "label36";
			label36.Size = new System.Drawing.Size(100, 13);
			label36.TabIndex = 22;
			label36.Text = "Населено място:..";
			// 
			// label43
			// 
			label43.Location = new System.Drawing.Point(6, 244);
			label43.Name = "label43";
			label43.Size = new System.Drawing.Size(100, 13);
			label43.TabIndex = 8;
			label43.Text = "Лична карта №:....";
			// 
			// label45
			// 
			label45.Location = new System.Drawing.Point(6, 262);
			label45.Name = "label45";
			label45.Size = new System.Drawing.Size(100, 13);
			label45.TabIndex = 10;
			label45.Text = "Издадена на:........";
			// 
			// label46
			// 
			label46.Location = new System.Drawing.Point(6, 280);
			label46.Name = "label46";
			label46.Size = new System.Drawing.Size(100, 13);
			label46.TabIndex = 12;
			label46.Text = "Издадена от:........";
			// 
			// label49
			// 
			label49.Location = new System.Drawing.Point(6, 118);
			label49.Name = "label49";
			label49.Size = new System.Drawing.Size(100, 13);
			label49.TabIndex = 6;
			label49.Text = "Име:......................";
			// 
			// label29
			// 
			label29.Location = new System.Drawing.Point(6, 154);
			label29.Name = "label29";
			label29.Size = new System.Drawing.Size(100, 13);
			label29.TabIndex = 8;
			label29.Text = "Лична карта №:....";
			// 
			// label37
			// 
			label37.Location = new System.Drawing.Point(6, 172);
			label37.Name = "label37";
			label37.Size = new System.Drawing.Size(100, 13);
			label37.TabIndex = 10;
			label37.Text = "Издадена на:........";
			// 
			// label41
			// 
			label41.Location = new System.Drawing.Point(6, 190);
			label41.Name = "label41";
			label41.Size = new System.Drawing.Size(100, 13);
			label41.TabIndex = 12;
			label41.Text = "Издадена от:........";
			// 
			// label48
			// 
			label48.Location = new System.Drawing.Point(6, 118);
			label48.Name = "label48";
			label48.Size = new System.Drawing.Size(100, 13);
			label48.TabIndex = 6;
			label48.Text = "Име:......................";
			// 
			// label42
			// 
			label42.Location = new System.Drawing.Point(6, 226);
			label42.Name = "label42";
			label42.Size = new System.Drawing.Size(100, 13);
			label42.TabIndex = 28;
			label42.Text = "Страна:..................";
			// 
			// label47
			// 
			label47.Location = new System.Drawing.Point(6, 226);
			label47.Name = "label47";
			label47.Size = new System.Drawing.Size(100, 13);
			label47.TabIndex = 28;
			label47.Text = "Страна:..................";
			// 
			// label50
			// 
			label50.Anchor = System.Windows.Forms.AnchorStyles.None;
			label50.AutoSize = true;
			label50.Location = new System.Drawing.Point(7, 81);
			label50.Name = "label50";
			label50.Size = new System.Drawing.Size(35, 13);
			label50.TabIndex = 18;
			label50.Text = "ОИД:";
			// 
			// label52
			// 
			label52.Location = new System.Drawing.Point(5, 208);
			label52.Name = "label52";
			label52.Size = new System.Drawing.Size(100, 13);
			label52.TabIndex = 12;
			label52.Text = "Длъжност:............";
			// 
			// groupAddress
			// 
			this.groupAddress.Controls.Add(label7);
			this.groupAddress.Controls.Add(label3);
			this.groupAddress.Controls.Add(this.eAdrReg);
			this.groupAddress.Controls.Add(this.cbNasm);
			this.groupAddress.Controls.Add(this.cbRaion);
			this.groupAddress.Controls.Add(label6);
			this.groupAddress.Controls.Add(label4);
			this.groupAddress.Controls.Add(label5);
			this.groupAddress.Controls.Add(this.eAdrKor);
			this.groupAddress.Controls.Add(this.ePK);
			this.groupAddress.Location = new System.Drawing.Point(149, 12);
			this.groupAddress.Name = "groupAddress";
			this.groupAddress.Size = new System.Drawing.Size(355, 371);
			this.groupAddress.TabIndex = 15;
			this.groupAddress.TabStop = false;
			this.groupAddress.Text = "Адрес";
			// 
			// eAdrReg
			// 
			this.eAdrReg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eAdrReg.Location = new System.Drawing.Point(9, 34);
			this.eAdrReg.MaxLength = 50;
			this.eAdrReg.Name = "eAdrReg";
			this.eAdrReg.Size = new System.Drawing.Size(339, 20);
			this.eAdrReg.TabIndex = 9;
			// 
			// cbNasm
			// 
			this.cbNasm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbNasm.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbNasm.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbNasm.DataSource = this.bsNasm;
			this.cbNasm.DisplayMember = "nasm";
			this.cbNasm.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbNasm.FormattingEnabled = true;
			this.cbNasm.Location = new System.Drawing.Point(103, 127);
			this.cbNasm.MaxLength = 50;
			this.cbNasm.Name = "cbNasm";
			this.cbNasm.Size = new System.Drawing.Size(245, 23);
			this.cbNasm.TabIndex = 11;
			this.cbNasm.Leave += new System.EventHandler(this.cbNasm_Leave);
			this.cbNasm.Enter += new System.EventHandler(this.cbNasm_Enter);
			// 
			// bsNasm
			// 
			this.bsNasm.DataSource = typeof(Zaplati.ZPGlobal.NasmCollection);
			// 
			// cbRaion
			// 
			this.cbRaion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbRaion.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbRaion.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbRaion.DataSource = this.bsRaioni;
			this.cbRaion.DisplayMember = "raion";
			this.cbRaion.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbRaion.FormattingEnabled = true;
			this.cbRaion.Location = new System.Drawing.Point(103, 155);
			this.cbRaion.MaxLength = 50;
			this.cbRaion.Name = "cbRaion";
			this.cbRaion.Size = new System.Drawing.Size(245, 23);
			this.cbRaion.TabIndex = 12;
			// 
			// bsRaioni
			// 
			this.bsRaioni.DataSource = typeof(Zaplati.ZPGlobal.RaioniCollection);
			// 
			// eAdrKor
			// 
			this.eAdrKor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eAdrKor.Location = new System.Drawing.Point(9, 76);
			this.eAdrKor.MaxLength = 50;
			this.eAdrKor.Name = "eAdrKor";
			this.eAdrKor.Size = new System.Drawing.Size(339, 20);
			this.eAdrKor.TabIndex = 9;
			// 
			// ePK
			// 
			this.ePK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ePK.Location = new System.Drawing.Point(103, 102);
			this.ePK.MaxLength = 4;
			this.ePK.Name = "ePK";
			this.ePK.Size = new System.Drawing.Size(66, 20);
			this.ePK.TabIndex = 10;
			this.ePK.TextChanged += new System.EventHandler(this.ePK_TextChanged);
			// 
			// sEgnLabelPred
			// 
			this.sEgnLabelPred.Location = new System.Drawing.Point(6, 136);
			this.sEgnLabelPred.Name = "sEgnLabelPred";
			this.sEgnLabelPred.Size = new System.Drawing.Size(100, 13);
			this.sEgnLabelPred.TabIndex = 27;
			this.sEgnLabelPred.Text = "ЕГН:.......................";
			// 
			// sEgnLabelPrin
			// 
			this.sEgnLabelPrin.Location = new System.Drawing.Point(6, 136);
			this.sEgnLabelPrin.Name = "sEgnLabelPrin";
			this.sEgnLabelPrin.Size = new System.Drawing.Size(100, 13);
			this.sEgnLabelPrin.TabIndex = 13;
			this.sEgnLabelPrin.Text = "ЕГН:.......................";
			// 
			// eDLIme4
			// 
			this.eDLIme4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eDLIme4.Location = new System.Drawing.Point(186, 112);
			this.eDLIme4.MaxLength = 50;
			this.eDLIme4.Name = "eDLIme4";
			this.eDLIme4.Size = new System.Drawing.Size(159, 20);
			this.eDLIme4.TabIndex = 29;
			// 
			// eDlaj4
			// 
			this.eDlaj4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eDlaj4.Location = new System.Drawing.Point(7, 112);
			this.eDlaj4.MaxLength = 50;
			this.eDlaj4.Name = "eDlaj4";
			this.eDlaj4.Size = new System.Drawing.Size(156, 20);
			this.eDlaj4.TabIndex = 28;
			// 
			// eDLIme3
			// 
			this.eDLIme3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eDLIme3.Location = new System.Drawing.Point(186, 86);
			this.eDLIme3.MaxLength = 50;
			this.eDLIme3.Name = "eDLIme3";
			this.eDLIme3.Size = new System.Drawing.Size(159, 20);
			this.eDLIme3.TabIndex = 27;
			// 
			// eDlaj3
			// 
			this.eDlaj3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eDlaj3.Location = new System.Drawing.Point(7, 86);
			this.eDlaj3.MaxLength = 50;
			this.eDlaj3.Name = "eDlaj3";
			this.eDlaj3.Size = new System.Drawing.Size(156, 20);
			this.eDlaj3.TabIndex = 26;
			// 
			// eDLIme2
			// 
			this.eDLIme2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eDLIme2.Location = new System.Drawing.Point(186, 60);
			this.eDLIme2.MaxLength = 50;
			this.eDLIme2.Name = "eDLIme2";
			this.eDLIme2.Size = new System.Drawing.Size(159, 20);
			this.eDLIme2.TabIndex = 25;
			// 
			// eDlaj2
			// 
			this.eDlaj2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eDlaj2.Location = new System.Drawing.Point(7, 60);
			this.eDlaj2.MaxLength = 50;
			this.eDlaj2.Name = "eDlaj2";
			this.eDlaj2.Size = new System.Drawing.Size(156, 20);
			this.eDlaj2.TabIndex = 24;
			// 
			// eDLIme1
			// 
			this.eDLIme1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eDLIme1.Location = new System.Drawing.Point(186, 34);
			this.eDLIme1.MaxLength = 50;
			this.eDLIme1.Name = "eDLIme1";
			this.eDLIme1.Size = new System.Drawing.Size(159, 20);
			this.eDLIme1.TabIndex = 23;
			// 
			// eDlaj1
			// 
			this.eDlaj1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eDlaj1.Location = new System.Drawing.Point(7, 34);
			this.eDlaj1.MaxLength = 50;
			this.eDlaj1.Name = "eDlaj1";
			this.eDlaj1.Size = new System.Drawing.Size(156, 20);
			this.eDlaj1.TabIndex = 22;
			// 
			// eRabBulstat
			// 
			this.eRabBulstat.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.eRabBulstat.Location = new System.Drawing.Point(63, 52);
			this.eRabBulstat.MaxLength = 13;
			this.eRabBulstat.Name = "eRabBulstat";
			this.eRabBulstat.ReadOnly = true;
			this.eRabBulstat.Size = new System.Drawing.Size(286, 20);
			this.eRabBulstat.TabIndex = 4;
			this.eRabBulstat.TextChanged += new System.EventHandler(this.eRabBulstat_TextChanged);
			// 
			// eRabIme
			// 
			this.eRabIme.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.eRabIme.Location = new System.Drawing.Point(63, 26);
			this.eRabIme.MaxLength = 30;
			this.eRabIme.Name = "eRabIme";
			this.eRabIme.ReadOnly = true;
			this.eRabIme.Size = new System.Drawing.Size(286, 20);
			this.eRabIme.TabIndex = 3;
			// 
			// ckbGV
			// 
			this.ckbGV.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.ckbGV.AutoSize = true;
			this.ckbGV.Location = new System.Drawing.Point(10, 104);
			this.ckbGV.Name = "ckbGV";
			this.ckbGV.Size = new System.Drawing.Size(181, 17);
			this.ckbGV.TabIndex = 5;
			this.ckbGV.Text = "Плаща гарантирани вземания";
			this.ckbGV.UseVisualStyleBackColor = true;
			// 
			// bClose
			// 
			this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bClose.Location = new System.Drawing.Point(431, 394);
			this.bClose.Name = "bClose";
			this.bClose.Size = new System.Drawing.Size(75, 23);
			this.bClose.TabIndex = 3;
			this.bClose.Text = "Затвори";
			this.bClose.UseVisualStyleBackColor = true;
			this.bClose.Click += new System.EventHandler(this.bClose_Click);
			// 
			// bApply
			// 
			this.bApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bApply.Location = new System.Drawing.Point(350, 394);
			this.bApply.Name = "bApply";
			this.bApply.Size = new System.Drawing.Size(75, 23);
			this.bApply.TabIndex = 2;
			this.bApply.Text = "Запази";
			this.bApply.UseVisualStyleBackColor = true;
			this.bApply.Click += new System.EventHandler(this.bApply_Click);
			// 
			// ckbOsigKasa
			// 
			this.ckbOsigKasa.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.ckbOsigKasa.AutoSize = true;
			this.ckbOsigKasa.Location = new System.Drawing.Point(10, 127);
			this.ckbOsigKasa.Name = "ckbOsigKasa";
			this.ckbOsigKasa.Size = new System.Drawing.Size(166, 17);
			this.ckbOsigKasa.TabIndex = 6;
			this.ckbOsigKasa.Text = "Член на осигурителна каса";
			this.ckbOsigKasa.UseVisualStyleBackColor = true;
			// 
			// cbTpNoi
			// 
			this.cbTpNoi.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cbTpNoi.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cbTpNoi.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbTpNoi.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbTpNoi.FormattingEnabled = true;
			this.cbTpNoi.Items.AddRange(new object[] {
			"",
			"Благоевград",
			"Бургас",
			"Варна",
			"Велико Търново",
			"Видин",
			"Враца",
			"Габрово",
			"Добрич",
			"Кърджали",
			"Кюстендил",
			"Ловеч",
			"Монтана",
			"Пазарджик",
			"Перник",
			"Плевен",
			"Пловдив",
			"Разград",
			"Русе",
			"Силистра",
			"Сливен",
			"Смолян",
			"София-град",
			"София-регион",
			"Стара Загора",
			"Търговище",
			"Хасково",
			"Шумен",
			"Ямбол"});
			this.cbTpNoi.Location = new System.Drawing.Point(107, 174);
			this.cbTpNoi.MaxLength = 50;
			this.cbTpNoi.Name = "cbTpNoi";
			this.cbTpNoi.Size = new System.Drawing.Size(242, 23);
			this.cbTpNoi.TabIndex = 7;
			// 
			// eTpNoiKod
			// 
			this.eTpNoiKod.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.eTpNoiKod.Location = new System.Drawing.Point(107, 201);
			this.eTpNoiKod.MaxLength = 4;
			this.eTpNoiKod.Name = "eTpNoiKod";
			this.eTpNoiKod.Size = new System.Drawing.Size(66, 20);
			this.eTpNoiKod.TabIndex = 8;
			this.eTpNoiKod.TextChanged += new System.EventHandler(this.eTpNoiKod_TextChanged);
			// 
			// eEmail
			// 
			this.eEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eEmail.Location = new System.Drawing.Point(115, 67);
			this.eEmail.MaxLength = 50;
			this.eEmail.Name = "eEmail";
			this.eEmail.Size = new System.Drawing.Size(229, 20);
			this.eEmail.TabIndex = 15;
			// 
			// eTelefon
			// 
			this.eTelefon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eTelefon.Location = new System.Drawing.Point(115, 15);
			this.eTelefon.MaxLength = 20;
			this.eTelefon.Name = "eTelefon";
			this.eTelefon.Size = new System.Drawing.Size(229, 20);
			this.eTelefon.TabIndex = 13;
			this.eTelefon.TextChanged += new System.EventHandler(this.eTelefon_TextChanged);
			// 
			// eGSM
			// 
			this.eGSM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eGSM.Location = new System.Drawing.Point(115, 41);
			this.eGSM.MaxLength = 20;
			this.eGSM.Name = "eGSM";
			this.eGSM.Size = new System.Drawing.Size(229, 20);
			this.eGSM.TabIndex = 14;
			this.eGSM.TextChanged += new System.EventHandler(this.eGSM_TextChanged);
			// 
			// bDelPrin
			// 
			this.bDelPrin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bDelPrin.Location = new System.Drawing.Point(271, 73);
			this.bDelPrin.Name = "bDelPrin";
			this.bDelPrin.Size = new System.Drawing.Size(75, 23);
			this.bDelPrin.TabIndex = 18;
			this.bDelPrin.Text = "Изтрий";
			this.bDelPrin.UseVisualStyleBackColor = true;
			this.bDelPrin.Click += new System.EventHandler(this.bDelPrin_Click);
			// 
			// bEditPrin
			// 
			this.bEditPrin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bEditPrin.Location = new System.Drawing.Point(271, 44);
			this.bEditPrin.Name = "bEditPrin";
			this.bEditPrin.Size = new System.Drawing.Size(75, 23);
			this.bEditPrin.TabIndex = 17;
			this.bEditPrin.Text = "Редактирай";
			this.bEditPrin.UseVisualStyleBackColor = true;
			this.bEditPrin.Click += new System.EventHandler(this.bEditPrin_Click);
			// 
			// bAddPrin
			// 
			this.bAddPrin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bAddPrin.Location = new System.Drawing.Point(271, 15);
			this.bAddPrin.Name = "bAddPrin";
			this.bAddPrin.Size = new System.Drawing.Size(75, 23);
			this.bAddPrin.TabIndex = 16;
			this.bAddPrin.Text = "Добави";
			this.bAddPrin.UseVisualStyleBackColor = true;
			this.bAddPrin.Click += new System.EventHandler(this.bAddPrin_Click);
			// 
			// lbPrin
			// 
			this.lbPrin.FormattingEnabled = true;
			this.lbPrin.Location = new System.Drawing.Point(6, 15);
			this.lbPrin.Name = "lbPrin";
			this.lbPrin.Size = new System.Drawing.Size(259, 95);
			this.lbPrin.TabIndex = 19;
			this.lbPrin.SelectedIndexChanged += new System.EventHandler(this.lbPrin_SelectedIndexChanged);
			// 
			// sLKIzdNaPrin
			// 
			this.sLKIzdNaPrin.Location = new System.Drawing.Point(102, 172);
			this.sLKIzdNaPrin.Name = "sLKIzdNaPrin";
			this.sLKIzdNaPrin.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdNaPrin.TabIndex = 18;
			this.sLKIzdNaPrin.Text = "label26";
			// 
			// sLKIzdOtPrin
			// 
			this.sLKIzdOtPrin.Location = new System.Drawing.Point(102, 190);
			this.sLKIzdOtPrin.Name = "sLKIzdOtPrin";
			this.sLKIzdOtPrin.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdOtPrin.TabIndex = 17;
			this.sLKIzdOtPrin.Text = "label26";
			// 
			// sLKNPrin
			// 
			this.sLKNPrin.Location = new System.Drawing.Point(102, 154);
			this.sLKNPrin.Name = "sLKNPrin";
			this.sLKNPrin.Size = new System.Drawing.Size(244, 13);
			this.sLKNPrin.TabIndex = 16;
			this.sLKNPrin.Text = "label26";
			// 
			// sImePrin
			// 
			this.sImePrin.Location = new System.Drawing.Point(102, 118);
			this.sImePrin.Name = "sImePrin";
			this.sImePrin.Size = new System.Drawing.Size(244, 13);
			this.sImePrin.TabIndex = 15;
			this.sImePrin.Text = "label26";
			// 
			// sEgnPrin
			// 
			this.sEgnPrin.Location = new System.Drawing.Point(102, 136);
			this.sEgnPrin.Name = "sEgnPrin";
			this.sEgnPrin.Size = new System.Drawing.Size(244, 13);
			this.sEgnPrin.TabIndex = 14;
			this.sEgnPrin.Text = "label26";
			// 
			// sKachPred
			// 
			this.sKachPred.Location = new System.Drawing.Point(102, 154);
			this.sKachPred.Name = "sKachPred";
			this.sKachPred.Size = new System.Drawing.Size(244, 13);
			this.sKachPred.TabIndex = 30;
			this.sKachPred.Text = "label26";
			// 
			// bDelPred
			// 
			this.bDelPred.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bDelPred.Location = new System.Drawing.Point(271, 73);
			this.bDelPred.Name = "bDelPred";
			this.bDelPred.Size = new System.Drawing.Size(75, 23);
			this.bDelPred.TabIndex = 21;
			this.bDelPred.Text = "Изтрий";
			this.bDelPred.UseVisualStyleBackColor = true;
			this.bDelPred.Click += new System.EventHandler(this.bDelPred_Click);
			// 
			// sEgnPred
			// 
			this.sEgnPred.Location = new System.Drawing.Point(102, 136);
			this.sEgnPred.Name = "sEgnPred";
			this.sEgnPred.Size = new System.Drawing.Size(244, 13);
			this.sEgnPred.TabIndex = 28;
			this.sEgnPred.Text = "label26";
			// 
			// bEditPred
			// 
			this.bEditPred.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bEditPred.Location = new System.Drawing.Point(271, 44);
			this.bEditPred.Name = "bEditPred";
			this.bEditPred.Size = new System.Drawing.Size(75, 23);
			this.bEditPred.TabIndex = 20;
			this.bEditPred.Text = "Редактирай";
			this.bEditPred.UseVisualStyleBackColor = true;
			this.bEditPred.Click += new System.EventHandler(this.bEditPred_Click);
			// 
			// bAddPred
			// 
			this.bAddPred.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bAddPred.Location = new System.Drawing.Point(271, 15);
			this.bAddPred.Name = "bAddPred";
			this.bAddPred.Size = new System.Drawing.Size(75, 23);
			this.bAddPred.TabIndex = 19;
			this.bAddPred.Text = "Добави";
			this.bAddPred.UseVisualStyleBackColor = true;
			this.bAddPred.Click += new System.EventHandler(this.bAddPred_Click);
			// 
			// lbPred
			// 
			this.lbPred.FormattingEnabled = true;
			this.lbPred.Location = new System.Drawing.Point(6, 15);
			this.lbPred.Name = "lbPred";
			this.lbPred.Size = new System.Drawing.Size(259, 95);
			this.lbPred.TabIndex = 33;
			this.lbPred.SelectedIndexChanged += new System.EventHandler(this.lbPred_SelectedIndexChanged);
			// 
			// sLKIzdNaPred
			// 
			this.sLKIzdNaPred.Location = new System.Drawing.Point(102, 190);
			this.sLKIzdNaPred.Name = "sLKIzdNaPred";
			this.sLKIzdNaPred.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdNaPred.TabIndex = 32;
			this.sLKIzdNaPred.Text = "label26";
			// 
			// sLKIzdOtPred
			// 
			this.sLKIzdOtPred.Location = new System.Drawing.Point(102, 208);
			this.sLKIzdOtPred.Name = "sLKIzdOtPred";
			this.sLKIzdOtPred.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdOtPred.TabIndex = 31;
			this.sLKIzdOtPred.Text = "label26";
			// 
			// sLKNPred
			// 
			this.sLKNPred.Location = new System.Drawing.Point(102, 172);
			this.sLKNPred.Name = "sLKNPred";
			this.sLKNPred.Size = new System.Drawing.Size(244, 13);
			this.sLKNPred.TabIndex = 30;
			this.sLKNPred.Text = "label26";
			// 
			// sImePred
			// 
			this.sImePred.Location = new System.Drawing.Point(102, 118);
			this.sImePred.Name = "sImePred";
			this.sImePred.Size = new System.Drawing.Size(244, 13);
			this.sImePred.TabIndex = 29;
			this.sImePred.Text = "label26";
			// 
			// groupRabotodatel
			// 
			this.groupRabotodatel.Controls.Add(this.ckbBiujPredpr);
			this.groupRabotodatel.Controls.Add(this.eOidIme);
			this.groupRabotodatel.Controls.Add(this.eOid);
			this.groupRabotodatel.Controls.Add(label50);
			this.groupRabotodatel.Controls.Add(this.eTpNoiKod);
			this.groupRabotodatel.Controls.Add(label1);
			this.groupRabotodatel.Controls.Add(this.eRabBulstat);
			this.groupRabotodatel.Controls.Add(this.cbTpNoi);
			this.groupRabotodatel.Controls.Add(this.ckbOsigKasa);
			this.groupRabotodatel.Controls.Add(label2);
			this.groupRabotodatel.Controls.Add(this.eRabIme);
			this.groupRabotodatel.Controls.Add(label21);
			this.groupRabotodatel.Controls.Add(label20);
			this.groupRabotodatel.Controls.Add(this.ckbGV);
			this.groupRabotodatel.Location = new System.Drawing.Point(149, 12);
			this.groupRabotodatel.Name = "groupRabotodatel";
			this.groupRabotodatel.Size = new System.Drawing.Size(355, 371);
			this.groupRabotodatel.TabIndex = 14;
			this.groupRabotodatel.TabStop = false;
			this.groupRabotodatel.Text = "Работодател";
			// 
			// ckbBiujPredpr
			// 
			this.ckbBiujPredpr.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.ckbBiujPredpr.AutoSize = true;
			this.ckbBiujPredpr.Location = new System.Drawing.Point(10, 150);
			this.ckbBiujPredpr.Name = "ckbBiujPredpr";
			this.ckbBiujPredpr.Size = new System.Drawing.Size(146, 17);
			this.ckbBiujPredpr.TabIndex = 21;
			this.ckbBiujPredpr.Text = "Бюджетно предприятие";
			this.ckbBiujPredpr.UseVisualStyleBackColor = true;
			// 
			// eOidIme
			// 
			this.eOidIme.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.eOidIme.Location = new System.Drawing.Point(103, 78);
			this.eOidIme.MaxLength = 30;
			this.eOidIme.Name = "eOidIme";
			this.eOidIme.ReadOnly = true;
			this.eOidIme.Size = new System.Drawing.Size(246, 20);
			this.eOidIme.TabIndex = 20;
			// 
			// eOid
			// 
			this.eOid.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.eOid.Location = new System.Drawing.Point(63, 78);
			this.eOid.MaxLength = 2;
			this.eOid.Name = "eOid";
			this.eOid.ReadOnly = true;
			this.eOid.Size = new System.Drawing.Size(34, 20);
			this.eOid.TabIndex = 19;
			// 
			// groupContact
			// 
			this.groupContact.Controls.Add(this.eEmail);
			this.groupContact.Controls.Add(label23);
			this.groupContact.Controls.Add(label22);
			this.groupContact.Controls.Add(label24);
			this.groupContact.Controls.Add(this.eGSM);
			this.groupContact.Controls.Add(this.eTelefon);
			this.groupContact.Location = new System.Drawing.Point(149, 12);
			this.groupContact.Name = "groupContact";
			this.groupContact.Size = new System.Drawing.Size(355, 371);
			this.groupContact.TabIndex = 16;
			this.groupContact.TabStop = false;
			this.groupContact.Text = "За контакт";
			// 
			// groupDlLica
			// 
			this.groupDlLica.Controls.Add(this.eDLIme4);
			this.groupDlLica.Controls.Add(label14);
			this.groupDlLica.Controls.Add(this.eDlaj1);
			this.groupDlLica.Controls.Add(this.eDlaj2);
			this.groupDlLica.Controls.Add(this.eDlaj4);
			this.groupDlLica.Controls.Add(this.eDLIme2);
			this.groupDlLica.Controls.Add(label17);
			this.groupDlLica.Controls.Add(label18);
			this.groupDlLica.Controls.Add(label19);
			this.groupDlLica.Controls.Add(label15);
			this.groupDlLica.Controls.Add(this.eDLIme1);
			this.groupDlLica.Controls.Add(this.eDLIme3);
			this.groupDlLica.Controls.Add(this.eDlaj3);
			this.groupDlLica.Controls.Add(label16);
			this.groupDlLica.Location = new System.Drawing.Point(149, 12);
			this.groupDlLica.Name = "groupDlLica";
			this.groupDlLica.Size = new System.Drawing.Size(355, 371);
			this.groupDlLica.TabIndex = 17;
			this.groupDlLica.TabStop = false;
			this.groupDlLica.Text = "Длъжностни лица";
			// 
			// groupPrinositel
			// 
			this.groupPrinositel.Controls.Add(this.bDelPrin);
			this.groupPrinositel.Controls.Add(this.lbPrin);
			this.groupPrinositel.Controls.Add(label11);
			this.groupPrinositel.Controls.Add(this.bEditPrin);
			this.groupPrinositel.Controls.Add(label12);
			this.groupPrinositel.Controls.Add(label52);
			this.groupPrinositel.Controls.Add(label13);
			this.groupPrinositel.Controls.Add(this.bAddPrin);
			this.groupPrinositel.Controls.Add(this.sEgnLabelPrin);
			this.groupPrinositel.Controls.Add(this.sEgnPrin);
			this.groupPrinositel.Controls.Add(label10);
			this.groupPrinositel.Controls.Add(this.sImePrin);
			this.groupPrinositel.Controls.Add(this.sLKNPrin);
			this.groupPrinositel.Controls.Add(this.sDlajnostPrin);
			this.groupPrinositel.Controls.Add(this.sLKIzdOtPrin);
			this.groupPrinositel.Controls.Add(this.sLKIzdNaPrin);
			this.groupPrinositel.Location = new System.Drawing.Point(149, 12);
			this.groupPrinositel.Name = "groupPrinositel";
			this.groupPrinositel.Size = new System.Drawing.Size(355, 371);
			this.groupPrinositel.TabIndex = 18;
			this.groupPrinositel.TabStop = false;
			this.groupPrinositel.Text = "Приносител";
			// 
			// sDlajnostPrin
			// 
			this.sDlajnostPrin.Location = new System.Drawing.Point(101, 208);
			this.sDlajnostPrin.Name = "sDlajnostPrin";
			this.sDlajnostPrin.Size = new System.Drawing.Size(244, 13);
			this.sDlajnostPrin.TabIndex = 17;
			this.sDlajnostPrin.Text = "label26";
			// 
			// groupPredstavliavasht
			// 
			this.groupPredstavliavasht.Controls.Add(this.sKachPred);
			this.groupPredstavliavasht.Controls.Add(this.lbPred);
			this.groupPredstavliavasht.Controls.Add(label33);
			this.groupPredstavliavasht.Controls.Add(this.bDelPred);
			this.groupPredstavliavasht.Controls.Add(label32);
			this.groupPredstavliavasht.Controls.Add(label31);
			this.groupPredstavliavasht.Controls.Add(label26);
			this.groupPredstavliavasht.Controls.Add(this.sEgnLabelPred);
			this.groupPredstavliavasht.Controls.Add(this.sImePred);
			this.groupPredstavliavasht.Controls.Add(this.sEgnPred);
			this.groupPredstavliavasht.Controls.Add(this.sLKNPred);
			this.groupPredstavliavasht.Controls.Add(this.sLKIzdOtPred);
			this.groupPredstavliavasht.Controls.Add(this.bEditPred);
			this.groupPredstavliavasht.Controls.Add(this.sLKIzdNaPred);
			this.groupPredstavliavasht.Controls.Add(label8);
			this.groupPredstavliavasht.Controls.Add(this.bAddPred);
			this.groupPredstavliavasht.Location = new System.Drawing.Point(149, 12);
			this.groupPredstavliavasht.Name = "groupPredstavliavasht";
			this.groupPredstavliavasht.Size = new System.Drawing.Size(355, 371);
			this.groupPredstavliavasht.TabIndex = 19;
			this.groupPredstavliavasht.TabStop = false;
			this.groupPredstavliavasht.Text = "Представляващ";
			// 
			// groupUpylnomoshtitel
			// 
			this.groupUpylnomoshtitel.Controls.Add(label47);
			this.groupUpylnomoshtitel.Controls.Add(this.sStranaUpl);
			this.groupUpylnomoshtitel.Controls.Add(label44);
			this.groupUpylnomoshtitel.Controls.Add(this.sOblastUpl);
			this.groupUpylnomoshtitel.Controls.Add(label38);
			this.groupUpylnomoshtitel.Controls.Add(label39);
			this.groupUpylnomoshtitel.Controls.Add(label40);
			this.groupUpylnomoshtitel.Controls.Add(this.sAddressUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.sNasmUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.sObshtinaUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.bDelUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.lbUpl);
			this.groupUpylnomoshtitel.Controls.Add(label9);
			this.groupUpylnomoshtitel.Controls.Add(this.bEditUpl);
			this.groupUpylnomoshtitel.Controls.Add(label25);
			this.groupUpylnomoshtitel.Controls.Add(label27);
			this.groupUpylnomoshtitel.Controls.Add(this.bAddUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.sEgnLabelUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.sEgnUpl);
			this.groupUpylnomoshtitel.Controls.Add(label30);
			this.groupUpylnomoshtitel.Controls.Add(this.sImeUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.sLKNUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.sLKIzdOtUpl);
			this.groupUpylnomoshtitel.Controls.Add(this.sLKIzdNaUpl);
			this.groupUpylnomoshtitel.Location = new System.Drawing.Point(149, 12);
			this.groupUpylnomoshtitel.Name = "groupUpylnomoshtitel";
			this.groupUpylnomoshtitel.Size = new System.Drawing.Size(355, 371);
			this.groupUpylnomoshtitel.TabIndex = 23;
			this.groupUpylnomoshtitel.TabStop = false;
			this.groupUpylnomoshtitel.Text = "Упълномощител";
			// 
			// sStranaUpl
			// 
			this.sStranaUpl.Location = new System.Drawing.Point(102, 226);
			this.sStranaUpl.Name = "sStranaUpl";
			this.sStranaUpl.Size = new System.Drawing.Size(244, 13);
			this.sStranaUpl.TabIndex = 29;
			this.sStranaUpl.Text = "label26";
			// 
			// sOblastUpl
			// 
			this.sOblastUpl.Location = new System.Drawing.Point(102, 208);
			this.sOblastUpl.Name = "sOblastUpl";
			this.sOblastUpl.Size = new System.Drawing.Size(244, 13);
			this.sOblastUpl.TabIndex = 27;
			this.sOblastUpl.Text = "label26";
			// 
			// sAddressUpl
			// 
			this.sAddressUpl.Location = new System.Drawing.Point(102, 154);
			this.sAddressUpl.Name = "sAddressUpl";
			this.sAddressUpl.Size = new System.Drawing.Size(244, 13);
			this.sAddressUpl.TabIndex = 23;
			this.sAddressUpl.Text = "label26";
			// 
			// sNasmUpl
			// 
			this.sNasmUpl.Location = new System.Drawing.Point(102, 172);
			this.sNasmUpl.Name = "sNasmUpl";
			this.sNasmUpl.Size = new System.Drawing.Size(244, 13);
			this.sNasmUpl.TabIndex = 24;
			this.sNasmUpl.Text = "label26";
			// 
			// sObshtinaUpl
			// 
			this.sObshtinaUpl.Location = new System.Drawing.Point(102, 190);
			this.sObshtinaUpl.Name = "sObshtinaUpl";
			this.sObshtinaUpl.Size = new System.Drawing.Size(244, 13);
			this.sObshtinaUpl.TabIndex = 25;
			this.sObshtinaUpl.Text = "label26";
			// 
			// bDelUpl
			// 
			this.bDelUpl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bDelUpl.Location = new System.Drawing.Point(271, 73);
			this.bDelUpl.Name = "bDelUpl";
			this.bDelUpl.Size = new System.Drawing.Size(75, 23);
			this.bDelUpl.TabIndex = 18;
			this.bDelUpl.Text = "Изтрий";
			this.bDelUpl.UseVisualStyleBackColor = true;
			this.bDelUpl.Click += new System.EventHandler(this.bDelUpl_Click);
			// 
			// lbUpl
			// 
			this.lbUpl.FormattingEnabled = true;
			this.lbUpl.Location = new System.Drawing.Point(6, 15);
			this.lbUpl.Name = "lbUpl";
			this.lbUpl.Size = new System.Drawing.Size(259, 95);
			this.lbUpl.TabIndex = 19;
			this.lbUpl.SelectedIndexChanged += new System.EventHandler(this.lbUpl_SelectedIndexChanged);
			// 
			// bEditUpl
			// 
			this.bEditUpl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bEditUpl.Location = new System.Drawing.Point(271, 44);
			this.bEditUpl.Name = "bEditUpl";
			this.bEditUpl.Size = new System.Drawing.Size(75, 23);
			this.bEditUpl.TabIndex = 17;
			this.bEditUpl.Text = "Редактирай";
			this.bEditUpl.UseVisualStyleBackColor = true;
			this.bEditUpl.Click += new System.EventHandler(this.bEditUpl_Click);
			// 
			// bAddUpl
			// 
			this.bAddUpl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bAddUpl.Location = new System.Drawing.Point(271, 15);
			this.bAddUpl.Name = "bAddUpl";
			this.bAddUpl.Size = new System.Drawing.Size(75, 23);
			this.bAddUpl.TabIndex = 16;
			this.bAddUpl.Text = "Добави";
			this.bAddUpl.UseVisualStyleBackColor = true;
			this.bAddUpl.Click += new System.EventHandler(this.bAddUpl_Click);
			// 
			// sEgnLabelUpl
			// 
			this.sEgnLabelUpl.Location = new System.Drawing.Point(6, 136);
			this.sEgnLabelUpl.Name = "sEgnLabelUpl";
			this.sEgnLabelUpl.Size = new System.Drawing.Size(100, 13);
			this.sEgnLabelUpl.TabIndex = 13;
			this.sEgnLabelUpl.Text = "ЕГН:.......................";
			// 
			// sEgnUpl
			// 
			this.sEgnUpl.Location = new System.Drawing.Point(102, 136);
			this.sEgnUpl.Name = "sEgnUpl";
			this.sEgnUpl.Size = new System.Drawing.Size(244, 13);
			this.sEgnUpl.TabIndex = 14;
			this.sEgnUpl.Text = "label26";
			// 
			// sImeUpl
			// 
			this.sImeUpl.Location = new System.Drawing.Point(102, 118);
			this.sImeUpl.Name = "sImeUpl";
			this.sImeUpl.Size = new System.Drawing.Size(244, 13);
			this.sImeUpl.TabIndex = 15;
			this.sImeUpl.Text = "label26";
			// 
			// sLKNUpl
			// 
			this.sLKNUpl.Location = new System.Drawing.Point(102, 244);
			this.sLKNUpl.Name = "sLKNUpl";
			this.sLKNUpl.Size = new System.Drawing.Size(244, 13);
			this.sLKNUpl.TabIndex = 16;
			this.sLKNUpl.Text = "label26";
			// 
			// sLKIzdOtUpl
			// 
			this.sLKIzdOtUpl.Location = new System.Drawing.Point(102, 280);
			this.sLKIzdOtUpl.Name = "sLKIzdOtUpl";
			this.sLKIzdOtUpl.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdOtUpl.TabIndex = 17;
			this.sLKIzdOtUpl.Text = "label26";
			// 
			// sLKIzdNaUpl
			// 
			this.sLKIzdNaUpl.Location = new System.Drawing.Point(102, 262);
			this.sLKIzdNaUpl.Name = "sLKIzdNaUpl";
			this.sLKIzdNaUpl.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdNaUpl.TabIndex = 18;
			this.sLKIzdNaUpl.Text = "label26";
			// 
			// groupUpylnomoshten
			// 
			this.groupUpylnomoshten.Controls.Add(label42);
			this.groupUpylnomoshten.Controls.Add(this.sStranaUpn);
			this.groupUpylnomoshten.Controls.Add(label28);
			this.groupUpylnomoshten.Controls.Add(this.sOblastUpn);
			this.groupUpylnomoshten.Controls.Add(label34);
			this.groupUpylnomoshten.Controls.Add(label35);
			this.groupUpylnomoshten.Controls.Add(label36);
			this.groupUpylnomoshten.Controls.Add(this.sAddressUpn);
			this.groupUpylnomoshten.Controls.Add(this.sNasmUpn);
			this.groupUpylnomoshten.Controls.Add(this.sObshtinaUpn);
			this.groupUpylnomoshten.Controls.Add(this.bDelUpn);
			this.groupUpylnomoshten.Controls.Add(this.lbUpn);
			this.groupUpylnomoshten.Controls.Add(label43);
			this.groupUpylnomoshten.Controls.Add(this.bEditUpn);
			this.groupUpylnomoshten.Controls.Add(label45);
			this.groupUpylnomoshten.Controls.Add(label46);
			this.groupUpylnomoshten.Controls.Add(this.bAddUpn);
			this.groupUpylnomoshten.Controls.Add(this.sEgnLabelUpn);
			this.groupUpylnomoshten.Controls.Add(this.sEgnUpn);
			this.groupUpylnomoshten.Controls.Add(label49);
			this.groupUpylnomoshten.Controls.Add(this.sImeUpn);
			this.groupUpylnomoshten.Controls.Add(this.sLKNUpn);
			this.groupUpylnomoshten.Controls.Add(this.sLKIzdOtUpn);
			this.groupUpylnomoshten.Controls.Add(this.sLKIzdNaUpn);
			this.groupUpylnomoshten.Location = new System.Drawing.Point(149, 12);
			this.groupUpylnomoshten.Name = "groupUpylnomoshten";
			this.groupUpylnomoshten.Size = new System.Drawing.Size(355, 371);
			this.groupUpylnomoshten.TabIndex = 24;
			this.groupUpylnomoshten.TabStop = false;
			this.groupUpylnomoshten.Text = "Упълномощен";
			// 
			// sStranaUpn
			// 
			this.sStranaUpn.Location = new System.Drawing.Point(102, 226);
			this.sStranaUpn.Name = "sStranaUpn";
			this.sStranaUpn.Size = new System.Drawing.Size(244, 13);
			this.sStranaUpn.TabIndex = 29;
			this.sStranaUpn.Text = "label26";
			// 
			// sOblastUpn
			// 
			this.sOblastUpn.Location = new System.Drawing.Point(102, 208);
			this.sOblastUpn.Name = "sOblastUpn";
			this.sOblastUpn.Size = new System.Drawing.Size(244, 13);
			this.sOblastUpn.TabIndex = 27;
			this.sOblastUpn.Text = "label26";
			// 
			// sAddressUpn
			// 
			this.sAddressUpn.Location = new System.Drawing.Point(102, 154);
			this.sAddressUpn.Name = "sAddressUpn";
			this.sAddressUpn.Size = new System.Drawing.Size(244, 13);
			this.sAddressUpn.TabIndex = 23;
			this.sAddressUpn.Text = "label26";
			// 
			// sNasmUpn
			// 
			this.sNasmUpn.Location = new System.Drawing.Point(102, 172);
			this.sNasmUpn.Name = "sNasmUpn";
			this.sNasmUpn.Size = new System.Drawing.Size(244, 13);
			this.sNasmUpn.TabIndex = 24;
			this.sNasmUpn.Text = "label26";
			// 
			// sObshtinaUpn
			// 
			this.sObshtinaUpn.Location = new System.Drawing.Point(102, 190);
			this.sObshtinaUpn.Name = "sObshtinaUpn";
			this.sObshtinaUpn.Size = new System.Drawing.Size(244, 13);
			this.sObshtinaUpn.TabIndex = 25;
			this.sObshtinaUpn.Text = "label26";
			// 
			// bDelUpn
			// 
			this.bDelUpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bDelUpn.Location = new System.Drawing.Point(271, 73);
			this.bDelUpn.Name = "bDelUpn";
			this.bDelUpn.Size = new System.Drawing.Size(75, 23);
			this.bDelUpn.TabIndex = 18;
			this.bDelUpn.Text = "Изтрий";
			this.bDelUpn.UseVisualStyleBackColor = true;
			this.bDelUpn.Click += new System.EventHandler(this.bDelUpn_Click);
			// 
			// lbUpn
			// 
			this.lbUpn.FormattingEnabled = true;
			this.lbUpn.Location = new System.Drawing.Point(6, 15);
			this.lbUpn.Name = "lbUpn";
			this.lbUpn.Size = new System.Drawing.Size(259, 95);
			this.lbUpn.TabIndex = 19;
			this.lbUpn.SelectedIndexChanged += new System.EventHandler(this.lbUpn_SelectedIndexChanged);
			// 
			// bEditUpn
			// 
			this.bEditUpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bEditUpn.Location = new System.Drawing.Point(271, 44);
			this.bEditUpn.Name = "bEditUpn";
			this.bEditUpn.Size = new System.Drawing.Size(75, 23);
			this.bEditUpn.TabIndex = 17;
			this.bEditUpn.Text = "Редактирай";
			this.bEditUpn.UseVisualStyleBackColor = true;
			this.bEditUpn.Click += new System.EventHandler(this.bEditUpn_Click);
			// 
			// bAddUpn
			// 
			this.bAddUpn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bAddUpn.Location = new System.Drawing.Point(271, 15);
			this.bAddUpn.Name = "bAddUpn";
			this.bAddUpn.Size = new System.Drawing.Size(75, 23);
			this.bAddUpn.TabIndex = 16;
			this.bAddUpn.Text = "Добави";
			this.bAddUpn.UseVisualStyleBackColor = true;
			this.bAddUpn.Click += new System.EventHandler(this.bAddUpn_Click);
			// 
			// sEgnLabelUpn
			// 
			this.sEgnLabelUpn.Location = new System.Drawing.Point(6, 136);
			this.sEgnLabelUpn.Name = "sEgnLabelUpn";
			this.sEgnLabelUpn.Size = new System.Drawing.Size(100, 13);
			this.sEgnLabelUpn.TabIndex = 13;
			this.sEgnLabelUpn.Text = "ЕГН:.......................";
			// 
			// sEgnUpn
			// 
			this.sEgnUpn.Location = new System.Drawing.Point(102, 136);
			this.sEgnUpn.Name = "sEgnUpn";
			this.sEgnUpn.Size = new System.Drawing.Size(244, 13);
			this.sEgnUpn.TabIndex = 14;
			this.sEgnUpn.Text = "label26";
			// 
			// sImeUpn
			// 
			this.sImeUpn.Location = new System.Drawing.Point(102, 118);
			this.sImeUpn.Name = "sImeUpn";
			this.sImeUpn.Size = new System.Drawing.Size(244, 13);
			this.sImeUpn.TabIndex = 15;
			this.sImeUpn.Text = "label26";
			// 
			// sLKNUpn
			// 
			this.sLKNUpn.Location = new System.Drawing.Point(102, 244);
			this.sLKNUpn.Name = "sLKNUpn";
			this.sLKNUpn.Size = new System.Drawing.Size(244, 13);
			this.sLKNUpn.TabIndex = 16;
			this.sLKNUpn.Text = "label26";
			// 
			// sLKIzdOtUpn
			// 
			this.sLKIzdOtUpn.Location = new System.Drawing.Point(102, 280);
			this.sLKIzdOtUpn.Name = "sLKIzdOtUpn";
			this.sLKIzdOtUpn.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdOtUpn.TabIndex = 17;
			this.sLKIzdOtUpn.Text = "label26";
			// 
			// sLKIzdNaUpn
			// 
			this.sLKIzdNaUpn.Location = new System.Drawing.Point(102, 262);
			this.sLKIzdNaUpn.Name = "sLKIzdNaUpn";
			this.sLKIzdNaUpn.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdNaUpn.TabIndex = 18;
			this.sLKIzdNaUpn.Text = "label26";
			// 
			// groupPredstavitel
			// 
			this.groupPredstavitel.Controls.Add(this.bDelPrl);
			this.groupPredstavitel.Controls.Add(this.lbPrl);
			this.groupPredstavitel.Controls.Add(label29);
			this.groupPredstavitel.Controls.Add(this.bEditPrl);
			this.groupPredstavitel.Controls.Add(label37);
			this.groupPredstavitel.Controls.Add(label41);
			this.groupPredstavitel.Controls.Add(this.bAddPrl);
			this.groupPredstavitel.Controls.Add(this.sEgnLabelPrl);
			this.groupPredstavitel.Controls.Add(this.sEgnPrl);
			this.groupPredstavitel.Controls.Add(label48);
			this.groupPredstavitel.Controls.Add(this.sImePrl);
			this.groupPredstavitel.Controls.Add(this.sLKNPrl);
			this.groupPredstavitel.Controls.Add(this.sLKIzdOtPrl);
			this.groupPredstavitel.Controls.Add(this.sLKIzdNaPrl);
			this.groupPredstavitel.Location = new System.Drawing.Point(149, 12);
			this.groupPredstavitel.Name = "groupPredstavitel";
			this.groupPredstavitel.Size = new System.Drawing.Size(355, 371);
			this.groupPredstavitel.TabIndex = 25;
			this.groupPredstavitel.TabStop = false;
			this.groupPredstavitel.Text = "Представител";
			// 
			// bDelPrl
			// 
			this.bDelPrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bDelPrl.Location = new System.Drawing.Point(271, 73);
			this.bDelPrl.Name = "bDelPrl";
			this.bDelPrl.Size = new System.Drawing.Size(75, 23);
			this.bDelPrl.TabIndex = 18;
			this.bDelPrl.Text = "Изтрий";
			this.bDelPrl.UseVisualStyleBackColor = true;
			this.bDelPrl.Click += new System.EventHandler(this.bDelPrl_Click);
			// 
			// lbPrl
			// 
			this.lbPrl.FormattingEnabled = true;
			this.lbPrl.Location = new System.Drawing.Point(6, 15);
			this.lbPrl.Name = "lbPrl";
			this.lbPrl.Size = new System.Drawing.Size(259, 95);
			this.lbPrl.TabIndex = 19;
			this.lbPrl.SelectedIndexChanged += new System.EventHandler(this.lbPrl_SelectedIndexChanged);
			// 
			// bEditPrl
			// 
			this.bEditPrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bEditPrl.Location = new System.Drawing.Point(271, 44);
			this.bEditPrl.Name = "bEditPrl";
			this.bEditPrl.Size = new System.Drawing.Size(75, 23);
			this.bEditPrl.TabIndex = 17;
			this.bEditPrl.Text = "Редактирай";
			this.bEditPrl.UseVisualStyleBackColor = true;
			this.bEditPrl.Click += new System.EventHandler(this.bEditPrl_Click);
			// 
			// bAddPrl
			// 
			this.bAddPrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bAddPrl.Location = new System.Drawing.Point(271, 15);
			this.bAddPrl.Name = "bAddPrl";
			this.bAddPrl.Size = new System.Drawing.Size(75, 23);
			this.bAddPrl.TabIndex = 16;
			this.bAddPrl.Text = "Добави";
			this.bAddPrl.UseVisualStyleBackColor = true;
			this.bAddPrl.Click += new System.EventHandler(this.bAddPrl_Click);
			// 
			// sEgnLabelPrl
			// 
			this.sEgnLabelPrl.Location = new System.Drawing.Point(6, 136);
			this.sEgnLabelPrl.Name = "sEgnLabelPrl";
			this.sEgnLabelPrl.Size = new System.Drawing.Size(100, 13);
			this.sEgnLabelPrl.TabIndex = 13;
			this.sEgnLabelPrl.Text = "ЕГН:.......................";
			// 
			// sEgnPrl
			// 
			this.sEgnPrl.Location = new System.Drawing.Point(102, 136);
			this.sEgnPrl.Name = "sEgnPrl";
			this.sEgnPrl.Size = new System.Drawing.Size(244, 13);
			this.sEgnPrl.TabIndex = 14;
			this.sEgnPrl.Text = "label26";
			// 
			// sImePrl
			// 
			this.sImePrl.Location = new System.Drawing.Point(102, 118);
			this.sImePrl.Name = "sImePrl";
			this.sImePrl.Size = new System.Drawing.Size(244, 13);
			this.sImePrl.TabIndex = 15;
			this.sImePrl.Text = "label26";
			// 
			// sLKNPrl
			// 
			this.sLKNPrl.Location = new System.Drawing.Point(102, 154);
			this.sLKNPrl.Name = "sLKNPrl";
			this.sLKNPrl.Size = new System.Drawing.Size(244, 13);
			this.sLKNPrl.TabIndex = 16;
			this.sLKNPrl.Text = "label26";
			// 
			// sLKIzdOtPrl
			// 
			this.sLKIzdOtPrl.Location = new System.Drawing.Point(102, 190);
			this.sLKIzdOtPrl.Name = "sLKIzdOtPrl";
			this.sLKIzdOtPrl.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdOtPrl.TabIndex = 17;
			this.sLKIzdOtPrl.Text = "label26";
			// 
			// sLKIzdNaPrl
			// 
			this.sLKIzdNaPrl.Location = new System.Drawing.Point(102, 172);
			this.sLKIzdNaPrl.Name = "sLKIzdNaPrl";
			this.sLKIzdNaPrl.Size = new System.Drawing.Size(244, 13);
			this.sLKIzdNaPrl.TabIndex = 18;
			this.sLKIzdNaPrl.Text = "label26";
			// 
			// FrmDanniRab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bClose;
			this.ClientSize = new System.Drawing.Size(518, 426);
			this.Controls.Add(groupBox4);
			this.Controls.Add(groupBox3);
			this.Controls.Add(groupBox2);
			this.Controls.Add(this.groupRabotodatel);
			this.Controls.Add(groupBox1);
			this.Controls.Add(this.bApply);
			this.Controls.Add(this.groupAddress);
			this.Controls.Add(this.bClose);
			this.Controls.Add(this.groupPredstavliavasht);
			this.Controls.Add(this.groupPredstavitel);
			this.Controls.Add(this.groupUpylnomoshten);
			this.Controls.Add(this.groupUpylnomoshtitel);
			this.Controls.Add(this.groupDlLica);
			this.Controls.Add(this.groupContact);
			this.Controls.Add(this.groupPrinositel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FrmDanniRab";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Данни работодател";
			this.Load += new System.EventHandler(this.FrmDanniRab_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDanniRab_FormClosing);
			groupBox1.ResumeLayout(false);
			groupBox2.ResumeLayout(false);
			groupBox3.ResumeLayout(false);
			groupBox4.ResumeLayout(false);
			this.groupAddress.ResumeLayout(false);
			this.groupAddress.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsNasm)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsRaioni)).EndInit();
			this.groupRabotodatel.ResumeLayout(false);
			this.groupRabotodatel.PerformLayout();
			this.groupContact.ResumeLayout(false);
			this.groupContact.PerformLayout();
			this.groupDlLica.ResumeLayout(false);
			this.groupDlLica.PerformLayout();
			this.groupPrinositel.ResumeLayout(false);
			this.groupPredstavliavasht.ResumeLayout(false);
			this.groupUpylnomoshtitel.ResumeLayout(false);
			this.groupUpylnomoshten.ResumeLayout(false);
			this.groupPredstavitel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button bClose;
		private System.Windows.Forms.Button bApply;
		private System.Windows.Forms.CheckBox ckbGV;
		private System.Windows.Forms.TextBox eRabBulstat;
		private System.Windows.Forms.TextBox eRabIme;
		private System.Windows.Forms.TextBox eAdrReg;
		private System.Windows.Forms.TextBox eAdrKor;
		private System.Windows.Forms.ComboBox cbNasm;
		private System.Windows.Forms.ComboBox cbRaion;
		private System.Windows.Forms.TextBox ePK;
		private System.Windows.Forms.TextBox eDLIme2;
		private System.Windows.Forms.TextBox eDlaj2;
		private System.Windows.Forms.TextBox eDLIme1;
		private System.Windows.Forms.TextBox eDlaj1;
		private System.Windows.Forms.TextBox eDLIme4;
		private System.Windows.Forms.TextBox eDlaj4;
		private System.Windows.Forms.TextBox eDLIme3;
		private System.Windows.Forms.TextBox eDlaj3;
		private System.Windows.Forms.CheckBox ckbOsigKasa;
		private System.Windows.Forms.TextBox eTpNoiKod;
		private System.Windows.Forms.ComboBox cbTpNoi;
		private System.Windows.Forms.TextBox eEmail;
		private System.Windows.Forms.TextBox eTelefon;
		private System.Windows.Forms.TextBox eGSM;
		private System.Windows.Forms.BindingSource bsNasm;
		private System.Windows.Forms.BindingSource bsRaioni;
		private System.Windows.Forms.Label sEgnPrin;
		private System.Windows.Forms.Label sLKIzdNaPrin;
		private System.Windows.Forms.Label sLKIzdOtPrin;
		private System.Windows.Forms.Label sLKNPrin;
		private System.Windows.Forms.Label sImePrin;
		private System.Windows.Forms.ListBox lbPrin;
		private System.Windows.Forms.Button bDelPrin;
		private System.Windows.Forms.Button bEditPrin;
		private System.Windows.Forms.Button bAddPrin;
		private System.Windows.Forms.Button bDelPred;
		private System.Windows.Forms.Button bEditPred;
		private System.Windows.Forms.Button bAddPred;
		private System.Windows.Forms.ListBox lbPred;
		private System.Windows.Forms.Label sLKIzdNaPred;
		private System.Windows.Forms.Label sLKIzdOtPred;
		private System.Windows.Forms.Label sLKNPred;
		private System.Windows.Forms.Label sImePred;
		private System.Windows.Forms.Label sEgnPred;
		private System.Windows.Forms.Label sKachPred;
		private System.Windows.Forms.Label sEgnLabelPrin;
		private System.Windows.Forms.Label sEgnLabelPred;
		private System.Windows.Forms.GroupBox groupRabotodatel;
		private System.Windows.Forms.GroupBox groupAddress;
		private System.Windows.Forms.GroupBox groupContact;
		private System.Windows.Forms.GroupBox groupDlLica;
		private System.Windows.Forms.GroupBox groupPrinositel;
		private System.Windows.Forms.GroupBox groupPredstavliavasht;
		private System.Windows.Forms.Button bDlLica;
		private System.Windows.Forms.Button bContact;
		private System.Windows.Forms.Button bAddress;
		private System.Windows.Forms.Button bRabotodatel;
		private System.Windows.Forms.Button bPrinositel;
		private System.Windows.Forms.Button bPredstavliavasht;
		private System.Windows.Forms.Button bUpylnomoshtitel;
		private System.Windows.Forms.Button bUpylnomoshten;
		private System.Windows.Forms.Button bPredstavitel;
		private System.Windows.Forms.GroupBox groupUpylnomoshtitel;
		private System.Windows.Forms.Button bDelUpl;
		private System.Windows.Forms.ListBox lbUpl;
		private System.Windows.Forms.Button bEditUpl;
		private System.Windows.Forms.Button bAddUpl;
		private System.Windows.Forms.Label sEgnLabelUpl;
		private System.Windows.Forms.Label sEgnUpl;
		private System.Windows.Forms.Label sImeUpl;
		private System.Windows.Forms.Label sLKNUpl;
		private System.Windows.Forms.Label sLKIzdOtUpl;
		private System.Windows.Forms.Label sLKIzdNaUpl;
		private System.Windows.Forms.Label sAddressUpl;
		private System.Windows.Forms.Label sNasmUpl;
		private System.Windows.Forms.Label sObshtinaUpl;
		private System.Windows.Forms.Label sOblastUpl;
		private System.Windows.Forms.GroupBox groupUpylnomoshten;
		private System.Windows.Forms.Label sOblastUpn;
		private System.Windows.Forms.Label sAddressUpn;
		private System.Windows.Forms.Label sNasmUpn;
		private System.Windows.Forms.Label sObshtinaUpn;
		private System.Windows.Forms.Button bDelUpn;
		private System.Windows.Forms.ListBox lbUpn;
		private System.Windows.Forms.Button bEditUpn;
		private System.Windows.Forms.Button bAddUpn;
		private System.Windows.Forms.Label sEgnLabelUpn;
		private System.Windows.Forms.Label sEgnUpn;
		private System.Windows.Forms.Label sImeUpn;
		private System.Windows.Forms.Label sLKNUpn;
		private System.Windows.Forms.Label sLKIzdOtUpn;
		private System.Windows.Forms.Label sLKIzdNaUpn;
		private System.Windows.Forms.GroupBox groupPredstavitel;
		private System.Windows.Forms.Button bDelPrl;
		private System.Windows.Forms.ListBox lbPrl;
		private System.Windows.Forms.Button bEditPrl;
		private System.Windows.Forms.Button bAddPrl;
		private System.Windows.Forms.Label sEgnLabelPrl;
		private System.Windows.Forms.Label sEgnPrl;
		private System.Windows.Forms.Label sImePrl;
		private System.Windows.Forms.Label sLKNPrl;
		private System.Windows.Forms.Label sLKIzdOtPrl;
		private System.Windows.Forms.Label sLKIzdNaPrl;
		private System.Windows.Forms.Label sStranaUpn;
		private System.Windows.Forms.Label sStranaUpl;
		private System.Windows.Forms.TextBox eOid;
		private System.Windows.Forms.TextBox eOidIme;
		private System.Windows.Forms.Label sDlajnostPrin;
		private System.Windows.Forms.CheckBox ckbBiujPredpr;
	}
}
