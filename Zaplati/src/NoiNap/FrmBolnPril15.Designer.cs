namespace Zaplati.NoiNap {
	partial class FrmBolnPril15 {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Label label1;
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label10;
			System.Windows.Forms.Label label11;
			System.Windows.Forms.Label label6;
			System.Windows.Forms.GroupBox groupBox2;
			System.Windows.Forms.GroupBox groupBox3;
			System.Windows.Forms.Label label8;
			System.Windows.Forms.Label label7;
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			this.eSredno = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.eZapInvN = new System.Windows.Forms.TextBox();
			this.edtpZapInv = new custKalendar.Edit_DateTimePicker();
			this.edtpInv = new custKalendar.Edit_DateTimePicker();
			this.edtpOsSt12 = new custKalendar.Edit_DateTimePicker();
			this.edtpOsSt6 = new custKalendar.Edit_DateTimePicker();
			this.lOsig12 = new System.Windows.Forms.Label();
			this.ckbOsSt12 = new System.Windows.Forms.CheckBox();
			this.lOsig6 = new System.Windows.Forms.Label();
			this.ckbOsSt6 = new System.Windows.Forms.CheckBox();
			this.ckbOsig = new System.Windows.Forms.CheckBox();
			this.edtpPrekasvane = new custKalendar.Edit_DateTimePicker();
			this.edtpPrekratqvane = new custKalendar.Edit_DateTimePicker();
			this.lBoln = new System.Windows.Forms.Label();
			this.lKadar = new System.Windows.Forms.Label();
			this.edtpDataBoln = new custKalendar.Edit_DateTimePicker();
			this.lVhNo = new System.Windows.Forms.Label();
			this.eBroi = new System.Windows.Forms.TextBox();
			this.bPechat = new System.Windows.Forms.Button();
			this.bZapazi = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.cbPrin = new System.Windows.Forms.ComboBox();
			this.ePoredenN = new System.Windows.Forms.TextBox();
			this.dgvPeriodi = new System.Windows.Forms.DataGridView();
			this.bindingPeriodi = new System.Windows.Forms.BindingSource(this.components);
			this.colMesec = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colOtDen = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDoDen = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRabDni = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRabChasove = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRabVreme = new System.Windows.Forms.DataGridViewTextBoxColumn();
			label1 = new System.Windows.Forms.Label();
			groupBox1 = new System.Windows.Forms.GroupBox();
			label4 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			label11 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			groupBox2 = new System.Windows.Forms.GroupBox();
			groupBox3 = new System.Windows.Forms.GroupBox();
			label8 = new System.Windows.Forms.Label();
			label7 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvPeriodi)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingPeriodi)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 55);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(49, 13);
			label1.TabIndex = 2;
			label1.Text = "От дата:";
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.eSredno);
			groupBox1.Controls.Add(this.label5);
			groupBox1.Controls.Add(this.eZapInvN);
			groupBox1.Controls.Add(this.edtpZapInv);
			groupBox1.Controls.Add(label4);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(this.edtpInv);
			groupBox1.Controls.Add(label2);
			groupBox1.Location = new System.Drawing.Point(12, 363);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(355, 71);
			groupBox1.TabIndex = 4;
			groupBox1.TabStop = false;
			groupBox1.Text = "Лицето е трудоустроено";
			// 
			// eSredno
			// 
			this.eSredno.Location = new System.Drawing.Point(260, 45);
			this.eSredno.Name = "eSredno";
			this.eSredno.Size = new System.Drawing.Size(89, 20);
			this.eSredno.TabIndex = 11;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(176, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(78, 13);
			this.label5.TabIndex = 10;
			this.label5.Text = "Средно възн.:";
			// 
			// eZapInvN
			// 
			this.eZapInvN.Location = new System.Drawing.Point(79, 45);
			this.eZapInvN.Name = "eZapInvN";
			this.eZapInvN.Size = new System.Drawing.Size(91, 20);
			this.eZapInvN.TabIndex = 9;
			// 
			// edtpZapInv
			// 
			this.edtpZapInv.data = new System.DateTime(2013, 3, 28, 0, 0, 0, 0);
			this.edtpZapInv.Location = new System.Drawing.Point(260, 19);
			this.edtpZapInv.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpZapInv.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpZapInv.Name = "edtpZapInv";
			this.edtpZapInv.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpZapInv.Size = new System.Drawing.Size(89, 20);
			this.edtpZapInv.TabIndex = 8;
			this.edtpZapInv.text = "28-03-2013г.";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(175, 22);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(79, 13);
			label4.TabIndex = 7;
			label4.Text = "Заповед дата:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(6, 48);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(67, 13);
			label3.TabIndex = 6;
			label3.Text = "Заповед №:";
			// 
			// edtpInv
			// 
			this.edtpInv.data = new System.DateTime(2013, 3, 28, 0, 0, 0, 0);
			this.edtpInv.Location = new System.Drawing.Point(79, 19);
			this.edtpInv.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpInv.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpInv.Name = "edtpInv";
			this.edtpInv.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpInv.Size = new System.Drawing.Size(90, 20);
			this.edtpInv.TabIndex = 5;
			this.edtpInv.text = "28-03-2013г.";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(6, 22);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(49, 13);
			label2.TabIndex = 4;
			label2.Text = "От дата:";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new System.Drawing.Point(12, 81);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(123, 13);
			label10.TabIndex = 8;
			label10.Text = "Брой правоотношения:";
			// 
			// label11
			// 
			label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			label11.AutoSize = true;
			label11.Location = new System.Drawing.Point(127, 443);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(55, 13);
			label11.TabIndex = 13;
			label11.Text = "Дл. лице:";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(178, 81);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(148, 13);
			label6.TabIndex = 8;
			label6.Text = "Пореден № на приложение:";
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.edtpOsSt12);
			groupBox2.Controls.Add(this.edtpOsSt6);
			groupBox2.Controls.Add(this.lOsig12);
			groupBox2.Controls.Add(this.ckbOsSt12);
			groupBox2.Controls.Add(this.lOsig6);
			groupBox2.Controls.Add(this.ckbOsSt6);
			groupBox2.Controls.Add(this.ckbOsig);
			groupBox2.Location = new System.Drawing.Point(12, 104);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(355, 100);
			groupBox2.TabIndex = 15;
			groupBox2.TabStop = false;
			groupBox2.Text = "Осигуряване";
			// 
			// edtpOsSt12
			// 
			this.edtpOsSt12.data = new System.DateTime(2013, 3, 28, 0, 0, 0, 0);
			this.edtpOsSt12.Enabled = false;
			this.edtpOsSt12.Location = new System.Drawing.Point(263, 66);
			this.edtpOsSt12.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpOsSt12.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpOsSt12.Name = "edtpOsSt12";
			this.edtpOsSt12.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpOsSt12.Size = new System.Drawing.Size(86, 20);
			this.edtpOsSt12.TabIndex = 19;
			this.edtpOsSt12.text = "28-03-2013г.";
			// 
			// edtpOsSt6
			// 
			this.edtpOsSt6.data = new System.DateTime(2013, 3, 28, 0, 0, 0, 0);
			this.edtpOsSt6.Enabled = false;
			this.edtpOsSt6.Location = new System.Drawing.Point(263, 40);
			this.edtpOsSt6.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpOsSt6.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpOsSt6.Name = "edtpOsSt6";
			this.edtpOsSt6.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpOsSt6.Size = new System.Drawing.Size(86, 20);
			this.edtpOsSt6.TabIndex = 19;
			this.edtpOsSt6.text = "28-03-2013г.";
			// 
			// lOsig12
			// 
			this.lOsig12.AutoSize = true;
			this.lOsig12.Enabled = false;
			this.lOsig12.Location = new System.Drawing.Point(158, 69);
			this.lOsig12.Name = "lOsig12";
			this.lOsig12.Size = new System.Drawing.Size(99, 13);
			this.lOsig12.TabIndex = 18;
			this.lOsig12.Text = "Придобива ОС на:";
			// 
			// ckbOsSt12
			// 
			this.ckbOsSt12.AutoSize = true;
			this.ckbOsSt12.Location = new System.Drawing.Point(9, 68);
			this.ckbOsSt12.Name = "ckbOsSt12";
			this.ckbOsSt12.Size = new System.Drawing.Size(149, 17);
			this.ckbOsSt12.TabIndex = 17;
			this.ckbOsSt12.Text = "Има 12 мес. ОС за ОЗМ";
			this.ckbOsSt12.UseVisualStyleBackColor = true;
			this.ckbOsSt12.CheckedChanged += new System.EventHandler(this.ckbOsig12_CheckedChanged);
			// 
			// lOsig6
			// 
			this.lOsig6.AutoSize = true;
			this.lOsig6.Enabled = false;
			this.lOsig6.Location = new System.Drawing.Point(158, 43);
			this.lOsig6.Name = "lOsig6";
			this.lOsig6.Size = new System.Drawing.Size(99, 13);
			this.lOsig6.TabIndex = 18;
			this.lOsig6.Text = "Придобива ОС на:";
			// 
			// ckbOsSt6
			// 
			this.ckbOsSt6.AutoSize = true;
			this.ckbOsSt6.Location = new System.Drawing.Point(9, 42);
			this.ckbOsSt6.Name = "ckbOsSt6";
			this.ckbOsSt6.Size = new System.Drawing.Size(143, 17);
			this.ckbOsSt6.TabIndex = 17;
			this.ckbOsSt6.Text = "Има 6 мес. ОС за ОЗМ";
			this.ckbOsSt6.UseVisualStyleBackColor = true;
			this.ckbOsSt6.CheckedChanged += new System.EventHandler(this.ckbOsig6_CheckedChanged);
			// 
			// ckbOsig
			// 
			this.ckbOsig.AutoSize = true;
			this.ckbOsig.Location = new System.Drawing.Point(9, 19);
			this.ckbOsig.Name = "ckbOsig";
			this.ckbOsig.Size = new System.Drawing.Size(231, 17);
			this.ckbOsig.TabIndex = 16;
			this.ckbOsig.Text = "Лицето е осигурено за съответния риск";
			this.ckbOsig.UseVisualStyleBackColor = true;
			this.ckbOsig.CheckedChanged += new System.EventHandler(this.ckbOsig_CheckedChanged);
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(label8);
			groupBox3.Controls.Add(this.edtpPrekasvane);
			groupBox3.Controls.Add(this.edtpPrekratqvane);
			groupBox3.Controls.Add(label7);
			groupBox3.Location = new System.Drawing.Point(12, 210);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(355, 45);
			groupBox3.TabIndex = 16;
			groupBox3.TabStop = false;
			groupBox3.Text = "Дати на прекратяване / прекъсване";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(186, 22);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(73, 13);
			label8.TabIndex = 2;
			label8.Text = "Прекъсване:";
			// 
			// edtpPrekasvane
			// 
			this.edtpPrekasvane.data = new System.DateTime(2013, 3, 28, 0, 0, 0, 0);
			this.edtpPrekasvane.Location = new System.Drawing.Point(264, 19);
			this.edtpPrekasvane.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpPrekasvane.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpPrekasvane.Name = "edtpPrekasvane";
			this.edtpPrekasvane.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpPrekasvane.Size = new System.Drawing.Size(85, 20);
			this.edtpPrekasvane.TabIndex = 1;
			this.edtpPrekasvane.text = "28-03-2013г.";
			// 
			// edtpPrekratqvane
			// 
			this.edtpPrekratqvane.data = new System.DateTime(2013, 3, 28, 0, 0, 0, 0);
			this.edtpPrekratqvane.Location = new System.Drawing.Point(95, 19);
			this.edtpPrekratqvane.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpPrekratqvane.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpPrekratqvane.Name = "edtpPrekratqvane";
			this.edtpPrekratqvane.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpPrekratqvane.Size = new System.Drawing.Size(85, 20);
			this.edtpPrekratqvane.TabIndex = 1;
			this.edtpPrekratqvane.text = "28-03-2013г.";
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(6, 22);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(83, 13);
			label7.TabIndex = 0;
			label7.Text = "Прекратяване:";
			// 
			// lBoln
			// 
			this.lBoln.Location = new System.Drawing.Point(12, 9);
			this.lBoln.Name = "lBoln";
			this.lBoln.Size = new System.Drawing.Size(337, 18);
			this.lBoln.TabIndex = 0;
			this.lBoln.Text = "Болничен лист";
			// 
			// lKadar
			// 
			this.lKadar.Location = new System.Drawing.Point(12, 31);
			this.lKadar.Name = "lKadar";
			this.lKadar.Size = new System.Drawing.Size(337, 18);
			this.lKadar.TabIndex = 1;
			this.lKadar.Text = "Кадър";
			// 
			// edtpDataBoln
			// 
			this.edtpDataBoln.data = new System.DateTime(2013, 3, 28, 0, 0, 0, 0);
			this.edtpDataBoln.Location = new System.Drawing.Point(67, 52);
			this.edtpDataBoln.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
			this.edtpDataBoln.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpDataBoln.Name = "edtpDataBoln";
			this.edtpDataBoln.nulevaData = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.edtpDataBoln.Size = new System.Drawing.Size(89, 20);
			this.edtpDataBoln.TabIndex = 3;
			this.edtpDataBoln.text = "28-03-2013г.";
			// 
			// lVhNo
			// 
			this.lVhNo.Location = new System.Drawing.Point(162, 55);
			this.lVhNo.Name = "lVhNo";
			this.lVhNo.Size = new System.Drawing.Size(205, 13);
			this.lVhNo.TabIndex = 6;
			this.lVhNo.Text = "Вх. № и  дата запис";
			// 
			// eBroi
			// 
			this.eBroi.Location = new System.Drawing.Point(141, 78);
			this.eBroi.Name = "eBroi";
			this.eBroi.Size = new System.Drawing.Size(31, 20);
			this.eBroi.TabIndex = 6;
			// 
			// bPechat
			// 
			this.bPechat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bPechat.Location = new System.Drawing.Point(130, 466);
			this.bPechat.Name = "bPechat";
			this.bPechat.Size = new System.Drawing.Size(75, 23);
			this.bPechat.TabIndex = 10;
			this.bPechat.Text = "Печат";
			this.bPechat.UseVisualStyleBackColor = true;
			this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
			// 
			// bZapazi
			// 
			this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZapazi.Location = new System.Drawing.Point(211, 467);
			this.bZapazi.Name = "bZapazi";
			this.bZapazi.Size = new System.Drawing.Size(75, 23);
			this.bZapazi.TabIndex = 11;
			this.bZapazi.Text = "Запази";
			this.bZapazi.UseVisualStyleBackColor = true;
			this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(292, 467);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 12;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// cbPrin
			// 
			this.cbPrin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cbPrin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPrin.FormattingEnabled = true;
			this.cbPrin.Location = new System.Drawing.Point(188, 440);
			this.cbPrin.Name = "cbPrin";
			this.cbPrin.Size = new System.Drawing.Size(179, 21);
			this.cbPrin.TabIndex = 14;
			// 
			// ePoredenN
			// 
			this.ePoredenN.Location = new System.Drawing.Point(332, 78);
			this.ePoredenN.Name = "ePoredenN";
			this.ePoredenN.Size = new System.Drawing.Size(35, 20);
			this.ePoredenN.TabIndex = 6;
			// 
			// dgvPeriodi
			// 
			this.dgvPeriodi.AllowUserToAddRows = false;
			this.dgvPeriodi.AllowUserToDeleteRows = false;
			this.dgvPeriodi.AutoGenerateColumns = false;
			this.dgvPeriodi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvPeriodi.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMesec,
            this.colOtDen,
            this.colDoDen,
            this.colRabDni,
            this.colRabChasove,
            this.colRabVreme});
			this.dgvPeriodi.DataSource = this.bindingPeriodi;
			this.dgvPeriodi.Location = new System.Drawing.Point(12, 261);
			this.dgvPeriodi.Name = "dgvPeriodi";
			this.dgvPeriodi.RowHeadersVisible = false;
			this.dgvPeriodi.Size = new System.Drawing.Size(355, 96);
			this.dgvPeriodi.TabIndex = 17;
			// 
			// bindingPeriodi
			// 
			this.bindingPeriodi.AllowNew = false;
			// 
			// colMesec
			// 
			this.colMesec.DataPropertyName = "mesec";
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1.Format = "MM-yyyy";
			dataGridViewCellStyle1.NullValue = null;
			this.colMesec.DefaultCellStyle = dataGridViewCellStyle1;
			this.colMesec.HeaderText = "Месец";
			this.colMesec.Name = "colMesec";
			this.colMesec.ReadOnly = true;
			this.colMesec.Width = 60;
			// 
			// colOtDen
			// 
			this.colOtDen.DataPropertyName = "otDen";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.Format = "00";
			dataGridViewCellStyle2.NullValue = null;
			this.colOtDen.DefaultCellStyle = dataGridViewCellStyle2;
			this.colOtDen.HeaderText = "От ден";
			this.colOtDen.Name = "colOtDen";
			this.colOtDen.Width = 60;
			// 
			// colDoDen
			// 
			this.colDoDen.DataPropertyName = "doDen";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.Format = "00";
			this.colDoDen.DefaultCellStyle = dataGridViewCellStyle3;
			this.colDoDen.HeaderText = "До ден";
			this.colDoDen.Name = "colDoDen";
			this.colDoDen.Width = 60;
			// 
			// colRabDni
			// 
			this.colRabDni.DataPropertyName = "rabDni";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle4.Format = "00";
			this.colRabDni.DefaultCellStyle = dataGridViewCellStyle4;
			this.colRabDni.HeaderText = "Раб. дни";
			this.colRabDni.Name = "colRabDni";
			this.colRabDni.Width = 50;
			// 
			// colRabChasove
			// 
			this.colRabChasove.DataPropertyName = "rabChasove";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.Format = "000";
			this.colRabChasove.DefaultCellStyle = dataGridViewCellStyle5;
			this.colRabChasove.HeaderText = "Раб. часове";
			this.colRabChasove.Name = "colRabChasove";
			this.colRabChasove.Width = 60;
			// 
			// colRabVreme
			// 
			this.colRabVreme.DataPropertyName = "rabVreme";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle6.Format = "00";
			this.colRabVreme.DefaultCellStyle = dataGridViewCellStyle6;
			this.colRabVreme.HeaderText = "Раб. време";
			this.colRabVreme.Name = "colRabVreme";
			this.colRabVreme.Width = 60;
			// 
			// FrmBolnPril15
			// 
			this.AcceptButton = this.bZapazi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(375, 498);
			this.ControlBox = false;
			this.Controls.Add(this.dgvPeriodi);
			this.Controls.Add(groupBox3);
			this.Controls.Add(groupBox2);
			this.Controls.Add(this.cbPrin);
			this.Controls.Add(label11);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bZapazi);
			this.Controls.Add(this.bPechat);
			this.Controls.Add(this.ePoredenN);
			this.Controls.Add(this.eBroi);
			this.Controls.Add(label6);
			this.Controls.Add(label10);
			this.Controls.Add(this.lVhNo);
			this.Controls.Add(groupBox1);
			this.Controls.Add(this.edtpDataBoln);
			this.Controls.Add(label1);
			this.Controls.Add(this.lKadar);
			this.Controls.Add(this.lBoln);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmBolnPril15";
			this.ShowIcon = false;
			this.Text = "Приложение №15";
			this.Load += new System.EventHandler(this.FrmBolnPril15_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvPeriodi)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingPeriodi)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lBoln;
		private System.Windows.Forms.Label lKadar;
		private custKalendar.Edit_DateTimePicker edtpDataBoln;
		private System.Windows.Forms.TextBox eZapInvN;
		private custKalendar.Edit_DateTimePicker edtpZapInv;
		private custKalendar.Edit_DateTimePicker edtpInv;
		private System.Windows.Forms.TextBox eSredno;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lVhNo;
		private System.Windows.Forms.TextBox eBroi;
		private System.Windows.Forms.Button bPechat;
		private System.Windows.Forms.Button bZapazi;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.ComboBox cbPrin;
		private System.Windows.Forms.TextBox ePoredenN;
		private custKalendar.Edit_DateTimePicker edtpOsSt6;
		private System.Windows.Forms.CheckBox ckbOsSt6;
		private System.Windows.Forms.CheckBox ckbOsig;
		private custKalendar.Edit_DateTimePicker edtpOsSt12;
		private System.Windows.Forms.CheckBox ckbOsSt12;
		private System.Windows.Forms.Label lOsig12;
		private System.Windows.Forms.Label lOsig6;
		private custKalendar.Edit_DateTimePicker edtpPrekasvane;
		private custKalendar.Edit_DateTimePicker edtpPrekratqvane;
		private System.Windows.Forms.DataGridView dgvPeriodi;
		private System.Windows.Forms.BindingSource bindingPeriodi;
		private System.Windows.Forms.DataGridViewTextBoxColumn colMesec;
		private System.Windows.Forms.DataGridViewTextBoxColumn colOtDen;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDoDen;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRabDni;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRabChasove;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRabVreme;
	}
}
