using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zaplati
{
    partial class FrmDrUpn
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
this.eStrana = new System.Windows.Forms.TextBox();
this.eOblast = new System.Windows.Forms.TextBox();
this.eObshtina = new System.Windows.Forms.TextBox();
this.eNasm = new System.Windows.Forms.TextBox();
this.eAddress = new System.Windows.Forms.TextBox();
this.dtpLKIzdNa = new System.Windows.Forms.DateTimePicker();
this.ckbLnch = new System.Windows.Forms.CheckBox();
this.eLKIzdOt = new System.Windows.Forms.TextBox();
this.eLKN = new System.Windows.Forms.TextBox();
this.eEgn = new System.Windows.Forms.TextBox();
this.eIme = new System.Windows.Forms.TextBox();
this.bCancel = new System.Windows.Forms.Button();
this.bSave = new System.Windows.Forms.Button();
Panel panel1 = new System.Windows.Forms.Panel();
Label label9 = new System.Windows.Forms.Label();
Label label8 = new System.Windows.Forms.Label();
Label label7 = new System.Windows.Forms.Label();
Label label6 = new System.Windows.Forms.Label();
Label label2 = new System.Windows.Forms.Label();
Label label5 = new System.Windows.Forms.Label();
Label label4 = new System.Windows.Forms.Label();
Label label3 = new System.Windows.Forms.Label();
Label label1 = new System.Windows.Forms.Label();
panel1.SuspendLayout();
SuspendLayout();
// 
// panel1
// 
panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
panel1.Controls.Add(label9);
panel1.Controls.Add(this.eStrana);
panel1.Controls.Add(label8);
panel1.Controls.Add(label7);
panel1.Controls.Add(label6);
panel1.Controls.Add(label2);
panel1.Controls.Add(this.eOblast);
panel1.Controls.Add(this.eObshtina);
panel1.Controls.Add(this.eNasm);
panel1.Controls.Add(this.eAddress);
panel1.Controls.Add(this.dtpLKIzdNa);
panel1.Controls.Add(this.ckbLnch);
panel1.Controls.Add(label5);
panel1.Controls.Add(this.eLKIzdOt);
panel1.Controls.Add(label4);
panel1.Controls.Add(this.eLKN);
panel1.Controls.Add(this.eEgn);
panel1.Controls.Add(label1);
panel1.Controls.Add(this.eIme);
panel1.Controls.Add(label3);
panel1.Location = new System.Drawing.Point(12, 12);
panel1.Name = "panel1";
panel1.Size = new System.Drawing.Size(268, 270);
panel1.TabIndex = 11;
// 
// label9
// 
label9.AutoSize = true;
label9.Location = new System.Drawing.Point(3, 162);
label9.Name = "label9";
label9.Size = new System.Drawing.Size(46, 13);
label9.TabIndex = 19;
label9.Text = "Страна:";
// 
// eStrana
// 
this.eStrana.Location = new System.Drawing.Point(110, 159);
this.eStrana.MaxLength = 50;
this.eStrana.Name = "eStrana";
this.eStrana.Size = new System.Drawing.Size(151, 20);
this.eStrana.TabIndex = 18;
// 
// label8
// 
label8.AutoSize = true;
label8.Location = new System.Drawing.Point(3, 136);
label8.Name = "label8";
label8.Size = new System.Drawing.Size(47, 13);
label8.TabIndex = 17;
label8.Text = "Област:";
// 
// label7
// 
label7.AutoSize = true;
label7.Location = new System.Drawing.Point(3, 110);
label7.Name = "label7";
label7.Size = new System.Drawing.Size(51, 13);
label7.TabIndex = 16;
label7.Text = "Община:";
// 
// label6
// 
label6.AutoSize = true;
label6.Location = new System.Drawing.Point(3, 84);
label6.Name = "label6";
label6.Size = new System.Drawing.Size(94, 13);
label6.TabIndex = 15;
label6.Text = "Населено място:";
// 
// label2
// 
label2.AutoSize = true;
label2.Location = new System.Drawing.Point(3, 58);
label2.Name = "label2";
label2.Size = new System.Drawing.Size(41, 13);
label2.TabIndex = 14;
label2.Text = "Адрес:";
// 
// eOblast
// 
this.eOblast.Location = new System.Drawing.Point(110, 133);
this.eOblast.MaxLength = 50;
this.eOblast.Name = "eOblast";
this.eOblast.Size = new System.Drawing.Size(151, 20);
this.eOblast.TabIndex = 13;
// 
// eObshtina
// 
this.eObshtina.Location = new System.Drawing.Point(110, 107);
this.eObshtina.MaxLength = 50;
this.eObshtina.Name = "eObshtina";
this.eObshtina.Size = new System.Drawing.Size(151, 20);
this.eObshtina.TabIndex = 12;
// 
// eNasm
// 
this.eNasm.Location = new System.Drawing.Point(110, 81);
this.eNasm.MaxLength = 50;
this.eNasm.Name = "eNasm";
this.eNasm.Size = new System.Drawing.Size(151, 20);
this.eNasm.TabIndex = 11;
// 
// eAddress
// 
this.eAddress.Location = new System.Drawing.Point(110, 55);
this.eAddress.MaxLength = 50;
this.eAddress.Name = "eAddress";
this.eAddress.Size = new System.Drawing.Size(151, 20);
this.eAddress.TabIndex = 10;
// 
// dtpLKIzdNa
// 
this.dtpLKIzdNa.CustomFormat = "dd-MM-yyyy";
this.dtpLKIzdNa.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
this.dtpLKIzdNa.Location = new System.Drawing.Point(110, 210);
this.dtpLKIzdNa.Name = "dtpLKIzdNa";
this.dtpLKIzdNa.ShowUpDown = true;
this.dtpLKIzdNa.Size = new System.Drawing.Size(87, 20);
this.dtpLKIzdNa.TabIndex = 4;
this.dtpLKIzdNa.ValueChanged += new System.EventHandler(this.dtpLKIzdNa_ValueChanged);
this.dtpLKIzdNa.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dtpLKIzdNa_MouseUp);
this.dtpLKIzdNa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtpLKIzdNa_KeyDown);
// 
// ckbLnch
// 
this.ckbLnch.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
this.ckbLnch.Location = new System.Drawing.Point(2, 29);
this.ckbLnch.Name = "ckbLnch";
this.ckbLnch.Size = new System.Drawing.Size(98, 20);
this.ckbLnch.TabIndex = 1;
this.ckbLnch.Text = "ЕГН:";
this.ckbLnch.UseVisualStyleBackColor = true;
this.ckbLnch.CheckedChanged += new System.EventHandler(this.ckbLnch_CheckedChanged);
// 
// label5
// 
label5.AutoSize = true;
label5.Location = new System.Drawing.Point(3, 240);
label5.Name = "label5";
label5.Size = new System.Drawing.Size(74, 13);
label5.TabIndex = 9;
label5.Text = "Издадена от:";
// 
// eLKIzdOt
// 
this.eLKIzdOt.Location = new System.Drawing.Point(110, 237);
this.eLKIzdOt.MaxLength = 50;
this.eLKIzdOt.Name = "eLKIzdOt";
this.eLKIzdOt.Size = new System.Drawing.Size(151, 20);
this.eLKIzdOt.TabIndex = 5;
// 
// label4
// 
label4.AutoSize = true;
label4.Location = new System.Drawing.Point(3, 214);
label4.Name = "label4";
label4.Size = new System.Drawing.Size(75, 13);
label4.TabIndex = 7;
label4.Text = "Издадена на:";
// 
// eLKN
// 
this.eLKN.Location = new System.Drawing.Point(110, 185);
this.eLKN.MaxLength = 10;
this.eLKN.Name = "eLKN";
this.eLKN.Size = new System.Drawing.Size(151, 20);
this.eLKN.TabIndex = 3;
this.eLKN.TextChanged += new System.EventHandler(this.eLKN_TextChanged);
// 
// eEgn
// 
this.eEgn.Location = new System.Drawing.Point(110, 29);
this.eEgn.MaxLength = 10;
this.eEgn.Name = "eEgn";
this.eEgn.Size = new System.Drawing.Size(151, 20);
this.eEgn.TabIndex = 2;
this.eEgn.TextChanged += new System.EventHandler(this.eEgn_TextChanged);
// 
// label1
// 
label1.AutoSize = true;
label1.Location = new System.Drawing.Point(3, 6);
label1.Name = "label1";
label1.Size = new System.Drawing.Size(32, 13);
label1.TabIndex = 1;
label1.Text = "Име:";
// 
// eIme
// 
this.eIme.Location = new System.Drawing.Point(110, 3);
this.eIme.MaxLength = 50;
this.eIme.Name = "eIme";
this.eIme.Size = new System.Drawing.Size(151, 20);
this.eIme.TabIndex = 0;
// 
// label3
// 
label3.AutoSize = true;
label3.Location = new System.Drawing.Point(3, 188);
label3.Name = "label3";
label3.Size = new System.Drawing.Size(108, 13);
label3.TabIndex = 5;
label3.Text = "Лична карта номер:";
// 
// bCancel
// 
this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
this.bCancel.Location = new System.Drawing.Point(205, 288);
this.bCancel.Name = "bCancel";
this.bCancel.Size = new System.Drawing.Size(75, 23);
this.bCancel.TabIndex = 10;
this.bCancel.Text = "Затвори";
this.bCancel.UseVisualStyleBackColor = true;
this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
// 
// bSave
// 
this.bSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
this.bSave.Location = new System.Drawing.Point(124, 288);
this.bSave.Name = "bSave";
this.bSave.Size = new System.Drawing.Size(75, 23);
this.bSave.TabIndex = 9;
this.bSave.Text = "Запази";
this.bSave.UseVisualStyleBackColor = true;
this.bSave.Click += new System.EventHandler(this.bSave_Click);
// 
// FrmDrUpn
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(290, 321);
this.Controls.Add(panel1);
this.Controls.Add(this.bCancel);
this.Controls.Add(this.bSave);
this.Name = "FrmDrUpn";
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
this.Text = "FrmDrUpn";
panel1.ResumeLayout(false);
panel1.PerformLayout();
ResumeLayout(false);
        }

        #endregion

        private TextBox eStrana;
        private TextBox eOblast;
        private TextBox eObshtina;
        private TextBox eNasm;
        private TextBox eAddress;
        private DateTimePicker dtpLKIzdNa;
        private CheckBox ckbLnch;
        private TextBox eLKIzdOt;
        private TextBox eLKN;
        private TextBox eEgn;
        private TextBox eIme;
        private Button bCancel;
        private Button bSave;
    }
}
