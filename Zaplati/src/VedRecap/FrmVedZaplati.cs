/*
 * Collects payroll report options for a department and the working month, and turns them into a
 * text report or an Excel sheet. Settings load through NastroikiVedZap when the dialog is created
 * and are saved back when OK is pressed. bOK_Click then builds the employee list and an option bit
 * mask, and runs Vedomost or VedomostPodrobna in a FrmInfoEkran progress dialog. Afterwards it
 * opens the written report in a FrmDocument whose MDI parent is the dialog's owner. Vedomost
 * writes a title, a header, one block per employee and a totals footer, and then optionally marks
 * the month paid or accrued in the database. The writers share the page counters red and
 * redove_str, so each block's line count must be added before the next block decides whether a
 * form feed is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;

using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.VedRecap
{
    /// <summary>
    /// A modal options dialog. Its Owner becomes the MDI parent of the report window, and the
    /// dialog closes with OK only when no check in bOK_Click sets DialogResult back to None.
    /// </summary>
    public class FrmVedZaplati : Form
    {
        /// <summary>
        /// Set only by radioButtonTipVed_CheckedChanged and passed to Vedomost as param[2]. The
        /// detailed type 5 never reaches Vedomost, because bOK_Click sends that choice to
        /// VedomostPodrobna instead.
        /// </summary>
        private int iTip;  // 0, 1, 2, 3, 4, 5 - pulna, fish, kratka, doplashtane, dogovorna, podrobna
        /// <summary>
        /// The default payment date shown in eData. Load sets it, and every change of report type
        /// writes it back into the box, except for a top-up, which shows today.
        /// </summary>
        private DateTime dataPoslednaVed;
        /// <summary>
        /// red counts lines already used on the current printed page, and redove_str is the page
        /// length in lines. Every writer adds what it emits so that page breaks land correctly.
        /// </summary>
        private volatile int red;
        /// <summary>
        /// Set once in Load from the printer settings. VedomostPodrobna may lower it for the rest
        /// of the run, so the value that a later writer sees is not always the printer default.
        /// </summary>
        private volatile int redove_str;
        /// <summary>
        /// Created in the constructor and read by Load. bOK_Click writes the UI state back into it,
        /// and bLSPoleta_Click replaces its extra-field dictionary.
        /// </summary>
        private NastroikiVedZap nastr;

        #region Задължителни действия от Visual Studio

        private IContainer components;
        private Button bZatvori;
        private Button bOK;
        private RadioButton rbPodrobna;
        private RadioButton rbDogovor;
        private RadioButton rbDopl;
        private RadioButton rbKratka;
        private RadioButton rbFishove;
        private RadioButton rbPalna;
        private TextBox eZveno;
        private TextBox eData;
        private CheckBox ckbEmail;
        private CheckBox ckbKasovo;
        private CheckBox ckbRabotodatel;
        private RadioButton rbChetene;
        private RadioButton rbSmqtane;
        private TextBox eRazredka;
        private CheckBox ckbNachisleni;
        private CheckBox ckbIzplateni;
        private HelpProvider hlpVedZaplati;
        private Button bHelp;
        private RadioButton rbSlNo;
        private RadioButton rbEGN;
        private ComboBox cbSortirane;
        private Button bLSPoleta;
        private CheckBox ckbPokajiStaj;

        /// <summary>
        /// The designer controls are built first, because the field assignments and settings that
        /// follow are read by the Load handler, which runs after the constructor.
        /// </summary>
        public FrmVedZaplati()
        {
            InitializeComponent();
            this.iTip = 0;
            // Doplastane.InitSumatori runs once per dialog with the working month, before any
            // report can be started from it.
            Zaplati.VedRecap.Doplastane.InitSumatori(Global.rabMesec);
            // Load reads the fields of this settings object, so it must exist before the form is
            // shown.
            this.nastr = new NastroikiVedZap();
        }

        /// <summary>
        /// Only the designer container is disposed here. The settings object and the report windows
        /// opened from this dialog are not owned through components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer layout. The six report radios share panel2, so exactly one of them is
        /// checked, and each one calls radioButtonTipVed_CheckedChanged. The 1-pixel panels are
        /// separator lines. eRazredka allows one character, so typed spacing is a single character
        /// and bOK_Click only has to reject non-digits and 7 to 9. Full is the default report, and
        /// Recompute and service number are the default radios.
        /// </summary>
        private void InitializeComponent()
        {
            this.bLSPoleta = new Button();
            this.cbSortirane = new ComboBox();
            this.rbSlNo = new RadioButton();
            this.rbEGN = new RadioButton();
            this.ckbIzplateni = new CheckBox();
            this.ckbNachisleni = new CheckBox();
            this.eRazredka = new TextBox();
            this.rbChetene = new RadioButton();
            this.rbSmqtane = new RadioButton();
            this.ckbEmail = new CheckBox();
            this.ckbKasovo = new CheckBox();
            this.ckbRabotodatel = new CheckBox();
            this.eData = new TextBox();
            this.rbPodrobna = new RadioButton();
            this.rbDogovor = new RadioButton();
            this.rbDopl = new RadioButton();
            this.rbKratka = new RadioButton();
            this.rbFishove = new RadioButton();
            this.rbPalna = new RadioButton();
            this.eZveno = new TextBox();
            this.bZatvori = new Button();
            this.bOK = new Button();
            this.hlpVedZaplati = new HelpProvider();
            this.bHelp = new Button();
            this.ckbPokajiStaj = new CheckBox();
            Panel panel1 = new Panel();
            Label label7 = new Label();
            Panel panel11 = new Panel();
            Label label6 = new Label();
            Panel panel10 = new Panel();
            Label label5 = new Label();
            Panel panel8 = new Panel();
            Label label4 = new Label();
            Panel panel2 = new Panel();
            Panel panel4 = new Panel();
            Panel panel3 = new Panel();
            Label label2 = new Label();
            Panel panel9 = new Panel();
            Panel panel7 = new Panel();
            Panel panel6 = new Panel();
            Panel panel5 = new Panel();
            Label label3 = new Label();
            Label label1 = new Label();
            panel1.SuspendLayout();
            panel10.SuspendLayout();
            panel8.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();

            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.BorderStyle = BorderStyle.Fixed3D;
            panel1.Controls.Add(this.ckbPokajiStaj);
            panel1.Controls.Add(this.bLSPoleta);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(panel11);
            panel1.Controls.Add(this.cbSortirane);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(panel10);
            panel1.Controls.Add(this.ckbIzplateni);
            panel1.Controls.Add(this.ckbNachisleni);
            panel1.Controls.Add(this.eRazredka);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(panel8);
            panel1.Controls.Add(this.ckbEmail);
            panel1.Controls.Add(this.ckbKasovo);
            panel1.Controls.Add(this.ckbRabotodatel);
            panel1.Controls.Add(this.eData);
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(panel9);
            panel1.Controls.Add(panel7);
            panel1.Controls.Add(panel6);
            panel1.Controls.Add(panel5);
            panel1.Controls.Add(this.eZveno);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(label1);
            panel1.Location = new Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(262, 300);
            panel1.TabIndex = 0;

            this.bLSPoleta.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bLSPoleta.Location = new Point(215, 270);
            this.bLSPoleta.Name = "bLSPoleta";
            this.bLSPoleta.Size = new Size(40, 23);
            this.bLSPoleta.TabIndex = 20;
            this.bLSPoleta.Text = "...";
            this.bLSPoleta.TextAlign = ContentAlignment.TopCenter;
            this.bLSPoleta.UseVisualStyleBackColor = true;
            this.bLSPoleta.Click += new EventHandler(this.bLSPoleta_Click);

            label7.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            label7.AutoSize = true;
            label7.Location = new Point(3, 275);
            label7.Name = "label7";
            label7.Size = new Size(206, 13);
            label7.TabIndex = 19;
            label7.Text = "Допълнителни полета от Личен картон";

            panel11.BorderStyle = BorderStyle.FixedSingle;
            panel11.Location = new Point(0, 251);
            panel11.Name = "panel11";
            panel11.Size = new Size(262, 1);
            panel11.TabIndex = 7;

            this.cbSortirane.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSortirane.FormattingEnabled = true;
            this.cbSortirane.Items.AddRange(new object[] { "Сл. №", "Име", "ЕГН", "Проект" });
            this.cbSortirane.Location = new Point(73, 161);
            this.cbSortirane.Name = "cbSortirane";
            this.cbSortirane.Size = new Size(63, 21);
            this.cbSortirane.TabIndex = 18;

            label6.AutoSize = true;
            label6.Location = new Point(3, 164);
            label6.Name = "label6";
            label6.Size = new Size(64, 13);
            label6.TabIndex = 17;
            label6.Text = "Сортиране:";

            panel10.BorderStyle = BorderStyle.FixedSingle;
            panel10.Controls.Add(this.rbSlNo);
            panel10.Controls.Add(this.rbEGN);
            panel10.Location = new Point(142, 165);
            panel10.Name = "panel10";
            panel10.Size = new Size(118, 24);
            panel10.TabIndex = 16;

            this.rbSlNo.AutoSize = true;
            this.rbSlNo.Checked = true;
            this.rbSlNo.Location = new Point(66, 2);
            this.rbSlNo.Name = "rbSlNo";
            this.rbSlNo.Size = new Size(52, 17);
            this.rbSlNo.TabIndex = 1;
            this.rbSlNo.TabStop = true;
            this.rbSlNo.Text = "Сл.№";
            this.rbSlNo.UseVisualStyleBackColor = true;

            this.rbEGN.AutoSize = true;
            this.rbEGN.Location = new Point(14, 3);
            this.rbEGN.Name = "rbEGN";
            this.rbEGN.Size = new Size(46, 17);
            this.rbEGN.TabIndex = 0;
            this.rbEGN.Text = "ЕГН";
            this.rbEGN.UseVisualStyleBackColor = true;

            this.ckbIzplateni.AutoSize = true;
            this.ckbIzplateni.Location = new Point(3, 88);
            this.ckbIzplateni.Name = "ckbIzplateni";
            this.ckbIzplateni.Size = new Size(55, 17);
            this.ckbIzplateni.TabIndex = 6;
            this.ckbIzplateni.Text = "Изпл.";
            this.ckbIzplateni.UseVisualStyleBackColor = true;
            this.ckbIzplateni.CheckedChanged += new EventHandler(this.ckbIzplateni_CheckedChanged);

            this.ckbNachisleni.AutoSize = true;
            this.ckbNachisleni.Location = new Point(70, 88);
            this.ckbNachisleni.Name = "ckbNachisleni";
            this.ckbNachisleni.Size = new Size(66, 17);
            this.ckbNachisleni.TabIndex = 5;
            this.ckbNachisleni.Text = "Начисл.";
            this.ckbNachisleni.UseVisualStyleBackColor = true;
            this.ckbNachisleni.CheckedChanged += new EventHandler(this.ckbNachisleni_CheckedChanged);

            this.eRazredka.Location = new Point(68, 225);
            this.eRazredka.MaxLength = 1;
            this.eRazredka.Name = "eRazredka";
            this.eRazredka.Size = new Size(26, 20);
            this.eRazredka.TabIndex = 15;
            this.eRazredka.Text = "0";

            label5.AutoSize = true;
            label5.Location = new Point(3, 228);
            label5.Name = "label5";
            label5.Size = new Size(59, 13);
            label5.TabIndex = 14;
            label5.Text = "Разредка:";

            panel8.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel8.BorderStyle = BorderStyle.FixedSingle;
            panel8.Controls.Add(this.rbChetene);
            panel8.Controls.Add(this.rbSmqtane);
            panel8.Controls.Add(label4);
            panel8.Location = new Point(142, 188);
            panel8.Name = "panel8";
            panel8.Size = new Size(118, 64);
            panel8.TabIndex = 13;

            this.rbChetene.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rbChetene.AutoSize = true;
            this.rbChetene.Location = new Point(14, 37);
            this.rbChetene.Name = "rbChetene";
            this.rbChetene.Size = new Size(95, 17);
            this.rbChetene.TabIndex = 2;
            this.rbChetene.Text = "Четене от БД";
            this.rbChetene.UseVisualStyleBackColor = true;

            this.rbSmqtane.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.rbSmqtane.AutoSize = true;
            this.rbSmqtane.Checked = true;
            this.rbSmqtane.Location = new Point(14, 16);
            this.rbSmqtane.Name = "rbSmqtane";
            this.rbSmqtane.Size = new Size(92, 17);
            this.rbSmqtane.TabIndex = 1;
            this.rbSmqtane.TabStop = true;
            this.rbSmqtane.Text = "Изчисляване";
            this.rbSmqtane.UseVisualStyleBackColor = true;

            label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label4.AutoSize = true;
            label4.Location = new Point(3, 0);
            label4.Name = "label4";
            label4.Size = new Size(60, 13);
            label4.TabIndex = 0;
            label4.Text = "Операция:";

            this.ckbEmail.AutoSize = true;
            this.ckbEmail.Location = new Point(3, 195);
            this.ckbEmail.Name = "ckbEmail";
            this.ckbEmail.Size = new Size(107, 17);
            this.ckbEmail.TabIndex = 12;
            this.ckbEmail.Text = "За e-mail клиент";
            this.ckbEmail.UseVisualStyleBackColor = true;

            this.ckbKasovo.AutoSize = true;
            this.ckbKasovo.Location = new Point(3, 138);
            this.ckbKasovo.Name = "ckbKasovo";
            this.ckbKasovo.Size = new Size(111, 17);
            this.ckbKasovo.TabIndex = 10;
            this.ckbKasovo.Text = "Касово плащане";
            this.ckbKasovo.UseVisualStyleBackColor = true;

            this.ckbRabotodatel.AutoSize = true;
            this.ckbRabotodatel.Location = new Point(3, 115);
            this.ckbRabotodatel.Name = "ckbRabotodatel";
            this.ckbRabotodatel.Size = new Size(114, 17);
            this.ckbRabotodatel.TabIndex = 9;
            this.ckbRabotodatel.Text = "Вноски на раб-ля";
            this.ckbRabotodatel.UseVisualStyleBackColor = true;
            this.ckbRabotodatel.CheckedChanged += new EventHandler(this.ckbRabotodatel_CheckedChanged);

            this.eData.Location = new Point(3, 62);
            this.eData.MaxLength = 12;
            this.eData.Name = "eData";
            this.eData.Size = new Size(100, 20);
            this.eData.TabIndex = 4;

            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(panel3);
            panel2.Controls.Add(this.rbPodrobna);
            panel2.Controls.Add(this.rbDogovor);
            panel2.Controls.Add(this.rbDopl);
            panel2.Controls.Add(this.rbKratka);
            panel2.Controls.Add(this.rbFishove);
            panel2.Controls.Add(this.rbPalna);
            panel2.Controls.Add(label2);
            panel2.Location = new Point(142, -2);
            panel2.Name = "panel2";
            panel2.Size = new Size(117, 168);
            panel2.TabIndex = 2;

            panel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.Location = new Point(-1, 139);
            panel4.Name = "panel4";
            panel4.Size = new Size(118, 1);
            panel4.TabIndex = 7;

            panel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel3.BorderStyle = BorderStyle.FixedSingle;
            panel3.Location = new Point(-1, 86);
            panel3.Name = "panel3";
            panel3.Size = new Size(118, 1);
            panel3.TabIndex = 7;

            this.rbPodrobna.AutoSize = true;
            this.rbPodrobna.Location = new Point(14, 146);
            this.rbPodrobna.Name = "rbPodrobna";
            this.rbPodrobna.Size = new Size(75, 17);
            this.rbPodrobna.TabIndex = 6;
            this.rbPodrobna.Text = "Подробна";
            this.rbPodrobna.UseVisualStyleBackColor = true;
            this.rbPodrobna.CheckedChanged += new EventHandler(this.radioButtonTipVed_CheckedChanged);

            this.rbDogovor.AutoSize = true;
            this.rbDogovor.Location = new Point(14, 116);
            this.rbDogovor.Name = "rbDogovor";
            this.rbDogovor.Size = new Size(98, 17);
            this.rbDogovor.TabIndex = 5;
            this.rbDogovor.Text = "Договорна РЗ";
            this.rbDogovor.UseVisualStyleBackColor = true;
            this.rbDogovor.CheckedChanged += new EventHandler(this.radioButtonTipVed_CheckedChanged);

            this.rbDopl.AutoSize = true;
            this.rbDopl.Location = new Point(14, 93);
            this.rbDopl.Name = "rbDopl";
            this.rbDopl.Size = new Size(85, 17);
            this.rbDopl.TabIndex = 4;
            this.rbDopl.Text = "Доплащане";
            this.rbDopl.UseVisualStyleBackColor = true;
            this.rbDopl.CheckedChanged += new EventHandler(this.radioButtonTipVed_CheckedChanged);

            this.rbKratka.AutoSize = true;
            this.rbKratka.Location = new Point(14, 63);
            this.rbKratka.Name = "rbKratka";
            this.rbKratka.Size = new Size(61, 17);
            this.rbKratka.TabIndex = 3;
            this.rbKratka.Text = "Кратка";
            this.rbKratka.UseVisualStyleBackColor = true;
            this.rbKratka.CheckedChanged += new EventHandler(this.radioButtonTipVed_CheckedChanged);

            this.rbFishove.AutoSize = true;
            this.rbFishove.Location = new Point(14, 40);
            this.rbFishove.Name = "rbFishove";
            this.rbFishove.Size = new Size(68, 17);
            this.rbFishove.TabIndex = 2;
            this.rbFishove.Text = "Фишове";
            this.rbFishove.UseVisualStyleBackColor = true;
            this.rbFishove.CheckedChanged += new EventHandler(this.radioButtonTipVed_CheckedChanged);

            this.rbPalna.AutoSize = true;
            this.rbPalna.Checked = true;
            this.rbPalna.Location = new Point(14, 17);
            this.rbPalna.Name = "rbPalna";
            this.rbPalna.Size = new Size(58, 17);
            this.rbPalna.TabIndex = 1;
            this.rbPalna.TabStop = true;
            this.rbPalna.Text = "Пълна";
            this.rbPalna.UseVisualStyleBackColor = true;
            this.rbPalna.CheckedChanged += new EventHandler(this.radioButtonTipVed_CheckedChanged);

            label2.AutoSize = true;
            label2.Location = new Point(3, 1);
            label2.Name = "label2";
            label2.Size = new Size(60, 13);
            label2.TabIndex = 0;
            label2.Text = "Ведомост:";

            panel9.BorderStyle = BorderStyle.FixedSingle;
            panel9.Location = new Point(0, 218);
            panel9.Name = "panel9";
            panel9.Size = new Size(142, 1);
            panel9.TabIndex = 7;

            panel7.BorderStyle = BorderStyle.FixedSingle;
            panel7.Location = new Point(0, 188);
            panel7.Name = "panel7";
            panel7.Size = new Size(142, 1);
            panel7.TabIndex = 7;

            panel6.BorderStyle = BorderStyle.FixedSingle;
            panel6.Location = new Point(0, 108);
            panel6.Name = "panel6";
            panel6.Size = new Size(142, 1);
            panel6.TabIndex = 7;

            panel5.BorderStyle = BorderStyle.FixedSingle;
            panel5.Location = new Point(0, 42);
            panel5.Name = "panel5";
            panel5.Size = new Size(142, 1);
            panel5.TabIndex = 7;

            this.eZveno.Location = new Point(3, 16);
            this.eZveno.MaxLength = 12;
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new Size(100, 20);
            this.eZveno.TabIndex = 1;

            label3.AutoSize = true;
            label3.Location = new Point(3, 46);
            label3.Name = "label3";
            label3.Size = new Size(99, 13);
            label3.TabIndex = 0;
            label3.Text = "Дата на плащане:";

            label1.AutoSize = true;
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(41, 13);
            label1.TabIndex = 0;
            label1.Text = "Звено:";

            this.bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new Point(199, 318);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new Size(75, 23);
            this.bZatvori.TabIndex = 2;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;

            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(118, 318);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);

            this.hlpVedZaplati.HelpNamespace = "Zaplati.chm";

            this.bHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.bHelp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.hlpVedZaplati.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new Point(12, 318);
            this.bHelp.Name = "bHelp";
            this.hlpVedZaplati.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new Size(23, 23);
            this.bHelp.TabIndex = 58;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new EventHandler(this.bHelp_Click);

            this.ckbPokajiStaj.AutoSize = true;
            this.ckbPokajiStaj.Location = new Point(3, 255);
            this.ckbPokajiStaj.Name = "ckbPokajiStaj";
            this.ckbPokajiStaj.Size = new Size(207, 17);
            this.ckbPokajiStaj.TabIndex = 21;
            this.ckbPokajiStaj.Text = "Показване на стажовете във фиша";
            this.ckbPokajiStaj.UseVisualStyleBackColor = true;

            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new Size(286, 353);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.hlpVedZaplati.SetHelpKeyword(this, "604");
            this.hlpVedZaplati.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVedZaplati";
            this.hlpVedZaplati.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ведомост 'Заплати'";
            this.Load += new EventHandler(this.FrmVedZaplati_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel10.ResumeLayout(false);
            panel10.PerformLayout();
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private void FrmVedZaplati_Load(object sender, EventArgs e)
        {
            // The month is formatted with the current thread culture, so its abbreviated name
            // follows the user's regional settings.
            this.Text = "Ведомост 'Заплати' за м. " + Global.rabMesec.ToString("MMM, yyyyг.");
            // For the current month the default payment date is today. For a past month it is the
            // first date DatiPlastane returns, or NullDate when none exists, and then the date box
            // stays empty.
            if (Global.rabMesec == Global.tekMesec) this.dataPoslednaVed = DateTime.Today;
            else
            {
                // Only the first date returned is used as the default. Its position in the list
                // decides which past payment is offered.
                List<DateTime> dti = Zaplati.VedRecap.Vedomost.DatiPlastane(Global.rabMesec);
                if (dti.Count > 0) this.dataPoslednaVed = dti[0];
                else this.dataPoslednaVed = Konstanti.NullDate;
            }
            // The dd-MM-yyyy text is parsed back by DateTime.TryParse in bOK_Click under the
            // current culture.
            if (this.dataPoslednaVed != Konstanti.NullDate) this.eData.Text = this.dataPoslednaVed.ToString("dd-MM-yyyy");
            // Setting Checked to true raises ckbRabotodatel_CheckedChanged, which selects
            // Recompute and disables both operation radios as the dialog opens.
            this.ckbRabotodatel.Checked = this.nastr.bOsVn;
            this.ckbKasovo.Checked = this.nastr.bKasovo;
            // iSort indexes the four sort entries, so a saved value outside 0 to 3 makes the
            // SelectedIndex setter throw.
            this.cbSortirane.SelectedIndex = this.nastr.iSort;
            this.eRazredka.Text = this.nastr.iRazredka.ToString();
            // When bEgn is false, rbSlNo keeps the checked state it got in the designer.
            this.rbEGN.Checked = nastr.bEgn;
            this.ckbPokajiStaj.Checked = nastr.bPokajiStajFish;
            // At this point the type handler has not run yet, so the payslip-only boxes take their
            // state from the designer default, Full, which leaves them disabled.
            this.ckbPokajiStaj.Enabled = this.rbFishove.Checked;
            // This is the page length that Vedomost and VedomostPodrobna compare red against.
            this.redove_str = PrintSettings.CalcDefLinesPerPage();
            // The e-mail box is enabled here without the module check that the type handler
            // applies; the first type change applies that check.
            this.ckbEmail.Enabled = this.rbFishove.Checked;
        }

        #region Настройки за домашна страница

        /// <summary>
        /// These are the options kept in the "VedZap" settings section. Flags are stored as "1" or
        /// "0". Every key not named below is an extra card field, keyed by its numeric ID.
        /// </summary>
        private class NastroikiVedZap : Nastroiki
        {
            /// <summary>
            /// Each flag mirrors one control in the dialog, and its key in the section has the same
            /// name as the field.
            /// </summary>
            public bool bOsVn;
            public bool bKasovo;
            public int iSort;
            public bool bEgn;
            public int iRazredka;
            public bool bPokajiStajFish;
            public string sUtvardil;
            public string sFinansovKontrol;
            /// <summary>
            /// Maps an extra card field ID to the label that Fish prints in front of the field's
            /// value, as "label:value".
            /// </summary>
            public Dictionary<long, string> dicPI;

            internal NastroikiVedZap() : base() { }

            protected override void ZarediNastroiki()
            {
                // A new dictionary on every load, so field IDs from an earlier load are not kept.
                this.dicPI = new Dictionary<long, string>();
                // With no stored section, the defaults are written out explicitly, and the staj
                // lines on payslips default to shown.
                if (config == null)
                {
                    this.bOsVn = false;
                    this.bKasovo = false;
                    this.iSort = 0;
                    this.bEgn = false;
                    this.iRazredka = 0;
                    this.bPokajiStajFish = true;
                    this.sUtvardil = this.sFinansovKontrol = "";
                }
                else
                {
                    // A key missing from the section leaves its field at the type default (false,
                    // 0 or null).
                    foreach (KeyValueConfigurationElement kce in config.Stoinosti)
                    {
                        // Keys are matched exactly, so a key with different letter case falls into
                        // the default branch and has to parse as a number.
                        switch (kce.Key)
                        {
                            case "bOsVn":
                                this.bOsVn = kce.Value == "1";
                                break;
                            case "bKasovo":
                                this.bKasovo = kce.Value == "1";
                                break;
                            case "bEgn":
                                this.bEgn = kce.Value == "1";
                                break;
                            case "iSort":
                                // TryParse leaves 0 when the stored text is not a number.
                                Int32.TryParse(config.Stoinosti["iSort"].Value, out this.iSort);
                                break;
                            case "iRazredka":
                                // Spacing is read without a range check. bOK_Click enforces 0 to 6
                                // only when the user presses OK.
                                Int32.TryParse(config.Stoinosti["iRazredka"].Value, out this.iRazredka);
                                break;
                            case "bPokajiStajFish":
                                this.bPokajiStajFish = kce.Value == "1";
                                break;
                            case "sUtvardil":
                                // The approved-by text is passed to VedomostPodrobna, which writes
                                // it above the title when it is not empty.
                                this.sUtvardil = kce.Value;
                                break;
                            case "sFinansovKontrol":
                                this.sFinansovKontrol = kce.Value;
                                break;
                            // This key is listed so that it is not parsed as a field ID below.
                            case "bSortPrj":
                                break;
                            default:
                                // Any other key must parse as a long, or Int64.Parse throws. A
                                // repeated ID makes Add throw.
                                this.dicPI.Add(Int64.Parse(kce.Key), kce.Value);
                                break;
                        }

                    }
                }
            }

            /// <summary>
            /// The key names written here must match the case labels in ZarediNastroiki, or a saved
            /// value would be read back as a field ID.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                // The section is rewritten from scratch. Field IDs are written as plain numbers so
                // the default branch above reads them back.
                this.config.Stoinosti.Clear();

                // Flags are written as "1" or "0", the only text that ZarediNastroiki treats as
                // true being "1".
                this.config.Stoinosti.Add("bOsVn", this.bOsVn ? "1" : "0");
                this.config.Stoinosti.Add("bKasovo", this.bKasovo ? "1" : "0");
                this.config.Stoinosti.Add("iSort", this.iSort.ToString());
                this.config.Stoinosti.Add("iRazredka", this.iRazredka.ToString());
                this.config.Stoinosti.Add("bEgn", this.bEgn ? "1" : "0");
                this.config.Stoinosti.Add("bPokajiStajFish", this.bPokajiStajFish ? "1" : "0");
                // The two text values are written as they are, so text typed elsewhere comes back
                // unchanged on the next load.
                this.config.Stoinosti.Add("sUtvardil", this.sUtvardil);
                this.config.Stoinosti.Add("sFinansovKontrol", this.sFinansovKontrol);

                // Every extra field goes under its numeric ID as the key, with its label as the
                // value. bSortPrj is not written, so it no longer appears after the first save.
                foreach (KeyValuePair<long, string> kvp in this.dicPI)
                {
                    this.config.Stoinosti.Add(kvp.Key.ToString(), kvp.Value);
                }
            }

            /// <summary>
            /// Every key read or written by this class lives in the section named here.
            /// </summary>
            protected override void SetSectionName()
            {
                this.sectionName = "VedZap";
            }
        }

        #endregion

        /// <summary>
        /// This runs both for the radio that was unchecked and for the one that was checked, and it
        /// depends only on the final state. Employer contributions apply to full, payslip and
        /// detailed reports. Cash, paid/accrued and read/recompute apply to full, payslip and short
        /// reports. E-mail needs payslips and the Email_Slip module.
        /// </summary>
        private void radioButtonTipVed_CheckedChanged(object sender, EventArgs e)
        {
            // Each Enabled state is recomputed from the radios alone, so the handler gives the
            // same result whichever radio raised it.
            this.ckbRabotodatel.Enabled = this.rbPalna.Checked || this.rbFishove.Checked || this.rbPodrobna.Checked;
            this.ckbKasovo.Enabled = this.ckbIzplateni.Enabled = this.ckbNachisleni.Enabled = this.rbPalna.Checked || this.rbFishove.Checked || this.rbKratka.Checked;
            // E-mail needs both the payslip report and the module bit in the registration, tested
            // with a bitwise AND against the licensed modules.
            this.ckbEmail.Enabled = this.rbFishove.Checked && (Global.registraciq.zapModuli & ZaplatiModuli.Експорт_фишове) > 0;
            // This sets the operation radios' Enabled state from the report type even while the
            // employer box is checked.
            this.rbChetene.Enabled = this.rbSmqtane.Enabled = this.rbPalna.Checked || this.rbFishove.Checked || this.rbKratka.Checked;
            this.ckbPokajiStaj.Enabled = this.rbFishove.Checked;
            // Switching the report type puts back the last payment date; a top-up defaults to
            // today.
            this.eData.Text = this.dataPoslednaVed != Konstanti.NullDate ? this.dataPoslednaVed.ToString("dd-MM-yyyy") : "";
            // The chain reads whichever radio is checked after the change. On the event for the
            // radio being unchecked it finds the other one, so iTip ends up right after both
            // events.
            if (this.rbPalna.Checked) this.iTip = 0;
            else if (this.rbFishove.Checked) this.iTip = 1;
            else if (this.rbKratka.Checked) this.iTip = 2;
            else if (this.rbDopl.Checked)
            {
                this.iTip = 3;
                this.eData.Text = DateTime.Today.ToString("dd-MM-yyyy");
            }
            else if (this.rbDogovor.Checked) this.iTip = 4;
            else if (this.rbPodrobna.Checked) this.iTip = 5;
        }

        /// <summary>
        /// Employer contributions need a freshly computed account, so recomputing is forced and the
        /// choice is locked.
        /// </summary>
        private void ckbRabotodatel_CheckedChanged(object sender, EventArgs e)
        {
            // The enabled state of the two radios depends only on this box, and a later type
            // change can override it.
            if (this.ckbRabotodatel.Checked)
            {
                this.rbSmqtane.Checked = true;
                this.rbSmqtane.Enabled = this.rbChetene.Enabled = false;
            }
            else this.rbSmqtane.Enabled = this.rbChetene.Enabled = true;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            DateTime data;
            // The payment date is parsed with the current culture. It is needed as a DateTime only
            // for the text reports, but it is checked for every type.
            if (!DateTime.TryParse(this.eData.Text, out data))
            {
                MessageBox.Show(this, "Невалидна дата!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.eData.Focus();
                // bOK has DialogResult.OK, so setting None keeps the dialog open after a failed
                // check.
                this.DialogResult = DialogResult.None;
                return;
            }
            // Starts at 0 so the out argument has a value before TryParse runs.
            Int32 razredka = 0;
            // Spacing is 0 to 6 blank lines after each row.
            if (!Int32.TryParse(this.eRazredka.Text, out razredka) || razredka < 0 || razredka > 6)
            {
                MessageBox.Show(this, "Невалидна стойност за разредка!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.eRazredka.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }
            // Options are saved before the employee list is built, so they are kept even when a
            // later check rejects the input.
            this.nastr.bOsVn = this.ckbRabotodatel.Checked;
            this.nastr.bKasovo = this.ckbKasovo.Checked;
            this.nastr.iSort = this.cbSortirane.SelectedIndex;
            this.nastr.bEgn = this.rbEGN.Checked;
            this.nastr.iRazredka = razredka;
            this.nastr.bPokajiStajFish = this.ckbPokajiStaj.Checked;
            // Zapazvane persists the whole settings object, including any extra fields edited
            // through the "..." button.
            this.nastr.Zapazvane();

            // Every branch below either assigns kc or returns, so kc always has a value at the
            // Count check.
            KadriPoRedCollection kc;
            // In cash mode, when type 49 deduction codes exist, the list comes from KadriBezKod
            // with those codes, and an empty result stops with a message. Without such codes the
            // whole department is used.
            if (this.ckbKasovo.Checked && this.ckbKasovo.Enabled)
            {
                PeroCollection kasovi = new PeroCollection();
                // Pero.udrajki holds every deduction code, and only those of type 49 are
                // collected.
                foreach (KeyValuePair<int, Pero> kvp in Pero.udrajki)
                {
                    if (kvp.Value.tipPero == TIP_PERO.t49_BEZKP_TYPE) kasovi.Dobavi(kvp.Value);
                }
                if (kasovi.Count > 0)
                {
                    // KadriBezKod gets the department text, the month and the collected codes. The
                    // ints it returns go to the KadriPoRedCollection constructor that takes a
                    // list, sorted by the chosen index.
                    List<int> kadrSN = Schetovodna.KadriBezKod(this.eZveno.Text, Global.rabMesec, kasovi, true);
                    if (kadrSN.Count == 0)
                    {
                        MessageBox.Show(this, "Няма лица за касово плащане!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.eZveno.Focus();
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    kc = new KadriPoRedCollection(kadrSN, Global.rabMesec, this.cbSortirane.SelectedIndex);
                }
                else kc = new KadriPoRedCollection(this.eZveno.Text, Global.rabMesec, true, this.cbSortirane.SelectedIndex);
            }
            else kc = new KadriPoRedCollection(this.eZveno.Text, Global.rabMesec, true, this.cbSortirane.SelectedIndex);
            // An empty list is reported as an unknown department, although a department with no
            // active employees also ends up here.
            if (kc.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.eZveno.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }

            // These option bits are read by Vedomost and VedomostPodrobna: 0x01 employer
            // contributions, 0x02 cash, 0x04 e-mail, 0x08 recompute, 0x10 mark paid, 0x20 mark
            // accrued, 0x40 EGN in place of service number. A check box counts only while enabled,
            // so an option the report type disables has no effect.
            int opcii = 0;
            if (this.ckbRabotodatel.Checked && this.ckbRabotodatel.Enabled) opcii |= 0x01;
            if (this.ckbKasovo.Checked && this.ckbKasovo.Enabled) opcii |= 0x02;
            if (this.ckbEmail.Checked && this.ckbEmail.Enabled) opcii |= 0x04;
            // Unlike the check boxes, the two radios count whether or not they are enabled. With
            // the employer box checked, recompute is forced on.
            if (this.rbSmqtane.Checked) opcii |= 0x08;
            if (this.ckbIzplateni.Checked && this.ckbIzplateni.Enabled) opcii |= 0x10;
            if (this.ckbNachisleni.Checked && this.ckbNachisleni.Enabled) opcii |= 0x20;
            if (this.rbEGN.Checked) opcii |= 0x40;

            // This name differs from the one Vedomost writes ("EmZap.ref") only in case. Windows
            // file names ignore case, so both name the same file, relative to the current
            // directory.
            string vedName = this.ckbEmail.Checked && this.ckbEmail.Enabled ? "Emzap.ref" : "Zaplati.ref";
            // ckbEmail is enabled only for payslips, so on this path vedName is always
            // "Zaplati.ref", the file that VedomostPodrobna writes.
            if (this.rbPodrobna.Checked)
            {
                // VedomostPodrobna takes the list, the option bits, the month, the department
                // code, the "approved by" text and the financial control text.
                FrmInfoEkran fie = new FrmInfoEkran(this.Text, new SpravkaMetod(this.VedomostPodrobna), new object[] {kc, opcii, Global.rabMesec, this.eZveno.Text, this.nastr.sUtvardil, this.nastr.sFinansovKontrol});
                fie.ShowDialog(this);
                // prekasvane keeps the dialog open and shows no document, so a cancelled run does
                // not open a partial report.
                if (fie.prekasvane)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
                // The file is read with code page 1251, the encoding it was written in.
                FrmDocument frmDocument = new FrmDocument(vedName, Encoding.GetEncoding(1251));
                // The report window belongs to the dialog's owner, so it stays open after this
                // dialog closes.
                frmDocument.MdiParent = this.Owner;
                frmDocument.Text = vedName;
                frmDocument.Show();
                // DialogResult is still OK here, so the dialog closes once the handler returns.
                return;
            }

            FrmInfoEkran frmInfoEkran_;
            string frmTitle = this.Text;
            // The writer is passed as a delegate and runs inside FrmInfoEkran with its
            // BackgroundWorker, which lets Vedomost report progress and see cancellation.
            SpravkaMetod ved = new SpravkaMetod(this.Vedomost);
            FrmDocument frmDocument_;
            // The order of this array is the param layout Vedomost reads.
            frmInfoEkran_ = new FrmInfoEkran(frmTitle, ved, new object[] { kc, opcii, this.iTip, Global.rabMesec, data, razredka, this.eZveno.Text, this.nastr.dicPI });
            frmInfoEkran_.ShowDialog(this);
            if (frmInfoEkran_.prekasvane)
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            // The same 1251 encoding that Vedomost writes with is used to read the report back.
            frmDocument_ = new FrmDocument(vedName, Encoding.GetEncoding(1251));
            frmDocument_.MdiParent = this.Owner;
            frmDocument_.Text = vedName;
            frmDocument_.Show();
        }

        /// <summary>
        /// param holds, in order: the employee list, the option bits, the report type (0 to 4), the
        /// working month, the payment date, the blank lines after each row, the department code and
        /// the extra card fields.
        /// </summary>
        void Vedomost(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // Each bit is decoded once into a local. param[1] is the mask that bOK_Click built,
            // and a bit it never set stays false.
            bool rabotodatel = ((int)param[1] & 0x01) != 0 ? true : false,
                kasovo = ((int)param[1] & 0x02) != 0 ? true : false,
                email = ((int)param[1] & 0x04) != 0 ? true : false,
                smqtane = ((int)param[1] & 0x08) != 0 ? true : false,
                izplateni = ((int)param[1] & 0x10) != 0 ? true : false,
                nachisleni = ((int)param[1] & 0x20) != 0 ? true : false,
                egnSort = ((int)param[1] & 0x40) != 0 ? true : false;
            // Relative to the current directory, the same place where bOK_Click opens the result.
            string vedPath = email ? "EmZap.ref" : "Zaplati.ref";
            // param[3] is the working month and param[4] the payment date, so data here holds the
            // month, not the date typed in the dialog.
            DateTime data = (DateTime)param[3];
            // The department name is looked up for the working month and is printed in the title
            // and in each block.
            string zveno = Podelenie.ImePodelenie((string)param[6], (DateTime)param[3], true);
            // Running totals that Palna, Fish and KratkaVed add to through ref. Krai prints them
            // after the loop.
            decimal obstoNach = 0;
            decimal obstoUdr = 0;

            #region Общи полета от Л.кр.

            // Only the ID and label come from the settings; each value is evaluated per employee
            // in Fish.
            Dictionary<long, string> dicPI = (Dictionary<long, string>)param[7];
            List<PoleIztochnik> lstPI = new List<PoleIztochnik>();
            foreach (KeyValuePair<long, string> kvp in dicPI)
            {
                PoleIztochnik pi = new PoleIztochnik(kvp.Key);
                pi.poleText = kvp.Value;
                lstPI.Add(pi);
            }

            #endregion

            // The StreamWriter truncates any earlier report (append is false), so every run starts
            // a fresh file.
            using (StreamWriter write = new StreamWriter(vedPath, false, Encoding.GetEncoding(1251)))
            {
                // The "{$}" line that opens e-mail mode carries the payment date in dd.MM.yyyy
                // form with a Cyrillic year suffix.
                if (email) write.WriteLine("{$}" + ((DateTime)param[4]).ToString("dd.MM.yyyyг."));
                // The title is written first and adds its lines to red before the header decides
                // on the page layout.
                this.Zaglavie((int)param[2], write, data, zveno);
                // The width returned here is the one Krai uses for its rules and its signature
                // block.
                int antetWidth = this.Antetka((int)param[2], write);
                // Nine sums used only by the top-up report; Doplastane fills them and Krai prints
                // them.
                decimal[] obstiSumi = new decimal[9];
                string ans;
                // None means nobody has been asked yet, Yes means rebuild every missing payroll,
                // and No means skip every one.
                DialogResult pitaneNe = DialogResult.None;
                // Row number, incremented only for employees who are printed.
                int No = 0;
                for (int i = 0; i < ((KadriPoRedCollection)param[0]).Count; i++)
                {
                    // On cancel the file keeps what was written so far, and the database step
                    // after the loop does not run.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        write.Close();
                        return;
                    }
                    // Progress is (i + 1) / Count as a percentage: employee 3 of 12 reports 25.
                    worker.ReportProgress((int)(((Single)(i + 1) / ((KadriPoRedCollection)param[0]).Count) * 100), ((KadriPoRedCollection)param[0])[i]);
                    Application.DoEvents();

                    // These stay null unless the whole-month block or the missing-payroll path
                    // below builds them.
                    KadarCollection kc = null;
                    Schetovodna schet = null;
                    // Can become false only inside the whole-month block, since that is the only
                    // place that clears it.
                    bool zapisvane = true;
                    // A whole-month account is built only when recomputing, for types 3 and 4, or
                    // when employer contributions are printed. Otherwise kc and schet stay null
                    // unless a missing payroll is recomputed below.
                    if (smqtane || (int)param[2] == 3 || (int)param[2] == 4 || (int)param[2] == 5 || rabotodatel)
                    {
                        kc = new KadarCollection(((KadriPoRedCollection)param[0])[i].kadID, (DateTime)param[3]);
                        SchetovodnaCollection sc;
                        // In the employee mode the account collection comes from the employee
                        // object. Otherwise it is built for the service number, month and
                        // department code.
                        if (Global.usrSettings.rejimSpravki == RejimSpravki.slujitel) sc = kc.schet;
                        else sc = new SchetovodnaCollection(((KadriPoRedCollection)param[0])[i].kadSlNo, data, (string)param[6]);
                        // The period runs from day 1 to the last day of the month, e.g. 1 to 29
                        // for February 2024.
                        schet = sc[sc.Count - 1].SazdaiPeriod(1, DateTime.DaysInMonth(sc.rabMesec.Year, sc.rabMesec.Month));
                        // Dismissed employees with no accruals, deductions or absences in the
                        // month are left out of every report except the top-up.
                        if (kc.IsUvo() && schet.sumaNachisleniq == 0 && schet.sumaUdrajki == 0 && schet.otsastviq.Count == 0 && (int)param[2] != 3)
                            zapisvane = false;
                        // Skipping here, before No is incremented, keeps row numbers consecutive.
                        // In cash mode, employees with a type 49 deduction are not printed.
                        if (kasovo && schet.pera[TIP_PERO.t49_BEZKP_TYPE] != null)
                            continue;
                    }
                    // Each case produces one employee's output and keeps red in step with what it
                    // writes.
                    switch ((int)param[2])
                    {
                        case 0: // Пълна
                            Vedomost vedPalna;
                            if (smqtane)
                            {
                                // With recompute on, the payroll is built from the fresh account,
                                // with the payment date and the month. Otherwise the stored
                                // payroll for the employee and month is loaded.
                                vedPalna = Zaplati.VedRecap.Vedomost.PopalvaneVedomost(((KadriPoRedCollection)param[0])[i].kadID, schet, (DateTime)param[4], (DateTime)param[3], true);
                            }
                            else vedPalna = new Vedomost(((KadriPoRedCollection)param[0])[i].kadID, (DateTime)param[3]);
                            // A vedID below 1 means no stored payroll was found for the employee
                            // and month.
                            if (vedPalna.vedID < 1 && !smqtane)
                            {
                                // Only the first missing payroll asks, and the answer holds for
                                // the rest of the run. Yes recomputes every later missing payroll
                                // without asking; No skips every later one silently.
                                if (pitaneNe != DialogResult.Yes)
                                {
                                    if (pitaneNe != DialogResult.None) continue;
                                    if ((pitaneNe = MessageBox.Show($"Не е правена ведомост за служител {((KadriPoRedCollection)param[0])[i].ime}" +
                                        $" със служебен номер {((KadriPoRedCollection)param[0])[i].kadSlNo}. Искате ли тя да бъде направена сега? \n\nАко изберете не, служителят ще бъде пропуснат.",
                                        "Ведомост 'Заплати'", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) != DialogResult.Yes) continue;
                                }
                                // The missing payroll is rebuilt from a whole-month period of the
                                // last account record, the same way as the recompute path.
                                kc = new KadarCollection(((KadriPoRedCollection)param[0])[i].kadID, (DateTime)param[3]);
                                schet = kc.schet[kc.schet.Count - 1].SazdaiPeriod(1, DateTime.DaysInMonth(kc.schet.rabMesec.Year, kc.schet.rabMesec.Month));
                                vedPalna = Zaplati.VedRecap.Vedomost.PopalvaneVedomost(((KadriPoRedCollection)param[0])[i].kadID, schet, (DateTime)param[4], (DateTime)param[3], true);
                            }
                            else if (vedPalna.vedID < 1) continue;
                            // The dismissal check comes after the payroll is found, so a skipped
                            // employee can still trigger the question above.
                            if (!zapisvane) continue;
                            // Only summing accruals are printed; deductions stay if they sum or
                            // are paid by the employer. The j-- after RemoveAt keeps the index on
                            // the item that moved into the freed slot.
                            for (int j = 0; j < vedPalna.nachisleniq.Count; j++)
                            {
                                if (!vedPalna.nachisleniq[j].sumira) vedPalna.nachisleniq.RemoveAt(j--);
                            }
                            for (int j = 0; j < vedPalna.udrajki.Count; j++)
                            {
                                if (!vedPalna.udrajki[j].sumira && !vedPalna.udrajki[j].otRabotodatel) vedPalna.udrajki.RemoveAt(j--);
                            }
                            // Counted after the filters, so the number matches printed rows only.
                            No++;
                            int otstupi = 0;
                            ans = "";
                            if (rabotodatel)
                            {
                                // Employer contributions force the whole-month block, so schet is
                                // set when this runs.
                                ans = this.VnoskiRabotodatel(schet, ref otstupi);
                            }
                            // Employer contribution lines are counted before the block is written,
                            // so the page-break check in Palna already includes them.
                            this.red += otstupi;
                            // Names are cut to 32 characters to fit the name column.
                            write.Write(this.Palna(vedPalna, egnSort ? ((KadriPoRedCollection)param[0])[i].EGN : ((KadriPoRedCollection)param[0])[i].kadSlNo,
                                ((KadriPoRedCollection)param[0])[i].ime.Length > 32 ? ((KadriPoRedCollection)param[0])[i].ime.Remove(32) : ((KadriPoRedCollection)param[0])[i].ime, No, zveno, otstupi, ref obstoNach, ref obstoUdr));
                            // The employer table follows the employee block, so a form feed that
                            // Palna inserts goes in front of both.
                            if (rabotodatel) write.Write(ans);
                            break;
                        case 1: // Фишове
                            Vedomost vedFish;
                            // Same as the full report: a fresh payroll from schet when
                            // recomputing, otherwise the stored one.
                            if (smqtane) vedFish = Zaplati.VedRecap.Vedomost.PopalvaneVedomost(((KadriPoRedCollection)param[0])[i].kadID, schet, (DateTime)param[4], (DateTime)param[3], true);
                            else vedFish = new Vedomost(((KadriPoRedCollection)param[0])[i].kadID, (DateTime)param[3]);
                            if (vedFish.vedID < 1 && !smqtane)
                            {
                                if (pitaneNe != DialogResult.Yes)
                                {
                                    if (pitaneNe != DialogResult.None) continue;
                                    if ((pitaneNe = MessageBox.Show($"Не е правена ведомост за служител {((KadriPoRedCollection)param[0])[i].ime}" +
                                        $" със служебен номер {((KadriPoRedCollection)param[0])[i].kadSlNo}. Искате ли тя да бъде направена сега? \n\nАко изберете не, служителят ще бъде пропуснат.",
                                        "Ведомост 'Заплати'", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) != DialogResult.Yes) continue;
                                }
                                kc = new KadarCollection(((KadriPoRedCollection)param[0])[i].kadID, (DateTime)param[3]);
                                // For payslips and the short report, a missing payroll is rebuilt
                                // with SazdaiObsta on the last record when there are several
                                // records, or taken from the single record. SmetniSumi then runs
                                // on it before it is used.
                                if (kc.schet.Count > 1)
                                    schet = kc.schet[kc.schet.Count - 1].SazdaiObsta();
                                else
                                    schet = kc.schet[0];
                                schet.SmetniSumi();
                                vedFish = Zaplati.VedRecap.Vedomost.PopalvaneVedomost(((KadriPoRedCollection)param[0])[i].kadID, schet, (DateTime)param[4], (DateTime)param[3], true);
                            }
                            else if (vedFish.vedID < 1) continue;
                            if (!zapisvane) continue;
                            for (int j = 0; j < vedFish.nachisleniq.Count; j++)
                            {
                                if (!vedFish.nachisleniq[j].sumira) vedFish.nachisleniq.RemoveAt(j--);
                            }
                            for (int j = 0; j < vedFish.udrajki.Count; j++)
                            {
                                if (!vedFish.udrajki[j].sumira && !vedFish.udrajki[j].otRabotodatel) vedFish.udrajki.RemoveAt(j--);
                            }
                            No++;
                            // Lines of the employer table, added to red before Fish decides on a
                            // page break.
                            int otstypi = 0;
                            ans = "";
                            if (rabotodatel)
                            {
                                ans = this.VnoskiRabotodatel(schet, ref otstypi);
                            }
                            this.red += otstypi;
                            // In e-mail mode each payslip is wrapped as "{name|EGN|service
                            // no.|e-mail|department|company}" … "{/kad}". The whole file sits
                            // between "{$}date" and "{/$}".
                            if (email)
                            {
                                // The six fields are separated by "|" in this order. The
                                // department code is the service number without its last
                                // character, and the company name comes from Global.predpriqtie.
                                write.WriteLine("{{{0}|{1}|{2}|{3}|{4}|{5}}}", ((KadriPoRedCollection)param[0])[i].ime, ((KadriPoRedCollection)param[0])[i].EGN,
                                    ((KadriPoRedCollection)param[0])[i].kadSlNo, KadarCollection.GetEmailDB(((KadriPoRedCollection)param[0])[i].kadID),
                                    Podelenie.ImePodelenie(((KadriPoRedCollection)param[0])[i].kadSlNo.Remove(((KadriPoRedCollection)param[0])[i].kadSlNo.Length - 1), (DateTime)param[3], false), Global.predpriqtie);
                            }
                            // kc is null unless the whole-month block or the missing-payroll path
                            // ran. Fish then leaves out the extra card fields.
                            write.Write(this.Fish(vedFish, 
                                egnSort ? ((KadriPoRedCollection)param[0])[i].EGN : ((KadriPoRedCollection)param[0])[i].kadSlNo,
                                ((KadriPoRedCollection)param[0])[i].ime.Length > 32 ? ((KadriPoRedCollection)param[0])[i].ime.Remove(32) : ((KadriPoRedCollection)param[0])[i].ime, 
                                No, zveno, otstypi, ref obstoNach, ref obstoUdr, lstPI, kc));
                            if (rabotodatel) write.Write(ans);
                            // Closes the per-employee block that the header line opened.
                            if (email) write.WriteLine("{/kad}");
                            // The requested blank lines go after each row and are counted together
                            // with one more line.
                            red += (int)param[5] + 1;
                            for (int j = 0; j < (int)param[5]; j++) write.WriteLine();
                            break;
                        case 2: // Кратка
                            Vedomost vedKratka;
                            // The short report uses the same choice between a recomputed and a
                            // stored payroll as the two reports above.
                            if (smqtane) vedKratka = Zaplati.VedRecap.Vedomost.PopalvaneVedomost(((KadriPoRedCollection)param[0])[i].kadID, schet, (DateTime)param[4], (DateTime)param[3], true);
                            else vedKratka = new Vedomost(((KadriPoRedCollection)param[0])[i].kadID, (DateTime)param[3]);
                            if (vedKratka.vedID < 1 && !smqtane)
                            {
                                if (pitaneNe != DialogResult.Yes)
                                {
                                    if (pitaneNe != DialogResult.None) continue;
                                    if ((pitaneNe = MessageBox.Show($"Не е правена ведомост за служител {((KadriPoRedCollection)param[0])[i].ime}" +
                                        $" със служебен номер {((KadriPoRedCollection)param[0])[i].kadSlNo}. Искате ли тя да бъде направена сега? \n\nАко изберете не, служителят ще бъде пропуснат.",
                                        "Ведомост 'Заплати'", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) != DialogResult.Yes) continue;
                                }
                                kc = new KadarCollection(((KadriPoRedCollection)param[0])[i].kadID, (DateTime)param[3]);
                                if (kc.schet.Count > 1)
                                    schet = kc.schet[kc.schet.Count - 1].SazdaiObsta();
                                else
                                    schet = kc.schet[0];
                                schet.SmetniSumi();
                                vedKratka = Zaplati.VedRecap.Vedomost.PopalvaneVedomost(((KadriPoRedCollection)param[0])[i].kadID, schet, (DateTime)param[4], (DateTime)param[3], true);
                            }
                            else if (vedKratka.vedID < 1) continue;
                            if (!zapisvane) continue;
                            No++;
                            // A form feed starts a new page when the row plus its spacing would
                            // pass the page length. With 60 lines per page, 58 used and spacing 2:
                            // 58 + 2 + 1 = 61 > 60. The header is then written again.
                            if (this.red + (int)param[5] + 1 > redove_str)
                            {
                                write.WriteLine("\x000C\r\n");
                                this.red = 0;
                                this.Antetka((int)param[2], write);
                            }
                            // KratkaVed returns one line, which is why red grows by the spacing
                            // plus one.
                            write.Write(this.KratkaVed(vedKratka, egnSort ? ((KadriPoRedCollection)param[0])[i].EGN : ((KadriPoRedCollection)param[0])[i].kadSlNo,
                                ((KadriPoRedCollection)param[0])[i].ime.Length > 32 ? ((KadriPoRedCollection)param[0])[i].ime.Remove(32) : ((KadriPoRedCollection)param[0])[i].ime, No, ref obstoNach, ref obstoUdr));
                            red += (int)param[5] + 1;
                            for (int j = 0; j < (int)param[5]; j++) write.WriteLine();
                            break;
                        case 3: // Доплащане
                            // The stored payroll for the employee and month is the baseline for
                            // the top-up.
                            Vedomost vedDopl = new Vedomost(((KadriPoRedCollection)param[0])[i].kadID, (DateTime)param[3]);
                            if (vedDopl.vedID < 1)
                            {
                                MessageBox.Show("Не е правена ведомост за служител " + ((KadriPoRedCollection)param[0])[i].ime + " със служебен номер " +
                                    ((KadriPoRedCollection)param[0])[i].kadSlNo + ". Служителят се пропуска!",
                                    "Ведомост 'Доплащане'", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                continue;
                            }
                            // A top-up needs an existing payroll and a payment date strictly later
                            // than the stored one.
                            if ((DateTime)param[4] <= vedDopl.plastane)
                            {
                                MessageBox.Show("Не можете да правите ведомост с дата по-ранна от тази на последната!\nСлужебен номер: " +
                                    ((KadriPoRedCollection)param[0])[i].kadSlNo, "Ведомост 'Доплащане'", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                continue;
                            }
                            // Type 3 forces the whole-month block, so schet is the fresh account.
                            // The last argument is false here, unlike in the other reports.
                            Vedomost vedFakt = Zaplati.VedRecap.Vedomost.PopalvaneVedomost(((KadriPoRedCollection)param[0])[i].kadID, schet, (DateTime)param[4], (DateTime)param[3], false);
                            // This is always true here, since earlier or equal dates were skipped
                            // above. The record gets ID -1 and the new payment date before going
                            // to DobaviDB, so printing a top-up also writes to the database for
                            // each employee printed.
                            if ((DateTime)param[4] > vedDopl.plastane)
                            {
                                vedFakt.vedID = -1;
                                vedFakt.plastane = (DateTime)param[4];
                            }
                            // The new record is written before the row is printed, so each top-up
                            // row has a stored record.
                            vedFakt.DobaviDB(null);
                            No++;
                            if (this.red + (int)param[5] + 1 > redove_str)
                            {
                                write.WriteLine("\x000C\r\n");
                                this.red = 0;
                                this.Antetka((int)param[2], write);
                            }
                            // Doplastane here is both the nested class built from the new and
                            // stored payrolls and the method that formats its row into obstiSumi.
                            write.Write(this.Doplastane(new Doplastane(vedFakt, vedDopl), egnSort ? ((KadriPoRedCollection)param[0])[i].EGN : ((KadriPoRedCollection)param[0])[i].kadSlNo,
                                ((KadriPoRedCollection)param[0])[i].ime.Length > 32 ? ((KadriPoRedCollection)param[0])[i].ime.Remove(32) : ((KadriPoRedCollection)param[0])[i].ime, obstiSumi));
                            red += (int)param[5] + 1;
                            for (int j = 0; j < (int)param[5]; j++) write.WriteLine();
                            break;
                        case 4: // Договорна заплата
                            // kc is set here because type 4 forces the whole-month block.
                            if (zapisvane)
                            {
                                // No is incremented before the salary-code check, so an employee
                                // skipped for lacking a code still takes a row number.
                                No++;
                                // The contract salary comes from the last account record, and a
                                // type 01 code wins over type 02.
                                if (kc.schet[kc.schet.Count - 1].pera[TIP_PERO.t01_OZ1_TYPE] == null && kc.schet[kc.schet.Count - 1].pera[TIP_PERO.t02_OZ2_TYPE] == null)
                                {
                                    MessageBox.Show("Няма код от тип 1 или 2 за 'Основна заплата'", "Ведомост 'Договорна заплата'", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    continue;
                                }
                                // Both codes are read as Tip01, so a type 02 code is cast to the
                                // same class.
                                Tip01 t1 = (Tip01)kc.schet[kc.schet.Count - 1].pera[TIP_PERO.t01_OZ1_TYPE];
                                if (t1 == null) t1 = (Tip01)kc.schet[kc.schet.Count - 1].pera[TIP_PERO.t02_OZ2_TYPE];
                                if (this.red + (int)param[5] + 1 > this.redove_str)
                                {
                                    // In this report the form feed is written without the extra
                                    // blank line that the other reports add.
                                    write.WriteLine("\x000C");
                                    this.red = 0;
                                    this.Antetka((int)param[2], write);
                                }
                                // The printed amount is the base amount of the salary code, and
                                // the start day comes from the last account record.
                                write.Write(this.DogovornaRZ(egnSort ? ((KadriPoRedCollection)param[0])[i].EGN : ((KadriPoRedCollection)param[0])[i].kadSlNo,
                                    ((KadriPoRedCollection)param[0])[i].ime.Length > 32 ? ((KadriPoRedCollection)param[0])[i].ime.Remove(32) : ((KadriPoRedCollection)param[0])[i].ime, t1,
                                    kc.schet[kc.schet.Count - 1].otDen));
                                this.red += (int)param[5] + 1;
                                for (int j = 0; j < (int)param[5]; j++) write.WriteLine();
                            }
                            break;
                        default:
                            break;
                    }
                }
                // Krai writes the totals and the signature lines. Their lines are not added to
                // red.
                this.Krai((int)param[2], write, antetWidth, obstiSumi, obstoNach, obstoUdr);

                #region Бази данни след издаване на ведомостта

                // After the report, the month is marked paid or accrued and the payment date is
                // stored. The two boxes exclude each other in the dialog; if both bits were set,
                // paid would win. A cancelled run never gets here.
                if (izplateni)
                {
                    // The flag and the date are stored for the working month. The payment date
                    // from the dialog goes into the paid date.
                    PromBazi pb = new PromBazi(data);
                    pb.izplateniZaplati = true;
                    pb.ObnoviDB((System.Data.SqlClient.SqlTransaction)null);
                    DatiPlastane dp = new DatiPlastane(data);
                    dp.dataIzplastane = (DateTime)param[4];
                    dp.ObnoviDB();
                }
                else if (nachisleni)
                {
                    // The same steps, but they set the accrued flag and the accrual date.
                    PromBazi pb = new PromBazi(data);
                    pb.nachisleniZaplati = true;
                    pb.ObnoviDB((System.Data.SqlClient.SqlTransaction)null);
                    DatiPlastane dp = new DatiPlastane(data);
                    dp.dataNachislqvane = (DateTime)param[4];
                    dp.ObnoviDB();
                }

                #endregion

                // Closes the "{$}" wrapper opened at the start, after the totals.
                if (email) write.WriteLine("{/$}");

                // The using block disposes the writer as well. Closing here flushes the report
                // before the document window reads it.
                write.Close();

            }
        }

        /// <summary>
        /// Writes the title for a report type and adds the lines it produced to red. Type 5 comes
        /// only from VedomostPodrobna.
        /// </summary>
        private void Zaglavie(int tip, StreamWriter write, DateTime data, string podelenie)
        {
            string zagl = "";
            switch (tip)
            {
                case 0: // Пълна
                case 2: // Кратка
                case 5: // Подробна
                    // The month name follows the current thread culture, which VedomostPodrobna
                    // sets back before it calls this.
                    zagl = "Ведомост ЗАПЛАТИ за м. " + data.ToString("MMM, yyyyг.");
                    write.WriteLine(zagl);
                    // The underline is exactly as long as the title, one "=" per character.
                    for (int i = 0; i < zagl.Length; i++) write.Write("=");
                    write.WriteLine("\r\n\r\n" + podelenie + "\r\n");
                    // This makes five lines: title, underline, blank, department, blank.
                    this.red += 5;
                    break;
                case 1: // Фишове
                    zagl = "Ведомост ЗАПЛАТИ за м. " + data.ToString("MMM, yyyyг.");
                    write.WriteLine(zagl);
                    for (int i = 0; i < zagl.Length; i++) write.Write("=");
                    // The underline has no line end here; Antetka case 1 ends it.
                    this.red += 2;
                    break;
                case 3: // Доплащане
                    // The top-up title has no month in it; the month goes on its own line below.
                    zagl = "Ведомост Д О П Л А Щ А Н Е";
                    write.WriteLine(zagl);
                    for (int i = 0; i < zagl.Length; i++) write.Write("=");
                    write.WriteLine("\r\nЗа м. " + Global.rabMesec.ToString("MMM, yyyyг."));
                    write.WriteLine("\r\n" + podelenie + "\r\n");
                    // Six lines: title, underline, the month line, blank, department, blank.
                    this.red += 6;
                    break;
                case 4: // Договорна заплата
                    zagl = "Ведомост ДОГОВОРНА ЗАПЛАТА";
                    write.WriteLine(zagl);
                    for (int i = 0; i < zagl.Length; i++) write.Write("=");
                    write.WriteLine("\r\nЗа м. " + data.ToString("MMM, yyyyг."));
                    write.WriteLine("\r\n" + podelenie + "\r\n");
                    this.red += 6;
                    break;
            }
        }

        /// <summary>
        /// Writes the column header for a report type and returns the width that Krai uses for its
        /// rules.
        /// </summary>
        private int Antetka(int tip, StreamWriter write)
        {
            StringBuilder antet = new StringBuilder();
            switch (tip)
            {
                case 0: // Пълна
                    // 164 matches the width of the blocks Palna draws.
                    int shirina = 164;
                    for (int i = 0; i < shirina; i++) antet.Append("-");
                    antet.Append("\r\n");
                    // Empty strings padded to the given widths position the column captions over
                    // the three columns.
                    antet.AppendFormat("{0,10}Име,{0,30}Начисления{0,39}Удръжки{0,41}Сума за    П о д п и с:\r\n", "");
                    antet.AppendFormat("{0,8}длъжност{0,124}получаване\r\n", "");
                    for (int i = 0; i < shirina; i++) antet.Append("-");
                    antet.Append("\r\n");
                    this.red += 4;
                    write.Write(antet.ToString());
                    return shirina;
                case 1: // Фишове
                    write.WriteLine();
                    this.red += 1;
                    // 102 is twice the payslip half-width used in Fish.
                    return 102;
                case 2: // Кратка
                    // The header text is fixed, and its length sets the rule below it and the
                    // width that Krai uses.
                    antet.Append("   №  Служебен №                 Име                 Начисления     Удръжки   Сума за получ.   Подпис  ");
                    break;
                case 3: // Доплащане
                    antet.Append(" Сл.No                  Име                           Сума         ДОД         ДЗПО          ЛО           ЗО          ПЧВ      Чиста сума     Подпис:  ");
                    break;
                case 4: // Договорна заплата
                    antet.Append("Служебен №                  Име                    Сума     От ден");
                    break;
            }
            // Three lines: the header text, the rule, and the blank line that WriteLine("\r\n")
            // adds.
            write.WriteLine(antet.ToString());
            for (int i = 0; i < antet.Length; i++) write.Write("_");
            write.WriteLine("\r\n");
            this.red += 3;
            // For the short, top-up and contract reports, the rule under the header and the totals
            // are as wide as the header text.
            return antet.Length;
        }

        /// <summary>
        /// Prints the totals for a report type, then the signature lines. The contract report gets
        /// only the signature lines.
        /// </summary>
        private void Krai(int tip, StreamWriter write, int shirina, decimal[] obstiSumi, decimal obstoNach, decimal obstoUdr)
        {
            int i = 0;
            switch (tip)
            {
                case 0: // Пълна;
                    for (; i < shirina; i++) write.Write("=");
                    // Starts on a new line after the rule and prints the accrual total in the
                    // accruals column.
                    write.Write("\r\n {0,32}     НАЧИСЛЕНИЯ : {1,23} {2,9:F2}", "ОБЩО :", "", obstoNach);
                    // The last figure is the net total, accruals minus deductions.
                    write.WriteLine("     УДРЪЖКИ : {0,26} {1,9:F2}     {2,9:F2}", "", obstoUdr, obstoNach - obstoUdr);
                    for (i = 0; i < shirina; i++) write.Write("=");
                    write.WriteLine();
                    break;
                case 1: // Фишове
                    for (; i < shirina; i++) write.Write("=");
                    // Both totals share one line, the net total follows below a dashed rule, and
                    // all are as wide as the payslip rule.
                    write.WriteLine("\r\nОБЩО НАЧИСЛЕНИЯ :{0,24} {1,9:F2}     ОБЩО УДРЪЖКИ : {0,21} {2,9:F2}",
                        "", obstoNach, obstoUdr);
                    for (i = 0; i < shirina; i++) write.Write("-");
                    write.WriteLine("\r\nОБЩО ЧИСТА СУМА :{0,24} {1,9:F2}",
                        "", obstoNach - obstoUdr);
                    for (i = 0; i < shirina; i++) write.Write("=");
                    write.WriteLine();
                    break;
                case 2: // Кратка
                    for (i = 0; i < shirina; i++) write.Write("_");
                    // The net column is the difference of the two totals, printed 12 wide with two
                    // decimals.
                    write.WriteLine("\r\n       {0,44} {1,12:F2} {2,12:F2} {3,12:F2}", "ОБЩО :", obstoNach, obstoUdr, obstoNach - obstoUdr);
                    break;
                case 3: // Доплащане
                    write.WriteLine();
                    for (i = 0; i < shirina; i++) write.Write("_");
                    write.WriteLine("\r\n {0,12} {1,33} {2,12:F2} {3,12:F2} {4,12:F2} {5,12:F2} {6,12:F2} {7,12:F2} {8,12:F2}",
                        "", "ОБЩО :", obstiSumi[0], obstiSumi[1], obstiSumi[2], obstiSumi[3], obstiSumi[4], obstiSumi[5], obstiSumi[6]);
                    // obstiSumi[7] and [8] are the loSr and zoSr parts, already included in
                    // columns 3 and 4, shown again on their own line.
                    write.WriteLine("{0,47}{1,39} {2,12:F2} {3, 12:F2}", "В т. ч. в/у соц. разх. :", "", obstiSumi[7], obstiSumi[8]);
                    break;
            }
            // DlLicaText gets the report width, so the signature lines can be laid out across it.
            write.WriteLine(DanniRab.DlLicaText(shirina));
        }

        /// <summary>
        /// Builds one employee block for the full report as a string and updates the page counter
        /// and the running totals.
        /// </summary>
        private string Palna(Vedomost ved, string slNo, string ime, int No, string podelenie, int red_vnoski,
            ref decimal obstoNach, ref decimal obstoUdr)
        {

            // The block has three columns: 33 characters of employee data, then 51 (delPalna) for
            // accruals and 51 for deductions.
            int shirina = 164, delPalna = 51;
            // The local red counts the lines of this block and hides the field of the same name;
            // this.red stays the page counter.
            string palna = "";
            int red = 1;
            // The first line gives the row number and monthly salary, then the accrual total, the
            // deduction total and net pay.
            palna += string.Format("\r\nНомер {0,4} Мес.заплата: {1, 9:F2}", No, ved.osnovnaZaplata);
            palna += string.Format("   * Всичко начисления {0,18} {1,9:F2}", "", ved.obstoNachisleniq);
            palna += string.Format("   * Всичко удръжки {0,21} {1,9:F2}     {2,9:F2}", "", ved.obstoUdrajki, (ved.obstoNachisleniq - ved.obstoUdrajki));
            red++;
            palna += string.Format("\r\n{0,-32} ", ime);
            int iu = 0, iNach = 0;
            // The first accrual, if any, goes on the name line. The rest are printed in the loop.
            if (ved.nachisleniq.Count > 0)
            {
                palna += string.Format(" {0,3} {1,-23} {2,-12} {3,9:F}", ved.nachisleniq[iNach].kod,
                    ved.nachisleniq[iNach].ime.Length > 23 ? ved.nachisleniq[iNach].ime.Remove(23) : ved.nachisleniq[iNach].ime,
                    ved.nachisleniq[iNach].danni.Length > 12 ? ved.nachisleniq[iNach].danni.Remove(12) : ved.nachisleniq[iNach].danni,
                    ved.nachisleniq[iNach].suma);
                iNach++;
            }
            // The tax base and the dotted signature line close the second line.
            palna += string.Format("     (Дан.осн.= {0,7:F2} лв.) {1,38} ............\r\n", ved.danOsnova, "");
            red += 2;
            for (; iu < ved.udrajki.Count || iNach < ved.nachisleniq.Count || red <= 8; red++)
            {
                switch (red)
                {
                    case 4:
                        palna += string.Format("{0,-19}#:{1,-12}",
                            ved.dlajnost.Length > 19 ? ved.dlajnost.Remove(19) : ved.dlajnost, slNo);
                        break;
                    case 5:
                        palna += string.Format("Отработени дни - {0, 2:D}{1, 14}", ved.otraboteniDni, "");
                        break;
                    case 6:
                        palna += string.Format("Работен ден - {0, 9}{1, 10}", ved.rabDen, "");
                        break;
                    case 7:
                        // This gives a two-digit year: 2024 becomes "24".
                        palna += string.Format("Тр.стаж към 1.{0:D2}.{1}г {2}", ved.rabMesec.Month, ved.rabMesec.Year.ToString().Substring(2), ved.trudovStaj);
                        break;
                    case 8:
                        palna += string.Format("Ос.стаж към 1.{0:D2}.{1}г {2}", ved.rabMesec.Month, ved.rabMesec.Year.ToString().Substring(2), ved.osigStaj);
                        break;
                    default:
                        palna += string.Format("{0,33}", "");
                        break;
                }
                // When the accruals run out first, 51 spaces keep the deductions in their column.
                if (iNach < ved.nachisleniq.Count)
                {
                    palna += string.Format(" {0,3} {1,-23} {2,-12} {3,9:F}", ved.nachisleniq[iNach].kod,
                        ved.nachisleniq[iNach].ime.Length > 23 ? ved.nachisleniq[iNach].ime.Remove(23) : ved.nachisleniq[iNach].ime,
                        ved.nachisleniq[iNach].danni.Length > 12 ? ved.nachisleniq[iNach].danni.Remove(12) : ved.nachisleniq[iNach].danni,
                        ved.nachisleniq[iNach].suma);
                    iNach++;
                }
                else
                {
                    palna += string.Format("{0," + delPalna + "}", "");
                }
                if (iu < ved.udrajki.Count)
                {
                    // "~" after the code marks a deduction paid by the employer; others get a
                    // space.
                    palna += string.Format(" {0,3}{1}{2,-23} {3,-12} {4,9:F}\r\n", ved.udrajki[iu].kod, ved.udrajki[iu].otRabotodatel ? "~" : " ",
                        ved.udrajki[iu].ime.Length > 23 ? ved.udrajki[iu].ime.Remove(23) : ved.udrajki[iu].ime,
                        ved.udrajki[iu].danni.Length > 12 ? ved.udrajki[iu].danni.Remove(12) : ved.udrajki[iu].danni,
                        ved.udrajki[iu].suma);
                    iu++;
                }
                else
                {
                    palna += string.Format("{0," + delPalna + "}\r\n", "");
                }
            }
            // The closing rule is 164 wide, the same as the header from Antetka.
            for (int i = 0; i < shirina; i++) palna += "-";
            palna += "\r\n";
            red++;
            // If the block does not fit, a form feed goes in front of it. The page count then
            // restarts with this block, the employer contribution lines and one more line.
            if (this.red + red > this.redove_str)
            {
                palna = palna.Insert(0, "\x000C\r\n");
                this.red = red + red_vnoski + 1;
            }
            else
                this.red += red;
            // The totals are updated whether or not a page break was inserted.
            obstoNach += ved.obstoNachisleniq;
            obstoUdr += ved.obstoUdrajki;
            return palna;
        }

        /// <summary>
        /// Builds one payslip as a string, with the same page-counter and totals handling as Palna,
        /// plus the extra card fields.
        /// </summary>
        private string Fish(Vedomost ved, string slNo, string ime, int No, string podelenie, int red_vnoski, ref decimal obstoNach, ref decimal obstoUdr, List<PoleIztochnik> lstPI, KadarCollection kc)
        {
            // Half of the payslip width; each rule is 2 × 51 = 102 characters.
            int delFish = 51;
            string fish = "";
            // 11 is the number of fixed lines in the payslip head; other lines are added as they
            // become known.
            int red = 11;
            fish += string.Format("\r\nНомер {0,4}\r\n", No);
            for (int i = 0; i < 2 * delFish; i++) fish += "-";
            fish += "\r\n";
            // Department names longer than 102 characters continue on the next line, padded to 62,
            // in front of the monthly salary.
            fish += string.Format("{0,-102}\r\n", podelenie.Length <= 102 ? podelenie : podelenie.Substring(0, 102));
            // For a short name this pads an empty string to 62, so the salary sits at the same
            // position either way.
            fish += string.Format("{0,-62}", podelenie.Length <= 102 ? "" : podelenie.Substring(102));
            fish += string.Format(" {0,13} Мес. заплата: {1,9:F2}лв.\r\n", "", ved.osnovnaZaplata);
            decimal Trudovo = 0;
            // The salary earned is the sum of accruals of types 01, 02, 36, 37 and 10. Codes with
            // an ID of 0 or less are ignored.
            for (int i = 0; i < ved.nachisleniq.Count; i++)
            {
                // A Pero is built from the code and the accrual flag only to read its ID and type.
                Pero p = new Pero(ved.nachisleniq[i].kod, ved.nachisleniq[i].nachislenie);
                if (p.peroId > 0)
                {
                    if (p.tipPero == TIP_PERO.t01_OZ1_TYPE ||
                        p.tipPero == TIP_PERO.t02_OZ2_TYPE ||
                        p.tipPero == TIP_PERO.t36_ZARCHAS_TYPE ||
                        p.tipPero == TIP_PERO.t37_ZARDNI_TYPE ||
                        p.tipPero == TIP_PERO.t10_ZAR_TYPE)
                        Trudovo += ved.nachisleniq[i].suma;
                }
            }
            bool nqmaDljnost = false;
            string textPolinf = "";
            // Extra fields need the employee collection, so with kc null the payslip prints none.
            if (lstPI.Count > 0 && kc != null)
            {
                for (int i = 0; i < lstPI.Count; i++)
                {
                    // Extra fields are evaluated on the last day of the month, e.g. 31 March 2024
                    // for March. Empty values are left out.
                    string stojnost = lstPI[i].Stoinost(kc, new DateTime(ved.rabMesec.Year, ved.rabMesec.Month, DateTime.DaysInMonth(ved.rabMesec.Year, ved.rabMesec.Month))).ToString();
                    if (stojnost.Trim() != "") textPolinf += lstPI[i].poleText + ":" + stojnost + " ";
                    // When a "Длъжност" field is among the extra fields, the position column is
                    // left blank so the position is not printed twice, even if the field's value
                    // is empty.
                    if (lstPI[i].poleText.Trim() == "Длъжност" || lstPI[i].poleText.Trim() == "длъжност") nqmaDljnost = true;
                }
                if (textPolinf != "")
                {
                    // All extra fields share one line, counted once.
                    textPolinf += "\r\n"; red++;
                }
            }
            fish += string.Format("Трудово възнаграждение за месец {0,9}, {1}г. {2,26} Отр. заплата: {3,9:F2}лв.\r\n", ved.rabMesec.ToString("MMM"), ved.rabMesec.ToString("yyyy"), "", Trudovo);
            // The name is 40 wide, and the position column is blank when an extra field already
            // shows the position.
            fish += string.Format("{0,-40}  {1,-31} {2,2}  Служебен №: {3,12}\r\n", ime, nqmaDljnost ? "" : ved.dlajnost, "", slNo);
            if (textPolinf != "")
            {
                fish += textPolinf;
            }
            // This reads the check box on the form, not a value passed through param.
            if (this.ckbPokajiStaj.Checked)
            {
                fish += string.Format("Отработени дни {0,2},    Осигур.стаж към 01.{1:D2}.{2}г. - {3}\r\n",
                    ved.otraboteniDni, ved.rabMesec.Month, ved.rabMesec.Year, ved.osigStaj);
                fish += string.Format("Раб. ден - {0, 9}, Трудов стаж към 01.{1:D2}.{2}г. - {3}\r\n",
                    ved.rabDen, ved.rabMesec.Month, ved.rabMesec.Year, ved.trudovStaj);
            }
            else
            {
                fish += string.Format("Отработени дни {0,2}\r\n",
                    ved.otraboteniDni);
                fish += string.Format("Раб. ден - {0, 9}\r\n",
                    ved.rabDen);
            }
            for (int i = 0; i < 2 * delFish; i++) fish += "-";
            fish += "\r\n";
            fish += string.Format("     НАЧИСЛЕНИЯ: {0,38} УДРЪЖКИ: (Дан.осн. = {1,7:F2}лв.)\r\n", "", ved.danOsnova);
            // Accrual and deduction items come as text from StringPeraFishFormat.
            fish += ved.StringPeraFishFormat();
            // Item lines are counted as the longer of the two lists.
            red += Math.Max(ved.nachisleniq.Count, ved.udrajki.Count);
            fish += string.Format("\r\nОБЩО :{0,35} {1,9:F2} {0,40} {2,9:F2}\r\n",
                "", ved.obstoNachisleniq, ved.obstoUdrajki);
            for (int i = 0; i < 2 * delFish; i++) fish += "-";
            fish += string.Format("\r\nЧИСТА СУМА ЗА ПОЛУЧАВАНЕ :{0,15} {1,9:F2} {0,3} Подпис:................\r\n",
                "", ved.obstoNachisleniq - ved.obstoUdrajki);
            for (int i = 0; i < 2 * delFish; i++) fish += "-";
            fish += "\r\n";
            // Six lines: the two rules around the items heading, the totals, the net line and its
            // closing rule.
            red += 6;
            if (this.red + red > this.redove_str)
            {
                fish = fish.Insert(0, "\x000C\r\n");
                // Unlike Palna, no extra line is added to the counter after a break.
                this.red = red + red_vnoski;
            }
            else
                this.red += red;
            // The totals go up after the page decision and are returned through ref.
            obstoNach += ved.obstoNachisleniq;
            obstoUdr += ved.obstoUdrajki;
            return fish;
        }

        /// <summary>
        /// One line per employee. The running totals are updated here, and the caller adds the line
        /// to red.
        /// </summary>
        private string KratkaVed(Vedomost ved, string slNo, string ime, int No, ref decimal obstoNach, ref decimal obstoUdr)
        {
            obstoNach += ved.obstoNachisleniq;
            obstoUdr += ved.obstoUdrajki;
            // The name is right-aligned in 33 characters, after the 4-wide number and the 12-wide
            // service number.
            return string.Format("{0,4} {1,-12} {2,33} {3,12:F2} {4,12:F2} {5,12:F2}   ........\r\n",
                No, slNo, ime, ved.obstoNachisleniq, ved.obstoUdrajki, ved.obstoNachisleniq - ved.obstoUdrajki);
        }

        /// <summary>
        /// Formats one top-up row and adds its amounts to obstiSumi, the totals that Krai prints
        /// for type 3.
        /// </summary>
        private string Doplastane(Doplastane dop, string slNo, string ime, decimal[] obstiSumi)
        {
            string doplastane = "";
            // obstiSumi layout: 0 amount, 1 ДОД, 2 ДЗПО, 3 ЛО with loSr, 4 ЗО with zoSr, 5 member
            // fee, 6 net, 7 loSr, 8 zoSr.
            obstiSumi[0] += dop.suma;
            obstiSumi[1] += dop.dod;
            obstiSumi[2] += dop.dzpo;
            // The ЛО and ЗО columns include their loSr and zoSr parts, which are also summed apart
            // in slots 7 and 8.
            obstiSumi[3] += dop.lo + dop.loSr;
            obstiSumi[4] += dop.zo + dop.zoSr;
            obstiSumi[5] += dop.profChlenskiVnos;
            obstiSumi[6] += dop.chistaSuma;
            obstiSumi[7] += dop.loSr;
            obstiSumi[8] += dop.zoSr;
            // Each row starts with a line break and has none at its end, so Krai writes an empty
            // line first to close the last row.
            doplastane += string.Format("\r\n {0,-12} {1,-33} {2,12:F2} {3,12:F2} {4,12:F2} {5,12:F2} {6,12:F2} {7,12:F2} {8,12:F2}   ..........",
                slNo, ime, dop.suma, dop.dod, dop.dzpo, dop.lo + dop.loSr, dop.zo + dop.zoSr, dop.profChlenskiVnos, dop.chistaSuma);
            return doplastane;
        }

        /// <summary>
        /// One line: service number, name, contract base amount, and the start day as a number of
        /// up to two digits.
        /// </summary>
        private string DogovornaRZ(string slNo, string ime, Tip01 t1, int den)
        {
            return string.Format("{0,-12} {1,33} {2,12:F2} {3,2:D}\r\n", slNo, ime, t1.osnovnaSuma, den);
        }

        /// <summary>
        /// This version writes only the frame and header of the employer contribution table, 7
        /// lines.
        /// </summary>
        private string VnoskiRabotodatel(Vedomost ved, ref int redove)
        {
            #region Определяне ще има осигурителни вноски за сметка на работодателя.

            // The table is 87 characters wide.
            int delvnos = 87;
            string vnoski = "";
            int d = 0;
            for (; d < delvnos; d++)
            {
                vnoski += "-";
            }
            vnoski += "\r\n|                    ОСИГУРИТЕЛНИ ВНОСКИ ЗА СМЕТКА НА РАБОТОДАТЕЛЯ                    " +
                      "|\r\n|                                                                                     |\r\n" +
                      "|                                    За текущия месец:          |   За минали месеци: |" +
                      "\r\n|                                    върху     сума    гот.сума |    върху     сума   |" +
                      "\r\n|-------------------------------------------------------------------------------------|";
            // Five lines so far: the top rule plus the title, blank, period and column lines. The
            // dashed row's line end comes next.
            redove += 5;

            #endregion

            vnoski += "\r\n";
            for (d = 0; d < delvnos; d++)
            {
                vnoski += "-";
            }
            vnoski += "\r\n";
            redove += 2;
            return vnoski;
        }

        /// <summary>
        /// Builds the employer contribution table from the account and adds its line count to
        /// redove, which the caller passes to the page logic.
        /// </summary>
        private string VnoskiRabotodatel(Schetovodna schet, ref int redove)
        {

            #region Определяне ще има осигурителни вноски за сметка на работодателя.

            int delvnos = 87;
            string vnoski = "";
            int d = 0;
            for (; d < delvnos; d++)
            {
                vnoski += "-";
            }
            vnoski += "\r\n|                    ОСИГУРИТЕЛНИ ВНОСКИ ЗА СМЕТКА НА РАБОТОДАТЕЛЯ                    " +
                      "|\r\n|                                                                                     |\r\n" +
                      "|                                    За текущия месец:          |   За минали месеци: |" +
                      "\r\n|                                    върху     сума    гот.сума |    върху     сума   |" +
                      "\r\n|-------------------------------------------------------------------------------------|";
            redove += 5;

            #endregion

            // The table gets one row per type 97 code in the account.
            PeroCollection lstPur = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);
            // The out value from KorekciiPoKod, reused for each code and overwritten on every
            // call.
            decimal kor = 0;
            for (int i = 0; i < lstPur.Count; i++)
            {
                decimal sumaVn, sumaNap, sumaA;
                // Every item returned for type 97 is cast to Tip97.
                Tip97 t97 = (Tip97)lstPur[i];
                // For codes held by sumator -513, the past-months base is the larger of sumaA and
                // sumaNap when the insurable income is below the minimum, and the smaller
                // otherwise, shown as an absolute value. Other codes show sumaNap as it is.
                if (schet.schetovodni.sumatoriOsd[-513].pera.SadarjaPero(t97))
                {
                    // sumaNap is the difference between SumaOsD with true and with false for the
                    // code's variant.
                    sumaNap = schet.SumaOsD(t97.variant, true) - schet.SumaOsD(t97.variant, false);
                    // sumaA is the same true-minus-false difference for sumator 1, taken at index
                    // 1.
                    sumaA = schet.SumaSumator(schet.schetovodni.sumatoriOsd[1], 1, true) - schet.SumaSumator(schet.schetovodni.sumatoriOsd[1], 1, false);
                    // KorekciiPoKod returns the correction sum for the code and sets kor at the
                    // same time.
                    sumaVn = schet.KorekciiPoKod(t97.kodPero, t97.nachislenie, out kor);
                    // The past-months amount leaves out kor, which is printed in the current
                    // month's column.
                    sumaVn = sumaVn - kor;
                    if (t97.osigDohod < schet.minOsd)
                        vnoski += "\r\n| " + string.Format("{0,-23}:{1,6:F3}% {2,9:F2} {3,9:F2} {4,9:F2} | {5,9:F2} {6,9:F2} |",
                            t97.imePero, t97.procent, t97.osigDohod, t97.zakraglenaSumaPero, kor, Math.Abs(Math.Max(sumaA, sumaNap)), sumaVn);
                    else
                        vnoski += "\r\n| " + string.Format("{0,-23}:{1,6:F3}% {2,9:F2} {3,9:F2} {4,9:F2} | {5,9:F2} {6,9:F2} |",
                           t97.imePero, t97.procent, t97.osigDohod, t97.zakraglenaSumaPero, kor, Math.Abs(Math.Min(sumaA, sumaNap)), sumaVn);
                    // Each code adds exactly one line, whichever branch formats it.
                    redove += 1;
                }
                else
                {
                    // Here sumaNap is printed as it is, without the comparison against sumaA.
                    sumaNap = schet.SumaOsD(t97.variant, true) - schet.SumaOsD(t97.variant, false);
                    sumaVn = schet.KorekciiPoKod(t97.kodPero, t97.nachislenie, out kor);
                    sumaVn = sumaVn - kor;
                    vnoski += "\r\n| " + string.Format("{0,-23}:{1,6:F3}% {2,9:F2} {3,9:F2} {4,9:F2} | {5,9:F2} {6,9:F2} |",
                        t97.imePero, t97.procent, t97.osigDohod, t97.zakraglenaSumaPero, kor, sumaNap, sumaVn);
                    redove += 1;
                }
            }

            // The closing rule adds two lines, the line end and the rule.
            vnoski += "\r\n";
            for (d = 0; d < delvnos; d++)
            {
                vnoski += "-";
            }
            vnoski += "\r\n";
            redove += 2;
            return vnoski;
        }

        private void ckbNachisleni_CheckedChanged(object sender, EventArgs e)
        {
            // Paid and accrued exclude each other. Unchecking the other box fires its handler,
            // which does nothing on uncheck, so the two handlers do not loop.
            if (this.ckbNachisleni.Checked) this.ckbIzplateni.Checked = false;
        }

        private void ckbIzplateni_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ckbIzplateni.Checked) this.ckbNachisleni.Checked = false;
        }

        /// <summary>
        /// The topic ID is the same as the one set on the form, so the button and F1 open the same
        /// page.
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, this.hlpVedZaplati.HelpNamespace, HelpNavigator.TopicId, "604");
        }

        private void bLSPoleta_Click(object sender, EventArgs e)
        {
            // The dialog gets the current dictionary and exposes its result through lstPoleta.
            FrmVedLS frmVedLS = new FrmVedLS(nastr.dicPI);
            frmVedLS.ShowDialog(this);
            // The field list is rebuilt from the dialog's list however the dialog was closed, and
            // it is saved only on the next OK. A repeated ID makes Add throw.
            nastr.dicPI.Clear();
            for (int i = 0; i < frmVedLS.lstPoleta.Count; i++)
            {
                nastr.dicPI.Add(frmVedLS.lstPoleta[i].piID, frmVedLS.lstPoleta[i].poleText);
            }
        }

        /// <summary>
        /// Builds the detailed report in Excel, then writes a paged text version to Zaplati.ref.
        /// param holds the employee list, the option bits, the month, the department code, the
        /// approved-by text and the financial-control text.
        /// </summary>
        void VedomostPodrobna(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            decimal kor = 0;
            KadriPoRedCollection kc = (KadriPoRedCollection)param[0];
            // Here param[2] is the month, unlike in Vedomost, where the month is param[3].
            DateTime data = (DateTime)param[2];
            string zveno = (string)param[3];
            string zvenoIme = Podelenie.ImePodelenie(zveno, data, true);
            string utvardil = (string)param[4];

            // Only the employer and cash bits are used by this report.
            bool rabotodatel = ((int)param[1] & 0x01) != 0 ? true : false,
                kasovo = ((int)param[1] & 0x02) != 0 ? true : false;

            Excel.Application excel;
            Excel.Workbook workbook;
            Excel.Worksheet worksheet;

            // The Excel work runs with the thread culture set to en-US. The original culture comes
            // back only for the text title and at the very end. Dates put in the sheet use an
            // explicit bg-BG DateTimeFormatInfo for that reason.
            CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Excel starts only after the culture change, so every call made through it runs under
            // en-US.
            excel = new Excel.Application();

            // With one default sheet, Add creates a second one. That new sheet becomes the one
            // that is named and filled.
            excel.SheetsInNewWorkbook = 1;
            workbook = excel.Workbooks.Add(Type.Missing);
            worksheet = (Excel.Worksheet)workbook.Worksheets.Add(Type.Missing, Type.Missing, 1, Excel.XlSheetType.xlWorksheet);
            worksheet.Name = "Ведомост";

            DateTimeFormatInfo oDate = new CultureInfo("bg-BG").DateTimeFormat;
            string text = "Ведомост ЗАПЛАТИ за м. " + data.ToString("MMM, yyyyг.", oDate);
            // The title goes in A1 and the department name in A3. The header row is row 6.
            Kletka(worksheet, 1, 1).Value2 = text;
            Kletka(worksheet, 3, 1).Value2 = zvenoIme;
            int trow = 6;

            #region Подбор на лицата и използваните пера

            // Keyed by employee ID. An ID repeated in the list would make Add throw.
            Dictionary<int, Schetovodna> dicSchet = new Dictionary<int, Schetovodna>();
            List<int> lstNach = new List<int>();
            List<int> lstInf = new List<int>();
            List<int> lstUdr = new List<int>();
            // A first pass over the list: it finds the employees to print and the codes that need
            // columns.
            for (int i = 0; i < kc.Count; i++)
            {
                // On cancel the workbook is marked saved so that Quit does not ask about it, and
                // the culture is restored.
                if (worker.CancellationPending) { e.Cancel = true; workbook.Saved = true; excel.Quit(); Thread.CurrentThread.CurrentCulture = oldCI; return; }
                worker.ReportProgress((int)(((Single)(i + 1) / kc.Count) * 100), kc[i]);
                Application.DoEvents();

                KadarCollection k = new KadarCollection(kc[i].kadID, (DateTime)param[2]);
                Schetovodna s = k.schet[k.schet.Count - 1].SazdaiPeriod(1, DateTime.DaysInMonth(k.schet.rabMesec.Year, k.schet.rabMesec.Month));
                // The same exclusions as in Vedomost: dismissed employees with nothing in the
                // month, and in cash mode those with a type 49 code.
                if (k.IsUvo() && s.sumaNachisleniq == 0 && s.sumaUdrajki == 0 && s.otsastviq.Count == 0) continue;
                if (kasovo && s.pera[TIP_PERO.t49_BEZKP_TYPE] != null) continue;

                dicSchet.Add(kc[i].kadID, s);
                foreach (Pero p in s.pera)
                {
                    switch (p.tipPero)
                    {
                        // Type 96 codes go into the informational group and get a column only when
                        // some employee has a non-zero amount.
                        case TIP_PERO.t96_OsD_TYPE:
                            if (p.zakraglenaSumaPero != 0 && !lstInf.Contains(p.kodPero)) lstInf.Add(p.kodPero);
                            break;
                        case TIP_PERO.t97_OsVn_TYPE:
                            // Type 97 codes become deduction columns only when employer
                            // contributions were asked for.
                            if (rabotodatel && p.zakraglenaSumaPero != 0 && !lstUdr.Contains(p.kodPero)) lstUdr.Add(p.kodPero);
                            break;
                        // Other codes get a column only if they sum and are non-zero, under
                        // accruals or deductions by their accrual flag.
                        default:
                            if (p.sumira && p.zakraglenaSumaPero != 0)
                            {
                                if (p.nachislenie && !lstNach.Contains(p.kodPero)) lstNach.Add(p.kodPero);
                                else if (!p.nachislenie && !lstUdr.Contains(p.kodPero)) lstUdr.Add(p.kodPero);
                            }
                            break;
                    }
                }
                // Every absence code found gets an accrual column, whatever its amount.
                foreach (Pero p in s.otsastviq)
                {
                    if (!lstNach.Contains(p.kodPero)) lstNach.Add(p.kodPero);
                }
                foreach (Pero korekciq in s.korekcii)
                {
                    // A correction is read as Tip99 when its type is _99, and is cast to Tip98
                    // otherwise. An entry of any other type makes the cast throw. Corrections add
                    // their code whatever their amount, and a type 97 correction adds its code
                    // even when employer contributions are off.
                    Pero korPero = korekciq.tipPero == TIP_PERO.t99_CORDOP_TYPE ? ((Tip99)korekciq).korPero : ((Tip98)korekciq).korPero;
                    switch (korPero.tipPero)
                    {
                        case TIP_PERO.t96_OsD_TYPE:
                            if (!lstInf.Contains(korPero.kodPero)) lstInf.Add(korPero.kodPero);
                            break;
                        case TIP_PERO.t97_OsVn_TYPE:
                            if (!lstUdr.Contains(korPero.kodPero)) lstUdr.Add(korPero.kodPero);
                            break;
                        default:
                            if (korPero.sumira)
                            {
                                if (korPero.nachislenie && !lstNach.Contains(korPero.kodPero)) lstNach.Add(korPero.kodPero);
                                else if (!korPero.nachislenie && !lstUdr.Contains(korPero.kodPero)) lstUdr.Add(korPero.kodPero);
                            }
                            break;
                    }
                }
            }
            // Within each group, columns follow ascending code order.
            lstNach.Sort();
            lstInf.Sort();
            lstUdr.Sort();

            #endregion

            #region Заглавен ред

            // Columns 1 to 4 are number, name, worked days and contract salary. Code columns start
            // at 5.
            Kletka(worksheet, trow, 1).Value2 = "№";
            Kletka(worksheet, trow, 2).Value2 = "Име";
            Kletka(worksheet, trow, 3).Value2 = "Отр.\nдни";
            // The number format applies to the whole column, so data and totals rows get two
            // decimals.
            Kletka(worksheet, trow, 4).EntireColumn.NumberFormat = "0.00";
            Kletka(worksheet, trow, 4).Value2 = "Договорна\nзаплата\n(сума)";
            int kolona = 5;
            for (int i = 0; i < lstNach.Count; i++)
            {
                // Accrual and informational names are looked up in Pero.nachisleniq by code.
                string imePero = Pero.nachisleniq[lstNach[i]].imePero;
                // Absence codes get two columns, days and then amount. Every branch that fills a
                // data row must write as many cells per code as this header does, or all later
                // columns shift.
                if (Pero.nachisleniq[lstNach[i]].IsOtsastvie())
                    Kletka(worksheet, trow, kolona++).Value2 = imePero + "\n(дни)";
                Kletka(worksheet, trow, kolona).EntireColumn.NumberFormat = "0.00";
                Kletka(worksheet, trow, kolona++).Value2 = imePero + "\n(сума)";
            }
            Kletka(worksheet, trow, kolona).EntireColumn.NumberFormat = "0.00";
            // The accrual total follows all accrual code columns.
            Kletka(worksheet, trow, kolona++).Value2 = "Всичко\nначисления\n(сума)";
            for (int i = 0; i < lstInf.Count; i++)
            {
                Kletka(worksheet, trow, kolona).EntireColumn.NumberFormat = "0.00";
                Kletka(worksheet, trow, kolona++).Value2 = Pero.nachisleniq[lstInf[i]].imePero + "\n(сума)";
            }
            for (int i = 0; i < lstUdr.Count; i++)
            {
                Kletka(worksheet, trow, kolona).EntireColumn.NumberFormat = "0.00";
                // Codes not found among the deductions take their name from the accruals table.
                string imePero = Pero.udrajki.ContainsKey(lstUdr[i]) ? Pero.udrajki[lstUdr[i]].imePero : Pero.nachisleniq[lstUdr[i]].imePero;
                Kletka(worksheet, trow, kolona++).Value2 = imePero + "\n(сума)";
            }
            Kletka(worksheet, trow, kolona).EntireColumn.NumberFormat = "0.00";
            Kletka(worksheet, trow, kolona++).Value2 = "Всичко\nудръжки\n(сума)";
            Kletka(worksheet, trow, kolona).EntireColumn.NumberFormat = "0.00";
            // The last two columns are the deduction total and net pay, so kolona ends one past
            // the last column.
            Kletka(worksheet, trow, kolona++).Value2 = "Сума за\nполучаване\n(сума)";

            #endregion

            #region Данни по лица

            int otrDniObsto = 0;
            decimal dogovornaObsto = 0, nachObsto = 0, udrObsto = 0, poluchavaneObsto = 0;
            // Per-code totals for the totals row. Informational codes share sumiNach with the
            // accruals, and absence days go in dniNach.
            Dictionary<int, decimal> sumiNach = new Dictionary<int, decimal>();
            Dictionary<int, int> dniNach = new Dictionary<int, int>();
            Dictionary<int, decimal> sumiUdr = new Dictionary<int, decimal>();
            int nomer = 0;
            for (int i = 0; i < kc.Count; i++)
            {
                // Only employees kept in the first pass get a row, so the row number nomer can
                // differ from the list position.
                if (!dicSchet.ContainsKey(kc[i].kadID)) continue;
                Schetovodna s = dicSchet[kc[i].kadID];
                trow++;
                if (worker.CancellationPending) { e.Cancel = true; workbook.Saved = true; excel.Quit(); Thread.CurrentThread.CurrentCulture = oldCI; return; }
                worker.ReportProgress((int)(((Single)(i + 1) / kc.Count) * 100), kc[i]);
                Application.DoEvents();

                kolona = 1;
                Kletka(worksheet, trow, kolona++).Value2 = ++nomer;
                Kletka(worksheet, trow, kolona++).Value2 = kc[i].ime;
                // GetOtrDni takes the period's first day, its last day of month and the month.
                int otrDni = KadarCollection.GetOtrDni(kc[i].kadID, s.otDen, s.doData.Day, data);
                otrDniObsto += otrDni;
                Kletka(worksheet, trow, kolona++).Value2 = otrDni;
                if (s.pera[TIP_PERO.t01_OZ1_TYPE] != null)
                {
                    Tip01 t1 = (Tip01)s.pera[TIP_PERO.t01_OZ1_TYPE];
                    // A changed amount above zero replaces the base contract amount. Only a type
                    // 01 code is shown in this column.
                    decimal dogovorna = t1.izmenenaSuma > 0 ? t1.izmenenaSuma : t1.osnovnaSuma;
                    Kletka(worksheet, trow, kolona++).Value2 = dogovorna;
                    dogovornaObsto += dogovorna;
                }
                else Kletka(worksheet, trow, kolona++).Value2 = 0;

                for (int j = 0; j < lstNach.Count; j++)
                {
                    int kod = lstNach[j];
                    // The indexer finds a code by its number and accrual flag, and returns null
                    // when the employee has none.
                    Pero p = s.pera[kod, true];
                    // Corrections for the code are added to the amount shown, so a code with only
                    // a correction still shows a value.
                    decimal korekciq = s.KorekciiPoKod(kod, true, out kor);
                    if (p != null)
                    {
                        decimal suma = p.zakraglenaSumaPero + korekciq;
                        Kletka(worksheet, trow, kolona++).Value2 = suma;
                        DobaviSuma(sumiNach, kod, suma);
                        continue;
                    }
                    // An absence writes two cells, days and then amount, matching its two header
                    // columns.
                    p = s.otsastviq[kod, true];
                    if (p != null)
                    {
                        Kletka(worksheet, trow, kolona++).Value2 = p.dniPero;
                        if (dniNach.ContainsKey(kod)) dniNach[kod] += p.dniPero;
                        else dniNach.Add(kod, p.dniPero);
                        decimal suma = p.zakraglenaSumaPero + korekciq;
                        Kletka(worksheet, trow, kolona++).Value2 = suma;
                        DobaviSuma(sumiNach, kod, suma);
                    }
                    else if (Pero.nachisleniq[kod].IsOtsastvie())
                    {
                        Kletka(worksheet, trow, kolona++).Value2 = 0;
                        Kletka(worksheet, trow, kolona++).Value2 = korekciq;
                        DobaviSuma(sumiNach, kod, korekciq);
                        // Adding 0 makes sure the totals row can read dniNach for this code.
                        if (!dniNach.ContainsKey(kod)) dniNach.Add(kod, 0);
                    }
                    else
                    {
                        Kletka(worksheet, trow, kolona++).Value2 = korekciq;
                        DobaviSuma(sumiNach, kod, korekciq);
                    }
                }
                // The accrual total comes from the account, not from the cells, so it can differ
                // from the sum of the shown columns.
                Kletka(worksheet, trow, kolona++).Value2 = s.sumaNachisleniq;
                nachObsto += s.sumaNachisleniq;

                for (int j = 0; j < lstInf.Count; j++)
                {
                    Pero p = s.pera[lstInf[j], true];
                    decimal korekciq = s.KorekciiPoKod(lstInf[j], true, out kor);
                    decimal suma = p != null ? p.zakraglenaSumaPero + korekciq : korekciq;
                    Kletka(worksheet, trow, kolona++).Value2 = suma;
                    DobaviSuma(sumiNach, lstInf[j], suma);
                }
                for (int j = 0; j < lstUdr.Count; j++)
                {
                    // Deductions are looked up with the accrual flag false and summed into their
                    // own dictionary.
                    Pero p = s.pera[lstUdr[j], false];
                    decimal korekciq = s.KorekciiPoKod(lstUdr[j], false, out kor);
                    decimal suma = p != null ? p.zakraglenaSumaPero + korekciq : korekciq;
                    DobaviSuma(sumiUdr, lstUdr[j], suma);
                    Kletka(worksheet, trow, kolona++).Value2 = suma;
                }
                Kletka(worksheet, trow, kolona++).Value2 = s.sumaUdrajki;
                udrObsto += s.sumaUdrajki;
                // Net pay is rounded half away from zero: 1234.565 becomes 1234.57, where banker's
                // rounding would give 1234.56.
                decimal poluchavane = Math.Round(s.sumaNachisleniq - s.sumaUdrajki, 2, MidpointRounding.AwayFromZero);
                Kletka(worksheet, trow, kolona++).Value2 = poluchavane;
                poluchavaneObsto += poluchavane;
            }

            #endregion

            #region Общо

            trow++;
            // The totals row. Its "Общо:" in column 1 also ends the table for the text pass, which
            // stops on an empty first cell.
            Kletka(worksheet, trow, 1).Value2 = "Общо:";
            Kletka(worksheet, trow, 3).Value2 = otrDniObsto;
            Kletka(worksheet, trow, 4).Value2 = dogovornaObsto;
            kolona = 5;
            for (int i = 0; i < lstNach.Count; i++)
            {
                // The totals row writes the same number of cells per code as the header, days for
                // absences and then amounts.
                if (Pero.nachisleniq[lstNach[i]].IsOtsastvie())
                    Kletka(worksheet, trow, kolona++).Value2 = dniNach[lstNach[i]];
                Kletka(worksheet, trow, kolona++).Value2 = sumiNach[lstNach[i]];
            }
            Kletka(worksheet, trow, kolona++).Value2 = nachObsto;
            for (int i = 0; i < lstInf.Count; i++) Kletka(worksheet, trow, kolona++).Value2 = sumiNach[lstInf[i]];
            for (int i = 0; i < lstUdr.Count; i++) Kletka(worksheet, trow, kolona++).Value2 = sumiUdr[lstUdr[i]];
            Kletka(worksheet, trow, kolona++).Value2 = udrObsto;
            Kletka(worksheet, trow, kolona++).Value2 = poluchavaneObsto;

            // The signature text is split on line breaks, with empty lines dropped, so each entry
            // fills one cell.
            string dlLica = DanniRab.DlLicaText(5);
            string[] redoveDlLica = dlLica.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            int brDlLica = redoveDlLica.Length;
            // The signature lines go in column 2, starting three rows below the totals, in pairs
            // with a blank row between pairs. The rows used are +3, +4, +6, +7, +9, +10, and so
            // on.
            for (int i = 0; i < redoveDlLica.Length; i++)
            {
                Kletka(worksheet, trow + i + 3, 2).Value2 = redoveDlLica[i];
                if (i % 2 != 0) trow++;
            }
            // Only column 2 is auto-fitted, sized to the names and signature lines.
            Kletka(worksheet, trow + 2, 2).EntireColumn.AutoFit();

            #endregion

            #region Текстов вариант на ведомостта

            // The text version always goes to Zaplati.ref, the name bOK_Click opens for this
            // report.
            using (StreamWriter write = new StreamWriter("Zaplati.ref", false, Encoding.GetEncoding(1251)))
            {
                // The page counter restarts for the text version.
                this.red = 0;
                // Zaglavie formats the month with the thread culture, so the original culture is
                // restored only for the title. en-US is set again before any numbers are
                // formatted.
                Thread.CurrentThread.CurrentCulture = oldCI;
                if (utvardil != "")
                {
                    write.WriteLine("\r\nУтвърдил:");
                    // Together with the line above this gives five lines: blank, "Утвърдил:", the
                    // name, and two blanks.
                    write.WriteLine("\t\t\\{0}\\\r\n\r\n", utvardil);
                    this.red += 5;
                }
                // Type 5 gets the same title layout as the full and short reports.
                this.Zaglavie(5, write, data, zvenoIme);
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Characters per line come from the printer settings and decide how many columns
                // fit on one text page.
                int simvoliRed = PrintSettings.CalcDefCharsPerLine();
                int shirinaKolona = 11;
                // kolona is one past the last column after the header row, so this is the last
                // column filled.
                int poslednaKolona = kolona - 1;
                // A column takes 10 characters plus a separator. With 136 characters per line that
                // gives 12 columns per page, and 30 sheet columns need ceil(31 / 12) = 3 pages.
                // brStranici fixes how many column pages each band of rows gets.
                int koloniStr = (int)((float)simvoliRed / shirinaKolona);
                int brStranici = (int)Math.Ceiling((float)(poslednaKolona + 1) / koloniStr);
                kolona = 1;
                trow = 6;

                // Each entry holds a column's five header lines, in sheet column order.
                List<List<string>> zaglaviq = new List<List<string>>();
                // The sheet's first three columns (number, name, worked days) get fixed text
                // headers 5, 35 and 10 wide, so they must keep that order in the sheet.
                zaglaviq.Add(new List<string> { "Номер", new string(' ', 5), new string(' ', 5), new string(' ', 5), new string(' ', 5) });
                zaglaviq.Add(new List<string> { "                Име                ", new string(' ', 35), new string(' ', 35), new string(' ', 35), new string(' ', 35) });
                zaglaviq.Add(new List<string> { "  Отраб.  ", "    дни   ", new string(' ', 10), new string(' ', 10), new string(' ', 10) });
                // Headers from column 4 on are read back from row 6 of the sheet.
                for (int kol = 4; kol <= poslednaKolona; kol++)
                {
                    zaglaviq.Add(new List<string>());
                    text = Stoinost(worksheet, trow, kol).ToString();
                    // The Excel header text is the only source for the text headers. The part
                    // after the last "\n" is the unit, centred on the fifth header line, and the
                    // rest is wrapped into four centred lines of width 10. Every header from
                    // column 4 on must contain a "\n", or LastIndexOf returns -1 and Remove
                    // throws.
                    string edinica = ObstiFunkcii.CenterText(text.Substring(text.LastIndexOf("\n") + 1), 10);
                    text = text.Remove(text.LastIndexOf("\n"));
                    // RazdelqneText returns four lines for the caption, so every column has five
                    // header lines with the unit line.
                    zaglaviq[kol - 1].AddRange(ObstiFunkcii.RazdelqneText(text, 4, 10, HorizontalAlignment.Center));
                    zaglaviq[kol - 1].Add(edinica);
                }
                // Data starts on row 7, the row after the header.
                trow++;

                int krainRed = 0;
                // stranica counts column pages for the current band of rows, and the band logic
                // below can reset it.
                for (int stranica = 0; stranica < brStranici; stranica++)
                {
                    int tekRed = trow;
                    int k;
                    string redText, linia;
                    if (stranica == 0)
                    {
                        redText = "|";
                        linia = "|";
                    }
                    else
                    {
                        // Later column pages repeat the number column so the rows can be matched.
                        redText = "|Номер|";
                        linia = "|_____|";
                    }
                    // Columns are added while one more 11-wide column fits in the line, so k ends
                    // at the first column that did not fit.
                    for (k = kolona; redText.Length + shirinaKolona < simvoliRed && k <= poslednaKolona; k++)
                    {
                        redText += zaglaviq[k - 1][0] + "|";
                        linia += new string('_', zaglaviq[k - 1][0].Length) + "|";
                    }
                    // The top rule is the separator row with every "|" turned into "_".
                    write.WriteLine(linia.Replace("|", "_"));
                    write.WriteLine(redText);
                    for (int ln = 1; ln < 5; ln++)
                    {
                        redText = stranica == 0 ? "|" : "|     |";
                        for (k = kolona; redText.Length + shirinaKolona < simvoliRed && k <= poslednaKolona; k++)
                        {
                            redText += zaglaviq[k - 1][ln] + "|";
                        }
                        write.WriteLine(redText);
                    }
                    write.WriteLine(linia);
                    // Seven lines: the top rule, five header lines and the separator.
                    this.red += 7;

                    // Each sheet row takes two text lines (the row and its rule), so about
                    // redove_str / 2 rows fit on a page. If the data ends within the last brDlLica
                    // rows of that span, the page limit is lowered by brDlLica so the signature
                    // lines fit on the same page. The lowered limit stays in the field for the
                    // rest of the run.
                    if (stranica == 0 && Stoinost(worksheet, tekRed + this.redove_str / 2, 1) == null
                        && Stoinost(worksheet, tekRed + this.redove_str / 2 - brDlLica, 1) != null)
                        this.redove_str -= brDlLica;

                    // Rows are read until column 1 is empty. The totals row has "Общо:" there and
                    // the signature lines below it use only column 2, so the table ends with the
                    // totals. Two lines are kept free at the foot of each page.
                    while (Stoinost(worksheet, tekRed, 1) != null && this.red + 2 < this.redove_str)
                    {
                        redText = "|";
                        if (stranica == 0)
                        {
                            object ime = Stoinost(worksheet, tekRed, 2);
                            // Only the first column page shows the fixed number, name and
                            // worked-days columns, with the name left-aligned in 35.
                            redText += string.Format("{0,5}|{1,-35}|{2, 10}|", Stoinost(worksheet, tekRed, 1).ToString(),
                                ime == null ? "" : ObstiFunkcii.PodravnqvaneText(ime.ToString(), 35, HorizontalAlignment.Left),
                                Stoinost(worksheet, tekRed, 3).ToString());
                            kolona = 4;
                        }
                        else redText += string.Format("{0, 5}|", Stoinost(worksheet, tekRed, 1).ToString());
                        for (k = kolona; redText.Length + shirinaKolona < simvoliRed && k <= poslednaKolona; k++)
                        {
                            // Only columns whose header unit reads "(сума)" are given two
                            // decimals. The cell value goes through ToString and then
                            // decimal.Parse, so both must run under the same culture. The en-US
                            // culture set above gives "." on both sides.
                            if (zaglaviq[k - 1][4].Trim() == "(сума)")
                                redText += string.Format("{0, 10}|", decimal.Parse(Stoinost(worksheet, tekRed, k).ToString()).ToString("0.00"));
                            else
                                redText += string.Format("{0, 10}|", Stoinost(worksheet, tekRed, k).ToString());
                        }
                        write.WriteLine(redText);
                        write.WriteLine(linia);
                        // Each data row counts two lines, the row and its separator.
                        this.red += 2;
                        tekRed++;
                        // Pages after the first show further columns of the same rows, so they
                        // stop at krainRed, the row where the first column page stopped.
                        if (stranica > 0 && tekRed == krainRed) break;
                    }

                    // The first column page records where it stopped, and later pages in the band
                    // stop at the same row.
                    if (stranica == 0) krainRed = tekRed;
                    // The signature lines are written once, after the first column page, and only
                    // when that page got past the table (the name cell is empty).
                    if (Stoinost(worksheet, tekRed, 2) == null && stranica == 0)
                    {
                        write.WriteLine();
                        // The signature text is written after a blank line.
                        write.WriteLine(dlLica);
                    }
                    // After the last column page, a filled name cell means rows remain. The cycle
                    // then restarts at column 1 from that row, and stranica is set to -1 so the
                    // loop increment brings it back to 0.
                    if (stranica == brStranici - 1 && Stoinost(worksheet, tekRed, 2) != null)
                    {
                        // A form feed starts the new band of rows, and the counter restarts at 1
                        // for it.
                        write.WriteLine("\x000C");
                        kolona = 1;
                        trow = tekRed;
                        this.red = 1;
                        stranica = -1;
                    }
                    else if (stranica < brStranici - 1)
                    {
                        // Otherwise the next column page starts at the first column that did not
                        // fit.
                        this.red = 1;
                        // The next column page continues from the first column that did not fit,
                        // over the same rows.
                        kolona = k;
                        write.WriteLine("\x000C");
                    }
                }
                // Closed before the culture is restored and Excel is shown.
                write.Close();
            }

            #endregion

            // The original culture comes back for the rest of the program once the text version is
            // done.
            Thread.CurrentThread.CurrentCulture = oldCI;
            // UserControl = true keeps Excel running for the user after the automation objects are
            // released.
            excel.UserControl = true;
            // The workbook is shown unsaved, and the user decides whether to keep it.
            excel.Visible = true;
        }

        /// <summary>
        /// Cells is 1-based: row 1, column 1 is A1.
        /// </summary>
        private static Excel.Range Kletka(Excel.Worksheet sheet, int row, int col)
        {
            // Interop returns cells as object, so the cast gives a Range for setting Value2 or
            // formatting.
            return (Excel.Range)sheet.Cells[row, col];
        }

        private static object Stoinost(Excel.Worksheet sheet, int row, int col)
        {
            // Value2 is null for an empty cell, which is what the text pass relies on to find the
            // end of the table.
            return Kletka(sheet, row, col).Value2;
        }

        /// <summary>
        /// Adds to an existing total or starts a new one, so a code seen first on any employee gets
        /// an entry.
        /// </summary>
        private static void DobaviSuma(Dictionary<int, decimal> sumi, int kod, decimal suma)
        {
            if (sumi.ContainsKey(kod)) sumi[kod] += suma;
            else sumi.Add(kod, suma);
        }
    }
}
