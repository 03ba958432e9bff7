using custKalendar;
namespace Zaplati.Spravki {
    partial class FrmExpAsWin {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.bIzborDir = new System.Windows.Forms.Button();
            this.eIzhod = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            this.eNPapka = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            this.ePapkaN = new System.Windows.Forms.TextBox();
            this.edtpDataSchet = new custKalendar.Edit_DateTimePicker();
            this.edtpDataDoc = new custKalendar.Edit_DateTimePicker();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            this.eDocN = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
            this.eOperatorN = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            this.eProtN = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.eImeShema = new System.Windows.Forms.TextBox();
            this.fbdPat = new System.Windows.Forms.FolderBrowserDialog();
            this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
            this.SuspendLayout();
            // 
            // bIzborDir
            // 
            this.bIzborDir.Location = new System.Drawing.Point(236, 3);
            this.bIzborDir.Name = "bIzborDir";
            this.bIzborDir.Size = new System.Drawing.Size(39, 23);
            this.bIzborDir.TabIndex = 10;
            this.bIzborDir.Text = "...";
            this.bIzborDir.UseVisualStyleBackColor = true;
            this.bIzborDir.Click += new System.EventHandler(this.button1_Click);
            // 
            // eIzhod
            // 
            this.eIzhod.Location = new System.Drawing.Point(51, 5);
            this.eIzhod.Name = "eIzhod";
            this.eIzhod.Size = new System.Drawing.Size(179, 20);
            this.eIzhod.TabIndex = 9;
            // 
            // panel2
            // 
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.bIzborDir);
            panel2.Controls.Add(this.eIzhod);
            panel2.Controls.Add(label5);
            panel2.Location = new System.Drawing.Point(12, 153);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(282, 33);
            panel2.TabIndex = 17;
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
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.eNPapka);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(this.ePapkaN);
            panel1.Controls.Add(this.edtpDataSchet);
            panel1.Controls.Add(this.edtpDataDoc);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(this.eDocN);
            panel1.Controls.Add(label2);
            panel1.Location = new System.Drawing.Point(12, 68);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(282, 84);
            panel1.TabIndex = 16;
            // 
            // eNPapka
            // 
            this.eNPapka.Location = new System.Drawing.Point(247, 4);
            this.eNPapka.Name = "eNPapka";
            this.eNPapka.Size = new System.Drawing.Size(28, 20);
            this.eNPapka.TabIndex = 11;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(187, 7);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(63, 13);
            label6.TabIndex = 10;
            label6.Text = "№ в папка:";
            // 
            // ePapkaN
            // 
            this.ePapkaN.Location = new System.Drawing.Point(153, 4);
            this.ePapkaN.Name = "ePapkaN";
            this.ePapkaN.Size = new System.Drawing.Size(28, 20);
            this.ePapkaN.TabIndex = 9;
            // 
            // edtpDataSchet
            // 
            this.edtpDataSchet.data = new System.DateTime(2009, 3, 4, 0, 0, 0, 0);
            this.edtpDataSchet.Location = new System.Drawing.Point(194, 56);
            this.edtpDataSchet.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpDataSchet.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDataSchet.Name = "edtpDataSchet";
            this.edtpDataSchet.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
            this.edtpDataSchet.Size = new System.Drawing.Size(81, 20);
            this.edtpDataSchet.TabIndex = 8;
            this.edtpDataSchet.text = "04-03-2009г.";
            // 
            // edtpDataDoc
            // 
            this.edtpDataDoc.data = new System.DateTime(2009, 3, 4, 0, 0, 0, 0);
            this.edtpDataDoc.Location = new System.Drawing.Point(194, 30);
            this.edtpDataDoc.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpDataDoc.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDataDoc.Name = "edtpDataDoc";
            this.edtpDataDoc.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
            this.edtpDataDoc.Size = new System.Drawing.Size(81, 20);
            this.edtpDataDoc.TabIndex = 8;
            this.edtpDataDoc.text = "04-03-2009г.";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(3, 59);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(136, 13);
            label7.TabIndex = 4;
            label7.Text = "Дата на осчетоводяване:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(91, 7);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(56, 13);
            label4.TabIndex = 6;
            label4.Text = "Папка №:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 34);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(108, 13);
            label3.TabIndex = 4;
            label3.Text = "Дата на документа:";
            // 
            // eDocN
            // 
            this.eDocN.Location = new System.Drawing.Point(57, 4);
            this.eDocN.Name = "eDocN";
            this.eDocN.Size = new System.Drawing.Size(28, 20);
            this.eDocN.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 7);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(48, 13);
            label2.TabIndex = 2;
            label2.Text = "Док. №:";
            // 
            // panel3
            // 
            panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel3.Controls.Add(this.eOperatorN);
            panel3.Controls.Add(label8);
            panel3.Controls.Add(this.eProtN);
            panel3.Controls.Add(label10);
            panel3.Location = new System.Drawing.Point(12, 38);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(282, 30);
            panel3.TabIndex = 16;
            // 
            // eOperatorN
            // 
            this.eOperatorN.Location = new System.Drawing.Point(221, 3);
            this.eOperatorN.Name = "eOperatorN";
            this.eOperatorN.Size = new System.Drawing.Size(54, 20);
            this.eOperatorN.TabIndex = 9;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(142, 6);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(73, 13);
            label8.TabIndex = 6;
            label8.Text = "Оператор №:";
            // 
            // eProtN
            // 
            this.eProtN.Location = new System.Drawing.Point(82, 3);
            this.eProtN.Name = "eProtN";
            this.eProtN.Size = new System.Drawing.Size(54, 20);
            this.eProtN.TabIndex = 3;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(3, 6);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(73, 13);
            label10.TabIndex = 2;
            label10.Text = "Протокол №:";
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
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(219, 192);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 19;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(138, 192);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 18;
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
            this.eImeShema.TabIndex = 15;
            // 
            // errProv
            // 
            this.errProv.ContainerControl = this;
            // 
            // FrmExpAsWin
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(306, 227);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel2);
            this.Controls.Add(this.eImeShema);
            this.Controls.Add(panel3);
            this.Controls.Add(panel1);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmExpAsWin";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Протокол AsWin99";
            this.Load += new System.EventHandler(this.FrmExpAsWin_Load);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox eIzhod;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.TextBox eImeShema;
        private Edit_DateTimePicker edtpDataDoc;
        private System.Windows.Forms.TextBox eDocN;
        private System.Windows.Forms.TextBox eNPapka;
        private System.Windows.Forms.TextBox ePapkaN;
        private Edit_DateTimePicker edtpDataSchet;
        private System.Windows.Forms.TextBox eOperatorN;
        private System.Windows.Forms.TextBox eProtN;
        private System.Windows.Forms.Button bIzborDir;
        private System.Windows.Forms.FolderBrowserDialog fbdPat;
        private System.Windows.Forms.ErrorProvider errProv;
    }
}
