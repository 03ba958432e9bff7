namespace Zaplati.Spravki {
  partial class FrmSchetShemi {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox eShema;
    private System.Windows.Forms.ListBox lbShemi;
    private System.Windows.Forms.Button bIztriiShema;
    private System.Windows.Forms.Button bDobaviShema;
    private System.Windows.Forms.TextBox eSmqnaImeShema;
    private System.Windows.Forms.Label lShemaIme;
    private System.Windows.Forms.TextBox eShablon;
    private System.Windows.Forms.ListBox lbShabloni;
    private System.Windows.Forms.TextBox eImePero;
    private System.Windows.Forms.TextBox eImeSum;
    private System.Windows.Forms.TextBox eKodPero;
    private System.Windows.Forms.TextBox eKodSum;
    private System.Windows.Forms.TextBox eKredit;
    private System.Windows.Forms.TextBox eDebit;
    private System.Windows.Forms.TextBox eProcent;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.ComboBox cbRodeni;
    private System.Windows.Forms.Button bDobaviShablon;
    private System.Windows.Forms.Button bIztriiShablon;
    private System.Windows.Forms.Button bZapaziShablon;
    private System.Windows.Forms.Label lSuma;
    private System.Windows.Forms.CheckBox ckbSuma;
    private System.Windows.Forms.Button bZatvori;
    private System.Windows.Forms.Button bSpravka;
    private System.Windows.Forms.CheckBox ckbNach;
    private System.Windows.Forms.Button bExport;
    private System.Windows.Forms.ContextMenuStrip popMenuShemi;
    private System.Windows.Forms.ToolStripMenuItem menuKopiraiShema;
    private System.Windows.Forms.ToolStripMenuItem menuVmakniShema;
    private System.Windows.Forms.ToolStripMenuItem menuRedakShema;
    private System.Windows.Forms.ToolStripMenuItem menuIztriiShema;
    private System.Windows.Forms.ComboBox cbProtokol;
    private System.Windows.Forms.CheckBox ckbPodeleniq;
    private System.Windows.Forms.CheckBox ckbNeformatna;
    private System.Windows.Forms.TextBox eOpisanie;
    private System.Windows.Forms.TextBox eVO;
    private System.Windows.Forms.ToolTip ttShemi;

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.eSmqnaImeShema = new System.Windows.Forms.TextBox();
      this.bIztriiShema = new System.Windows.Forms.Button();
      this.bDobaviShema = new System.Windows.Forms.Button();
      this.lbShemi = new System.Windows.Forms.ListBox();
      this.popMenuShemi = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuRedakShema = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIztriiShema = new System.Windows.Forms.ToolStripMenuItem();
      this.menuKopiraiShema = new System.Windows.Forms.ToolStripMenuItem();
      this.menuVmakniShema = new System.Windows.Forms.ToolStripMenuItem();
      this.eShema = new System.Windows.Forms.TextBox();
      this.bDobaviShablon = new System.Windows.Forms.Button();
      this.bIztriiShablon = new System.Windows.Forms.Button();
      this.bZapaziShablon = new System.Windows.Forms.Button();
      this.panel4 = new System.Windows.Forms.Panel();
      this.lSuma = new System.Windows.Forms.Label();
      this.ckbSuma = new System.Windows.Forms.CheckBox();
      this.ckbNach = new System.Windows.Forms.CheckBox();
      this.cbRodeni = new System.Windows.Forms.ComboBox();
      this.eImePero = new System.Windows.Forms.TextBox();
      this.eImeSum = new System.Windows.Forms.TextBox();
      this.eOpisanie = new System.Windows.Forms.TextBox();
      this.eProcent = new System.Windows.Forms.TextBox();
      this.eKodPero = new System.Windows.Forms.TextBox();
      this.eKodSum = new System.Windows.Forms.TextBox();
      this.eKredit = new System.Windows.Forms.TextBox();
      this.eDebit = new System.Windows.Forms.TextBox();
      this.lbShabloni = new System.Windows.Forms.ListBox();
      this.eShablon = new System.Windows.Forms.TextBox();
      this.cbProtokol = new System.Windows.Forms.ComboBox();
      this.bExport = new System.Windows.Forms.Button();
      this.lShemaIme = new System.Windows.Forms.Label();
      this.bZatvori = new System.Windows.Forms.Button();
      this.bSpravka = new System.Windows.Forms.Button();
      this.ckbPodeleniq = new System.Windows.Forms.CheckBox();
      this.ckbNeformatna = new System.Windows.Forms.CheckBox();
      this.eVO = new System.Windows.Forms.TextBox();
      this.ttShemi = new System.Windows.Forms.ToolTip(this.components);
      System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
      System.Windows.Forms.ToolStripSeparator toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
      System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
      System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
      System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
      System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
      System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
      panel1.SuspendLayout();
      this.popMenuShemi.SuspendLayout();
      panel2.SuspendLayout();
      this.panel4.SuspendLayout();
      panel3.SuspendLayout();
      groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      panel1.Controls.Add(this.eSmqnaImeShema);
      panel1.Controls.Add(this.bIztriiShema);
      panel1.Controls.Add(this.bDobaviShema);
      panel1.Controls.Add(this.lbShemi);
      panel1.Controls.Add(this.eShema);
      panel1.Controls.Add(label11);
      panel1.Location = new System.Drawing.Point(12, 25);
      panel1.Name = "panel1";
      panel1.Size = new System.Drawing.Size(200, 265);
      panel1.TabIndex = 0;
      // 
      // eSmqnaImeShema
      // 
      this.eSmqnaImeShema.AcceptsReturn = true;
      this.eSmqnaImeShema.Location = new System.Drawing.Point(3, 76);
      this.eSmqnaImeShema.Name = "eSmqnaImeShema";
      this.eSmqnaImeShema.Size = new System.Drawing.Size(190, 20);
      this.eSmqnaImeShema.TabIndex = 7;
      this.eSmqnaImeShema.Visible = false;
      this.eSmqnaImeShema.Leave += new System.EventHandler(this.eSmqnaImeShema_Leave);
      this.eSmqnaImeShema.KeyUp += new System.Windows.Forms.KeyEventHandler(this.eSmqnaImeShema_KeyUp);
      // 
      // bIztriiShema
      // 
      this.bIztriiShema.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bIztriiShema.Location = new System.Drawing.Point(118, 235);
      this.bIztriiShema.Name = "bIztriiShema";
      this.bIztriiShema.Size = new System.Drawing.Size(75, 23);
      this.bIztriiShema.TabIndex = 6;
      this.bIztriiShema.Text = "Изтрий";
      this.bIztriiShema.UseVisualStyleBackColor = true;
      this.bIztriiShema.Click += new System.EventHandler(this.bIztriiShema_Click);
      // 
      // bDobaviShema
      // 
      this.bDobaviShema.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bDobaviShema.Location = new System.Drawing.Point(37, 235);
      this.bDobaviShema.Name = "bDobaviShema";
      this.bDobaviShema.Size = new System.Drawing.Size(75, 23);
      this.bDobaviShema.TabIndex = 5;
      this.bDobaviShema.Text = "Добави";
      this.bDobaviShema.UseVisualStyleBackColor = true;
      this.bDobaviShema.Click += new System.EventHandler(this.bDobaviShema_Click);
      // 
      // lbShemi
      // 
      this.lbShemi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.lbShemi.ContextMenuStrip = this.popMenuShemi;
      this.lbShemi.FormattingEnabled = true;
      this.lbShemi.IntegralHeight = false;
      this.lbShemi.Location = new System.Drawing.Point(3, 42);
      this.lbShemi.Name = "lbShemi";
      this.lbShemi.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.lbShemi.Size = new System.Drawing.Size(190, 187);
      this.lbShemi.Sorted = true;
      this.lbShemi.TabIndex = 2;
      this.lbShemi.SelectedIndexChanged += new System.EventHandler(this.lbShemi_SelectedIndexChanged);
      this.lbShemi.DoubleClick += new System.EventHandler(this.lbShemi_DoubleClick);
      this.lbShemi.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbShemi_KeyUp);
      // 
      // popMenuShemi
      // 
      this.popMenuShemi.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.menuRedakShema,
        this.menuIztriiShema,
        toolStripSeparator1,
        this.menuKopiraiShema,
        this.menuVmakniShema});
      this.popMenuShemi.Name = "popMenuShemi";
      this.popMenuShemi.Size = new System.Drawing.Size(163, 98);
      // 
      // menuRedakShema
      // 
      this.menuRedakShema.Name = "menuRedakShema";
      this.menuRedakShema.Size = new System.Drawing.Size(162, 22);
      this.menuRedakShema.Text = "Редактирай име";
      this.menuRedakShema.Click += new System.EventHandler(this.lbShemi_DoubleClick);
      // 
      // menuIztriiShema
      // 
      this.menuIztriiShema.Name = "menuIztriiShema";
      this.menuIztriiShema.Size = new System.Drawing.Size(162, 22);
      this.menuIztriiShema.Text = "Изтрий";
      this.menuIztriiShema.Click += new System.EventHandler(this.bIztriiShema_Click);
      // 
      // toolStripSeparator1
      // 
      toolStripSeparator1.Name = "toolStripSeparator1";
      toolStripSeparator1.Size = new System.Drawing.Size(159, 6);
      // 
      // menuKopiraiShema
      // 
      this.menuKopiraiShema.Name = "menuKopiraiShema";
      this.menuKopiraiShema.Size = new System.Drawing.Size(162, 22);
      this.menuKopiraiShema.Text = "Копирай";
      this.menuKopiraiShema.Click += new System.EventHandler(this.menuKopiraiShema_Click);
      // 
      // menuVmakniShema
      // 
      this.menuVmakniShema.Name = "menuVmakniShema";
      this.menuVmakniShema.Size = new System.Drawing.Size(162, 22);
      this.menuVmakniShema.Text = "Вмъкни";
      this.menuVmakniShema.Click += new System.EventHandler(this.menuVmakniShema_Click);
      // 
      // eShema
      // 
      this.eShema.AcceptsReturn = true;
      this.eShema.Location = new System.Drawing.Point(3, 16);
      this.eShema.Name = "eShema";
      this.eShema.Size = new System.Drawing.Size(190, 20);
      this.eShema.TabIndex = 0;
      this.eShema.KeyUp += new System.Windows.Forms.KeyEventHandler(this.eShema_KeyUp);
      // 
      // label11
      // 
      label11.AutoSize = true;
      label11.Location = new System.Drawing.Point(3, 0);
      label11.Name = "label11";
      label11.Size = new System.Drawing.Size(86, 13);
      label11.TabIndex = 1;
      label11.Text = "Наименование:";
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(3, 0);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(49, 13);
      label2.TabIndex = 1;
      label2.Text = "Шаблон:";
      // 
      // panel2
      // 
      panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      panel2.Controls.Add(this.bDobaviShablon);
      panel2.Controls.Add(this.bIztriiShablon);
      panel2.Controls.Add(this.bZapaziShablon);
      panel2.Controls.Add(this.panel4);
      panel2.Controls.Add(label4);
      panel2.Controls.Add(panel3);
      panel2.Controls.Add(this.lbShabloni);
      panel2.Controls.Add(this.eShablon);
      panel2.Controls.Add(label2);
      panel2.Location = new System.Drawing.Point(213, 25);
      panel2.Name = "panel2";
      panel2.Size = new System.Drawing.Size(344, 265);
      panel2.TabIndex = 1;
      // 
      // bDobaviShablon
      // 
      this.bDobaviShablon.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bDobaviShablon.Location = new System.Drawing.Point(181, 235);
      this.bDobaviShablon.Name = "bDobaviShablon";
      this.bDobaviShablon.Size = new System.Drawing.Size(75, 23);
      this.bDobaviShablon.TabIndex = 7;
      this.bDobaviShablon.Text = "Добави";
      this.bDobaviShablon.UseVisualStyleBackColor = true;
      this.bDobaviShablon.Click += new System.EventHandler(this.bDobaviShablon_Click);
      // 
      // bIztriiShablon
      // 
      this.bIztriiShablon.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bIztriiShablon.Location = new System.Drawing.Point(262, 235);
      this.bIztriiShablon.Name = "bIztriiShablon";
      this.bIztriiShablon.Size = new System.Drawing.Size(75, 23);
      this.bIztriiShablon.TabIndex = 8;
      this.bIztriiShablon.Text = "Изтрий";
      this.bIztriiShablon.UseVisualStyleBackColor = true;
      this.bIztriiShablon.Click += new System.EventHandler(this.bIztriiShablon_Click);
      // 
      // bZapaziShablon
      // 
      this.bZapaziShablon.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bZapaziShablon.Location = new System.Drawing.Point(100, 235);
      this.bZapaziShablon.Name = "bZapaziShablon";
      this.bZapaziShablon.Size = new System.Drawing.Size(75, 23);
      this.bZapaziShablon.TabIndex = 6;
      this.bZapaziShablon.Text = "Запази";
      this.bZapaziShablon.UseVisualStyleBackColor = true;
      this.bZapaziShablon.Click += new System.EventHandler(this.bDobaviShablon_Click);
      // 
      // panel4
      // 
      this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel4.Controls.Add(this.lSuma);
      this.panel4.Controls.Add(this.ckbSuma);
      this.panel4.Location = new System.Drawing.Point(3, 178);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(81, 51);
      this.panel4.TabIndex = 5;
      // 
      // lSuma
      // 
      this.lSuma.Location = new System.Drawing.Point(3, 28);
      this.lSuma.Name = "lSuma";
      this.lSuma.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.lSuma.Size = new System.Drawing.Size(73, 13);
      this.lSuma.TabIndex = 1;
      // 
      // ckbSuma
      // 
      this.ckbSuma.AutoSize = true;
      this.ckbSuma.Location = new System.Drawing.Point(3, 3);
      this.ckbSuma.Name = "ckbSuma";
      this.ckbSuma.Size = new System.Drawing.Size(52, 17);
      this.ckbSuma.TabIndex = 0;
      this.ckbSuma.Text = "Сума";
      this.ckbSuma.UseVisualStyleBackColor = true;
      this.ckbSuma.CheckedChanged += new System.EventHandler(this.ckbSuma_CheckedChanged);
      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(87, 0);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(45, 13);
      label4.TabIndex = 4;
      label4.Text = "Статия:";
      // 
      // panel3
      // 
      panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      panel3.Controls.Add(this.eVO);
      panel3.Controls.Add(this.ckbNach);
      panel3.Controls.Add(this.cbRodeni);
      panel3.Controls.Add(label13);
      panel3.Controls.Add(label10);
      panel3.Controls.Add(label12);
      panel3.Controls.Add(label9);
      panel3.Controls.Add(this.eImePero);
      panel3.Controls.Add(this.eImeSum);
      panel3.Controls.Add(this.eOpisanie);
      panel3.Controls.Add(this.eProcent);
      panel3.Controls.Add(this.eKodPero);
      panel3.Controls.Add(this.eKodSum);
      panel3.Controls.Add(this.eKredit);
      panel3.Controls.Add(this.eDebit);
      panel3.Controls.Add(label8);
      panel3.Controls.Add(label7);
      panel3.Controls.Add(label6);
      panel3.Controls.Add(label5);
      panel3.Location = new System.Drawing.Point(90, 16);
      panel3.Name = "panel3";
      panel3.Size = new System.Drawing.Size(247, 213);
      panel3.TabIndex = 3;
      // 
      // ckbNach
      // 
      this.ckbNach.AutoSize = true;
      this.ckbNach.Checked = true;
      this.ckbNach.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ckbNach.Location = new System.Drawing.Point(47, 118);
      this.ckbNach.Name = "ckbNach";
      this.ckbNach.Size = new System.Drawing.Size(87, 17);
      this.ckbNach.TabIndex = 9;
      this.ckbNach.Text = "Начисление";
      this.ckbNach.UseVisualStyleBackColor = true;
      this.ckbNach.CheckedChanged += new System.EventHandler(this.ckbNach_CheckedChanged);
      // 
      // cbRodeni
      // 
      this.cbRodeni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbRodeni.FormattingEnabled = true;
      this.cbRodeni.Items.AddRange(new object[] {
        "Преди 1960",
        "След   1959",
        "Безусловно"});
      this.cbRodeni.Location = new System.Drawing.Point(50, 188);
      this.cbRodeni.Name = "cbRodeni";
      this.cbRodeni.Size = new System.Drawing.Size(80, 21);
      this.cbRodeni.TabIndex = 6;
      // 
      // label13
      // 
      label13.AutoSize = true;
      label13.Location = new System.Drawing.Point(74, 166);
      label13.Name = "label13";
      label13.Size = new System.Drawing.Size(60, 13);
      label13.TabIndex = 8;
      label13.Text = "Описание:";
      // 
      // label10
      // 
      label10.AutoSize = true;
      label10.Location = new System.Drawing.Point(3, 191);
      label10.Name = "label10";
      label10.Size = new System.Drawing.Size(47, 13);
      label10.TabIndex = 8;
      label10.Text = "Родени:";
      // 
      // label12
      // 
      label12.AutoSize = true;
      label12.Location = new System.Drawing.Point(136, 191);
      label12.Name = "label12";
      label12.Size = new System.Drawing.Size(47, 13);
      label12.TabIndex = 8;
      label12.Text = "Код СО:";
      this.ttShemi.SetToolTip(label12, "Филтриране по код за вид осигурен. Кодовете се отделята с ;");
      // 
      // label9
      // 
      label9.AutoSize = true;
      label9.Location = new System.Drawing.Point(3, 164);
      label9.Name = "label9";
      label9.Size = new System.Drawing.Size(18, 13);
      label9.TabIndex = 8;
      label9.Text = "%:";
      // 
      // eImePero
      // 
      this.eImePero.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.eImePero.Location = new System.Drawing.Point(47, 135);
      this.eImePero.Name = "eImePero";
      this.eImePero.ReadOnly = true;
      this.eImePero.Size = new System.Drawing.Size(195, 20);
      this.eImePero.TabIndex = 7;
      this.eImePero.TabStop = false;
      // 
      // eImeSum
      // 
      this.eImeSum.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.eImeSum.Location = new System.Drawing.Point(47, 96);
      this.eImeSum.Name = "eImeSum";
      this.eImeSum.ReadOnly = true;
      this.eImeSum.Size = new System.Drawing.Size(195, 20);
      this.eImeSum.TabIndex = 7;
      this.eImeSum.TabStop = false;
      // 
      // eOpisanie
      // 
      this.eOpisanie.Location = new System.Drawing.Point(140, 161);
      this.eOpisanie.Name = "eOpisanie";
      this.eOpisanie.Size = new System.Drawing.Size(102, 20);
      this.eOpisanie.TabIndex = 5;
      // 
      // eProcent
      // 
      this.eProcent.Location = new System.Drawing.Point(27, 163);
      this.eProcent.Name = "eProcent";
      this.eProcent.Size = new System.Drawing.Size(41, 20);
      this.eProcent.TabIndex = 4;
      // 
      // eKodPero
      // 
      this.eKodPero.Location = new System.Drawing.Point(3, 135);
      this.eKodPero.Name = "eKodPero";
      this.eKodPero.Size = new System.Drawing.Size(38, 20);
      this.eKodPero.TabIndex = 3;
      // 
      // eKodSum
      // 
      this.eKodSum.Location = new System.Drawing.Point(3, 96);
      this.eKodSum.Name = "eKodSum";
      this.eKodSum.Size = new System.Drawing.Size(38, 20);
      this.eKodSum.TabIndex = 2;
      // 
      // eKredit
      // 
      this.eKredit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.eKredit.Location = new System.Drawing.Point(3, 57);
      this.eKredit.Name = "eKredit";
      this.eKredit.Size = new System.Drawing.Size(239, 20);
      this.eKredit.TabIndex = 1;
      // 
      // eDebit
      // 
      this.eDebit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.eDebit.Location = new System.Drawing.Point(3, 18);
      this.eDebit.Name = "eDebit";
      this.eDebit.Size = new System.Drawing.Size(239, 20);
      this.eDebit.TabIndex = 0;
      // 
      // label8
      // 
      label8.AutoSize = true;
      label8.Location = new System.Drawing.Point(3, 119);
      label8.Name = "label8";
      label8.Size = new System.Drawing.Size(36, 13);
      label8.TabIndex = 4;
      label8.Text = "Перо:";
      // 
      // label7
      // 
      label7.AutoSize = true;
      label7.Location = new System.Drawing.Point(3, 80);
      label7.Name = "label7";
      label7.Size = new System.Drawing.Size(53, 13);
      label7.TabIndex = 4;
      label7.Text = "Суматор:";
      // 
      // label6
      // 
      label6.AutoSize = true;
      label6.Location = new System.Drawing.Point(3, 41);
      label6.Name = "label6";
      label6.Size = new System.Drawing.Size(86, 13);
      label6.TabIndex = 4;
      label6.Text = "Кредит сметка:";
      // 
      // label5
      // 
      label5.AutoSize = true;
      label5.Location = new System.Drawing.Point(3, 2);
      label5.Name = "label5";
      label5.Size = new System.Drawing.Size(82, 13);
      label5.TabIndex = 4;
      label5.Text = "Дебит сметка:";
      // 
      // lbShabloni
      // 
      this.lbShabloni.FormattingEnabled = true;
      this.lbShabloni.Location = new System.Drawing.Point(3, 42);
      this.lbShabloni.Name = "lbShabloni";
      this.lbShabloni.Size = new System.Drawing.Size(81, 134);
      this.lbShabloni.Sorted = true;
      this.lbShabloni.TabIndex = 2;
      this.lbShabloni.SelectedIndexChanged += new System.EventHandler(this.lbShabloni_SelectedIndexChanged);
      this.lbShabloni.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lbShabloni_KeyUp);
      // 
      // eShablon
      // 
      this.eShablon.AcceptsReturn = true;
      this.eShablon.Location = new System.Drawing.Point(3, 16);
      this.eShablon.MaxLength = 12;
      this.eShablon.Name = "eShablon";
      this.eShablon.Size = new System.Drawing.Size(81, 20);
      this.eShablon.TabIndex = 0;
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(12, 9);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(42, 13);
      label1.TabIndex = 1;
      label1.Text = "Схеми:";
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(210, 9);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(89, 13);
      label3.TabIndex = 1;
      label3.Text = "Данни за схема";
      // 
      // groupBox1
      // 
      groupBox1.Controls.Add(this.cbProtokol);
      groupBox1.Controls.Add(this.bExport);
      groupBox1.Location = new System.Drawing.Point(12, 296);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new System.Drawing.Size(200, 48);
      groupBox1.TabIndex = 4;
      groupBox1.TabStop = false;
      groupBox1.Text = "Експорт";
      // 
      // cbProtokol
      // 
      this.cbProtokol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbProtokol.FormattingEnabled = true;
      this.cbProtokol.Location = new System.Drawing.Point(6, 21);
      this.cbProtokol.Name = "cbProtokol";
      this.cbProtokol.Size = new System.Drawing.Size(108, 21);
      this.cbProtokol.Sorted = true;
      this.cbProtokol.TabIndex = 1;
      // 
      // bExport
      // 
      this.bExport.Location = new System.Drawing.Point(120, 19);
      this.bExport.Name = "bExport";
      this.bExport.Size = new System.Drawing.Size(75, 23);
      this.bExport.TabIndex = 0;
      this.bExport.Text = "Експорт";
      this.bExport.UseVisualStyleBackColor = true;
      this.bExport.Click += new System.EventHandler(this.bExport_Click);
      // 
      // lShemaIme
      // 
      this.lShemaIme.AutoSize = true;
      this.lShemaIme.Location = new System.Drawing.Point(305, 9);
      this.lShemaIme.Name = "lShemaIme";
      this.lShemaIme.Size = new System.Drawing.Size(0, 13);
      this.lShemaIme.TabIndex = 2;
      // 
      // bZatvori
      // 
      this.bZatvori.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bZatvori.Location = new System.Drawing.Point(477, 321);
      this.bZatvori.Name = "bZatvori";
      this.bZatvori.Size = new System.Drawing.Size(75, 23);
      this.bZatvori.TabIndex = 3;
      this.bZatvori.Text = "Затвори";
      this.bZatvori.UseVisualStyleBackColor = true;
      this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
      // 
      // bSpravka
      // 
      this.bSpravka.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.bSpravka.Location = new System.Drawing.Point(396, 321);
      this.bSpravka.Name = "bSpravka";
      this.bSpravka.Size = new System.Drawing.Size(75, 23);
      this.bSpravka.TabIndex = 2;
      this.bSpravka.Text = "Справка";
      this.bSpravka.UseVisualStyleBackColor = true;
      this.bSpravka.Click += new System.EventHandler(this.bSpravka_Click);
      // 
      // ckbPodeleniq
      // 
      this.ckbPodeleniq.AutoSize = true;
      this.ckbPodeleniq.Location = new System.Drawing.Point(226, 325);
      this.ckbPodeleniq.Name = "ckbPodeleniq";
      this.ckbPodeleniq.Size = new System.Drawing.Size(105, 17);
      this.ckbPodeleniq.TabIndex = 5;
      this.ckbPodeleniq.Text = "Кол. поделения";
      this.ckbPodeleniq.UseVisualStyleBackColor = true;
      // 
      // ckbNeformatna
      // 
      this.ckbNeformatna.AutoSize = true;
      this.ckbNeformatna.Location = new System.Drawing.Point(226, 302);
      this.ckbNeformatna.Name = "ckbNeformatna";
      this.ckbNeformatna.Size = new System.Drawing.Size(91, 17);
      this.ckbNeformatna.TabIndex = 6;
      this.ckbNeformatna.Text = "Неформатна";
      this.ckbNeformatna.UseVisualStyleBackColor = true;
      // 
      // eVO
      // 
      this.eVO.Location = new System.Drawing.Point(189, 187);
      this.eVO.Name = "eVO";
      this.eVO.Size = new System.Drawing.Size(53, 20);
      this.eVO.TabIndex = 10;
      this.ttShemi.SetToolTip(this.eVO, "Филтриране по код за вид осигурен. Кодовете се отделята с ;");
      // 
      // FrmSchetShemi
      // 
      this.AcceptButton = this.bSpravka;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.bZatvori;
      this.ClientSize = new System.Drawing.Size(569, 356);
      this.Controls.Add(this.ckbNeformatna);
      this.Controls.Add(this.ckbPodeleniq);
      this.Controls.Add(groupBox1);
      this.Controls.Add(this.lShemaIme);
      this.Controls.Add(label3);
      this.Controls.Add(this.bZatvori);
      this.Controls.Add(label1);
      this.Controls.Add(this.bSpravka);
      this.Controls.Add(panel2);
      this.Controls.Add(panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.Name = "FrmSchetShemi";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Счетоводни схеми";
      this.Load += new System.EventHandler(this.FrmSchetShemi_Load);
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      this.popMenuShemi.ResumeLayout(false);
      panel2.ResumeLayout(false);
      panel2.PerformLayout();
      this.panel4.ResumeLayout(false);
      this.panel4.PerformLayout();
      panel3.ResumeLayout(false);
      panel3.PerformLayout();
      groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
