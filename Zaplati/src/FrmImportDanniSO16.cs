/*
 * Imports a working month's payroll inputs from Excel worksheets into the company database, using
 * two independent panels of one dialog. The left panel reads each employee's daily and night
 * hours, rates, and paid or unpaid leave periods. The right panel reads bonus, social and
 * holiday-hour amounts, plus a gross-pay figure from which a KTU value is derived. Each panel's
 * file button opens the workbook through Excel interop only to list its sheets; its import button
 * validates the inputs, saves them as defaults and hands a positional parameter array to
 * FrmInfoEkran, which runs ImportGrafik or ImportBtv with a BackgroundWorker for progress and
 * cancellation. Both import methods match sheet rows to employees by ЕГН in kadri for
 * Global.rabMesec, then insert or update schet_pera rows against that employee's schetovodna
 * records inside SQL transactions, while two nested settings classes keep the last choices under
 * their own section names for the Load handler to restore.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.ComponentModel;

using Zaplati.ZPClasses;
using Microsoft.Office.Interop.Excel;
using System.Threading;
using System.Globalization;
using Zaplati.ZPGlobal;
using Application = Microsoft.Office.Interop.Excel.Application;
using Global = Zaplati.ZPGlobal.Global;

namespace Zaplati
{
    /// <summary>
    /// Импорт на данни за дяновна и нощна ставка и неплатен и платен отпуск.
    /// </summary>
    public class FrmImportDanniSO16 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays null, because InitializeComponent creates nothing that is added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the schedule workbook path that bImportGr_Click passes as param[0]. The box is
        /// read-only, so its text can only come from the file dialog through bFileGrafik_Click.
        /// </summary>
        private System.Windows.Forms.TextBox eFileGrafik;
        /// <summary>
        /// Opens the file dialog and lists the chosen workbook's sheets into cbWorksheet.
        /// </summary>
        private System.Windows.Forms.Button bFileGrafik;
        /// <summary>
        /// Shared by both file buttons. Each handler reads FileName right after its own ShowDialog
        /// returns OK, and the filter offers .xls and .xlsx files.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog ofdExcel;
        /// <summary>
        /// Day-work item list. The selected Pero's peroId becomes param[2] of ImportGrafik.
        /// </summary>
        private System.Windows.Forms.ComboBox cbDnevni;
        /// <summary>
        /// Night-work item list. The selected Pero's peroId becomes param[3] of ImportGrafik.
        /// </summary>
        private System.Windows.Forms.ComboBox cbNostni;
        /// <summary>
        /// Paid-leave item list. Both peroId and kodPero of the selection are passed, as param[4]
        /// and param[5].
        /// </summary>
        private System.Windows.Forms.ComboBox cbPO;
        /// <summary>
        /// Last sheet row to import, inclusive. It must parse as an integer that is not below the
        /// first row.
        /// </summary>
        private System.Windows.Forms.TextBox eRedDoGr;
        /// <summary>
        /// First sheet row to import. It must parse as an integer of at least 1.
        /// </summary>
        private System.Windows.Forms.TextBox eRedOtGr;
        /// <summary>
        /// Column part of the daily-hours cell address. It is joined with the row number, so "D" at
        /// row 7 reads cell D7.
        /// </summary>
        private System.Windows.Forms.TextBox eColDnevni;
        /// <summary>
        /// Column part of the night-hours cell address, joined with each row number the same way.
        /// </summary>
        private System.Windows.Forms.TextBox eColNostni;
        private System.Windows.Forms.Button bImportGr;
        /// <summary>
        /// Column whose cells hold paid-leave day ranges of the working month, such as "3-5".
        /// </summary>
        private System.Windows.Forms.TextBox eColPO;
        /// <summary>
        /// Column of the daily rate. A rate that rounds to zero sends the row's daily hours to the
        /// base-salary item instead of the day item.
        /// </summary>
        private System.Windows.Forms.TextBox eColDnevnaSuma;
        /// <summary>
        /// Column of the night rate. When ckbFixNostna is checked, the box holds an amount instead
        /// of a column, and that amount is used for every row.
        /// </summary>
        private System.Windows.Forms.TextBox eColNostnaSuma;
        /// <summary>
        /// Sheet names of the schedule workbook, filled by bFileGrafik_Click. The chosen name
        /// selects the worksheet in ImportGrafik.
        /// </summary>
        private System.Windows.Forms.ComboBox cbWorksheet;
        /// <summary>
        /// Column of the employee ЕГН for the schedule import. Its displayed text is matched
        /// against k_egn.
        /// </summary>
        private System.Windows.Forms.TextBox eColEgnGr;
        /// <summary>
        /// Sets bit 2 of opts. With it, double2 of the night item takes the typed amount instead of
        /// the sheet's night-rate cell.
        /// </summary>
        private System.Windows.Forms.CheckBox ckbFixNostna;
        /// <summary>
        /// Sets bit 1 of opts. ImportGrafik stores it as int1 of the day item, 1 for checked and 0
        /// otherwise.
        /// </summary>
        private System.Windows.Forms.CheckBox ckbFixDnevna;
        /// <summary>
        /// Lists items of two types, and the selected Pero is passed whole so ImportBtv can branch
        /// on its tipPero. Unlike the other lists, it keeps the editable drop-down style.
        /// </summary>
        private System.Windows.Forms.ComboBox cbKTU;
        /// <summary>
        /// Holds the gross-pay workbook path that bImportBtv_Click passes as param[0] of ImportBtv.
        /// </summary>
        private System.Windows.Forms.TextBox eFileBTV;
        /// <summary>
        /// Opens the file dialog and lists the chosen workbook's sheets into cbWorksheet2.
        /// </summary>
        private System.Windows.Forms.Button bFileBTV;
        /// <summary>
        /// Column of unpaid-leave day ranges, read in the same form as the paid-leave column.
        /// </summary>
        private System.Windows.Forms.TextBox eColNO;
        /// <summary>
        /// Unpaid-leave item list. peroId and kodPero of the selection go to param[17] and
        /// param[18].
        /// </summary>
        private System.Windows.Forms.ComboBox cbNO;
        /// <summary>
        /// Bonus item list. The selected peroId becomes param[2] of ImportBtv.
        /// </summary>
        private System.Windows.Forms.ComboBox cbBonus;
        /// <summary>
        /// Social-expense item list. The selected peroId becomes param[3] of ImportBtv.
        /// </summary>
        private System.Windows.Forms.ComboBox cbSoc;
        /// <summary>
        /// Sheet names of the gross-pay workbook, filled by bFileBTV_Click.
        /// </summary>
        private System.Windows.Forms.ComboBox cbWorksheet2;
        /// <summary>
        /// Last row of the gross-pay import, inclusive.
        /// </summary>
        private System.Windows.Forms.TextBox eRedDoBtv;
        /// <summary>
        /// First row of the gross-pay import. It must be at least 1.
        /// </summary>
        private System.Windows.Forms.TextBox eRedOtBtv;
        /// <summary>
        /// Column of the gross-pay amount that the KTU pass compares with the computed fund total.
        /// </summary>
        private System.Windows.Forms.TextBox eColBtv;
        /// <summary>
        /// Column of the social-expense amounts written in the first pass of ImportBtv.
        /// </summary>
        private System.Windows.Forms.TextBox eColSoc;
        /// <summary>
        /// Column of the bonus amounts written in the first pass of ImportBtv.
        /// </summary>
        private System.Windows.Forms.TextBox eColBonus;
        /// <summary>
        /// Starts the gross-pay import after validation in bImportBtv_Click.
        /// </summary>
        private System.Windows.Forms.Button bImportBtv;
        /// <summary>
        /// Its Click is wired to bImportGr_Click, the same handler as bImportGr. Pressing it starts
        /// the schedule import with the left panel's values.
        /// </summary>
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Column of the employee ЕГН for the gross-pay import. All three passes of ImportBtv read
        /// it.
        /// </summary>
        private System.Windows.Forms.TextBox eColEgnBtv;
        /// <summary>
        /// Base-salary item list. The selected item receives the daily hours of rows without a
        /// daily rate, as param[20].
        /// </summary>
        private System.Windows.Forms.ComboBox cbOsnZap;
        /// <summary>
        /// Official-holiday item list. Its peroId is passed as param[11] of ImportBtv.
        /// </summary>
        private System.Windows.Forms.ComboBox cbIT;
        /// <summary>
        /// Column of hours worked on an official holiday.
        /// </summary>
        private System.Windows.Forms.TextBox eColIT;
        /// <summary>
        /// Settings of the left panel. FrmImportDanniSO16_Load copies them into the controls, and
        /// bImportGr_Click writes them back before importing.
        /// </summary>
        private NastroikiImportGrafikSO16 nastrGrafik;
        /// <summary>
        /// Settings of the right panel. They are restored on Load and written back by
        /// bImportBtv_Click.
        /// </summary>
        private NastroikiImportBtvSO16 nastrBtv;
		
        /// <summary>
        ///  Конструктор.
        /// </summary>
        public FrmImportDanniSO16()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //
            nastrGrafik = new NastroikiImportGrafikSO16();
            // The settings objects are created here so that the Load handler can read their
            // fields.
            nastrBtv = new NastroikiImportBtvSO16();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When called with disposing false, nothing but the base call runs, so no managed
            // object is touched.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call disposes the form's child controls and its window handle.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds two group boxes: the schedule import on the left and the gross-pay import on the
        /// right. Each has item lists, a file box with a browse button, a sheet list, a row range,
        /// column boxes and an import button. Labels and group boxes stay local because no handler
        /// reads them. The Click handlers and the Load handler are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label12;
            System.Windows.Forms.Label label18;
            System.Windows.Forms.Label label11;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.Label label13;
            System.Windows.Forms.Label label14;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Label label10;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label17;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label27;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label15;
            System.Windows.Forms.Label label21;
            System.Windows.Forms.Label label16;
            System.Windows.Forms.Label label28;
            System.Windows.Forms.Label label19;
            System.Windows.Forms.Label label20;
            System.Windows.Forms.Label label26;
            System.Windows.Forms.Label label22;
            System.Windows.Forms.Label label25;
            System.Windows.Forms.Label label23;
            System.Windows.Forms.Label label24;
            System.Windows.Forms.Label label29;
            System.Windows.Forms.Label label30;
            this.eFileGrafik = new System.Windows.Forms.TextBox();
            this.bFileGrafik = new System.Windows.Forms.Button();
            this.cbWorksheet = new System.Windows.Forms.ComboBox();
            this.ofdExcel = new System.Windows.Forms.OpenFileDialog();
            this.cbDnevni = new System.Windows.Forms.ComboBox();
            this.cbNostni = new System.Windows.Forms.ComboBox();
            this.cbPO = new System.Windows.Forms.ComboBox();
            this.eRedDoGr = new System.Windows.Forms.TextBox();
            this.eRedOtGr = new System.Windows.Forms.TextBox();
            this.eColDnevni = new System.Windows.Forms.TextBox();
            this.eColNostni = new System.Windows.Forms.TextBox();
            this.bImportGr = new System.Windows.Forms.Button();
            this.eColPO = new System.Windows.Forms.TextBox();
            this.eColDnevnaSuma = new System.Windows.Forms.TextBox();
            this.eColNostnaSuma = new System.Windows.Forms.TextBox();
            this.eColEgnGr = new System.Windows.Forms.TextBox();
            this.ckbFixNostna = new System.Windows.Forms.CheckBox();
            this.ckbFixDnevna = new System.Windows.Forms.CheckBox();
            this.cbKTU = new System.Windows.Forms.ComboBox();
            this.eFileBTV = new System.Windows.Forms.TextBox();
            this.bFileBTV = new System.Windows.Forms.Button();
            this.eColNO = new System.Windows.Forms.TextBox();
            this.cbNO = new System.Windows.Forms.ComboBox();
            this.cbBonus = new System.Windows.Forms.ComboBox();
            this.cbSoc = new System.Windows.Forms.ComboBox();
            this.cbWorksheet2 = new System.Windows.Forms.ComboBox();
            this.eRedDoBtv = new System.Windows.Forms.TextBox();
            this.eRedOtBtv = new System.Windows.Forms.TextBox();
            this.eColBtv = new System.Windows.Forms.TextBox();
            this.eColSoc = new System.Windows.Forms.TextBox();
            this.eColBonus = new System.Windows.Forms.TextBox();
            this.bImportBtv = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.eColEgnBtv = new System.Windows.Forms.TextBox();
            this.cbOsnZap = new System.Windows.Forms.ComboBox();
            this.cbIT = new System.Windows.Forms.ComboBox();
            this.eColIT = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label12 = new System.Windows.Forms.Label();
            label18 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label17 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label27 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label15 = new System.Windows.Forms.Label();
            label21 = new System.Windows.Forms.Label();
            label16 = new System.Windows.Forms.Label();
            label28 = new System.Windows.Forms.Label();
            label19 = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            label26 = new System.Windows.Forms.Label();
            label22 = new System.Windows.Forms.Label();
            label25 = new System.Windows.Forms.Label();
            label23 = new System.Windows.Forms.Label();
            label24 = new System.Windows.Forms.Label();
            label29 = new System.Windows.Forms.Label();
            label30 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 160);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(39, 13);
            label1.TabIndex = 0;
            label1.Text = "Файл:";
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            groupBox1.Controls.Add(this.ckbFixNostna);
            groupBox1.Controls.Add(this.ckbFixDnevna);
            groupBox1.Controls.Add(this.cbWorksheet);
            groupBox1.Controls.Add(label12);
            groupBox1.Controls.Add(this.bImportGr);
            groupBox1.Controls.Add(label18);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(this.eColEgnGr);
            groupBox1.Controls.Add(this.eColDnevnaSuma);
            groupBox1.Controls.Add(this.eColDnevni);
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(label14);
            groupBox1.Controls.Add(label9);
            groupBox1.Controls.Add(label10);
            groupBox1.Controls.Add(label6);
            groupBox1.Controls.Add(this.eColPO);
            groupBox1.Controls.Add(this.eColNO);
            groupBox1.Controls.Add(this.eColNostnaSuma);
            groupBox1.Controls.Add(this.eColNostni);
            groupBox1.Controls.Add(this.eRedDoGr);
            groupBox1.Controls.Add(this.eRedOtGr);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(this.cbNO);
            groupBox1.Controls.Add(label17);
            groupBox1.Controls.Add(this.cbPO);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(this.cbNostni);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(this.cbOsnZap);
            groupBox1.Controls.Add(label27);
            groupBox1.Controls.Add(this.cbDnevni);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(this.bFileGrafik);
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(this.eFileGrafik);
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(268, 364);
            groupBox1.TabIndex = 3;
            groupBox1.TabStop = false;
            groupBox1.Text = "Импорт на отработено време";
            // 
            // ckbFixNostna
            // 
            this.ckbFixNostna.AutoSize = true;
            this.ckbFixNostna.Location = new System.Drawing.Point(238, 289);
            this.ckbFixNostna.Name = "ckbFixNostna";
            this.ckbFixNostna.Size = new System.Drawing.Size(15, 14);
            this.ckbFixNostna.TabIndex = 15;
            this.ckbFixNostna.UseVisualStyleBackColor = true;
            // 
            // ckbFixDnevna
            // 
            this.ckbFixDnevna.AutoSize = true;
            this.ckbFixDnevna.Location = new System.Drawing.Point(151, 288);
            this.ckbFixDnevna.Name = "ckbFixDnevna";
            this.ckbFixDnevna.Size = new System.Drawing.Size(15, 14);
            this.ckbFixDnevna.TabIndex = 13;
            this.ckbFixDnevna.UseVisualStyleBackColor = true;
            // 
            // cbWorksheet
            // 
            this.cbWorksheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorksheet.FormattingEnabled = true;
            this.cbWorksheet.Location = new System.Drawing.Point(181, 184);
            this.cbWorksheet.Name = "cbWorksheet";
            this.cbWorksheet.Size = new System.Drawing.Size(81, 21);
            this.cbWorksheet.TabIndex = 7;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(6, 187);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(169, 13);
            label12.TabIndex = 11;
            label12.Text = "Страница, съдържаща данните:";
            // 
            // bImportGr
            // 
            this.bImportGr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bImportGr.Location = new System.Drawing.Point(187, 335);
            this.bImportGr.Name = "bImportGr";
            this.bImportGr.Size = new System.Drawing.Size(75, 23);
            this.bImportGr.TabIndex = 19;
            this.bImportGr.Text = "Импорт";
            this.bImportGr.UseVisualStyleBackColor = true;
            this.bImportGr.Click += new System.EventHandler(this.bImportGr_Click);
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(180, 312);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(37, 13);
            label18.TabIndex = 9;
            label18.Text = "непл.:";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(180, 266);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(43, 13);
            label11.TabIndex = 9;
            label11.Text = "нощна:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(180, 240);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(43, 13);
            label8.TabIndex = 9;
            label8.Text = "нощни:";
            // 
            // eColEgnGr
            // 
            this.eColEgnGr.Location = new System.Drawing.Point(142, 334);
            this.eColEgnGr.Name = "eColEgnGr";
            this.eColEgnGr.Size = new System.Drawing.Size(32, 20);
            this.eColEgnGr.TabIndex = 18;
            // 
            // eColDnevnaSuma
            // 
            this.eColDnevnaSuma.Location = new System.Drawing.Point(142, 263);
            this.eColDnevnaSuma.Name = "eColDnevnaSuma";
            this.eColDnevnaSuma.Size = new System.Drawing.Size(32, 20);
            this.eColDnevnaSuma.TabIndex = 12;
            // 
            // eColDnevni
            // 
            this.eColDnevni.Location = new System.Drawing.Point(142, 237);
            this.eColDnevni.Name = "eColDnevni";
            this.eColDnevni.Size = new System.Drawing.Size(32, 20);
            this.eColDnevni.TabIndex = 10;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(7, 337);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(128, 13);
            label13.TabIndex = 7;
            label13.Text = "Колона с данни за ЕГН:";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(6, 288);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(141, 13);
            label14.TabIndex = 7;
            label14.Text = "Фиксирани ставки (суми):";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(7, 311);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(127, 13);
            label9.TabIndex = 7;
            label9.Text = "Колона период пл. отп.:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(6, 266);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(124, 13);
            label10.TabIndex = 7;
            label10.Text = "Колона дневна ставка:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(6, 240);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(124, 13);
            label6.TabIndex = 7;
            label6.Text = "Колона дневни часове:";
            // 
            // eColPO
            // 
            this.eColPO.Location = new System.Drawing.Point(142, 308);
            this.eColPO.Name = "eColPO";
            this.eColPO.Size = new System.Drawing.Size(32, 20);
            this.eColPO.TabIndex = 16;
            // 
            // eColNO
            // 
            this.eColNO.Location = new System.Drawing.Point(229, 309);
            this.eColNO.Name = "eColNO";
            this.eColNO.Size = new System.Drawing.Size(33, 20);
            this.eColNO.TabIndex = 17;
            // 
            // eColNostnaSuma
            // 
            this.eColNostnaSuma.Location = new System.Drawing.Point(229, 263);
            this.eColNostnaSuma.Name = "eColNostnaSuma";
            this.eColNostnaSuma.Size = new System.Drawing.Size(33, 20);
            this.eColNostnaSuma.TabIndex = 14;
            // 
            // eColNostni
            // 
            this.eColNostni.Location = new System.Drawing.Point(229, 237);
            this.eColNostni.Name = "eColNostni";
            this.eColNostni.Size = new System.Drawing.Size(33, 20);
            this.eColNostni.TabIndex = 11;
            // 
            // eRedDoGr
            // 
            this.eRedDoGr.Location = new System.Drawing.Point(229, 211);
            this.eRedDoGr.Name = "eRedDoGr";
            this.eRedDoGr.Size = new System.Drawing.Size(33, 20);
            this.eRedDoGr.TabIndex = 9;
            // 
            // eRedOtGr
            // 
            this.eRedOtGr.Location = new System.Drawing.Point(142, 211);
            this.eRedOtGr.Name = "eRedOtGr";
            this.eRedOtGr.Size = new System.Drawing.Size(32, 20);
            this.eRedOtGr.TabIndex = 8;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(180, 214);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(43, 13);
            label7.TabIndex = 5;
            label7.Text = "до ред:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 214);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(130, 13);
            label5.TabIndex = 5;
            label5.Text = "Редове с данни - от ред:";
            // 
            // cbNO
            // 
            this.cbNO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNO.FormattingEnabled = true;
            this.cbNO.Location = new System.Drawing.Point(87, 126);
            this.cbNO.Name = "cbNO";
            this.cbNO.Size = new System.Drawing.Size(175, 21);
            this.cbNO.TabIndex = 4;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new System.Drawing.Point(6, 129);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(66, 13);
            label17.TabIndex = 3;
            label17.Text = "Перо непл.:";
            // 
            // cbPO
            // 
            this.cbPO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPO.FormattingEnabled = true;
            this.cbPO.Location = new System.Drawing.Point(87, 99);
            this.cbPO.Name = "cbPO";
            this.cbPO.Size = new System.Drawing.Size(175, 21);
            this.cbPO.TabIndex = 3;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(6, 102);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(77, 13);
            label4.TabIndex = 3;
            label4.Text = "Перо пл. отп.:";
            // 
            // cbNostni
            // 
            this.cbNostni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNostni.FormattingEnabled = true;
            this.cbNostni.Location = new System.Drawing.Point(87, 72);
            this.cbNostni.Name = "cbNostni";
            this.cbNostni.Size = new System.Drawing.Size(175, 21);
            this.cbNostni.TabIndex = 2;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(6, 75);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(72, 13);
            label3.TabIndex = 3;
            label3.Text = "Перо нощни:";
            // 
            // cbOsnZap
            // 
            this.cbOsnZap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOsnZap.FormattingEnabled = true;
            this.cbOsnZap.Location = new System.Drawing.Point(87, 18);
            this.cbOsnZap.Name = "cbOsnZap";
            this.cbOsnZap.Size = new System.Drawing.Size(175, 21);
            this.cbOsnZap.TabIndex = 0;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Location = new System.Drawing.Point(6, 21);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(80, 13);
            label27.TabIndex = 3;
            label27.Text = "Перо заплата:";
            // 
            // cbDnevni
            // 
            this.cbDnevni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDnevni.FormattingEnabled = true;
            this.cbDnevni.Location = new System.Drawing.Point(87, 45);
            this.cbDnevni.Name = "cbDnevni";
            this.cbDnevni.Size = new System.Drawing.Size(175, 21);
            this.cbDnevni.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 48);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(75, 13);
            label2.TabIndex = 3;
            label2.Text = "Перо дневни:";
            // 
            // bFileGrafik
            // 
            this.bFileGrafik.Location = new System.Drawing.Point(233, 153);
            this.bFileGrafik.Name = "bFileGrafik";
            this.bFileGrafik.Size = new System.Drawing.Size(29, 23);
            this.bFileGrafik.TabIndex = 6;
            this.bFileGrafik.Text = "...";
            this.bFileGrafik.UseVisualStyleBackColor = true;
            this.bFileGrafik.Click += new System.EventHandler(this.bFileGrafik_Click);
            // 
            // eFileGrafik
            // 
            this.eFileGrafik.Location = new System.Drawing.Point(51, 155);
            this.eFileGrafik.Name = "eFileGrafik";
            this.eFileGrafik.ReadOnly = true;
            this.eFileGrafik.Size = new System.Drawing.Size(176, 20);
            this.eFileGrafik.TabIndex = 5;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            groupBox2.Controls.Add(label15);
            groupBox2.Controls.Add(this.cbKTU);
            groupBox2.Controls.Add(this.cbWorksheet2);
            groupBox2.Controls.Add(label21);
            groupBox2.Controls.Add(this.bImportBtv);
            groupBox2.Controls.Add(this.button1);
            groupBox2.Controls.Add(this.eFileBTV);
            groupBox2.Controls.Add(label16);
            groupBox2.Controls.Add(this.eColEgnBtv);
            groupBox2.Controls.Add(this.bFileBTV);
            groupBox2.Controls.Add(this.cbBonus);
            groupBox2.Controls.Add(label19);
            groupBox2.Controls.Add(label28);
            groupBox2.Controls.Add(label29);
            groupBox2.Controls.Add(label20);
            groupBox2.Controls.Add(this.cbIT);
            groupBox2.Controls.Add(this.cbSoc);
            groupBox2.Controls.Add(this.eColIT);
            groupBox2.Controls.Add(this.eColBtv);
            groupBox2.Controls.Add(this.eColSoc);
            groupBox2.Controls.Add(this.eColBonus);
            groupBox2.Controls.Add(label30);
            groupBox2.Controls.Add(this.eRedDoBtv);
            groupBox2.Controls.Add(label26);
            groupBox2.Controls.Add(label22);
            groupBox2.Controls.Add(label25);
            groupBox2.Controls.Add(label23);
            groupBox2.Controls.Add(label24);
            groupBox2.Controls.Add(this.eRedOtBtv);
            groupBox2.Location = new System.Drawing.Point(286, 12);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(269, 364);
            groupBox2.TabIndex = 4;
            groupBox2.TabStop = false;
            groupBox2.Text = "Импорт на брутно възнаграждение";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(6, 22);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(76, 13);
            label15.TabIndex = 1;
            label15.Text = "Перо за КТУ:";
            // 
            // cbKTU
            // 
            this.cbKTU.FormattingEnabled = true;
            this.cbKTU.Location = new System.Drawing.Point(88, 19);
            this.cbKTU.Name = "cbKTU";
            this.cbKTU.Size = new System.Drawing.Size(175, 21);
            this.cbKTU.TabIndex = 0;
            // 
            // cbWorksheet2
            // 
            this.cbWorksheet2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWorksheet2.FormattingEnabled = true;
            this.cbWorksheet2.Location = new System.Drawing.Point(182, 157);
            this.cbWorksheet2.Name = "cbWorksheet2";
            this.cbWorksheet2.Size = new System.Drawing.Size(81, 21);
            this.cbWorksheet2.TabIndex = 5;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new System.Drawing.Point(7, 160);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(169, 13);
            label21.TabIndex = 11;
            label21.Text = "Страница, съдържаща данните:";
            // 
            // bImportBtv
            // 
            this.bImportBtv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bImportBtv.Location = new System.Drawing.Point(188, 335);
            this.bImportBtv.Name = "bImportBtv";
            this.bImportBtv.Size = new System.Drawing.Size(75, 23);
            this.bImportBtv.TabIndex = 13;
            this.bImportBtv.Text = "Импорт";
            this.bImportBtv.UseVisualStyleBackColor = true;
            this.bImportBtv.Click += new System.EventHandler(this.bImportBtv_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(188, 334);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 17;
            this.button1.Text = "Импорт";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.bImportGr_Click);
            // 
            // eFileBTV
            // 
            this.eFileBTV.Location = new System.Drawing.Point(52, 128);
            this.eFileBTV.Name = "eFileBTV";
            this.eFileBTV.ReadOnly = true;
            this.eFileBTV.Size = new System.Drawing.Size(176, 20);
            this.eFileBTV.TabIndex = 3;
            this.eFileBTV.TabStop = false;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(7, 131);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(39, 13);
            label16.TabIndex = 0;
            label16.Text = "Файл:";
            // 
            // eColEgnBtv
            // 
            this.eColEgnBtv.Location = new System.Drawing.Point(143, 334);
            this.eColEgnBtv.Name = "eColEgnBtv";
            this.eColEgnBtv.Size = new System.Drawing.Size(32, 20);
            this.eColEgnBtv.TabIndex = 12;
            // 
            // bFileBTV
            // 
            this.bFileBTV.Location = new System.Drawing.Point(234, 126);
            this.bFileBTV.Name = "bFileBTV";
            this.bFileBTV.Size = new System.Drawing.Size(29, 23);
            this.bFileBTV.TabIndex = 4;
            this.bFileBTV.Text = "...";
            this.bFileBTV.UseVisualStyleBackColor = true;
            this.bFileBTV.Click += new System.EventHandler(this.bFileBTV_Click);
            // 
            // cbBonus
            // 
            this.cbBonus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBonus.FormattingEnabled = true;
            this.cbBonus.Location = new System.Drawing.Point(88, 46);
            this.cbBonus.Name = "cbBonus";
            this.cbBonus.Size = new System.Drawing.Size(175, 21);
            this.cbBonus.TabIndex = 1;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new System.Drawing.Point(7, 49);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(68, 13);
            label19.TabIndex = 3;
            label19.Text = "Перо бонус:";
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Location = new System.Drawing.Point(6, 337);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(128, 13);
            label28.TabIndex = 7;
            label28.Text = "Колона с данни за ЕГН:";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new System.Drawing.Point(7, 76);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(60, 13);
            label20.TabIndex = 3;
            label20.Text = "Перо соц.:";
            // 
            // cbSoc
            // 
            this.cbSoc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSoc.FormattingEnabled = true;
            this.cbSoc.Location = new System.Drawing.Point(88, 73);
            this.cbSoc.Name = "cbSoc";
            this.cbSoc.Size = new System.Drawing.Size(175, 21);
            this.cbSoc.TabIndex = 2;
            // 
            // eColBtv
            // 
            this.eColBtv.Location = new System.Drawing.Point(230, 277);
            this.eColBtv.Name = "eColBtv";
            this.eColBtv.Size = new System.Drawing.Size(33, 20);
            this.eColBtv.TabIndex = 10;
            // 
            // eColSoc
            // 
            this.eColSoc.Location = new System.Drawing.Point(230, 244);
            this.eColSoc.Name = "eColSoc";
            this.eColSoc.Size = new System.Drawing.Size(33, 20);
            this.eColSoc.TabIndex = 9;
            // 
            // eColBonus
            // 
            this.eColBonus.Location = new System.Drawing.Point(230, 214);
            this.eColBonus.Name = "eColBonus";
            this.eColBonus.Size = new System.Drawing.Size(33, 20);
            this.eColBonus.TabIndex = 8;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new System.Drawing.Point(7, 280);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(140, 13);
            label26.TabIndex = 7;
            label26.Text = "Колона за сумата на БТВ:";
            // 
            // eRedDoBtv
            // 
            this.eRedDoBtv.Location = new System.Drawing.Point(230, 184);
            this.eRedDoBtv.Name = "eRedDoBtv";
            this.eRedDoBtv.Size = new System.Drawing.Size(33, 20);
            this.eRedDoBtv.TabIndex = 7;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new System.Drawing.Point(7, 187);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(130, 13);
            label22.TabIndex = 5;
            label22.Text = "Редове с данни - от ред:";
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new System.Drawing.Point(7, 247);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(166, 13);
            label25.TabIndex = 7;
            label25.Text = "Колона за сумите от социални:";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(181, 187);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(43, 13);
            label23.TabIndex = 5;
            label23.Text = "до ред:";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new System.Drawing.Point(7, 217);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(153, 13);
            label24.TabIndex = 7;
            label24.Text = "Колона за сумите от бонуси:";
            // 
            // eRedOtBtv
            // 
            this.eRedOtBtv.Location = new System.Drawing.Point(143, 184);
            this.eRedOtBtv.Name = "eRedOtBtv";
            this.eRedOtBtv.Size = new System.Drawing.Size(32, 20);
            this.eRedOtBtv.TabIndex = 6;
            // 
            // ofdExcel
            // 
            this.ofdExcel.Filter = "Excel 2003|*.xls|Excel 2007|*.xlsx";
            // 
            // cbIT
            // 
            this.cbIT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIT.FormattingEnabled = true;
            this.cbIT.Location = new System.Drawing.Point(88, 99);
            this.cbIT.Name = "cbIT";
            this.cbIT.Size = new System.Drawing.Size(175, 21);
            this.cbIT.TabIndex = 3;
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Location = new System.Drawing.Point(7, 102);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(65, 13);
            label29.TabIndex = 3;
            label29.Text = "Офиц. пр-к:";
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Location = new System.Drawing.Point(7, 311);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(182, 13);
            label30.TabIndex = 7;
            label30.Text = "Колона за часовете на офиц. пр-к:";
            // 
            // eColIT
            // 
            this.eColIT.Location = new System.Drawing.Point(230, 308);
            this.eColIT.Name = "eColIT";
            this.eColIT.Size = new System.Drawing.Size(33, 20);
            this.eColIT.TabIndex = 11;
            // 
            // FrmImportDanniSO16
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 388);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImportDanniSO16";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Импорт заплати за СО 16";
            this.Load += new System.EventHandler(this.FrmImportDanniSO16_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Fills each item list by item type, then reselects the saved choices by display text.
        /// FindStringExact returns -1 when a saved text is no longer listed, which leaves no
        /// selection so the import asks for one.
        /// </summary>
        private void FrmImportDanniSO16_Load(object sender, System.EventArgs e)
        {
            // Loads the full item collection once. Each list below is filled from the subset of
            // the given type or types.
            PeroCollection peraSO16 = new PeroCollection(TipPeroCollection.vsichki);
            // The base-salary list is filled from a single item type.
            peraSO16.PeraPoTip(TIP_PERO.t01_OZ1_TYPE).PopalniSpisak(cbOsnZap.Items);
            peraSO16.PeraPoTip(TIP_PERO.t36_ZARCHAS_TYPE).PopalniSpisak(cbDnevni.Items);
            peraSO16.PeraPoTip(TIP_PERO.t51_NT51_TYPE).PopalniSpisak(cbNostni.Items);
            peraSO16.PeraPoTip(TIP_PERO.t11_REDOTP_TYPE).PopalniSpisak(cbPO.Items);
            // The unpaid-leave list takes items of four different types, so the user may pick any
            // of them.
            peraSO16.PeraPoTip(TIP_PERO.t114_NPOL_TYPE, TIP_PERO.t115_NPOLTS_TYPE, TIP_PERO.t116_NPOR_TYPE, TIP_PERO.t117_NPORTS_TYPE).PopalniSpisak(cbNO.Items);

            // Reselection uses the stored display text. If an item is renamed, its saved choice
            // falls back to no selection.
            cbOsnZap.SelectedIndex = cbOsnZap.FindStringExact(nastrGrafik.sPeroZap);
            cbDnevni.SelectedIndex = cbDnevni.FindStringExact(nastrGrafik.sPeroDnevna);
            cbNostni.SelectedIndex = cbNostni.FindStringExact(nastrGrafik.sPeroNostna);
            cbPO.SelectedIndex = cbPO.FindStringExact(nastrGrafik.sPeroPO);
            cbNO.SelectedIndex = cbNO.FindStringExact(nastrGrafik.sPeroNO);
            // Column texts are restored exactly as stored, without any check against a sheet.
            eColDnevni.Text = nastrGrafik.colDnevni;
            eColNostni.Text = nastrGrafik.colNostni;
            eColPO.Text = nastrGrafik.colPO;
            eColNO.Text = nastrGrafik.colNO;
            eColDnevnaSuma.Text = nastrGrafik.colDnevnaStavka;
            eColNostnaSuma.Text = nastrGrafik.colNostnaStavka;
            eColEgnGr.Text = nastrGrafik.colEgn;
            // These restore the two check boxes from which bImportGr_Click builds the opts bits.
            ckbFixDnevna.Checked = nastrGrafik.fixDnevna;
            ckbFixNostna.Checked = nastrGrafik.fixNostna;
            //
            peraSO16.PeraPoTip(TIP_PERO.t18_PREMIA_TYPE).PopalniSpisak(cbBonus.Items);
            // This list holds both KTU item types; the type picked here decides how ImportBtv
            // computes the stored value.
            peraSO16.PeraPoTip(TIP_PERO.t38_KOROZ_TYPE, TIP_PERO.t18_PREMIA_TYPE).PopalniSpisak(cbKTU.Items);
            // The social list combines four item types. Whichever item is chosen gets the social
            // amount in double1.
            peraSO16.PeraPoTip(TIP_PERO.t70_NOFOOD_TYPE, TIP_PERO.t72_CBKO_TYPE, 
                TIP_PERO.t90_VAUCHER_TYPE, TIP_PERO.t73_VAUCHER_DEN).PopalniSpisak(cbSoc.Items);
            // The holiday list is filled from a single item type.
            peraSO16.PeraPoTip(TIP_PERO.t05_IZVTRUD_TYPE).PopalniSpisak(cbIT.Items);
            // Right-panel selections are restored the same way as the left ones, by exact display
            // text.
            cbBonus.SelectedIndex = cbBonus.FindStringExact(nastrBtv.sPeroBonus);
            cbKTU.SelectedIndex = cbKTU.FindStringExact(nastrBtv.sPeroKTU);
            cbSoc.SelectedIndex = cbSoc.FindStringExact(nastrBtv.sPeroSoc);
            cbIT.SelectedIndex = cbIT.FindStringExact(nastrBtv.sPeroIT);
            eColBonus.Text = nastrBtv.colBonus;
            eColSoc.Text = nastrBtv.colSoc;
            eColIT.Text = nastrBtv.colIT;
            eColBtv.Text = nastrBtv.colBTV;
            eColEgnBtv.Text = nastrBtv.colEgn;
        }

        /// <summary>
        /// Opens the workbook only to list its sheet names. The path is shown only once that
        /// succeeds and is cleared on error, so the import refuses to start without a readable
        /// file.
        /// </summary>
        private void bFileGrafik_Click(object sender, System.EventArgs e)
        {
            // Cancelling the dialog keeps the previous path and sheet list.
            if (ofdExcel.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                // The current culture is saved so that it can be put back after Excel is closed.
                CultureInfo currCulture = Thread.CurrentThread.CurrentCulture;
                // en-US is set before the Excel Application is created, so it applies to the
                // interop calls that follow.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Each click starts a separate Excel instance, which is closed again below.
                Application xls = new Application();
                // Opened with the same arguments as in ImportGrafik and ImportBtv. Only the sheet
                // names are read here, no cell data.
                Workbook book = (Workbook)(xls.Workbooks.Open(ofdExcel.FileName, 0, 
                    true, 5, "", "", true, XlPlatform.xlWindows, "", 
                    false, false, 0, false, 1, 0)); 
                // The list is cleared first, so sheet names from a previously chosen workbook do
                // not remain.
                cbWorksheet.Items.Clear();
                // Interop collections are 1-based, so the loop runs from 1 to Count inclusive.
                for (int i = 1; i <= book.Worksheets.Count; i++)
                    cbWorksheet.Items.Add(((Worksheet)book.Worksheets[i]).Name);
                // Alerts are switched off before Quit so that Excel does not stop to ask about
                // saving.
                xls.UserControl = false;
                xls.DisplayAlerts = false;
                // Quit ends this Excel instance. The workbook was opened read-only, so nothing is
                // written back.
                xls.Quit();
                Thread.CurrentThread.CurrentCulture = currCulture;
                eFileGrafik.Text = ofdExcel.FileName;
            }
            catch (Exception ex) 
            {
                MessageBox.Show(this, ex.Message, "Грешка при отваряне на файл", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                eFileGrafik.Text = "";
            }
        }

        /// <summary>
        /// Opens the workbook only to list its sheet names. The path is shown only once that
        /// succeeds and is cleared on error, so the import refuses to start without a readable
        /// file.
        /// </summary>
        private void bFileBTV_Click(object sender, System.EventArgs e)
        {
            // Mirrors bFileGrafik_Click step for step, but fills cbWorksheet2 and eFileBTV, so the
            // two panels can use different workbooks.
            if (ofdExcel.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                CultureInfo currCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");    
                Application xls = new Application();
                Workbook book = (Workbook)(xls.Workbooks.Open(ofdExcel.FileName, 0,
                    true, 5, "", "", true, XlPlatform.xlWindows, "",
                     false, false, 0, false, 1, 0)); 
                // Clearing here leaves the schedule panel's sheet list untouched.
                cbWorksheet2.Items.Clear();
                for (int i = 1; i <= book.Worksheets.Count; i++)
                    cbWorksheet2.Items.Add(((Worksheet)book.Worksheets[i]).Name);
                // UserControl and DisplayAlerts are set before Quit, as in bFileGrafik_Click.
                xls.UserControl = false;
                xls.DisplayAlerts = false;
                xls.Quit(); 
                Thread.CurrentThread.CurrentCulture = currCulture;
                eFileBTV.Text = ofdExcel.FileName;
            }
            catch (Exception ex) 
            {
                MessageBox.Show(this, ex.Message, "Грешка при отваряне на файл", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                eFileBTV.Text = "";
            }
        }

        /// <summary>
        /// Checks every selection, saves the choices as defaults, then runs ImportGrafik under
        /// FrmInfoEkran, which passes it the parameter array.
        /// </summary>
        private void bImportGr_Click(object sender, EventArgs e)
        {
            // Every check below shows a warning, focuses the control to correct and returns, so
            // nothing is saved or imported until all checks pass. The item lists are checked
            // first, then the file, sheet, row range and columns.
            if (cbOsnZap.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за основна заплата!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbOsnZap.Focus();
                return;
            }
            if (cbDnevni.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за дневната заработка!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbDnevni.Focus();
                return;
            }
            if (cbNostni.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за нощен труд!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbNostni.Focus();
                return;
            }
            if (cbPO.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за платен отпуск!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbPO.Focus();
                return;
            }
            if (cbNO.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за неплатен отпуск!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbNO.Focus();
                return;
            }
            // An empty path means no workbook has been read successfully, since the box cannot be
            // typed into.
            if (eFileGrafik.Text == "")
            {
                MessageBox.Show(this, "Не сте избрали файл, от който ще се импортират данните!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bFileGrafik.Focus();
                return;
            }
            // The sheet list is filled only from the workbook that was read, so a selection here
            // names one of its sheets.
            if (cbWorksheet.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали страницата, която съдържа данните за импорт!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbWorksheet.Focus();
                return;
            }
            int redOt, redDo;
            // redDo is parsed only after redOt passes, because || short-circuits. Example: from 5
            // to 3 is rejected, from 5 to 5 imports one row, and from 0 fails the lower bound.
            if (!int.TryParse(eRedOtGr.Text, out redOt) || redOt < 1 ||
                !int.TryParse(eRedDoGr.Text, out redDo) || redDo < redOt)
            {
                MessageBox.Show(this, "Не сте въвели или невалиден интервал редове от-до!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eRedOtGr.Focus();
                return;
            }
            // The column boxes are checked only for emptiness. Their text is used unchanged as the
            // column part of each cell address.
            if (eColDnevni.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща дневните часове!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColDnevni.Focus();
                return;
            }
            if (eColNostni.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща нощните часове!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColNostni.Focus();
                return;
            }
            if (eColDnevnaSuma.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната за дневната ставка!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColDnevnaSuma.Focus();
                return;
            }
            // The night-rate box must be filled in both modes: as a column, or as the fixed amount
            // when ckbFixNostna is checked.
            if (eColNostnaSuma.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната за нощната ставка!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColNostnaSuma.Focus();
                return;
            }
            if (eColPO.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща периода в платен отпуск!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColPO.Focus();
                return;
            }
            if (eColNO.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща периода в неплатен отпуск!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColNO.Focus();
                return;
            }
            if (eColEgnGr.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща егн-тата на служителите!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColEgnGr.Focus();
                return;
            }
            //
            int opts = 0;
            // opts is a bit mask: 1 marks a fixed daily rate and 2 a fixed night value. Example:
            // both boxes checked give 3.
            decimal suma = 0;
            // sumaNostna stays 0 unless the fixed night box is checked and its text parses.
            decimal sumaNostna = 0;
            // Bit 1 is only carried to ImportGrafik, which stores it as int1 of the daily item.
            if (ckbFixDnevna.Checked)
                opts |= 1;
            if (ckbFixNostna.Checked)
            {
                opts |= 2;
                // The fixed night value is parsed here with the user's culture, before
                // ImportGrafik switches to en-US.
                if (!decimal.TryParse(eColNostnaSuma.Text, out sumaNostna))
                {
                    MessageBox.Show(this, "При избрана фиксирана ностна ставка в полето за дневна ставка трябва да въведете сума!",
                        Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eColDnevnaSuma.Focus();
                    return;
                }
            }

            // The settings are saved before the import runs, so the choices are kept even if the
            // import fails.
            nastrGrafik.sPeroZap = cbOsnZap.Text;
            nastrGrafik.sPeroDnevna = cbDnevni.Text;
            nastrGrafik.sPeroNostna = cbNostni.Text;
            nastrGrafik.sPeroPO = cbPO.Text;
            nastrGrafik.sPeroNO = cbNO.Text;
            nastrGrafik.colDnevni = eColDnevni.Text;
            nastrGrafik.colNostni = eColNostni.Text;
            nastrGrafik.colPO = eColPO.Text;
            nastrGrafik.colNO = eColNO.Text;
            nastrGrafik.colDnevnaStavka = eColDnevnaSuma.Text;
            nastrGrafik.colNostnaStavka = eColNostnaSuma.Text;
            nastrGrafik.colEgn = eColEgnGr.Text;
            nastrGrafik.fixDnevna = ckbFixDnevna.Checked;
            nastrGrafik.fixNostna = ckbFixNostna.Checked;
            // Zapazvane is called on the Nastroiki base once every field has been set.
            nastrGrafik.Zapazvane();
            //
            SpravkaMetod ImportGrafikMetod = new SpravkaMetod(ImportGrafik);
            // ImportGrafik reads this array by position. Inserting an element shifts every index
            // after it.
            FrmInfoEkran frm = new FrmInfoEkran(this.Text, ImportGrafikMetod, new object[] {
                eFileGrafik.Text, cbWorksheet.Text, 
                ((Pero)cbDnevni.SelectedItem).peroId, ((Pero)cbNostni.SelectedItem).peroId, 
                ((Pero)cbPO.SelectedItem).peroId, ((Pero)cbPO.SelectedItem).kodPero,
                eColDnevni.Text, eColNostni.Text, eColDnevnaSuma.Text, eColNostnaSuma.Text, eColPO.Text,
                redOt, redDo, eColEgnGr.Text, opts, suma, sumaNostna,
                ((Pero)cbNO.SelectedItem).peroId, ((Pero)cbNO.SelectedItem).kodPero, eColNO.Text,
                ((Pero)cbOsnZap.SelectedItem).peroId },
                new string[] { "ЕГН:" });
            // The dialog is modal, so this form stays blocked while it is open.
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Imports hours, rates and leave periods for rows redOt to redDo of the chosen sheet into
        /// the working month, all in one transaction. Parameters are read by position and must
        /// match the array built in bImportGr_Click.
        /// </summary>
        private void ImportGrafik(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // param[0], the workbook path, is read directly in the Open call below.
            string workSheet = (string)param[1];
            // peroId values of the day and night items. Every write in this method is keyed by
            // pero_id and schet_id.
            int peroDnevni = (int)param[2];
            int peroNostni = (int)param[3];
            int peroPO = (int)param[4];
            // The paid-leave item code, passed to OpredeliDni for each paid-leave period.
            int kodPeroPO = (int)param[5];
            // Column letters for the day, night, day-rate, night-rate and paid-leave cells, in the
            // order of the array.
            string colDnevni = (string)param[6];
            string colNostni = (string)param[7];
            string colDnevnaSuma = (string)param[8];
            string colNostnaSuma = (string)param[9];
            string colPO = (string)param[10];
            // Inclusive row bounds, already checked by bImportGr_Click so that 1 <= redOt <=
            // redDo.
            int redOt = (int)param[11];
            int redDo = (int)param[12];
            string colEgn = (string)param[13];
            // opts is unpacked into the two flags. Example: 3 makes both true, and 2 makes only
            // fixNostna true.
            bool fixDnevna = ((int)param[14] & 1) > 0;
            bool fixNostna = ((int)param[14] & 2) > 0;
            // The fixed night amount, used only when fixNostna is true.
            decimal sumaNostna = (decimal)param[16];
            // The unpaid-leave item's peroId, used for its delete and inserts.
            int peroNO = (int)param[17];
            // The unpaid-leave item code from param[18], passed to OpredeliDni for unpaid periods.
            int kodOsnPeroNO = (int)param[18];
            string colNO = (string)param[19];
            // The base-salary item that receives the daily hours of rows without a daily rate.
            int peroZap = (int)param[20];
            //
            CultureInfo currCulture = Thread.CurrentThread.CurrentCulture;
            // The culture is en-US for the whole import. Decimals are formatted straight into SQL
            // text and need '.' as the separator, and Excel interop calls fail under some
            // non-English cultures. The previous culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");  
            // A fresh Excel instance for this run. Quit is called only after the commit below.
            Application xls = new Application();
            // The workbook is opened read-only, without updating links or adding it to the
            // recent-files list. The sheet is then looked up by the name picked in the form.
            Workbook book = (Workbook)(xls.Workbooks.Open((string)param[0], 0, true, 5, "", "", 
                true, XlPlatform.xlWindows, "", false, false, 
                0, false, 1, 0));           
            // The worksheet is looked up with the sheet name as the index, the name chosen in
            // cbWorksheet.
            Worksheet sheet = (Worksheet)book.Worksheets[workSheet];
            // The using block disposes the connection even when an exception leaves the method.
            using (SqlConnection con = new SqlConnection(Global.strPredprConn))
            {
                // trans stays null until the connection opens, so an early failure has no
                // transaction to undo.
                SqlTransaction trans = null;
                // cell holds the last address built, so the error title names the cell that was
                // being read when an exception occurred.
                string cell = "";
                try
                {
                    con.Open();
                    // One transaction covers every row, so the rows become permanent together at
                    // the commit.
                    trans = con.BeginTransaction("importGrafik");
                    // One command object is reused for every statement. Its text and parameters
                    // are reset before each use.
                    SqlCommand com = new SqlCommand();
                    // Every statement runs on this connection and inside the transaction.
                    com.Connection = con;
                    com.Transaction = trans;
                    // Progress payload with three slots. This method fills only slot 0, with the
                    // current ЕГН.
                    List<string> sArgs = new List<string>();
                    sArgs.Add("");
                    sArgs.Add("");
                    sArgs.Add("");
                    // Rows are read in sheet order from redOt to redDo inclusive.
                    for (int row = redOt; row <= redDo; row++)
                    {
                        if (worker.CancellationPending)
                        {
                            // Here a cancel only breaks out of the row loop, so the commit below
                            // still runs and rows processed before the cancel are kept.
                            e.Cancel = true;
                            break;
                        }
                        // The column text plus the row number gives the A1 address. Example:
                        // colEgn "B" at row 12 gives "B12".
                        cell = colEgn + row.ToString();
                        // Text returns the cell as displayed, so an ЕГН formatted with leading
                        // zeros keeps them, whereas Value2 would return a number. A null value is
                        // sent as DBNull, which matches no employee.
                        string strEgn = sheet.get_Range(cell, cell).Text as string;
                        // The same list instance is updated in place and reported for every row.
                        sArgs[0] = strEgn;
                        // Progress is the share of the row range processed so far. Example: for
                        // rows 5 to 14, row 5 reports 10 and row 14 reports 100.
                        worker.ReportProgress((int)((float)(row - redOt + 1) / (float)(redDo - redOt + 1) * 100), sArgs);
                        // The employee is looked up by ЕГН only among the kadri rows of the
                        // working month.
                        com.CommandText = string.Format("select kad_id from kadri where k_egn = @egn and k_data_promqna = '{0}'",
                            Global.rabMesec.ToString("MM-dd-yyyy"));
                        // Parameters are cleared before @egn is added, because the command object
                        // keeps them across statements.
                        com.Parameters.Clear();
                        com.Parameters.AddWithValue("@egn", (object)strEgn ?? DBNull.Value);
                        // kadrov keeps -1 only until a match is found. An unmatched row is skipped
                        // before kadrov is used.
                        int kadrov = -1;
                        // ExecuteScalar returns null when no kadri row matches, which leads to the
                        // skip below.
                        object obj = com.ExecuteScalar();
                        // Cleared again right away, so the format-built statements that follow run
                        // without a leftover @egn.
                        com.Parameters.Clear();
                        if (obj == null)
                        {
                            // The message is shown from the worker and blocks until the user
                            // closes it. The row is then skipped and the import continues.
                            MessageBox.Show("Не е открит служител с егн - " + strEgn + "!", "ImportGrafik",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        kadrov = Convert.ToInt32(obj);
                        // Built per employee. IsUvo is asked below about each record's do_data,
                        // and records for which it returns true are left out.
                        NazUvoPeriodCollection uvoP = new NazUvoPeriodCollection(kadrov);
                        //
                        com.CommandText = string.Format(
                            "select schet_id, do_data from schetovodna where kad_id = {0} and rab_mesec = '{1}' order by do_data desc",
                            kadrov, Global.rabMesec.ToString("MM-dd-yyyy"));
                        SqlDataReader dr = com.ExecuteReader();
                        // Keyed by do_data, with schet_id as the value.
                        Dictionary<DateTime, int> arrSchet = new Dictionary<DateTime, int>();
                        while (dr.Read())
                        {
                            // Two records with the same do_data would make Add throw and abort the
                            // whole import.
                            arrSchet.Add((DateTime)dr[1], (int)dr[0]);
                        }
                        // The reader is closed before the next command runs. A connection without
                        // multiple active result sets allows only one open reader.
                        dr.Close();
                        // Every record that IsUvo does not exclude receives the same row's hours,
                        // rates and leave. ImportBtv, by contrast, stops at the first such record.
                        foreach (KeyValuePair<DateTime, int> schet in arrSchet)
                        {
                            // IsUvo is asked with the record's do_data, the dictionary key.
                            if (uvoP.IsUvo(schet.Key)) continue;
                            cell = colDnevni + row.ToString(); 
                            // Convert.ToDecimal turns an empty cell into 0. Text that is not a
                            // number throws, and the error title shows the cell held in cell.
                            decimal brDnevni = Convert.ToDecimal(sheet.get_Range(cell, cell).Value2);
                            // The rate cell of the same row.
                            cell = colDnevnaSuma + row.ToString(); 
                            // The rate is kept raw so that the null and zero test below can choose
                            // the branch.
                            object obDnevna = sheet.get_Range(cell, cell).Value2;
                            // Convert.ToInt32 rounds to even, so a rate of 0.5 or less counts as
                            // zero and the row goes to the base-salary branch. Example: 0.5
                            // becomes 0, 0.6 becomes 1, 1.5 becomes 2.
                            if (obDnevna != null && Convert.ToInt32(obDnevna) != 0)
                            {
                                // The unrounded rate is stored. The rounding above only decides
                                // the branch.
                                decimal sumaDnevna = Convert.ToDecimal(obDnevna);
                                //
                                com.CommandText = string.Format("select id from schet_pera where pero_id = {0} and schet_id = {1}",
                                    peroDnevni, schet.Value);
                                // A missing item is inserted and an existing one is updated, so a
                                // re-import overwrites rather than duplicates. double1 holds the
                                // hours, double2 the rate and int1 the fixed flag.
                                if (com.ExecuteScalar() == null)
                                {
                                    // int1 is 1 when the daily rate is marked fixed and 0
                                    // otherwise. Decimals are formatted with '.' because the
                                    // culture is en-US.
                                    com.CommandText = string.Format("insert into schet_pera " +
                                        "(pero_id, schet_id, double1, double2, int1) " +
                                        "values ({0}, {1}, {2}, {3}, {4})",
                                        peroDnevni, schet.Value, brDnevni, sumaDnevna, fixDnevna ? 1 : 0);
                                    com.ExecuteNonQuery();
                                }
                                else
                                {
                                    // The update writes the same three fields as the insert.
                                    com.CommandText = string.Format("update schet_pera set " +
                                        "double1 = {0}, double2 = {1}, int1 = {2} where pero_id = {3} and schet_id = {4}",
                                        brDnevni, sumaDnevna, fixDnevna ? 1 : 0, peroDnevni, schet.Value);
                                    com.ExecuteNonQuery();
                                }
                                //
                                cell = colNostni + row.ToString();
                                // An empty night-hours cell stores 0 hours.
                                brDnevni = Convert.ToDecimal(sheet.get_Range(cell, cell).Value2);
                                cell = colNostnaSuma + row.ToString(); 
                                // With a fixed night rate, double2 takes sumaNostna, parsed from
                                // the night-rate box, instead of the night-rate cell.
                                if (fixNostna)
                                    sumaDnevna = sumaNostna;
                                else
                                    sumaDnevna = Convert.ToDecimal(sheet.get_Range(cell, cell).Value2);
                                //
                                com.CommandText = string.Format("select id from schet_pera where pero_id = {0} and schet_id = {1}",
                                    peroNostni, schet.Value);
                                // The night item gets double1 and double2 only. int1 is not
                                // written for it.
                                if (com.ExecuteScalar() == null)
                                {
                                    // A new night row stores the hours in double1 and the rate in
                                    // double2.
                                    com.CommandText = string.Format("insert into schet_pera " +
                                        "(pero_id, schet_id, double1, double2) " +
                                        "values ({0}, {1}, {2}, {3})",
                                        peroNostni, schet.Value, brDnevni, sumaDnevna);
                                    com.ExecuteNonQuery();
                                }
                                else
                                {
                                    com.CommandText = string.Format("update schet_pera set " +
                                        "double1 = {0}, double2 = {1} where pero_id = {2} and schet_id = {3}",
                                        brDnevni, sumaDnevna, peroNostni, schet.Value);
                                    com.ExecuteNonQuery();
                                }
                            }
                            else{
                                //
                                com.CommandText = string.Format("select id from schet_pera where pero_id = {0} and schet_id = {1}",
                                    peroZap, schet.Value);
                                // Without a daily rate, the daily hours go to the base-salary
                                // item. A new row gets 0 in double2 and int1; for an existing row
                                // only double1 changes.
                                if (com.ExecuteScalar() == null)
                                {
                                    com.CommandText = string.Format("insert into schet_pera " +
                                        "(pero_id, schet_id, double1, double2, int1) " +
                                        "values ({0}, {1}, {2}, {3}, {4})",
                                        peroZap, schet.Value, brDnevni, 0, 0);
                                    com.ExecuteNonQuery();
                                }
                                else
                                {
                                    com.CommandText = string.Format("update schet_pera set " +
                                        "double1 = {0} where pero_id = {1} and schet_id = {2}",
                                        brDnevni, peroZap, schet.Value);
                                    com.ExecuteNonQuery();
                                }
                            }
                            //
                            cell = colPO + row.ToString();
                            // An empty leave cell leaves the existing paid-leave items as they
                            // are; a filled one replaces them.
                            if (sheet.get_Range(cell, cell).Value2 != null)
                            {
                                // All paid-leave items on the employee's records for the month are
                                // deleted first, so the periods below replace earlier imports
                                // instead of adding to them.
                                com.CommandText = string.Format("delete from schet_pera where pero_id = {0} and " +
                                    "schet_id in (select schet_id from schetovodna where kad_id = {1} and rab_mesec = '{2}')",
                                    peroPO, kadrov, Global.rabMesec.ToString("MM-dd-yyyy"));
                                // The subquery scopes the delete by kad_id and rab_mesec. It
                                // therefore reaches every record of the employee for the month,
                                // not only schet.Value.
                                com.ExecuteNonQuery();
                                // The cell holds day ranges within the working month, separated by
                                // '/', ',' or ';'. Example: "3-5,10-12" gives days 3 to 5 and 10
                                // to 12. A single day must be written as "7-7", because "7" alone
                                // has no end and throws. A day outside the month also throws, and
                                // either case aborts the import before the commit.
                                string[] arrPeriods = sheet.get_Range(cell, cell).Value2.ToString().Split(new char[] { '/', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                                // For each period, a row is inserted, then the employee's k_otrd
                                // is recomputed and written back.
                                foreach (string per in arrPeriods)
                                {
                                    // Each period is split on '-', and any parts after the second
                                    // are ignored. Example: "3-5" gives from as day 3 and to as
                                    // day 5 of the working month.
                                    string[] arrDati = per.Split('-');
                                    // Both dates are built in the working month's year and month,
                                    // so from and to never leave that month.
                                    DateTime from = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, int.Parse(arrDati[0]));
                                    DateTime to = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, int.Parse(arrDati[1]));
                                    // arrSchet[schet.Key] is the current record's schet_id. A
                                    // period row stores the two dates in date2 and date3, 0 in
                                    // int1, 1 in int2, and the working month's year minus 3 in
                                    // int3.
                                    com.CommandText = "insert into schet_pera (pero_id, schet_id, date2, date3, int1, int2, int3) values " +
                                        string.Format("({0}, {1}, '{2}', '{3}', {4}, {5}, {6})", peroPO, arrSchet[schet.Key], from.ToString("MM-dd-yyyy"),
                                        to.ToString("MM-dd-yyyy"), 0, 1, Global.rabMesec.Year - 3);
                                    com.ExecuteNonQuery();
                                    //
                                    com.CommandText = string.Format("select k_otrd from kadri where kad_id = {0} and k_data_promqna = '{1}'",
                                        kadrov, Global.rabMesec.ToString("MM-dd-yyyy"));
                                    string Otrd = com.ExecuteScalar().ToString();
                                    // The calendar starts from the k_otrd text read just now.
                                    // Inside this transaction, each period therefore builds on the
                                    // result saved by the previous one.
                                    custKalendar.CustKalendar opredeli = new custKalendar.CustKalendar(Global.rabMesec, 1, Otrd);
                                    // OpredeliDni is given the period and the paid-leave item
                                    // code. MesecDni is read after it for the write-back.
                                    opredeli.OpredeliDni(from, to, kodPeroPO);
                                    // The result is written to every kadri row of the employee
                                    // from the working month up to the last day of the month of
                                    // from.
                                    com.CommandText = string.Format("update kadri set k_otrd = @otrd where kad_id = {0} and " +
                                        "k_data_promqna between '{1}' and '{2}'", kadrov, Global.rabMesec.ToString("MM-dd-yyyy"),
                                        new DateTime(from.Year, from.Month, DateTime.DaysInMonth(from.Year, from.Month)).ToString("MM-dd-yyyy"));
                                    // k_otrd is passed as a parameter rather than formatted into
                                    // the text.
                                    com.Parameters.AddWithValue("@otrd", Convert.ToString(opredeli.MesecDni));
                                    com.ExecuteNonQuery();
                                    // Cleared so that @otrd does not carry over into the next
                                    // statement.
                                    com.Parameters.Clear();
                                }
                            }
                            //
                            cell = colNO + row.ToString();
                            // Same rule as for paid leave: an empty cell leaves existing
                            // unpaid-leave items untouched.
                            if (sheet.get_Range(cell, cell).Value2 != null)
                            {
                                // Deletes the unpaid-leave items of every record of the employee
                                // for the month before the new periods are inserted.
                                com.CommandText = string.Format("delete from schet_pera where pero_id = {0} and " +
                                    "schet_id in (select schet_id from schetovodna where kad_id = {1} and rab_mesec = '{2}')",
                                    peroNO, kadrov, Global.rabMesec.ToString("MM-dd-yyyy"));
                                com.ExecuteNonQuery();
                                // The same separators and day-range form as the paid-leave cell.
                                string[] arrPeriods = sheet.get_Range(cell, cell).Value2.ToString().Split(new char[] { '/', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string per in arrPeriods)
                                {
                                    string[] arrDati = per.Split('-');
                                    DateTime from = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, int.Parse(arrDati[0]));
                                    DateTime to = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, int.Parse(arrDati[1]));
                                    // Unpaid-leave periods are stored with only the two dates.
                                    // Otherwise they follow the same delete, insert and calendar
                                    // steps as paid leave.
                                    com.CommandText = string.Format("insert into schet_pera (pero_id, schet_id, date2, date3) values " +
                                        "({0}, {1}, '{2}', '{3}')", peroNO, arrSchet[schet.Key], from.ToString("MM-dd-yyyy"),
                                        to.ToString("MM-dd-yyyy"));
                                    com.ExecuteNonQuery();
                                    //
                                    com.CommandText = string.Format("select k_otrd from kadri where kad_id = {0} and k_data_promqna = '{1}'",
                                        kadrov, Global.rabMesec.ToString("MM-dd-yyyy"));
                                    // Read again after the paid-leave updates of this record, so
                                    // unpaid periods build on the days already set for paid leave.
                                    string Otrd = com.ExecuteScalar().ToString();
                                    custKalendar.CustKalendar opredeli = new custKalendar.CustKalendar(Global.rabMesec, 1, Otrd);
                                    // The unpaid-leave code from param[18] is used here instead of
                                    // the paid-leave one.
                                    opredeli.OpredeliDni(from, to, kodOsnPeroNO);
                                    com.CommandText = string.Format("update kadri set k_otrd = @otrd where kad_id = {0} and " +
                                        "k_data_promqna between '{1}' and '{2}'", kadrov, Global.rabMesec.ToString("MM-dd-yyyy"),
                                        new DateTime(from.Year, from.Month, DateTime.DaysInMonth(from.Year, from.Month)).ToString("MM-dd-yyyy"));
                                    com.Parameters.AddWithValue("@otrd", Convert.ToString(opredeli.MesecDni));
                                    com.ExecuteNonQuery();
                                    com.Parameters.Clear();
                                }
                            }
                        }
                    }
                    // The commit comes before Excel is closed, so a failure while closing Excel
                    // does not undo the imported rows.
                    trans.Commit();
                    xls.UserControl = false; 
                    // Alerts are switched off before Quit so that Excel does not stop to ask about
                    // saving.
                    xls.DisplayAlerts = false; 
                    // Quit is reached only after a successful commit.
                    xls.Quit();
                }
                catch (Exception ex)
                {
                    // Any exception skips the commit. The transaction is then rolled back when the
                    // connection closes, so a failed run leaves no partial rows.
                    MessageBox.Show(ex.Message, "FrmImportDanniSO16::ImportGrafik, клетка: " + cell, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);                
                }
                finally
                {
                    con.Close();
					// Restored in finally, so every path through the try ends with the caller's
					// culture.
					Thread.CurrentThread.CurrentCulture = currCulture;
                }
            }
        }

        /// <summary>
        /// Validates the gross-pay panel, saves its choices and starts ImportBtv through
        /// FrmInfoEkran. Each failed check warns, focuses the control and returns before anything
        /// is saved. Item lists come first, then the file, sheet, rows and columns.
        /// </summary>
        private void bImportBtv_Click(object sender, EventArgs e)
        {
            if (cbKTU.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за КТУ!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbKTU.Focus();
                return;
            }
            if (cbBonus.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за бонус!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbBonus.Focus();
                return;
            }
            if (cbSoc.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за социални разходи!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbSoc.Focus();
                return;
            }
            if (cbIT.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали перо за официален празник!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbIT.Focus();
                return;
            }
            // An empty path means the gross-pay workbook has not been read successfully.
            if (eFileBTV.Text == "")
            {
                MessageBox.Show(this, "Не сте избрали файл, от който ще се импортират данните!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                bFileBTV.Focus();
                return;
            }
            if (cbWorksheet2.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали страницата, която съдържа данните за импорт!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbWorksheet2.Focus();
                return;
            }
            // The same short-circuit check as in the schedule panel: the first row must be at
            // least 1, and the last row not below it.
            int redOt, redDo;
            if (!int.TryParse(eRedOtBtv.Text, out redOt) || redOt < 1 ||
                !int.TryParse(eRedDoBtv.Text, out redDo) || redDo < redOt)
            {
                MessageBox.Show(this, "Не сте въвели или невалиден интервал редове от-до!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eRedOtBtv.Focus();
                return;
            }
            if (eColBonus.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща сумата от бонуси!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColBonus.Focus();
                return;
            }
            if (eColSoc.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща сумата от социални разходи!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColSoc.Focus();
                return;
            }
            if (eColIT.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща часовете, отработени на официален празник!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColIT.Focus();
                return;
            }
            // The BTV column feeds the KTU computation of the second pass, not the first pass.
            if (eColBtv.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща сумата на брутното трудово възнаграждение (БТВ)!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColBtv.Focus();
                return;
            }
            if (eColEgnBtv.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели коя е колоната, съдържаща егн-тата на служителите!",
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eColEgnBtv.Focus();
                return;
            }

            // The settings are saved before the import runs, so the choices are kept even if the
            // import fails.
            nastrBtv.colBonus = eColBonus.Text;
            nastrBtv.colBTV = eColBtv.Text;
            nastrBtv.colEgn = eColEgnBtv.Text;
            nastrBtv.colSoc = eColSoc.Text;
            nastrBtv.colIT = eColIT.Text;
            nastrBtv.sPeroBonus = cbBonus.Text;
            nastrBtv.sPeroKTU = cbKTU.Text;
            nastrBtv.sPeroSoc = cbSoc.Text;
            nastrBtv.sPeroIT = cbIT.Text;
            nastrBtv.Zapazvane();

            // Wraps ImportBtv in the worker delegate type that FrmInfoEkran runs.
            SpravkaMetod ImportBtvMetod = new SpravkaMetod(ImportBtv);
            // ImportBtv reads this array by position. The KTU item is passed as a whole Pero
            // because its type selects the KTU formula.
            FrmInfoEkran frm = new FrmInfoEkran(this.Text, ImportBtvMetod, new object[] {
                eFileBTV.Text, cbWorksheet2.Text, ((Pero)cbBonus.SelectedItem).peroId,
                ((Pero)cbSoc.SelectedItem).peroId, (Pero)cbKTU.SelectedItem, eColBonus.Text, eColSoc.Text,
                eColBtv.Text, redOt, redDo, eColEgnBtv.Text, ((Pero)cbIT.SelectedItem).peroId, eColIT.Text },
                new string[] { "Операция", "ЕГН:" });
            frm.ShowDialog(this);
        }

        /// <summary>
        /// Runs three passes over the same rows. The first writes bonus, social and holiday amounts
        /// in one transaction. The second computes a KTU value per employee. The third writes those
        /// values in a second transaction.
        /// </summary>
        private void ImportBtv(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            string workSheet = (string)param[1];
            int peroBonus = (int)param[2];
            int peroSoc = (int)param[3];
            // The whole Pero is kept, so both peroId for the writes and tipPero for the formula
            // are at hand.
            Pero peroKTU = (Pero)param[4];
            string colBonus = (string)param[5];
            string colSoc = (string)param[6];
            string colBtv = (string)param[7];
            int redOt = (int)param[8];
            int redDo = (int)param[9];
            string colEgn = (string)param[10];
            // param[11], the peroId of the item chosen in cbIT.
            int kodPeroIT = (int)param[11];
            string colIT = (string)param[12];
            //
            CultureInfo currCulture = Thread.CurrentThread.CurrentCulture;
            // en-US keeps '.' in the decimals and doubles formatted into SQL text. The previous
            // culture comes back in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // These dictionaries carry results between passes: ЕГН to kad_id, kad_id to the record
            // that was written, and kad_id to the KTU value.
            Dictionary<string, int> arrKad = new Dictionary<string, int>();
            // arrSh.Add throws if a kad_id is added a second time.
            Dictionary<int, int> arrSh = new Dictionary<int, int>();
            Dictionary<int, decimal> arrKTU = new Dictionary<int, decimal>();
            using (SqlConnection con = new SqlConnection(Global.strPredprConn))
            {
                // One variable serves both transactions. It is reassigned before the third pass.
                SqlTransaction trans = null;
                // cell names the last address built, including addresses from the later passes.
                string cell = "";
                try
                {
                    // Excel is opened inside the try, so a file or sheet that cannot be opened is
                    // reported by the same error message.
                    Application xls = new Application();
                    Workbook book = (Workbook)(xls.Workbooks.Open((string)param[0], 0, true, 5, "", "",
                        true, XlPlatform.xlWindows, "", false, false, 0, false, 1, 0));
                    Worksheet sheet = (Worksheet)book.Worksheets[workSheet];
                    // The connection is opened only after Excel has opened the workbook and found
                    // the sheet.
                    con.Open();
                    trans = con.BeginTransaction("importBTV1");
                    SqlCommand com = new SqlCommand();
                    com.Connection = con;
                    com.Transaction = trans;
                    // Slot 0 holds the phase label, which changes before each pass, and slot 1
                    // holds the current ЕГН.
                    List<string> sArgs = new List<string>();
                    sArgs.Add("Въвеждане бонуси и соц.");
                    sArgs.Add("");
                    sArgs.Add("");
                    // First pass: match each ЕГН, record the target schetovodna record, and write
                    // the bonus, social and holiday values.
                    for (int row = redOt; row <= redDo; row++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            // Returning inside the try still runs finally. The uncommitted
                            // transaction is rolled back when the connection closes, so a cancel
                            // in this pass saves none of its rows.
                            return;
                        }
                        int kadrov = -1;
                        cell = colEgn + row.ToString();
                        string strEgn = sheet.get_Range(cell, cell).Text as string;
                        sArgs[1] = strEgn;
                        // Progress restarts from the first row in each pass, using the same
                        // formula as ImportGrafik.
                        worker.ReportProgress((int)((float)(row - redOt + 1) / (float)(redDo - redOt + 1) * 100), sArgs);
                        // The same lookup by ЕГН and working month as in ImportGrafik.
                        com.CommandText = string.Format("select kad_id from kadri where k_egn = @egn and k_data_promqna = '{0}'",
                            Global.rabMesec.ToString("MM-dd-yyyy"));
                        com.Parameters.Clear();
                        com.Parameters.AddWithValue("@egn", (object)strEgn ?? DBNull.Value);
                        object obj = com.ExecuteScalar();
                        com.Parameters.Clear();
                        // An unmatched ЕГН is reported here and never enters arrKad, so the later
                        // passes skip that row.
                        if (obj == null)
                        {
                            MessageBox.Show("Не е открит служител с егн - " + strEgn + "!", "ImportBTV",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            continue;
                        }
                        kadrov = Convert.ToInt32(obj);
                        // Each ЕГН may appear only once in the row range. A repeat makes Add
                        // throw, and the catch ends the import before the first pass is committed.
                        arrKad.Add(strEgn, kadrov);
                        // Used with IsUvo to pass over excluded records, as in ImportGrafik.
                        NazUvoPeriodCollection uvoP = new NazUvoPeriodCollection(kadrov);
                        //
                        com.CommandText = string.Format(
                            "select schet_id, do_data from schetovodna where kad_id = {0} and rab_mesec = '{1}' order by do_data desc",
                            kadrov, Global.rabMesec.ToString("MM-dd-yyyy"));
                        SqlDataReader dr = com.ExecuteReader();
                        Dictionary<DateTime, int> arrSchet = new Dictionary<DateTime, int>();
                        while (dr.Read())
                        {
                            arrSchet.Add((DateTime)dr[1], (int)dr[0]);
                        }
                        // Closed before the writes below reuse the connection.
                        dr.Close();
                        foreach (KeyValuePair<DateTime, int> schet in arrSchet)
                        {
                            if (uvoP.IsUvo(schet.Key)) continue;
                            // arrSh keeps the one record that received this row's values, and the
                            // KTU pass writes to that same record. If IsUvo excludes every record,
                            // the employee has no entry here and gets no KTU.
                            arrSh.Add(kadrov, schet.Value);
                            cell = colBonus + row.ToString();
                            // An empty bonus cell leaves any existing bonus item as it is.
                            if (sheet.get_Range(cell, cell).Value2 != null)
                            {
                                com.CommandText = string.Format("select id from schet_pera where pero_id = {0} and schet_id = {1}",
                                    peroBonus, schet.Value);
                                if (com.ExecuteScalar() == null)
                                {
                                    // The cell is read again inside the statement.
                                    // Convert.ToDecimal parses text under en-US, and a number is
                                    // converted directly.
                                    com.CommandText = string.Format("insert into schet_pera (pero_id, schet_id, double1) values ({0}, {1}, {2})",
                                        peroBonus, schet.Value, Convert.ToDecimal(sheet.get_Range(cell, cell).Value2));
                                    com.ExecuteNonQuery();
                                }
                                else
                                {
                                    com.CommandText = string.Format("update schet_pera set double1 = {0} where pero_id = {1} and schet_id = {2}",
                                        Convert.ToDecimal(sheet.get_Range(cell, cell).Value2), peroBonus, schet.Value);
                                    com.ExecuteNonQuery();
                                }
                            }
                            //
                            cell = colSoc + row.ToString();
                            // The same insert-or-update rule for the social amount, stored in
                            // double1.
                            if (sheet.get_Range(cell, cell).Value2 != null)
                            {
                                com.CommandText = string.Format("select id from schet_pera where pero_id = {0} and schet_id = {1}",
                                    peroSoc, schet.Value);
                                if (com.ExecuteScalar() == null)
                                {
                                    com.CommandText = string.Format("insert into schet_pera (pero_id, schet_id, double1) values ({0}, {1}, {2})",
                                        peroSoc, schet.Value, Convert.ToDecimal(sheet.get_Range(cell, cell).Value2));
                                    com.ExecuteNonQuery();
                                }
                                else
                                {
                                    com.CommandText = string.Format("update schet_pera set double1 = {0} where pero_id = {1} and schet_id = {2}",
                                        Convert.ToDecimal(sheet.get_Range(cell, cell).Value2), peroSoc, schet.Value);
                                    com.ExecuteNonQuery();
                                }
                            }
                            //
                            cell = colIT + row.ToString();
                            // Holiday hours are written only when the cell is filled.
                            if (sheet.get_Range(cell, cell).Value2 != null)
                            {
                                com.CommandText = string.Format("select id from schet_pera where pero_id = {0} and schet_id = {1}",
                                    kodPeroIT, schet.Value);
                                if (com.ExecuteScalar() == null)
                                {
                                    // Holiday hours are stored in double1 as a double, with the
                                    // constants 100 in double2 and 2 in int1. The update writes
                                    // the same constants, so a re-import resets both fields.
                                    com.CommandText = string.Format("insert into schet_pera (pero_id, schet_id, double1, double2, int1) " +
                                        "values ({0}, {1}, {2}, {3}, {4})",
                                        kodPeroIT, schet.Value, Convert.ToDouble(sheet.get_Range(cell, cell).Value2), 100, 2);
                                    com.ExecuteNonQuery();
                                }
                                else
                                {
                                    com.CommandText = string.Format("update schet_pera set double1 = {0}, double2 = {1}, int1 = {2} " +
                                        "where pero_id = {3} and schet_id = {4}",
                                        Convert.ToDouble(sheet.get_Range(cell, cell).Value2), 100, 2, kodPeroIT, schet.Value);
                                    com.ExecuteNonQuery();
                                }
                            }
                            // Only the first record not excluded by IsUvo receives the values. The
                            // query returns records with the latest do_data first.
                            break;
                        }
                    }
                    // The first pass is committed before the computation pass. Bonus, social and
                    // holiday rows therefore stay saved even if a later pass fails or is
                    // cancelled.
                    trans.Commit();
                    sArgs[0] = "Изчисляване на ФРЗ:";
                    // Second pass: read the gross pay, compute each employee's fund total and
                    // derive the KTU value into arrKTU. Nothing is written to the database in this
                    // pass.
                    for (int row = redOt; row <= redDo; row++)
                    {
                        // A cancel here returns after the first transaction was committed. The
                        // first pass's writes stay, and no KTU is written.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        int kadrov = -1;
                        decimal ktu = 1;
                        cell = colEgn + row.ToString();
                        // The ЕГН is read again from the sheet, so it is matched against arrKad by
                        // the same Text value that the first pass stored.
                        string strEgn = sheet.get_Range(cell, cell).Text as string;
                        // Rows whose ЕГН was not matched in the first pass are skipped quietly
                        // here, because the first pass already reported them. A null Text is
                        // excluded before the dictionary lookup.
                        if (strEgn != null && arrKad.ContainsKey(strEgn))
                        {
                            kadrov = arrKad[strEgn];
                            sArgs[1] = strEgn;
                            worker.ReportProgress((int)((float)(row - redOt + 1) / (float)(redDo - redOt + 1) * 100), sArgs);
                            cell = colBtv + row.ToString();
                            // An empty BTV cell converts to 0, so frz becomes the negative of
                            // fFrzSuma.
                            decimal Btv = Convert.ToDecimal(sheet.get_Range(cell, cell).Value2);
                            // Built for kadrov and the working month, so the records are the same
                            // month's records that the first pass wrote to.
                            SchetovodnaCollection spSchetDnev = new SchetovodnaCollection(kadrov, Global.rabMesec, false);
                            // This takes the last record in the collection. For an employee with
                            // no record for the month the index is -1; the exception lands in the
                            // outer catch and ends the remaining passes.
                            Schetovodna schObsD = spSchetDnev[spSchetDnev.Count - 1].SazdaiObsta();
                            // The KTU item goes to IztriiPoStoinost before SmetniSumi runs. The
                            // order matters because SmetniSumi produces the fFrzSuma the new KTU
                            // is derived from.
                            schObsD.pera.IztriiPoStoinost(peroKTU);
                            schObsD.SmetniSumi();
                            // The KTU basis is the gross pay from the sheet minus the fund total
                            // computed for the employee's latest record. Example: Btv 1500.00 and
                            // fFrzSuma 1200.00 give frz 300.00.
                            decimal frz = Btv - schObsD.fFrzSuma;
                            // A negative difference means the computed fund already exceeds the
                            // sheet amount, and such an employee gets no KTU. The warning is shown
                            // only when the sheet amount is above 0.01, so rows with an empty or
                            // zero BTV cell are skipped without a message.
                            if (frz < 0)
                            {
                                if (Btv > 0.01M)
                                {
                                    MessageBox.Show("ФРЗ сумата на служител с егн " + strEgn + " е по-голяма от сумата в клетка " +
                                        cell + "!", "ImportBTV", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                // A skipped employee gets no arrKTU entry, so the write pass
                                // leaves their KTU item unchanged.
                                continue;
                            }
                            // The type of the chosen KTU item decides what is stored. For
                            // the t38 type it is a coefficient relative to a base item. For any
                            // other type it is the raw difference frz.
                            if (peroKTU.tipPero == TIP_PERO.t38_KOROZ_TYPE)
                            {
                                // The base item is searched in a fixed order: t36,
                                // t37, t10, t01, then t02, and the
                                // first one present is used. Changing the order changes which
                                // amount the coefficient is measured against.
                                Pero peroPoHispolz = schObsD.pera[TIP_PERO.t36_ZARCHAS_TYPE];
                                if (peroPoHispolz == null)
                                {
                                    peroPoHispolz = schObsD.pera[TIP_PERO.t37_ZARDNI_TYPE];
                                }
                                if (peroPoHispolz == null)
                                {
                                    peroPoHispolz = schObsD.pera[TIP_PERO.t10_ZAR_TYPE];
                                }
                                if (peroPoHispolz == null)
                                {
                                    peroPoHispolz = schObsD.pera[TIP_PERO.t01_OZ1_TYPE];
                                }
                                if (peroPoHispolz == null)
                                {
                                    peroPoHispolz = schObsD.pera[TIP_PERO.t02_OZ2_TYPE];
                                }
                                if (peroPoHispolz == null)
                                {
                                    // When no base item is found, the employee gets a warning and
                                    // no arrKTU entry, so the write pass leaves their KTU item as
                                    // it was.
                                    MessageBox.Show("В счетоводната информация на служител с егн " + strEgn + 
                                        " не е открито перо от тип 1, 2, 36, 37 или 10!", "ImportBtv",
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    // When the base amount is zero or negative, the division is
                                    // skipped and ktu keeps its starting value of 1.
                                    if (peroPoHispolz.sumaPero > 0)
                                    {
                                        // The coefficient is frz divided by the base item's
                                        // amount, rounded to three places with halves away from
                                        // zero, plus one. Example: frz 300 and sumaPero 1000 give
                                        // 0.3 + 1 = 1.3. Example: frz 250 and sumaPero 3000 give
                                        // 0.0833, rounded to 0.083, so ktu is 1.083.
                                        ktu = Math.Round(frz/peroPoHispolz.sumaPero, 3,
                                            MidpointRounding.AwayFromZero) + 1;
                                    }
                                    // A t38 employee with a base item always gets an entry, either
                                    // the computed coefficient or 1.
                                    arrKTU.Add(kadrov, ktu);
                                }
                            }
                            else
                            {
                                // Example: Btv 1500.00 and fFrzSuma 1450.00 store 50.00 as the KTU
                                // amount.
                                arrKTU.Add(kadrov, frz);
                            }
                        }
                    }
                    sArgs[0] = "Запис КТУ:";
                    // A second transaction covers the KTU writes. A failure or cancel from here on
                    // rolls back only these writes when the connection closes.
                    trans = con.BeginTransaction("importBTV2");
                    // The command must be bound to the new transaction. A command on a connection
                    // with a pending local transaction cannot run without it.
                    com.Transaction = trans;
                    // Third pass: write the arrKTU values to the records saved in arrSh, again by
                    // insert or update.
                    for (int row = redOt; row <= redDo; row++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        int kadrov = -1;
                        // peroSchet becomes the record that the first pass wrote to for this
                        // employee.
                        int peroSchet = -1;
                        cell = colEgn + row.ToString();
                        string strEgn = sheet.get_Range(cell, cell).Text as string;
                        // The same ЕГН guard as in the second pass.
                        if (strEgn != null && arrKad.ContainsKey(strEgn))
                        {
                            kadrov = arrKad[strEgn];
                            // Only employees with both a target record in arrSh and a computed
                            // value in arrKTU get a KTU row.
                            if (arrSh.ContainsKey(kadrov) && arrKTU.ContainsKey(kadrov))
                            {
                                peroSchet = arrSh[kadrov];
                                sArgs[1] = strEgn;
                                worker.ReportProgress((int)((float)(row - redOt + 1) / (float)(redDo - redOt + 1) * 100), sArgs);
                                com.CommandText = string.Format("select id from schet_pera where pero_id = {0} and schet_id = {1}",
                                    peroKTU.peroId, peroSchet);
                                // Insert or update keeps one KTU item per record, so a re-import
                                // overwrites the value.
                                if (com.ExecuteScalar() == null)
                                {
                                    // double1 holds the KTU value: a coefficient for a t38 item,
                                    // the raw difference otherwise.
                                    com.CommandText = string.Format("insert into schet_pera (pero_id, schet_id, double1) values ({0}, {1}, {2})",
                                        peroKTU.peroId, peroSchet, arrKTU[kadrov]);
                                    com.ExecuteNonQuery();
                                }
                                else
                                {
                                    com.CommandText = string.Format("update schet_pera set double1 = {0} where pero_id = {1} and schet_id = {2}",
                                        arrKTU[kadrov], peroKTU.peroId, peroSchet);
                                    com.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    // Commits only the KTU writes. The first pass was committed earlier.
                    trans.Commit();
                    xls.UserControl = false;
                    xls.DisplayAlerts = false;
                    // Excel quits only after both commits.
                    xls.Quit();
                }
                catch (Exception ex)
                {
                    // The error title carries the last cell address, which may come from any of
                    // the three passes.
                    MessageBox.Show(ex.Message, "FrmImportDanniSO16::ImportBTV, клетка: " + cell, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Closing here ends whichever transaction is still pending.
                    con.Close();
                    Thread.CurrentThread.CurrentCulture = currCulture;
                }
            }
        }
    
        /// <summary>
        /// Първоначални настройки за импорт на данни за графика
        /// </summary>
        private class NastroikiImportGrafikSO16 : Nastroiki
        {
            /// <summary>
            /// Перо основна заплата
            /// </summary>
            public string sPeroZap;
            /// <summary>
            /// Перо за дневен труд
            /// </summary>
            public string sPeroDnevna;
            /// <summary>
            /// Перо за нощен труд
            /// </summary>
            public string sPeroNostna;
            /// <summary>
            /// Перо за платен отпуск
            /// </summary>
            public string sPeroPO;
            /// <summary>
            /// Перо за неплатен отпуск
            /// </summary>
            public string sPeroNO;
            /// <summary>
            /// Колона за данни за дневен труд
            /// </summary>
            public string colDnevni;
            /// <summary>
            /// Колона за данни за нощен труд
            /// </summary>
            public string colNostni;
            /// <summary>
            /// Колона за данни за платен отпуск
            /// </summary>
            public string colPO;
            /// <summary>
            /// Колона за данни за неплатен отпуск
            /// </summary>
            public string colNO;
            /// <summary>
            /// Колона за данни за дневна ставка
            /// </summary>
            public string colDnevnaStavka;
            /// <summary>
            /// Колона за данни за нощна ставка
            /// </summary>
            public string colNostnaStavka;
            /// <summary>
            /// Колона за данни за егн-то на служителя
            /// </summary>
            public string colEgn;
            /// <summary>
            /// Дали дневната ставка е фиксирана
            /// </summary>
            public bool fixDnevna;
            /// <summary>
            /// Дали нощната ставка е фиксирана
            /// </summary>
            public bool fixNostna;

            /// <summary>
            /// The body is empty. The section name, loading and saving come from the overrides
            /// below on the Nastroiki base.
            /// </summary>
            internal NastroikiImportGrafikSO16() { }

            /// <summary>
            /// Зарежда настройки за импорт на данни за графика
            /// </summary>
            protected override void ZarediNastroiki()
            {
                // A null config means no section has been saved yet. All texts then start empty
                // and both flags start off.
                if (config == null)
                {
                    // Първоначално стойности на променливите
                    sPeroZap = sPeroDnevna = sPeroNostna = sPeroPO = sPeroNO = "";
                    colDnevni = colNostni = colPO = colNO = colDnevnaStavka = colNostnaStavka = colEgn = "";
                    fixDnevna = fixNostna = false;
                    // Returns before config is read, since config is null in this branch.
                    return;
                }
                // Once a section exists, every key read here must be in it. ZapazvaneNastroiki
                // always writes all of them.
                sPeroZap = config.Stoinosti["sPeroZap"].Value;
                sPeroDnevna = config.Stoinosti["sPeroDnevna"].Value;
                sPeroNostna = config.Stoinosti["sPeroNostna"].Value;
                sPeroPO = config.Stoinosti["sPeroPO"].Value;
                sPeroNO = config.Stoinosti["sPeroNO"].Value;
                colDnevni = config.Stoinosti["colDnevni"].Value;
                colNostni = config.Stoinosti["colNostni"].Value;
                colPO = config.Stoinosti["colPO"].Value;
                colNO = config.Stoinosti["colNO"].Value;
                colDnevnaStavka = config.Stoinosti["colDnevnaStavka"].Value;
                colNostnaStavka = config.Stoinosti["colNostnaStavka"].Value;
                colEgn = config.Stoinosti["colEgn"].Value;
                // The flags are stored as "1" or "0"; any other text reads as false.
                fixDnevna = config.Stoinosti["fixDnevna"].Value == "1";
                fixNostna = config.Stoinosti["fixNostna"].Value == "1";
            }

            /// <summary>
            /// Запазва настройки за импорт на данни за графика
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                // Each key is added when missing and updated otherwise, so the first save creates
                // every key.
                if (config.Stoinosti["sPeroZap"] == null)
                {
                    // On the first save, the key is added with the current value.
                    config.Stoinosti.Add("sPeroZap", sPeroZap);
                }
                else
                {
                    // An existing key is overwritten in place, so each save replaces the stored
                    // value.
                    config.Stoinosti["sPeroZap"].Value = sPeroZap;
                }
                if (config.Stoinosti["sPeroPO"] == null)
                {
                    config.Stoinosti.Add("sPeroPO", sPeroPO);
                }
                else
                {
                    config.Stoinosti["sPeroPO"].Value = sPeroPO;
                }
                if (config.Stoinosti["sPeroNO"] == null)
                {
                    config.Stoinosti.Add("sPeroNO", sPeroNO);
                }
                else
                {
                    config.Stoinosti["sPeroNO"].Value = sPeroNO;
                }
                if (config.Stoinosti["sPeroDnevna"] == null)
                {
                    config.Stoinosti.Add("sPeroDnevna", sPeroDnevna);
                }
                else
                {
                    config.Stoinosti["sPeroDnevna"].Value = sPeroDnevna;
                }
                if (config.Stoinosti["sPeroNostna"] == null)
                {
                    config.Stoinosti.Add("sPeroNostna", sPeroNostna);
                }
                else
                {
                    config.Stoinosti["sPeroNostna"].Value = sPeroNostna;
                }
                if (config.Stoinosti["colDnevni"] == null)
                {
                    config.Stoinosti.Add("colDnevni", colDnevni);
                }
                else
                {
                    config.Stoinosti["colDnevni"].Value = colDnevni;
                }
                if (config.Stoinosti["colNostni"] == null)
                {
                    config.Stoinosti.Add("colNostni", colNostni);
                }
                else
                {
                    config.Stoinosti["colNostni"].Value = colNostni;
                }
                if (config.Stoinosti["colPO"] == null)
                {
                    config.Stoinosti.Add("colPO", colPO);
                }
                else
                {
                    config.Stoinosti["colPO"].Value = colPO;
                }
                if (config.Stoinosti["colNO"] == null)
                {
                    config.Stoinosti.Add("colNO", colNO);
                }
                else
                {
                    config.Stoinosti["colNO"].Value = colNO;
                }
                if (config.Stoinosti["colDnevnaStavka"] == null)
                {
                    config.Stoinosti.Add("colDnevnaStavka", colDnevnaStavka);
                }
                else
                {
                    config.Stoinosti["colDnevnaStavka"].Value = colDnevnaStavka;
                }
                if (config.Stoinosti["colNostnaStavka"] == null)
                {
                    config.Stoinosti.Add("colNostnaStavka", colNostnaStavka);
                }
                else
                {
                    config.Stoinosti["colNostnaStavka"].Value = colNostnaStavka;
                }
                if (config.Stoinosti["colEgn"] == null)
                {
                    config.Stoinosti.Add("colEgn", colEgn);
                }
                else
                {
                    config.Stoinosti["colEgn"].Value = colEgn;
                }
                // Flags are stored as "1" or "0", the form that ZarediNastroiki reads back.
                if (config.Stoinosti["fixDnevna"] == null)
                {
                    config.Stoinosti.Add("fixDnevna", fixDnevna ? "1" : "0");
                }
                else
                {
                    config.Stoinosti["fixDnevna"].Value = fixDnevna ? "1" : "0";
                }
                if (config.Stoinosti["fixNostna"] == null)
                {
                    config.Stoinosti.Add("fixNostna", fixNostna ? "1" : "0");
                }
                else
                {
                    config.Stoinosti["fixNostna"].Value = fixNostna ? "1" : "0";
                }
            }

            /// <summary>
            /// Задава името на секцията
            /// </summary>
            protected override void SetSectionName()
            {
                // The section name keys the stored settings, and renaming it loses the saved
                // choices.
                this.sectionName = "ImportGrafikSO16";
            }
        }
    
        /// <summary>
        /// Първоначални настройки за импорт на данни за бонус, ктуи и брутно възнаграждение
        /// </summary>
        private class NastroikiImportBtvSO16 : Nastroiki
        {
            /// <summary>
            /// Перо за КТУ
            /// </summary>
            public string sPeroKTU;
            /// <summary>
            /// Перо за бонус
            /// </summary>
            public string sPeroBonus;
            /// <summary>
            /// Перо за социални
            /// </summary>
            public string sPeroSoc;
            /// <summary>
            /// Перо за официален празник
            /// </summary>
            public string sPeroIT;
            /// <summary>
            /// Колона за сумата на бонуси
            /// </summary>
            public string colBonus;
            /// <summary>
            /// Колона за сумата за социални
            /// </summary>
            public string colSoc;
            /// <summary>
            /// Колона за сумата за БТВ
            /// </summary>
            public string colBTV;
            /// <summary>
            /// Колона за часовете, отработени на официален празник
            /// </summary>
            public string colIT;
            /// <summary>
            /// Колона за егн-то на служителя
            /// </summary>
            public string colEgn;

            /// <summary>
            /// The body is empty, as in NastroikiImportGrafikSO16. The overrides below supply the
            /// section name, loading and saving.
            /// </summary>
            internal NastroikiImportBtvSO16() { }

            /// <summary>
            /// Зарежда настройките за импорт на данни за бонус, ктуи и брутно възнаграждение
            /// </summary>
            protected override void ZarediNastroiki()
            {
                // A null config means no section has been saved yet, and all texts start empty.
                if (config == null)
                {
                    // Първоначални настройки
                    sPeroKTU = sPeroBonus = sPeroSoc = sPeroIT = "";
                    colBonus = colBTV = colSoc = colEgn = colIT = "";
                    // Returns before config is read, since config is null in this branch.
                    return;
                }
                // Once a section exists, every key read here must be in it. ZapazvaneNastroiki
                // always writes all of them.
                sPeroSoc = config.Stoinosti["sPeroSoc"].Value;
                sPeroIT = config.Stoinosti["sPeroIT"].Value;
                sPeroKTU = config.Stoinosti["sPeroKTU"].Value;
                sPeroBonus = config.Stoinosti["sPeroBonus"].Value;
                colSoc = config.Stoinosti["colSoc"].Value;
                colBTV = config.Stoinosti["colBTV"].Value;
                colBonus = config.Stoinosti["colBonus"].Value;
                colIT = config.Stoinosti["colIT"].Value;
                colEgn = config.Stoinosti["colEgn"].Value;
            }

            /// <summary>
            /// Запазва настройки за импорт на данни за бонус, ктуи и брутно възнаграждение
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                // Each key is added when missing and updated otherwise, so the first save creates
                // every key.
                if (config.Stoinosti["sPeroBonus"] == null)
                {
                    config.Stoinosti.Add("sPeroBonus", sPeroBonus);
                }
                else
                {
                    config.Stoinosti["sPeroBonus"].Value = sPeroBonus;
                }
                if (config.Stoinosti["sPeroKTU"] == null)
                {
                    config.Stoinosti.Add("sPeroKTU", sPeroKTU);
                }
                else
                {
                    config.Stoinosti["sPeroKTU"].Value = sPeroKTU;
                }
                if (config.Stoinosti["sPeroSoc"] == null)
                {
                    config.Stoinosti.Add("sPeroSoc", sPeroSoc);
                }
                else
                {
                    config.Stoinosti["sPeroSoc"].Value = sPeroSoc;
                }
                if (config.Stoinosti["sPeroIT"] == null)
                {
                    config.Stoinosti.Add("sPeroIT", sPeroIT);
                }
                else
                {
                    config.Stoinosti["sPeroIT"].Value = sPeroIT;
                }
                if (config.Stoinosti["colBonus"] == null)
                {
                    config.Stoinosti.Add("colBonus", colBonus);
                }
                else
                {
                    config.Stoinosti["colBonus"].Value = colBonus;
                }
                // Keys are looked up by name, so the order of these blocks does not matter.
                if (config.Stoinosti["colBTV"] == null)
                {
                    config.Stoinosti.Add("colBTV", colBTV);
                }
                else
                {
                    config.Stoinosti["colBTV"].Value = colBTV;
                }
                if (config.Stoinosti["colSoc"] == null)
                {
                    config.Stoinosti.Add("colSoc", colSoc);
                }
                else
                {
                    config.Stoinosti["colSoc"].Value = colSoc;
                }
                if (config.Stoinosti["colIT"] == null)
                {
                    config.Stoinosti.Add("colIT", colIT);
                }
                else
                {
                    config.Stoinosti["colIT"].Value = colIT;
                }
                if (config.Stoinosti["colEgn"] == null)
                {
                    config.Stoinosti.Add("colEgn", colEgn);
                }
                else
                {
                    config.Stoinosti["colEgn"].Value = colEgn;
                }
            }

            /// <summary>
            /// Задава името на секцията
            /// </summary>
            protected override void SetSectionName()
            {
                // The section name keys the stored settings, and renaming it loses the saved
                // choices.
                this.sectionName = "ImportBtvSO16";
            }
        }
    }
}
