namespace Zaplati.Spravki
{
  partial class FrmExpAC2007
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
      this.bIzborFile = new System.Windows.Forms.Button();
      this.eIzhod = new System.Windows.Forms.TextBox();
      this.ePapkaIme = new System.Windows.Forms.TextBox();
      this.ePapkaText = new System.Windows.Forms.TextBox();
      this.ePapkaN = new System.Windows.Forms.TextBox();
      this.edtpDataDoc = new custKalendar.Edit_DateTimePicker();
      this.edtpDataSchet = new custKalendar.Edit_DateTimePicker();
      this.eDocN = new System.Windows.Forms.TextBox();
      this.edtpDataPromqna = new custKalendar.Edit_DateTimePicker();
      this.edtpOpisSazdavane = new custKalendar.Edit_DateTimePicker();
      this.label13 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.dtpOpisPeriod = new System.Windows.Forms.DateTimePicker();
      this.eOpisIme = new System.Windows.Forms.TextBox();
      this.bZatvori = new System.Windows.Forms.Button();
      this.bOK = new System.Windows.Forms.Button();
      this.eImeShema = new System.Windows.Forms.TextBox();
      this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
      this.eZveno = new System.Windows.Forms.TextBox();
      this.sfdXml = new System.Windows.Forms.SaveFileDialog();
      System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
      System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
      System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
      System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
      System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
      System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
      System.Windows.Forms.GroupBox groupBox3 = new System.Windows.Forms.GroupBox();
      System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
      panel2.SuspendLayout();
      groupBox1.SuspendLayout();
      groupBox2.SuspendLayout();
      groupBox3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
      this.SuspendLayout();
      // 
      // panel2
      // 
      panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      panel2.Controls.Add(this.bIzborFile);
      panel2.Controls.Add(this.eIzhod);
      panel2.Controls.Add(label5);
      panel2.Location = new System.Drawing.Point(12, 322);
      panel2.Name = "panel2";
      panel2.Size = new System.Drawing.Size(282, 33);
      panel2.TabIndex = 3;
      // 
      // bIzborFile
      // 
      this.bIzborFile.Location = new System.Drawing.Point(236, 3);
      this.bIzborFile.Name = "bIzborFile";
      this.bIzborFile.Size = new System.Drawing.Size(39, 23);
      this.bIzborFile.TabIndex = 10;
      this.bIzborFile.Text = "...";
      this.bIzborFile.UseVisualStyleBackColor = true;
      this.bIzborFile.Click += new System.EventHandler(this.bIzborFile_Click);
      // 
      // eIzhod
      // 
      this.eIzhod.Location = new System.Drawing.Point(51, 5);
      this.eIzhod.Name = "eIzhod";
      this.eIzhod.Size = new System.Drawing.Size(179, 20);
      this.eIzhod.TabIndex = 9;
      // 
      // label5
      // 
      label5.AutoSize = true;
      label5.Location = new System.Drawing.Point(3, 8);
      label5.Name = "label5";
      label5.Size = new System.Drawing.Size(41, 13);
      label5.TabIndex = 8;
      label5.Text = "Изход:";
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(4, 50);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(108, 13);
      label3.TabIndex = 4;
      label3.Text = "Дата на документа:";
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(4, 23);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(75, 13);
      label2.TabIndex = 2;
      label2.Text = "Документ №:";
      // 
      // label7
      // 
      label7.AutoSize = true;
      label7.Location = new System.Drawing.Point(4, 75);
      label7.Name = "label7";
      label7.Size = new System.Drawing.Size(136, 13);
      label7.TabIndex = 4;
      label7.Text = "Дата на осчетоводяване:";
      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(6, 48);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(21, 13);
      label4.TabIndex = 6;
      label4.Text = "№:";
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(17, 15);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(42, 13);
      label1.TabIndex = 14;
      label1.Text = "Схема:";
      // 
      // label10
      // 
      label10.AutoSize = true;
      label10.Location = new System.Drawing.Point(6, 22);
      label10.Name = "label10";
      label10.Size = new System.Drawing.Size(32, 13);
      label10.TabIndex = 2;
      label10.Text = "Име:";
      // 
      // groupBox1
      // 
      groupBox1.Controls.Add(this.ePapkaIme);
      groupBox1.Controls.Add(label10);
      groupBox1.Controls.Add(this.ePapkaText);
      groupBox1.Controls.Add(this.ePapkaN);
      groupBox1.Controls.Add(label6);
      groupBox1.Controls.Add(label4);
      groupBox1.Location = new System.Drawing.Point(12, 140);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new System.Drawing.Size(282, 72);
      groupBox1.TabIndex = 1;
      groupBox1.TabStop = false;
      groupBox1.Text = "Папка";
      // 
      // ePapkaIme
      // 
      this.ePapkaIme.Location = new System.Drawing.Point(44, 19);
      this.ePapkaIme.MaxLength = 50;
      this.ePapkaIme.Name = "ePapkaIme";
      this.ePapkaIme.Size = new System.Drawing.Size(232, 20);
      this.ePapkaIme.TabIndex = 3;
      // 
      // ePapkaText
      // 
      this.ePapkaText.Location = new System.Drawing.Point(124, 45);
      this.ePapkaText.Name = "ePapkaText";
      this.ePapkaText.Size = new System.Drawing.Size(152, 20);
      this.ePapkaText.TabIndex = 5;
      // 
      // ePapkaN
      // 
      this.ePapkaN.Location = new System.Drawing.Point(44, 45);
      this.ePapkaN.Name = "ePapkaN";
      this.ePapkaN.Size = new System.Drawing.Size(28, 20);
      this.ePapkaN.TabIndex = 4;
      // 
      // label6
      // 
      label6.AutoSize = true;
      label6.Location = new System.Drawing.Point(78, 48);
      label6.Name = "label6";
      label6.Size = new System.Drawing.Size(40, 13);
      label6.TabIndex = 6;
      label6.Text = "Текст:";
      // 
      // groupBox2
      // 
      groupBox2.Controls.Add(this.edtpDataDoc);
      groupBox2.Controls.Add(this.edtpDataSchet);
      groupBox2.Controls.Add(label7);
      groupBox2.Controls.Add(label3);
      groupBox2.Controls.Add(this.eDocN);
      groupBox2.Controls.Add(label2);
      groupBox2.Location = new System.Drawing.Point(12, 218);
      groupBox2.Name = "groupBox2";
      groupBox2.Size = new System.Drawing.Size(282, 98);
      groupBox2.TabIndex = 2;
      groupBox2.TabStop = false;
      groupBox2.Text = "Дескриптор на документа";
      // 
      // edtpDataDoc
      // 
      this.edtpDataDoc.data = new System.DateTime(2010, 12, 15, 0, 0, 0, 0);
      this.edtpDataDoc.Location = new System.Drawing.Point(195, 46);
      this.edtpDataDoc.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.edtpDataDoc.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.edtpDataDoc.Name = "edtpDataDoc";
      this.edtpDataDoc.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
      this.edtpDataDoc.Size = new System.Drawing.Size(81, 20);
      this.edtpDataDoc.TabIndex = 8;
      this.edtpDataDoc.text = "15-12-2010г.";
      // 
      // edtpDataSchet
      // 
      this.edtpDataSchet.data = new System.DateTime(2010, 12, 15, 0, 0, 0, 0);
      this.edtpDataSchet.Location = new System.Drawing.Point(195, 72);
      this.edtpDataSchet.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.edtpDataSchet.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.edtpDataSchet.Name = "edtpDataSchet";
      this.edtpDataSchet.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
      this.edtpDataSchet.Size = new System.Drawing.Size(81, 20);
      this.edtpDataSchet.TabIndex = 9;
      this.edtpDataSchet.text = "15-12-2010г.";
      // 
      // eDocN
      // 
      this.eDocN.Location = new System.Drawing.Point(195, 19);
      this.eDocN.Name = "eDocN";
      this.eDocN.Size = new System.Drawing.Size(81, 20);
      this.eDocN.TabIndex = 3;
      // 
      // label8
      // 
      label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      label8.AutoSize = true;
      label8.Location = new System.Drawing.Point(12, 366);
      label8.Name = "label8";
      label8.Size = new System.Drawing.Size(41, 13);
      label8.TabIndex = 15;
      label8.Text = "Звено:";
      // 
      // groupBox3
      // 
      groupBox3.Controls.Add(this.edtpDataPromqna);
      groupBox3.Controls.Add(this.edtpOpisSazdavane);
      groupBox3.Controls.Add(this.label13);
      groupBox3.Controls.Add(this.label12);
      groupBox3.Controls.Add(this.dtpOpisPeriod);
      groupBox3.Controls.Add(label11);
      groupBox3.Controls.Add(label9);
      groupBox3.Controls.Add(this.eOpisIme);
      groupBox3.Location = new System.Drawing.Point(12, 38);
      groupBox3.Name = "groupBox3";
      groupBox3.Size = new System.Drawing.Size(282, 96);
      groupBox3.TabIndex = 16;
      groupBox3.TabStop = false;
      groupBox3.Text = "Данни за описа";
      // 
      // edtpDataPromqna
      // 
      this.edtpDataPromqna.data = new System.DateTime(2010, 12, 15, 0, 0, 0, 0);
      this.edtpDataPromqna.Location = new System.Drawing.Point(196, 70);
      this.edtpDataPromqna.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.edtpDataPromqna.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.edtpDataPromqna.Name = "edtpDataPromqna";
      this.edtpDataPromqna.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
      this.edtpDataPromqna.Size = new System.Drawing.Size(80, 20);
      this.edtpDataPromqna.TabIndex = 6;
      this.edtpDataPromqna.text = "15-12-2010г.";
      // 
      // edtpOpisSazdavane
      // 
      this.edtpOpisSazdavane.data = new System.DateTime(2010, 12, 15, 0, 0, 0, 0);
      this.edtpOpisSazdavane.Location = new System.Drawing.Point(196, 44);
      this.edtpOpisSazdavane.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
      this.edtpOpisSazdavane.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.edtpOpisSazdavane.Name = "edtpOpisSazdavane";
      this.edtpOpisSazdavane.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
      this.edtpOpisSazdavane.Size = new System.Drawing.Size(80, 20);
      this.edtpOpisSazdavane.TabIndex = 6;
      this.edtpOpisSazdavane.text = "15-12-2010г.";
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(6, 49);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(109, 13);
      this.label13.TabIndex = 5;
      this.label13.Text = "Дата на създаване:";
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(6, 73);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(149, 13);
      this.label12.TabIndex = 5;
      this.label12.Text = "Дата на последна промяна:";
      // 
      // dtpOpisPeriod
      // 
      this.dtpOpisPeriod.CustomFormat = "MM-yyyy";
      this.dtpOpisPeriod.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtpOpisPeriod.Location = new System.Drawing.Point(207, 18);
      this.dtpOpisPeriod.Name = "dtpOpisPeriod";
      this.dtpOpisPeriod.ShowUpDown = true;
      this.dtpOpisPeriod.Size = new System.Drawing.Size(69, 20);
      this.dtpOpisPeriod.TabIndex = 3;
      // 
      // label11
      // 
      label11.AutoSize = true;
      label11.Location = new System.Drawing.Point(153, 22);
      label11.Name = "label11";
      label11.Size = new System.Drawing.Size(48, 13);
      label11.TabIndex = 2;
      label11.Text = "Период:";
      // 
      // label9
      // 
      label9.AutoSize = true;
      label9.Location = new System.Drawing.Point(6, 22);
      label9.Name = "label9";
      label9.Size = new System.Drawing.Size(32, 13);
      label9.TabIndex = 1;
      label9.Text = "Име:";
      // 
      // eOpisIme
      // 
      this.eOpisIme.Location = new System.Drawing.Point(44, 19);
      this.eOpisIme.Name = "eOpisIme";
      this.eOpisIme.Size = new System.Drawing.Size(103, 20);
      this.eOpisIme.TabIndex = 0;
      // 
      // bZatvori
      // 
      this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bZatvori.Location = new System.Drawing.Point(219, 361);
      this.bZatvori.Name = "bZatvori";
      this.bZatvori.Size = new System.Drawing.Size(75, 23);
      this.bZatvori.TabIndex = 6;
      this.bZatvori.Text = "Затвори";
      this.bZatvori.UseVisualStyleBackColor = true;
      // 
      // bOK
      // 
      this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.bOK.Location = new System.Drawing.Point(138, 361);
      this.bOK.Name = "bOK";
      this.bOK.Size = new System.Drawing.Size(75, 23);
      this.bOK.TabIndex = 5;
      this.bOK.Text = "OK";
      this.bOK.UseVisualStyleBackColor = true;
      this.bOK.Click += new System.EventHandler(this.bOK_Click);
      // 
      // eImeShema
      // 
      this.eImeShema.Location = new System.Drawing.Point(65, 12);
      this.eImeShema.Name = "eImeShema";
      this.eImeShema.ReadOnly = true;
      this.eImeShema.Size = new System.Drawing.Size(229, 20);
      this.eImeShema.TabIndex = 0;
      // 
      // errProv
      // 
      this.errProv.ContainerControl = this;
      // 
      // eZveno
      // 
      this.eZveno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.eZveno.Location = new System.Drawing.Point(59, 363);
      this.eZveno.Name = "eZveno";
      this.eZveno.Size = new System.Drawing.Size(73, 20);
      this.eZveno.TabIndex = 4;
      // 
      // sfdXml
      // 
      this.sfdXml.DefaultExt = "*.xml";
      this.sfdXml.Filter = "Xml файлове|*.xml";
      this.sfdXml.Title = "Изберете изходен файл";
      // 
      // FrmExpAC2007
      // 
      this.AcceptButton = this.bOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.bZatvori;
      this.ClientSize = new System.Drawing.Size(306, 396);
      this.Controls.Add(groupBox3);
      this.Controls.Add(this.eZveno);
      this.Controls.Add(label8);
      this.Controls.Add(groupBox2);
      this.Controls.Add(groupBox1);
      this.Controls.Add(this.bZatvori);
      this.Controls.Add(this.bOK);
      this.Controls.Add(panel2);
      this.Controls.Add(this.eImeShema);
      this.Controls.Add(label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.Name = "FrmExpAC2007";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Протокол AC2007";
      this.Load += new System.EventHandler(this.FrmExpAC2007_Load);
      panel2.ResumeLayout(false);
      panel2.PerformLayout();
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      groupBox2.ResumeLayout(false);
      groupBox2.PerformLayout();
      groupBox3.ResumeLayout(false);
      groupBox3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.TextBox eIzhod;
    private System.Windows.Forms.Button bZatvori;
    private System.Windows.Forms.Button bOK;
    private System.Windows.Forms.TextBox eImeShema;
    private custKalendar.Edit_DateTimePicker edtpDataDoc;
    private System.Windows.Forms.TextBox eDocN;
    private System.Windows.Forms.TextBox ePapkaN;
    private custKalendar.Edit_DateTimePicker edtpDataSchet;
    private System.Windows.Forms.TextBox ePapkaIme;
    private System.Windows.Forms.Button bIzborFile;
    private System.Windows.Forms.ErrorProvider errProv;
    private System.Windows.Forms.TextBox eZveno;
    private System.Windows.Forms.TextBox ePapkaText;
    private System.Windows.Forms.TextBox eOpisIme;
    private System.Windows.Forms.DateTimePicker dtpOpisPeriod;
    private custKalendar.Edit_DateTimePicker edtpOpisSazdavane;
    private System.Windows.Forms.Label label12;
    private custKalendar.Edit_DateTimePicker edtpDataPromqna;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.SaveFileDialog sfdXml;
  }
}
