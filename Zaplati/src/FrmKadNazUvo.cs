/*
 * Shows one staff record's appointment and dismissal periods one year at a time, and lets the user
 * edit them. The constructor loads the period collection for the given id and clones it as the
 * last saved state. It then builds a strip of 366 two-pixel day panels and fills the year list.
 * Picking a year colours each day panel from the collection's per-day values, and the track bar
 * then reads a day's status back from those colours. The appoint and dismiss buttons change the
 * working collection and redraw the strip and the list. Save copies the working collection into
 * the snapshot, and closing may ask whether to keep the changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public class FrmKadNazUvo : System.Windows.Forms.Form
    {
		private System.ComponentModel.IContainer components;
        private Button bCancel;
        private Button bZapazi;
        private ComboBox cbYear;
        private TrackBar tbYear;
		private Panel panelYear;
        private Label sKadar;
        private Label sJan;
        private Label sFeb;
        private Label sMar;
        private Label sApr;
        private Label sMay;
        private Label sJun;
        private Label sJul;
        private Label sAug;
        private Label sSep;
        private Label sOct;
        private Label sNov;
        private Label sDec;
        private Label sDate;
        /// <summary>
        /// Day colours: colNazn1 marks a per-day value of 1, colNazn2 any other non-zero value, and
        /// colUvo a value of 0. The status text is found by comparing a panel's colour with colUvo.
        /// </summary>
        private Color colNazn1 = Color.PaleGreen;
        private Color colNazn2 = Color.MediumAquamarine;
        private Color colUvo = Color.PaleVioletRed;
        /// <summary>
        /// Set to 365 or 366 when a year is picked. It bounds the colouring loop and the track bar
        /// maximum.
        /// </summary>
        private int daysInYear = 365;
        private DateTimePicker dtpDateFrom;
        private DateTimePicker dtpDateTo;
        private Button bUvo; private Button bNaz;
        private RadioButton rbOtBezData;
        private RadioButton rbOtData;
        private RadioButton rbDoBezData;
        private RadioButton rbDoData;
        private ListBox lbPeriods;



		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The thirteen one-pixel panels at y 111 mark month boundaries under the strip. Both date
		/// pickers use a Custom format whose text "няма" is what shows when the matching "no date"
		/// radio is checked.
		/// </summary>
		private void InitializeComponent()
		{
            this.rbOtBezData = new System.Windows.Forms.RadioButton();
            this.rbOtData = new System.Windows.Forms.RadioButton();
            this.dtpDateFrom = new System.Windows.Forms.DateTimePicker();
            this.rbDoBezData = new System.Windows.Forms.RadioButton();
            this.rbDoData = new System.Windows.Forms.RadioButton();
            this.dtpDateTo = new System.Windows.Forms.DateTimePicker();
            this.sJan = new System.Windows.Forms.Label();
            this.sFeb = new System.Windows.Forms.Label();
            this.sMar = new System.Windows.Forms.Label();
            this.sApr = new System.Windows.Forms.Label();
            this.sMay = new System.Windows.Forms.Label();
            this.sJun = new System.Windows.Forms.Label();
            this.sJul = new System.Windows.Forms.Label();
            this.sAug = new System.Windows.Forms.Label();
            this.sSep = new System.Windows.Forms.Label();
            this.sOct = new System.Windows.Forms.Label();
            this.sNov = new System.Windows.Forms.Label();
            this.sDec = new System.Windows.Forms.Label();
            this.bCancel = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.cbYear = new System.Windows.Forms.ComboBox();
            this.tbYear = new System.Windows.Forms.TrackBar();
            this.panelYear = new System.Windows.Forms.Panel();
            this.sKadar = new System.Windows.Forms.Label();
            this.sDate = new System.Windows.Forms.Label();
            this.bUvo = new System.Windows.Forms.Button();
            this.bNaz = new System.Windows.Forms.Button();
            this.lbPeriods = new System.Windows.Forms.ListBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel4 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel5 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel6 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel7 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel8 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel9 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel10 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel11 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel12 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel13 = new System.Windows.Forms.Panel();
            System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Panel panelNaz1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panelNaz2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panelUvo = new System.Windows.Forms.Panel();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbYear)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(46, 13);
            label1.TabIndex = 3;
            label1.Text = "Година:";
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Location = new System.Drawing.Point(14, 111);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1, 20);
            panel1.TabIndex = 34;
            // 
            // panel2
            // 
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel2.Location = new System.Drawing.Point(76, 111);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(1, 20);
            panel2.TabIndex = 35;
            // 
            // panel3
            // 
            panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel3.Location = new System.Drawing.Point(132, 111);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(1, 20);
            panel3.TabIndex = 36;
            // 
            // panel4
            // 
            panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel4.Location = new System.Drawing.Point(194, 111);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(1, 20);
            panel4.TabIndex = 37;
            // 
            // panel5
            // 
            panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel5.Location = new System.Drawing.Point(254, 111);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(1, 20);
            panel5.TabIndex = 38;
            // 
            // panel6
            // 
            panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel6.Location = new System.Drawing.Point(316, 111);
            panel6.Name = "panel6";
            panel6.Size = new System.Drawing.Size(1, 20);
            panel6.TabIndex = 39;
            // 
            // panel7
            // 
            panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel7.Location = new System.Drawing.Point(375, 111);
            panel7.Name = "panel7";
            panel7.Size = new System.Drawing.Size(1, 20);
            panel7.TabIndex = 40;
            // 
            // panel8
            // 
            panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel8.Location = new System.Drawing.Point(438, 111);
            panel8.Name = "panel8";
            panel8.Size = new System.Drawing.Size(1, 20);
            panel8.TabIndex = 41;
            // 
            // panel9
            // 
            panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel9.Location = new System.Drawing.Point(500, 111);
            panel9.Name = "panel9";
            panel9.Size = new System.Drawing.Size(1, 20);
            panel9.TabIndex = 42;
            // 
            // panel10
            // 
            panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel10.Location = new System.Drawing.Point(560, 111);
            panel10.Name = "panel10";
            panel10.Size = new System.Drawing.Size(1, 20);
            panel10.TabIndex = 43;
            // 
            // panel11
            // 
            panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel11.Location = new System.Drawing.Point(622, 111);
            panel11.Name = "panel11";
            panel11.Size = new System.Drawing.Size(1, 20);
            panel11.TabIndex = 44;
            // 
            // panel12
            // 
            panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel12.Location = new System.Drawing.Point(682, 111);
            panel12.Name = "panel12";
            panel12.Size = new System.Drawing.Size(1, 20);
            panel12.TabIndex = 45;
            // 
            // panel13
            // 
            panel13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel13.Location = new System.Drawing.Point(744, 111);
            panel13.Name = "panel13";
            panel13.Size = new System.Drawing.Size(1, 20);
            panel13.TabIndex = 46;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.rbOtBezData);
            groupBox1.Controls.Add(this.rbOtData);
            groupBox1.Controls.Add(this.dtpDateFrom);
            groupBox1.Location = new System.Drawing.Point(15, 160);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(179, 74);
            groupBox1.TabIndex = 55;
            groupBox1.TabStop = false;
            groupBox1.Text = "От";
            // 
            // rbOtBezData
            // 
            this.rbOtBezData.AutoSize = true;
            this.rbOtBezData.Location = new System.Drawing.Point(10, 46);
            this.rbOtBezData.Name = "rbOtBezData";
            this.rbOtBezData.Size = new System.Drawing.Size(113, 17);
            this.rbOtBezData.TabIndex = 51;
            this.rbOtBezData.TabStop = true;
            this.rbOtBezData.Text = "без начална дата";
            this.rbOtBezData.UseVisualStyleBackColor = true;
            this.rbOtBezData.CheckedChanged += new System.EventHandler(this.rbOtBezData_CheckedChanged);
            // 
            // rbOtData
            // 
            this.rbOtData.AutoSize = true;
            this.rbOtData.Location = new System.Drawing.Point(10, 23);
            this.rbOtData.Name = "rbOtData";
            this.rbOtData.Size = new System.Drawing.Size(14, 13);
            this.rbOtData.TabIndex = 50;
            this.rbOtData.TabStop = true;
            this.rbOtData.UseVisualStyleBackColor = true;
            // 
            // dtpDateFrom
            // 
            this.dtpDateFrom.CustomFormat = "няма";
            this.dtpDateFrom.Location = new System.Drawing.Point(27, 19);
            this.dtpDateFrom.Name = "dtpDateFrom";
            this.dtpDateFrom.ShowUpDown = true;
            this.dtpDateFrom.Size = new System.Drawing.Size(137, 20);
            this.dtpDateFrom.TabIndex = 49;
            this.dtpDateFrom.Value = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.rbDoBezData);
            groupBox2.Controls.Add(this.rbDoData);
            groupBox2.Controls.Add(this.dtpDateTo);
            groupBox2.Location = new System.Drawing.Point(200, 160);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(179, 74);
            groupBox2.TabIndex = 56;
            groupBox2.TabStop = false;
            groupBox2.Text = "До";
            // 
            // rbDoBezData
            // 
            this.rbDoBezData.AutoSize = true;
            this.rbDoBezData.Location = new System.Drawing.Point(10, 46);
            this.rbDoBezData.Name = "rbDoBezData";
            this.rbDoBezData.Size = new System.Drawing.Size(108, 17);
            this.rbDoBezData.TabIndex = 51;
            this.rbDoBezData.TabStop = true;
            this.rbDoBezData.Text = "без крайна дата";
            this.rbDoBezData.UseVisualStyleBackColor = true;
            this.rbDoBezData.CheckedChanged += new System.EventHandler(this.rbDoBezData_CheckedChanged);
            // 
            // rbDoData
            // 
            this.rbDoData.AutoSize = true;
            this.rbDoData.Location = new System.Drawing.Point(10, 23);
            this.rbDoData.Name = "rbDoData";
            this.rbDoData.Size = new System.Drawing.Size(14, 13);
            this.rbDoData.TabIndex = 50;
            this.rbDoData.TabStop = true;
            this.rbDoData.UseVisualStyleBackColor = true;
            // 
            // dtpDateTo
            // 
            this.dtpDateTo.CustomFormat = "няма";
            this.dtpDateTo.Location = new System.Drawing.Point(27, 19);
            this.dtpDateTo.Name = "dtpDateTo";
            this.dtpDateTo.ShowUpDown = true;
            this.dtpDateTo.Size = new System.Drawing.Size(137, 20);
            this.dtpDateTo.TabIndex = 50;
            this.dtpDateTo.Value = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            // 
            // panelNaz1
            // 
            panelNaz1.BackColor = System.Drawing.Color.PaleGreen;
            panelNaz1.Location = new System.Drawing.Point(15, 134);
            panelNaz1.Name = "panel14";
            panelNaz1.Size = new System.Drawing.Size(10, 20);
            panelNaz1.TabIndex = 57;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(31, 137);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(56, 13);
            label2.TabIndex = 59;
            label2.Text = "Назначен";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(166, 137);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(56, 13);
            label3.TabIndex = 61;
            label3.Text = "Назначен";
            // 
            // panelNaz2
            // 
            panelNaz2.BackColor = System.Drawing.Color.MediumAquamarine;
            panelNaz2.Location = new System.Drawing.Point(150, 134);
            panelNaz2.Name = "panel15";
            panelNaz2.Size = new System.Drawing.Size(10, 20);
            panelNaz2.TabIndex = 60;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(286, 137);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(70, 13);
            label4.TabIndex = 63;
            label4.Text = "В уволнение";
            // 
            // panelUvo
            // 
            panelUvo.BackColor = System.Drawing.Color.PaleVioletRed;
            panelUvo.Location = new System.Drawing.Point(270, 134);
            panelUvo.Name = "panel16";
            panelUvo.Size = new System.Drawing.Size(10, 20);
            panelUvo.TabIndex = 62;
            // 
            // sJan
            // 
            this.sJan.AutoSize = true;
            this.sJan.Location = new System.Drawing.Point(22, 118);
            this.sJan.Name = "sJan";
            this.sJan.Size = new System.Drawing.Size(44, 13);
            this.sJan.TabIndex = 4;
            this.sJan.Text = "Януари";
            // 
            // sFeb
            // 
            this.sFeb.AutoSize = true;
            this.sFeb.Location = new System.Drawing.Point(75, 118);
            this.sFeb.Name = "sFeb";
            this.sFeb.Size = new System.Drawing.Size(59, 13);
            this.sFeb.TabIndex = 16;
            this.sFeb.Text = "Февруари";
            // 
            // sMar
            // 
            this.sMar.AutoSize = true;
            this.sMar.Location = new System.Drawing.Point(147, 119);
            this.sMar.Name = "sMar";
            this.sMar.Size = new System.Drawing.Size(33, 13);
            this.sMar.TabIndex = 17;
            this.sMar.Text = "Март";
            // 
            // sApr
            // 
            this.sApr.AutoSize = true;
            this.sApr.Location = new System.Drawing.Point(206, 119);
            this.sApr.Name = "sApr";
            this.sApr.Size = new System.Drawing.Size(38, 13);
            this.sApr.TabIndex = 18;
            this.sApr.Text = "Април";
            // 
            // sMay
            // 
            this.sMay.AutoSize = true;
            this.sMay.Location = new System.Drawing.Point(272, 119);
            this.sMay.Name = "sMay";
            this.sMay.Size = new System.Drawing.Size(28, 13);
            this.sMay.TabIndex = 19;
            this.sMay.Text = "Май";
            // 
            // sJun
            // 
            this.sJun.AutoSize = true;
            this.sJun.Location = new System.Drawing.Point(332, 119);
            this.sJun.Name = "sJun";
            this.sJun.Size = new System.Drawing.Size(28, 13);
            this.sJun.TabIndex = 20;
            this.sJun.Text = "Юни";
            // 
            // sJul
            // 
            this.sJul.AutoSize = true;
            this.sJul.Location = new System.Drawing.Point(393, 118);
            this.sJul.Name = "sJul";
            this.sJul.Size = new System.Drawing.Size(28, 13);
            this.sJul.TabIndex = 21;
            this.sJul.Text = "Юли";
            // 
            // sAug
            // 
            this.sAug.AutoSize = true;
            this.sAug.Location = new System.Drawing.Point(449, 119);
            this.sAug.Name = "sAug";
            this.sAug.Size = new System.Drawing.Size(41, 13);
            this.sAug.TabIndex = 22;
            this.sAug.Text = "Август";
            // 
            // sSep
            // 
            this.sSep.AutoSize = true;
            this.sSep.Location = new System.Drawing.Point(499, 119);
            this.sSep.Name = "sSep";
            this.sSep.Size = new System.Drawing.Size(63, 13);
            this.sSep.TabIndex = 23;
            this.sSep.Text = "Септември";
            // 
            // sOct
            // 
            this.sOct.AutoSize = true;
            this.sOct.Location = new System.Drawing.Point(563, 118);
            this.sOct.Name = "sOct";
            this.sOct.Size = new System.Drawing.Size(58, 13);
            this.sOct.TabIndex = 24;
            this.sOct.Text = "Октомври";
            // 
            // sNov
            // 
            this.sNov.AutoSize = true;
            this.sNov.Location = new System.Drawing.Point(626, 119);
            this.sNov.Name = "sNov";
            this.sNov.Size = new System.Drawing.Size(53, 13);
            this.sNov.TabIndex = 25;
            this.sNov.Text = "Ноември";
            // 
            // sDec
            // 
            this.sDec.AutoSize = true;
            this.sDec.Location = new System.Drawing.Point(683, 119);
            this.sDec.Name = "sDec";
            this.sDec.Size = new System.Drawing.Size(60, 13);
            this.sDec.TabIndex = 26;
            this.sDec.Text = "Декември";
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(673, 278);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 0;
            this.bCancel.Text = "Затвори";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(592, 278);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 1;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // cbYear
            // 
            this.cbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbYear.FormattingEnabled = true;
            this.cbYear.Location = new System.Drawing.Point(64, 12);
            this.cbYear.Name = "cbYear";
            this.cbYear.Size = new System.Drawing.Size(68, 21);
            this.cbYear.TabIndex = 2;
            this.cbYear.SelectedIndexChanged += new System.EventHandler(this.cbYear_SelectedIndexChanged);
            // 
            // tbYear
            // 
            this.tbYear.AutoSize = false;
            this.tbYear.LargeChange = 15;
            this.tbYear.Location = new System.Drawing.Point(1, 59);
            this.tbYear.Maximum = 366;
            this.tbYear.Name = "tbYear";
            this.tbYear.Size = new System.Drawing.Size(757, 29);
            this.tbYear.TabIndex = 32;
            this.tbYear.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbYear.Scroll += new System.EventHandler(this.tbYear_Scroll);
            // 
            // panelYear
            // 
            this.panelYear.BackColor = System.Drawing.SystemColors.Control;
            this.panelYear.Location = new System.Drawing.Point(14, 85);
            this.panelYear.Name = "panelYear";
            this.panelYear.Size = new System.Drawing.Size(732, 20);
            this.panelYear.TabIndex = 33;
            // 
            // sKadar
            // 
            this.sKadar.AutoSize = true;
            this.sKadar.Location = new System.Drawing.Point(189, 15);
            this.sKadar.Name = "sKadar";
            this.sKadar.Size = new System.Drawing.Size(35, 13);
            this.sKadar.TabIndex = 47;
            this.sKadar.Text = "label2";
            // 
            // sDate
            // 
            this.sDate.AutoSize = true;
            this.sDate.Location = new System.Drawing.Point(12, 43);
            this.sDate.Name = "sDate";
            this.sDate.Size = new System.Drawing.Size(35, 13);
            this.sDate.TabIndex = 48;
            this.sDate.Text = "label2";
            // 
            // bUvo
            // 
            this.bUvo.Location = new System.Drawing.Point(304, 245);
            this.bUvo.Name = "bUvo";
            this.bUvo.Size = new System.Drawing.Size(75, 23);
            this.bUvo.TabIndex = 53;
            this.bUvo.Text = "Уволни";
            this.bUvo.UseVisualStyleBackColor = true;
            this.bUvo.Click += new System.EventHandler(this.bUvo_Click);
            // 
            // bNaz
            // 
            this.bNaz.Location = new System.Drawing.Point(223, 245);
            this.bNaz.Name = "bNaz";
            this.bNaz.Size = new System.Drawing.Size(75, 23);
            this.bNaz.TabIndex = 54;
            this.bNaz.Text = "Назначи";
            this.bNaz.UseVisualStyleBackColor = true;
            this.bNaz.Click += new System.EventHandler(this.bNaz_Click);
            // 
            // lbPeriods
            // 
            this.lbPeriods.FormattingEnabled = true;
            this.lbPeriods.Location = new System.Drawing.Point(385, 160);
            this.lbPeriods.Name = "lbPeriods";
            this.lbPeriods.Size = new System.Drawing.Size(363, 108);
            this.lbPeriods.TabIndex = 64;
            this.lbPeriods.SelectedIndexChanged += new System.EventHandler(this.lbPeriods_SelectedIndexChanged);
            // 
            // FrmKadNazUvo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 313);
            this.Controls.Add(this.lbPeriods);
            this.Controls.Add(label4);
            this.Controls.Add(panelUvo);
            this.Controls.Add(label3);
            this.Controls.Add(panelNaz2);
            this.Controls.Add(label2);
            this.Controls.Add(panelNaz1);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.bNaz);
            this.Controls.Add(this.bUvo);
            this.Controls.Add(this.sDate);
            this.Controls.Add(this.sKadar);
            this.Controls.Add(panel13);
            this.Controls.Add(panel12);
            this.Controls.Add(panel11);
            this.Controls.Add(panel10);
            this.Controls.Add(panel9);
            this.Controls.Add(panel8);
            this.Controls.Add(panel7);
            this.Controls.Add(panel6);
            this.Controls.Add(panel5);
            this.Controls.Add(panel4);
            this.Controls.Add(panel3);
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.Controls.Add(this.panelYear);
            this.Controls.Add(this.tbYear);
            this.Controls.Add(this.sDec);
            this.Controls.Add(this.sNov);
            this.Controls.Add(label1);
            this.Controls.Add(this.sOct);
            this.Controls.Add(this.cbYear);
            this.Controls.Add(this.sSep);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.sAug);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.sJul);
            this.Controls.Add(this.sJan);
            this.Controls.Add(this.sJun);
            this.Controls.Add(this.sFeb);
            this.Controls.Add(this.sMay);
            this.Controls.Add(this.sMar);
            this.Controls.Add(this.sApr);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmKadNazUvo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Назначение/уволнение";
            this.Load += new System.EventHandler(this.FrmKadNazUvo_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmKadNazUvo_FormClosing);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbYear)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// A value below 0 means a new record: Load shows a placeholder name and LoadCbYear skips
        /// the database.
        /// </summary>
        long kadID;
        DateTime dataPromqna;
        /// <summary>
        /// The year picked in cbYear. Every day-index/date conversion and GetYear call uses it.
        /// </summary>
        int year;
        NazUvoPeriodCollection nuCollection;
        /// <summary>
        /// The state at the last save. FormClosing puts it back as the working collection when the
        /// user answers No.
        /// </summary>
        NazUvoPeriodCollection tmpNuCollection;
        int[] arInitYear = new int[366];
        /// <summary>
        /// Returns the working collection. After a close answered with No, this is the last saved
        /// state.
        /// </summary>
        public NazUvoPeriodCollection NuCollection
        {
            get { return nuCollection; }
        }
        /// <summary>
        /// Order matters here: nuCollection must exist before LoadCbYear reads its min and max
        /// dates. The day panels must also exist before SelectedIndex is set, because that raises
        /// cbYear_SelectedIndexChanged, which colours panelYear.Controls by index.
        /// </summary>
        public FrmKadNazUvo(long aKadID, DateTime aDataPromqna)
        {
            InitializeComponent();

            nuCollection = new NazUvoPeriodCollection(aKadID);
            tmpNuCollection = nuCollection.Clone();
            kadID = aKadID;
            dataPromqna = aDataPromqna;

            // Clearing first keeps each control index equal to its zero-based day index. Panel i
            // sits at x = 2i, so day index 59 is at x 118.
            panelYear.Controls.Clear();
            for (int i = 0; i < 366; i++)
            {
                Panel p = new Panel();
                p.Size = new Size(2, 20);
                p.Location = new Point(i * 2, 0);
                p.Name = "panelDay" + i.ToString();
                panelYear.Controls.Add(p);
            }
            LoadCbYear();
            // Prefers the working month's year. Otherwise it takes item 0, which is the newest
            // listed year or the single fallback year.
            if (cbYear.Items.IndexOf(Global.rabMesec.Year.ToString()) >= 0)
            {
                cbYear.SelectedIndex = cbYear.Items.IndexOf(Global.rabMesec.Year.ToString());
            }
            else
            {
                cbYear.SelectedIndex = 0;
            }

        }

        private void FrmKadNazUvo_Load(object sender, EventArgs e)
        {
            if (kadID > -1)
            {
                sKadar.Text = Global.kad[dataPromqna].slNo + "   " + Global.kad[dataPromqna].ime;
            }
            else
            {
                sKadar.Text = "Нов Кадър";
            }

            LoadLbPeriods();

            rbOtData.Checked = true;
            rbDoBezData.Checked = true;

            // The code treats DateToDay as 1-based: subtracting 1 gives the zero-based track and
            // panel index, and tbYear_Scroll reverses it with +1.
            tbYear.Value = NazUvoPeriodCollection.DateToDay(dataPromqna) - 1;
            sDate.Text = dataPromqna.ToLongDateString();
            // The status is read from the panel colour, so VisualizeYear must already have run for
            // the selected year.
            if (panelYear.Controls[tbYear.Value].BackColor == colUvo)
            {
                sDate.Text += " (уволнен)";
            }
            else
            {
                sDate.Text += " (назначен)";
            }
            dtpDateFrom.Value = NazUvoPeriodCollection.DayToDate(tbYear.Value + 1, year);

            // Without the kadNaz right, all three editing buttons are off, but the form can still
            // be browsed and closed.
            if (!Global.prava.kadNaz)
            {
                bZapazi.Enabled = false;
                bNaz.Enabled = false;
                bUvo.Enabled = false;
            }
        }
        /// <summary>
        /// Builds the year range from the MIN and MAX of k_data_promqna in kadri, skipping the
        /// placeholder literals. It widens that range with the collection's own non-sentinel dates
        /// and lists years newest first. For example, min 2015-03-01 and max 2018-06-30 give
        /// "2018", "2017", "2016", "2015".
        /// </summary>
        public void LoadCbYear()
        {
            cbYear.Items.Clear();
            if (kadID < 0)
            {
                cbYear.Items.Add(Global.rabMesec.Year.ToString());
            }
            else
            {
                SqlConnection conn = new SqlConnection(Global.strPredprConn);
                SqlCommand cmd = new SqlCommand("", conn);
                try
                {
                    DateTime minDate = Konstanti.NullDate;
                    DateTime maxDate = Konstanti.EndDate;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    cmd.CommandText = "SELECT MIN (k_data_promqna) FROM kadri WHERE NOT k_data_promqna='01-01-1753'";
                    // MIN over no matching rows still returns one row holding NULL. Casting that
                    // to DateTime throws, and the catch then adds the single fallback year.
                    SqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr.HasRows)
                    {
                        rdr.Read();
                        minDate = (DateTime)rdr[0];
                    }
                    rdr.Close();
                    cmd.CommandText = "SELECT MAX (k_data_promqna) FROM kadri WHERE NOT k_data_promqna='12-31-9998'";
                    rdr = cmd.ExecuteReader();
                    if (rdr.HasRows)
                    {
                        rdr.Read();
                        maxDate = (DateTime)rdr[0];
                    }
                    rdr.Close();

                    if (nuCollection.Count > 0)
                    {
                        DateTime date = nuCollection.MinDate();
                        // Collection dates count only when they are real dates and reach past the
                        // table's range.
                        if (date > Konstanti.NullDate && minDate > date)
                        {
                            minDate = date;
                        }
                        date = nuCollection.MaxDate();
                        if (date < Konstanti.EndDate && maxDate < date)
                        {
                            maxDate = date;
                        }
                    }

                    // If either bound is still a sentinel, no range can be built, so only the
                    // working month's year is offered.
                    if (maxDate == Konstanti.EndDate || minDate == Konstanti.NullDate)
                    {
                        cbYear.Items.Add(Global.rabMesec.Year.ToString());
                    }
                    else
                    {
                        for (int year = maxDate.Year; year >= minDate.Year; year--)
                        {
                            cbYear.Items.Add(year.ToString());
                        }
                    }
                }
                catch (Exception)
                {
                    cbYear.Items.Add(Global.rabMesec.Year.ToString());
                }
                finally
                {
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Fills the list with the text of each period touching the selected year.
        /// lbPeriods_SelectedIndexChanged parses this text back, so the period's string form and
        /// that parser must agree.
        /// </summary>
        public void LoadLbPeriods()
        {
            lbPeriods.Items.Clear();
            ArrayList arPeriods = nuCollection.GetPeriods(year);
            for (int i = 0; i < arPeriods.Count; i++)
            {
                lbPeriods.Items.Add(arPeriods[i].ToString());
            }
        }

		/// <summary>
		/// Splits the period text on '-'. A '?' on either side means an open end. The end part is
		/// cut at "  (" before parsing.
		/// </summary>
		private void lbPeriods_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (lbPeriods.SelectedIndex < 0)
            {
                return;
            }

            string str = lbPeriods.SelectedItem.ToString();
		    string[] s = str.Split('-');
		    if(s.Length < 2)
		    {
		        return;
		    }

            DateTime dateTime1 = s[0].Contains("?") ?
                Konstanti.NullDateNazUvo : DateTime.Parse(s[0]);
            DateTime dateTime2 = s[1].Contains("?") ?
                Konstanti.EndDate : DateTime.Parse(s[1].Remove(s[1].IndexOf("  (")));

            // An open start maps to NullDateNazUvo and an open end to EndDate. Checking the "no
            // date" radios fires their CheckedChanged handlers, which switch the pickers to the
            // "няма" display.
            if (dateTime1 > Konstanti.NullDateNazUvo)
            {
			    dtpDateFrom.Value = dateTime1;
                rbOtData.Checked = true;
            }
            else
            {
			    rbOtBezData.Checked = true;
            }
            if (dateTime2 < Konstanti.EndDate)
            {
			    dtpDateTo.Value = dateTime2;
                rbDoData.Checked = true;
            }
            else
            {
			    rbDoBezData.Checked = true;
            }

        }

		private void cbYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            year = int.Parse(cbYear.SelectedItem.ToString());

            // Resets all month labels to black; the working month is painted red only when its
            // year is shown.
            sJan.ForeColor = sFeb.ForeColor = sMar.ForeColor = sApr.ForeColor = sMay.ForeColor = sJun.ForeColor = sJul.ForeColor = sAug.ForeColor = sSep.ForeColor = sOct.ForeColor = sNov.ForeColor = sDec.ForeColor = Color.Black;

            if (year == Global.rabMesec.Year)
            {
                switch (Global.rabMesec.Month)
                {
                    case 1: sJan.ForeColor = Color.Red; break;
                    case 2: sFeb.ForeColor = Color.Red; break;
                    case 3: sMar.ForeColor = Color.Red; break;
                    case 4: sApr.ForeColor = Color.Red; break;
                    case 5: sMay.ForeColor = Color.Red; break;
                    case 6: sJun.ForeColor = Color.Red; break;
                    case 7: sJul.ForeColor = Color.Red; break;
                    case 8: sAug.ForeColor = Color.Red; break;
                    case 9: sSep.ForeColor = Color.Red; break;
                    case 10: sOct.ForeColor = Color.Red; break;
                    case 11: sNov.ForeColor = Color.Red; break;
                    case 12: sDec.ForeColor = Color.Red; break;
                    default: break;
                }
            }

            daysInYear = 365;
            if (DateTime.IsLeapYear(year))
            {
                daysInYear = 366;
            }
            // Index range is 0..daysInYear-1. The width of daysInYear*2+25 gives 757 for a leap
            // year, the designer width, and 755 otherwise.
            tbYear.Maximum = daysInYear - 1;
            tbYear.Size = new Size(daysInYear * 2 + 25, 29);

            VisualizeYear();
            // Setting Value in code does not raise Scroll, so the date text and pickers are set by
            // hand below.
            tbYear.Value = 0;
            DateTime date = new DateTime(year, 1, 1);
            sDate.Text = date.ToLongDateString();
            if (panelYear.Controls[tbYear.Value].BackColor == colUvo)
            {
                sDate.Text += " (уволнен)";
            }
            else
            {
                sDate.Text += " (назначен)";
            }
            // Defaults the pickers to the whole selected year.
            dtpDateFrom.Value = new DateTime(year, 1, 1);
            dtpDateTo.Value = new DateTime(year, 12, 31);
        }

        private void tbYear_Scroll(object sender, EventArgs e)
        {
            // Converts the zero-based position back to a date. It also moves the From picker to
            // that day, so a new appointment or dismissal starts where the user scrolled.
            sDate.Text = NazUvoPeriodCollection.DayToDate(tbYear.Value + 1, year).ToLongDateString();
            if (panelYear.Controls[tbYear.Value].BackColor == colUvo)
            {
                sDate.Text += " (уволнен)";
            }
            else
            {
                sDate.Text += " (назначен)";
            }
            dtpDateFrom.Value = NazUvoPeriodCollection.DayToDate(tbYear.Value + 1, year);
        }

        /// <summary>
        /// GetYear is read from index 0 up to daysInYear-1.
        /// </summary>
        private void VisualizeYear()
        {
            int[] ints = nuCollection.GetYear(year);
            for (int i = 0; i < daysInYear; i++)
            {
                if (ints[i] == 0)
                {
                    panelYear.Controls[i].BackColor = colUvo;
                }
                else if (ints[i] == 1)
                {
                    panelYear.Controls[i].BackColor = colNazn1;
                }
                else
                {
                    panelYear.Controls[i].BackColor = colNazn2;
                }
            }
            // In a non-leap year, panel index 365 takes the strip background so the 366th slot
            // looks empty.
            if (!DateTime.IsLeapYear(year))
            {
                panelYear.Controls[365].BackColor = panelYear.BackColor;
            }
        }

        /// <summary>
        /// An appointment needs a real start date, while an open end becomes EndDate. A start later
        /// than the end is rejected before anything changes.
        /// </summary>
        private void bNaz_Click(object sender, EventArgs e)
        {
            if (rbOtBezData.Checked)
            {
                MessageBox.Show("Не е въведена дата на назначение!", "Назначаване / уволняване",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DateTime dtFrom = dtpDateFrom.Value;
            DateTime dtTo = rbDoData.Checked ? dtpDateTo.Value : Konstanti.EndDate;
            if (dtFrom > dtTo)
            {
                MessageBox.Show("Началната дата не може да е преди крайната!", "Назначаване / уволняване",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            nuCollection.Dobavi(new NazUvoPeriod(dtFrom, dtTo));
            VisualizeYear();
            LoadLbPeriods();
        }

        private void bUvo_Click(object sender, EventArgs e)
        {
            // Unlike appointment, a dismissal may be open on both sides: NullDate at the start and
            // EndDate at the end.
            DateTime dtFrom = rbOtData.Checked ? dtpDateFrom.Value : Konstanti.NullDate;
            DateTime dtTo = rbDoData.Checked ? dtpDateTo.Value : Konstanti.EndDate;
            if (dtFrom > dtTo)
            {
                MessageBox.Show("Началната дата не може да е преди крайната!", "Назначаване / уволняване",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            nuCollection.DobaviUvolnenie(new NazUvoPeriod(dtFrom, dtTo));
            VisualizeYear();
            LoadLbPeriods();
        }

        /// <summary>
        /// Only refreshes the in-memory snapshot; nothing is written to the database here.
        /// </summary>
        private void bZapazi_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Периодите са променени.", "Назначаване / уволняване",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            tmpNuCollection = nuCollection.Clone();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Yes takes a new snapshot, Cancel keeps the form open, and No makes the snapshot the
        /// working collection so NuCollection returns it.
        /// </summary>
        private void FrmKadNazUvo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (nuCollection != tmpNuCollection)
            {
                DialogResult result = MessageBox.Show("Желаете ли да запазите направените промени?", "Назначаване / уволняване",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    MessageBox.Show("Периодите са променени.", "Назначаване / уволняване",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    tmpNuCollection = nuCollection.Clone();
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    nuCollection = tmpNuCollection;
                }
            }
        }

        /// <summary>
        /// With Custom format the picker shows the fixed "няма" text instead of a date. Long shows
        /// the full date again.
        /// </summary>
        private void rbOtBezData_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOtBezData.Checked)
            {
                dtpDateFrom.Format = DateTimePickerFormat.Custom;
            }
            else
            {
                dtpDateFrom.Format = DateTimePickerFormat.Long;
            }

        }
        private void rbDoBezData_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDoBezData.Checked)
            {
                dtpDateTo.Format = DateTimePickerFormat.Custom;
            }
            else
            {
                dtpDateTo.Format = DateTimePickerFormat.Long;
            }

        }
    }
}
