/*
 * Builds the declaration No. 1 files for the working month. The dialog shows the employer data and
 * lets the user add employees to a batch by unit, by EGN, or from a list file, choosing regular,
 * non-accrued, corrected or deletion data. Each Add runs Dekl1, or Dekl1Kor for corrections
 * against a comparison month, inside a FrmInfoEkran progress window. Both split each employee's
 * month into periods at contract changes and pass each period to RedDekl1, writing to the
 * declaration file and a printable report. The counters, the DanniSpravka totals and the
 * minMes/maxMes range persist across Adds; while broiZapisi is zero the files are overwritten,
 * afterwards appended to. OK appends totals, rewrites a summary, fills the cover letter from a
 * template and copies the declaration file, and the dialog closes only if each of these steps
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.NoiNap
{
    public partial class FrmNapDekl1 : Form, INoiNapFunc
    {
        /// <summary>
        /// Upper bound on the rows DniZPOsig fills in its zpo array; its scan stops as soon as
        /// either the start column or the end column reaches this count.
        /// </summary>
        const int NOI_ZPOMAX = 5;
        const int NOI_NEOSMAX = 6;

        /// <summary>
        /// Running totals for the summaries written by bOK_Click. The pok*all fields hold indicator
        /// sums for basic rows and the pok*allk fields the matching sums for corrections; osig* and
        /// dod hold computed contributions with their *Kor counterparts. The total line adds each
        /// pair, while the summary file prints them side by side.
        /// </summary>
        private class DanniSpravka
        {
            /// <summary>
            /// Matches the report width: the total line in bOK_Click is the 9-character label plus
            /// 117 dashes, 126 in all, and SpravkaAntetka centers its lines on 126.
            /// </summary>
            public const int shirina = 126;
            public decimal pok17all,
                pok17_1all,
                pok19all,
                pok21all,
                pok27all,
                pok17allk,
                pok17_1allk,
                pok19allk,
                pok21allk,
                pok27allk;

            public decimal osigDoo,
                osigDzpo,
                osigUchpf,
                osigPpf,
                osigZo,
                dod;

            public decimal osigDooKor,
                osigDzpoKor,
                osigUchpfKor,
                osigPpfKor,
                osigZoKor,
                dodKor;
        }

        /// <summary>
        /// Declaration file written through FileSpravka by both worker methods and later copied by
        /// ZapisNaDisketa to the place the user picks.
        /// </summary>
        private string sNapFile = "EMPL2000.TXT";
        /// <summary>
        /// Cover letter output, filled by PopalniPrPismo from the template named in sPrpTpl and
        /// returned by FileProtokol.
        /// </summary>
        private string sPrPismo = "PRPISMO.PRN";
        private string sPrpTpl = "PRPNOI07.tpl";

        /// <summary>
        /// Printable per-row report: SpravkaAntetka starts it on the first Add and bOK_Click
        /// appends the total line.
        /// </summary>
        private string sSpravkaNoi = "nois.ref";
        /// <summary>
        /// Summary file, rewritten (not appended) on every OK, so only the latest summary remains.
        /// </summary>
        private string sSpravkaObsti = "noiall.ref";
        /// <summary>
        /// Texts of eEgn and eZveno saved when a list file is chosen and restored when its toggle
        /// is cleared. rbZveno_CheckedChanged empties both before clearing the toggles, so the
        /// restored fields come back empty.
        /// </summary>
        private string tmpEgnText = "";
        private string tmpZvenoText = "";

        /// <summary>
        /// Company data loaded once in the constructor; it supplies the bulstat for the form, the
        /// report header and the cover letter.
        /// </summary>
        private volatile DanniRab rab;
        /// <summary>
        /// Set by ZapisNaDisketa to the cover letter file name, which bOK_Click then opens for
        /// display.
        /// </summary>
        private string sPytPrp;
        /// <summary>
        /// Range of working months covered by the records added so far. It is printed in the
        /// summary, and as month numbers in the cover letter. After an Add that leaves broiZapisi
        /// at 1, both ends reset to the working month.
        /// </summary>
        private DateTime minMes, maxMes;
        private System.ComponentModel.IContainer components;
        private ComboBox cbPrin;
        private ComboBox cbUpal2;
        private ComboBox cbUpal1;
        private Button bZatvori;
        private Button bOK;
        private ComboBox cbVidDanni;
        private Button bDobavi;
        private ComboBox cbZveno;
        private Label lZapisi;
        private RadioButton rbEgn;
        private RadioButton rbZveno;
        private TextBox eEgn;
        private TextBox eZveno;
        private TextBox eOid;
        private TextBox eBulstat;
        private TextBox eSprqmoMes;
        private CheckBox ckbSprqmoMes;
        /// <summary>
        /// Counters of written records: all records, corrections and deletions. The summary derives
        /// basic rows as the total minus the other two. broiZapisi also decides whether the files
        /// are overwritten or appended to, and whether OK must run an Add first.
        /// </summary>
        private volatile int broiZapisi;
        private volatile int broiZapisiKor;
        private volatile int broiZapisiIztr;
        private volatile DanniSpravka danniSpr;
        private HelpProvider hlpD1;
        private Button bHelp;
        private CheckBox bZveno;
        private CheckBox bEGN;
        private OpenFileDialog openKadFile;
        /// <summary>
        /// Unit or EGN list read from the file chosen with bZveno or bEGN. It is passed to
        /// KadriPoRedCollection when rejimFile is 1 or 2.
        /// </summary>
        private Zaplati.ZPClasses.KadListFromFile kList;
        /// <summary>
        /// Source of employees for Add: 0 uses the typed unit or the chosen combo entry, 1 the unit
        /// list file, 2 the EGN list file. Each radio switch or toggle reset sets it back to 0 and
        /// clears kList.
        /// </summary>
        private int rejimFile;


        /// <summary>
        /// Loads company data from the database before anything reads rab. It starts the month
        /// range at the working month and begins with an empty file list, so kList is not null when
        /// the handlers call Clear.
        /// </summary>
        public FrmNapDekl1()
        {
            InitializeComponent();
            rab = new DanniRab();
            rab.LoadFromDB();
            danniSpr = new DanniSpravka();
            minMes = maxMes = Global.rabMesec;
            rejimFile = 0;
            kList = new KadListFromFile(null);
        }

        /// <summary>
        /// Builds the layout and wires the handlers; panels and labels are locals because nothing
        /// else reads them. Add is the form's accept button, so Enter runs an Add rather than OK,
        /// while Close is the cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbPrin = new System.Windows.Forms.ComboBox();
            this.cbUpal2 = new System.Windows.Forms.ComboBox();
            this.cbUpal1 = new System.Windows.Forms.ComboBox();
            this.eSprqmoMes = new System.Windows.Forms.TextBox();
            this.ckbSprqmoMes = new System.Windows.Forms.CheckBox();
            this.cbVidDanni = new System.Windows.Forms.ComboBox();
            this.bDobavi = new System.Windows.Forms.Button();
            this.bEGN = new System.Windows.Forms.CheckBox();
            this.bZveno = new System.Windows.Forms.CheckBox();
            this.cbZveno = new System.Windows.Forms.ComboBox();
            this.lZapisi = new System.Windows.Forms.Label();
            this.rbEgn = new System.Windows.Forms.RadioButton();
            this.rbZveno = new System.Windows.Forms.RadioButton();
            this.eEgn = new System.Windows.Forms.TextBox();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.eOid = new System.Windows.Forms.TextBox();
            this.eBulstat = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.hlpD1 = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            this.openKadFile = new System.Windows.Forms.OpenFileDialog();

            System.Windows.Forms.Panel panel5 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel4 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label11 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();

            panel5.SuspendLayout();
            panel4.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel5
            // 
            panel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel5.Controls.Add(this.cbPrin);
            panel5.Controls.Add(this.cbUpal2);
            panel5.Controls.Add(this.cbUpal1);
            panel5.Controls.Add(label9);
            panel5.Controls.Add(label8);
            panel5.Location = new System.Drawing.Point(12, 159);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(268, 72);
            panel5.TabIndex = 2;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(137, 1);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(84, 13);
            label9.TabIndex = 0;
            label9.Text = "Упълномощен:";
            // 
            // cbPrin
            // 
            this.cbPrin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrin.FormattingEnabled = true;
            this.cbPrin.Location = new System.Drawing.Point(140, 17);
            this.cbPrin.Name = "cbPrin";
            this.cbPrin.Size = new System.Drawing.Size(121, 21);
            this.cbPrin.TabIndex = 3;
            // 
            // cbUpal2
            // 
            this.cbUpal2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUpal2.FormattingEnabled = true;
            this.cbUpal2.Location = new System.Drawing.Point(3, 44);
            this.cbUpal2.Name = "cbUpal2";
            this.cbUpal2.Size = new System.Drawing.Size(121, 21);
            this.cbUpal2.TabIndex = 2;
            // 
            // cbUpal1
            // 
            this.cbUpal1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUpal1.FormattingEnabled = true;
            this.cbUpal1.Location = new System.Drawing.Point(3, 17);
            this.cbUpal1.Name = "cbUpal1";
            this.cbUpal1.Size = new System.Drawing.Size(121, 21);
            this.cbUpal1.TabIndex = 1;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(3, 1);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(101, 13);
            label8.TabIndex = 0;
            label8.Text = "Упълномощители:";
            // 
            // panel4
            // 
            panel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel4.Controls.Add(this.eSprqmoMes);
            panel4.Controls.Add(this.ckbSprqmoMes);
            panel4.Controls.Add(this.cbVidDanni);
            panel4.Controls.Add(this.bDobavi);
            panel4.Controls.Add(label11);
            panel4.Location = new System.Drawing.Point(12, 97);
            panel4.Name = "panel4";
            panel4.Size = new System.Drawing.Size(268, 63);
            panel4.TabIndex = 1;
            // 
            // eSprqmoMes
            // 
            this.eSprqmoMes.Enabled = false;
            this.eSprqmoMes.Location = new System.Drawing.Point(103, 32);
            this.eSprqmoMes.Name = "eSprqmoMes";
            this.eSprqmoMes.Size = new System.Drawing.Size(48, 20);
            this.eSprqmoMes.TabIndex = 11;
            this.eSprqmoMes.Text = "10-2007";
            // 
            // ckbSprqmoMes
            // 
            this.ckbSprqmoMes.AutoSize = true;
            this.ckbSprqmoMes.Enabled = false;
            this.ckbSprqmoMes.Location = new System.Drawing.Point(6, 34);
            this.ckbSprqmoMes.Name = "ckbSprqmoMes";
            this.ckbSprqmoMes.Size = new System.Drawing.Size(100, 17);
            this.ckbSprqmoMes.TabIndex = 10;
            this.ckbSprqmoMes.Text = "Спрямо месец";
            this.ckbSprqmoMes.UseVisualStyleBackColor = true;
            this.ckbSprqmoMes.CheckedChanged += new System.EventHandler(this.ckbSprqmoMes_CheckedChanged);
            // 
            // cbVidDanni
            // 
            this.cbVidDanni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVidDanni.FormattingEnabled = true;
            this.cbVidDanni.Items.AddRange(new object[] {
            "Редовни",
            "Неначислени",
            "Коригирани",
            "Заличаване"});
            this.cbVidDanni.Location = new System.Drawing.Point(59, 3);
            this.cbVidDanni.Name = "cbVidDanni";
            this.cbVidDanni.Size = new System.Drawing.Size(92, 21);
            this.cbVidDanni.TabIndex = 9;
            this.cbVidDanni.SelectedIndexChanged += new System.EventHandler(this.cbVidDanni_SelectedIndexChanged);
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDobavi.Location = new System.Drawing.Point(186, 3);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 8;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(3, 8);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(43, 13);
            label11.TabIndex = 1;
            label11.Text = "Данни:";
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.bEGN);
            panel2.Controls.Add(this.bZveno);
            panel2.Controls.Add(this.cbZveno);
            panel2.Controls.Add(this.lZapisi);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(this.rbEgn);
            panel2.Controls.Add(this.rbZveno);
            panel2.Controls.Add(this.eEgn);
            panel2.Controls.Add(this.eZveno);
            panel2.Location = new System.Drawing.Point(12, 41);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(268, 57);
            panel2.TabIndex = 0;
            // 
            // bEGN
            // 
            this.bEGN.Appearance = System.Windows.Forms.Appearance.Button;
            this.bEGN.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bEGN.FlatAppearance.BorderSize = 0;
            this.bEGN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bEGN.Location = new System.Drawing.Point(6, 29);
            this.bEGN.Name = "bEGN";
            this.bEGN.Size = new System.Drawing.Size(47, 19);
            this.bEGN.TabIndex = 11;
            this.bEGN.Text = "ЕГН:";
            this.bEGN.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bEGN.UseVisualStyleBackColor = true;
            this.bEGN.CheckedChanged += new System.EventHandler(this.bEGN_CheckedChanged);
            //
            // bZveno
            //
            this.bZveno.Appearance = System.Windows.Forms.Appearance.Button;
            this.bZveno.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bZveno.FlatAppearance.BorderSize = 0;
            this.bZveno.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bZveno.Location = new System.Drawing.Point(6, 5);
            this.bZveno.Name = "bZveno";
            this.bZveno.Size = new System.Drawing.Size(47, 19);
            this.bZveno.TabIndex = 10;
            this.bZveno.Text = "Звено:";
            this.bZveno.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bZveno.UseVisualStyleBackColor = true;
            this.bZveno.CheckedChanged += new System.EventHandler(this.bZveno_CheckedChanged);
            // 
            // cbZveno
            // 
            this.cbZveno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZveno.FormattingEnabled = true;
            this.cbZveno.Location = new System.Drawing.Point(59, 5);
            this.cbZveno.Name = "cbZveno";
            this.cbZveno.Size = new System.Drawing.Size(92, 21);
            this.cbZveno.TabIndex = 9;
            this.cbZveno.Visible = false;
            // 
            // lZapisi
            // 
            this.lZapisi.Location = new System.Drawing.Point(236, 8);
            this.lZapisi.Name = "lZapisi";
            this.lZapisi.Size = new System.Drawing.Size(25, 13);
            this.lZapisi.TabIndex = 7;
            this.lZapisi.Text = "0";
            this.lZapisi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(183, 8);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(47, 13);
            label5.TabIndex = 6;
            label5.Text = "Записи:";
            // 
            // rbEgn
            // 
            this.rbEgn.AutoSize = true;
            this.rbEgn.Location = new System.Drawing.Point(157, 32);
            this.rbEgn.Name = "rbEgn";
            this.rbEgn.Size = new System.Drawing.Size(14, 13);
            this.rbEgn.TabIndex = 5;
            this.rbEgn.UseVisualStyleBackColor = true;
            // 
            // rbZveno
            // 
            this.rbZveno.AutoSize = true;
            this.rbZveno.Checked = true;
            this.rbZveno.Location = new System.Drawing.Point(157, 8);
            this.rbZveno.Name = "rbZveno";
            this.rbZveno.Size = new System.Drawing.Size(14, 13);
            this.rbZveno.TabIndex = 4;
            this.rbZveno.TabStop = true;
            this.rbZveno.UseVisualStyleBackColor = true;
            this.rbZveno.CheckedChanged += new System.EventHandler(this.rbZveno_CheckedChanged);
            // 
            // eEgn
            // 
            this.eEgn.Enabled = false;
            this.eEgn.Location = new System.Drawing.Point(59, 29);
            this.eEgn.MaxLength = 10;
            this.eEgn.Name = "eEgn";
            this.eEgn.Size = new System.Drawing.Size(92, 20);
            this.eEgn.TabIndex = 2;
            this.eEgn.TextChanged += new System.EventHandler(this.eEgn_TextChanged);
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(59, 5);
            this.eZveno.MaxLength = 12;
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(92, 20);
            this.eZveno.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.eOid);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(this.eBulstat);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(268, 30);
            panel1.TabIndex = 8;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(180, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 13);
            label2.TabIndex = 3;
            label2.Text = "ОИД:";
            // 
            // eOid
            // 
            this.eOid.Location = new System.Drawing.Point(221, 3);
            this.eOid.Name = "eOid";
            this.eOid.ReadOnly = true;
            this.eOid.Size = new System.Drawing.Size(40, 20);
            this.eOid.TabIndex = 2;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(50, 13);
            label1.TabIndex = 1;
            label1.Text = "Булстат:";
            // 
            // eBulstat
            // 
            this.eBulstat.Location = new System.Drawing.Point(59, 3);
            this.eBulstat.Name = "eBulstat";
            this.eBulstat.ReadOnly = true;
            this.eBulstat.Size = new System.Drawing.Size(92, 20);
            this.eBulstat.TabIndex = 0;
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(205, 237);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(124, 237);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // hlpD1
            // 
            this.hlpD1.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 237);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 9;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // openKadFile
            // 
            this.openKadFile.RestoreDirectory = true;
            // 
            // FrmNapDekl1
            // 
            this.AcceptButton = this.bDobavi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(292, 272);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(panel5);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel4);
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpD1.SetHelpKeyword(this, "302");
            this.hlpD1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmNapDekl1";
            this.hlpD1.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "НАП - Декларация №1";
            this.Load += new System.EventHandler(this.FrmNapDekl1_Load);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills the employer fields and the authorization lists. The second principal list selects
        /// its second entry when there are at least two, so the two principals differ by default.
        /// Setting cbVidDanni to 0 runs its handler, which disables the comparison month, and that
        /// month defaults to the current month. File-by-EGN stays disabled because unit mode is the
        /// starting radio choice.
        /// </summary>
        private void FrmNapDekl1_Load(object sender, EventArgs e)
        {
            eBulstat.Text = rab.bulstat;
            eOid.Text = new Oid(Global.rabMesec).kod.ToString();
            Upylnomoshten.PopylniSpisak(cbPrin);
            if (cbPrin.Items.Count > 0)
                cbPrin.SelectedIndex = 0;
            Upylnomoshtitel.PopylniSpisak(cbUpal1);
            if (cbUpal1.Items.Count > 0)
                cbUpal1.SelectedIndex = 0;
            Upylnomoshtitel.PopylniSpisak(cbUpal2);
            if (cbUpal2.Items.Count > 1)
                cbUpal2.SelectedIndex = 1;

            cbVidDanni.SelectedIndex = 0;
            eSprqmoMes.Text = Global.tekMesec.ToString("MM-yyyy");
            bEGN.Enabled = false;
        }

        #region Kontroli
        /// <summary>
        /// Only rbZveno is hooked, but choosing rbEgn unchecks it, so this runs on every switch. It
        /// first leaves file mode and empties the saved texts; unchecking the toggles then re-runs
        /// their handlers, which restore empty fields. Unit mode shows the unit text box, while EGN
        /// mode shows the unit combo, which eEgn_TextChanged fills.
        /// </summary>
        private void rbZveno_CheckedChanged(object sender, EventArgs e)
        {
            rejimFile = 0;
            kList.Clear();
            tmpEgnText = "";
            tmpZvenoText = "";
            bZveno.Checked = false;
            bEGN.Checked = false;
            if (rbZveno.Checked)
            {
                eEgn.Enabled = false;
                eZveno.Visible = true;
                eEgn.Text = "";

                cbZveno.Visible = false;
                bEGN.Enabled = false;
                bZveno.Enabled = true;
            }
            else
            {
                eZveno.Text = "";

                eEgn.Enabled = true;
                eZveno.Visible = false;
                cbZveno.Items.Clear();
                cbZveno.Visible = true;
                bEGN.Enabled = true;
                bZveno.Enabled = false;
            }
        }

        /// <summary>
        /// Fills the unit combo with the unit numbers an employee with this EGN has in the working
        /// month. Nothing is queried until the box holds 10 characters, its MaxLength. The query
        /// takes records whose change date lies from Global.rabMesec up to the last day of that
        /// month. Database errors are shown, and the combo keeps whatever was read before the
        /// error.
        /// </summary>
        private void eEgn_TextChanged(object sender, EventArgs e)
        {
            cbZveno.Items.Clear();
            if (eEgn.Text.Length < 10)
                return;

            DateTime tmpDate = Global.rabMesec;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlQuery = new SqlCommand();
            sqlQuery.Connection = conn;
            sqlQuery.CommandText = "select kad_id, k_slno from kadri "
                + "where k_egn = @egn and k_data_promqna between @dataOt and @dataDo "
                + "order by kad_id, k_data_promqna desc";
            sqlQuery.Parameters.AddWithValue("@egn", eEgn.Text);
            sqlQuery.Parameters.AddWithValue("@dataOt", tmpDate.Date);
            sqlQuery.Parameters.AddWithValue("@dataDo", new DateTime(tmpDate.Year, tmpDate.Month,
                DateTime.DaysInMonth(tmpDate.Year, tmpDate.Month)));

            try
            {
                conn.Open();
                SqlDataReader result = sqlQuery.ExecuteReader();
                // Rows come ordered by id and then newest date first, so keeping only the first
                // row per kad_id adds each employee id's latest k_slno once.
                List<int> codes = new List<int>();
                while (result.Read())
                {
                    if (!codes.Contains((int)result[0]))
                    {
                        codes.Add((int)result[0]);
                        cbZveno.Items.Add(result[1].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            // The first unit is preselected so that bDobavi_Click reads a value from cbZveno.Text.
            if (cbZveno.Items.Count > 0)
                cbZveno.SelectedIndex = 0;
        }

        /// <summary>
        /// Only the corrections entry (index 2) allows a comparison month. Any other choice
        /// disables it and clears the checkbox, so Add falls back to Dekl1.
        /// </summary>
        private void cbVidDanni_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbVidDanni.SelectedIndex == 2)
            {
                ckbSprqmoMes.Enabled = eSprqmoMes.Enabled = true;
            }
            else
            {
                ckbSprqmoMes.Enabled = eSprqmoMes.Enabled = false;
                ckbSprqmoMes.Checked = false;
            }
        }

        /// <summary>
        /// Comparison-month corrections and list files exclude each other. Checking this clears
        /// both file toggles, whose handlers then leave file mode, and the toggles refuse to turn
        /// on while this is checked.
        /// </summary>
        private void ckbSprqmoMes_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbSprqmoMes.Checked)
            {
                if (bZveno.Checked)
                    bZveno.Checked = false;
                if (bEGN.Checked)
                    bEGN.Checked = false;
            }
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Adds one batch of employees. In EGN mode an empty unit combo is accepted only in file
        /// mode, where eEgn holds a path instead of an EGN and the combo has been cleared.
        /// </summary>
        private void bDobavi_Click(object sender, EventArgs e)
        {
            string searchText = "";
            if (rbZveno.Checked)
                searchText = eZveno.Text;
            else if (cbZveno.Items.Count > 0 || rejimFile != 0)
                searchText = cbZveno.Text;
            else
                return;

            // The collection depends on rejimFile: the search text in mode 0, or the file list
            // with first argument 0 for a unit list (mode 1) and 1 for an EGN list (mode 2).
            KadriPoRedCollection kad1p = new KadriPoRedCollection();

            switch (rejimFile)
            {
                case 0:
                    kad1p = new KadriPoRedCollection(searchText,
                    Global.rabMesec, true, 0);
                    break;
                case 1:
                    kad1p = new KadriPoRedCollection(0, kList, Global.rabMesec, 0);
                    break;
                case 2:
                    kad1p = new KadriPoRedCollection(1, kList, Global.rabMesec, 0);
                    break;
            }
            // An empty result ends the click with a warning, even when the comparison-month mode
            // would pick employees by other means.
            if (kad1p.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (rbZveno.Checked)
                    eZveno.Focus();
                else
                    eEgn.Focus();
                return;
            }
            // The month is parsed whenever the box holds text, even with the checkbox off. A month
            // that fails to parse, or one later than Global.tekMesec, therefore blocks every Add
            // while it stays in the box. The formats accept a one- or two-digit month, a dash or a
            // dot, and a one-, two- or four-digit year.
            DateTime sprMes = Konstanti.NullDate;
            if (eSprqmoMes.Text != "")
            {
                if (!DateTime.TryParseExact(eSprqmoMes.Text, new string[] { "MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy" }, null, System.Globalization.DateTimeStyles.None, out sprMes) || sprMes > Global.tekMesec)
                {
                    MessageBox.Show(this, "Невалиден месец, в който да се провери за корекции!", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eSprqmoMes.Focus();
                    return;
                }
            }

            // Maps the list entry to the mode passed to Dekl1: index 0 gives 0, index 1 gives 9,
            // index 2 gives 1 and index 3 gives 8.
            int rejim;
            switch (cbVidDanni.SelectedIndex)
            {
                case 2:
                    rejim = 1;
                    break;
                case 3:
                    rejim = 8;
                    break;
                case 1:
                    rejim = 9;
                    break;
                default:
                    rejim = 0;
                    break;
            }
            StariSumiRed.InitSumatoriObnovqvane(Global.rabMesec);
            FrmInfoEkran ifrm;
            // With the comparison month checked, Dekl1Kor gets the month and the search text, and
            // the progress window gets name, EGN and number columns. Otherwise Dekl1 gets the
            // collection built above together with the mode.
            if (ckbSprqmoMes.Checked)
                ifrm = new FrmInfoEkran("Декларация №1", new SpravkaMetod(Dekl1Kor), new object[] { sprMes, searchText }, new string[] { "Име:", "ЕГН:", "Сл. номер:" });
            else
                ifrm = new FrmInfoEkran("Декларация №1", new SpravkaMetod(Dekl1), new object[] { kad1p, rejim, searchText });
            ifrm.ShowDialog(this);
            lZapisi.Text = broiZapisi.ToString();

            // Messages collected during the run are shown in a separate MDI document titled with
            // the unit text.
            string saob = ifrm.Saobsteniq();
            if (saob != "")
            {
                FrmDocument f = new FrmDocument();
                f.MdiParent = Owner;
                f.Text = "Съобщения от " + this.Text + " " + eZveno.Text;
                f.DobaviText(saob);
                f.Show();
            }

            // Setting DialogResult to None cancels the close that the OK button's own DialogResult
            // would otherwise cause after an interrupted run started from OK.
            if (ifrm.prekasvane)
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// If nothing has been added yet, runs one Add with the current settings, and the dialog
        /// stays open if there are still no records. It then appends the total line to the report
        /// and rewrites the summary. The cover letter and the copy of the declaration file follow;
        /// if either fails or is cancelled the dialog stays open, and the files already written
        /// remain.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (broiZapisi == 0)
            {
                bDobavi_Click(bDobavi, e);
                if (broiZapisi == 0)
                {
                    eZveno.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            using (StreamWriter spravka = new StreamWriter(sSpravkaNoi, true, Encoding.GetEncoding(1251)))
            {
                spravka.WriteLine();
                spravka.Write(" О Б Щ О ");
                for (int i = 0; i < 117; i++) spravka.Write("-");
                spravka.WriteLine();
                // Sums basic and correction figures per indicator. The 16-character first field
                // spans the month and days columns of the report header, and each 13-character
                // field lines up under one indicator column.
                spravka.WriteLine("{0,16}|{1,8}|{2,13:F2}|{3,13:F2}|{4,13:F2}|{5,13:F2}|{6,13:F2}|",
                    "",
                    broiZapisi,
                    danniSpr.pok17all + danniSpr.pok17allk,
                    danniSpr.pok17_1all + danniSpr.pok17_1allk,
                    danniSpr.pok19all + danniSpr.pok19allk,
                    danniSpr.pok21all + danniSpr.pok21allk,
                    danniSpr.pok27all + danniSpr.pok27allk
                    );
                for (int i = 0; i < 126; i++) spravka.Write("-");
            }
            FrmDocument f = new FrmDocument(sSpravkaNoi, Encoding.GetEncoding(1251));
            f.MdiParent = Owner;
            f.Text = sSpravkaNoi;
            f.Show();

            using (StreamWriter spravka2 = new StreamWriter(sSpravkaObsti, false, Encoding.GetEncoding(1251)))
            {
                spravka2.WriteLine("За периода от {0} до {1}", minMes.ToString("MMM yyyy"), maxMes.ToString("MMM yyyy"));
                spravka2.WriteLine();
                spravka2.WriteLine("                 основни данни     корекции     заличаване");
                // Basic rows are derived, e.g. 50 records with 4 corrections and 2 deletions show
                // 44.
                spravka2.WriteLine("Брой записи     {0,13}  {1,8}  {2,10}",
                    broiZapisi - broiZapisiKor - broiZapisiIztr,
                    broiZapisiKor, broiZapisiIztr);
                spravka2.WriteLine("\r\n\r\n");
                spravka2.WriteLine("Сума по т. 17   {0, 13:F2} {1,13:F2}", danniSpr.pok17all, danniSpr.pok17allk);
                spravka2.WriteLine("Сума по т.17.1  {0, 13:F2} {1,13:F2}", danniSpr.pok17_1all, danniSpr.pok17_1allk);
                spravka2.WriteLine("Сума по т. 19   {0, 13:F2} {1,13:F2}", danniSpr.pok19all, danniSpr.pok19allk);
                spravka2.WriteLine("Сума по т. 21   {0, 13:F2} {1,13:F2}", danniSpr.pok21all, danniSpr.pok21allk);
                spravka2.WriteLine("Сума по т. 27   {0, 13:F2} {1,13:F2}", danniSpr.pok27all, danniSpr.pok27allk);

                spravka2.WriteLine("\r\n\r\n");
                spravka2.WriteLine("Изчислени осигурителни вноски от данните за Декларация №1:");
                spravka2.WriteLine("         основни данни            корекции");
                spravka2.WriteLine("ДОО      {0,    13:F2}       {1,    13:F2}", danniSpr.osigDoo, danniSpr.osigDooKor);
                spravka2.WriteLine("ДЗПО     {0,    13:F2}       {1,    13:F2}", danniSpr.osigDzpo, danniSpr.osigDzpoKor);
                spravka2.WriteLine("ППФ      {0,    13:F2}       {1,    13:F2}", danniSpr.osigPpf, danniSpr.osigPpfKor);
                spravka2.WriteLine("ЗО       {0,    13:F2}       {1,    13:F2}", danniSpr.osigZo, danniSpr.osigZoKor);
                spravka2.WriteLine("ДОД      {0,    13:F2}       {1,    13:F2}", danniSpr.dod, danniSpr.dodKor);
            }
            f = new FrmDocument(sSpravkaObsti, Encoding.GetEncoding(1251));
            f.MdiParent = Owner;
            f.Text = sSpravkaNoi;
            f.Show();

            if (!PopalniPrPismo())
            {
                DialogResult = DialogResult.None;
                return;
            }
            if (!ZapisNaDisketa())
            {
                DialogResult = DialogResult.None;
                return;
            }


            // The cover letter is shown in the code page it was written in, taken from the
            // NoiEncoding setting: "ANSI" means 1251 and any other value 866.
            Encoding enc;
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
                enc = Encoding.GetEncoding(1251);
            else
                enc = Encoding.GetEncoding(866);

            f = new FrmDocument(sPytPrp, enc);
            f.MdiParent = Owner;
            f.Text = sPytPrp;
            f.Show();

            Close();
        }

        /// <summary>
        /// Worker body for regular, non-accrued and deletion data. For each employee in the
        /// collection it loads the working month's records and splits the month at changes of VO,
        /// prodRabDen, kvGrupa, nkpd or IsUvo status. It then passes each period's accounting to
        /// RedDekl1. A cancellation returns at once, leaving the files with the rows written so far
        /// and the month range unchanged.
        /// </summary>
        private void Dekl1(BackgroundWorkerMasiv worker,
                System.ComponentModel.DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kad1p = (KadriPoRedCollection)param[0];
            int rejim = (int)param[1];
            string searchText = (string)param[2];


            Encoding enc;
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
                enc = Encoding.GetEncoding(1251);
            else
                enc = Encoding.GetEncoding(866);

            // The declaration file uses the NoiEncoding code page, while the report always uses
            // 1251. The report header is written only into a report being started fresh.
            using (StreamWriter spravka = new StreamWriter(FileSpravka(), broiZapisi > 0, enc))
            {
                using (StreamWriter spravka1 = new StreamWriter(sSpravkaNoi, broiZapisi > 0, Encoding.GetEncoding(1251)))
                {
                    if (broiZapisi == 0)
                        SpravkaAntetka(spravka1);
                    for (int itmp = 0; itmp < kad1p.Count; itmp++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Progress is the share of employees started, e.g. the 3rd of 12 reports
                        // 25.
                        worker.ReportProgress((int)(((float)(itmp + 1) / (float)(kad1p.Count)) * 100), kad1p[itmp]);
                        Application.DoEvents();
                        // Employees that IsUvo reports are skipped unless their first record's VO
                        // id is 27.
                        KadarCollection kad = new KadarCollection(kad1p[itmp].kadID, Global.rabMesec);
                        //Подлежащи на осигуряване
                        if (kad.IsUvo() && kad[0].VO.id != 27)
                            continue;
                        List<DateTime> datiPromqna = new List<DateTime>();
                        int i;
                        // Walks from the last record down, collecting the change date of the
                        // lower-indexed record each time two neighbours differ. The split below
                        // needs these dates ascending, which holds when the records are ordered
                        // newest first.
                        for (i = kad.Count - 1; i >= 1; i--)
                        {
                            if (kad[i].VO.id != kad[i - 1].VO.id || kad[i].prodRabDen != kad[i - 1].prodRabDen
                                || kad[i].kvGrupa.nom != kad[i - 1].kvGrupa.nom
                                || kad[i].nkpd.kod != kad[i - 1].nkpd.kod
                                || (kad.IsUvo(i - 1) && !kad.IsUvo(i)) || (!kad.IsUvo(i - 1) && kad.IsUvo(i))
                                )
                            {
                                datiPromqna.Add(kad[i - 1].dataPromqna);
                            }
                        }

                        Schetovodna schet1;
                        // Periods run from day 1 to the day before the first change, from each
                        // change to the day before the next, and from the last change to the
                        // doData day of the last accounting. E.g. changes on days 10 and 20 give
                        // 1–9, 10–19 and 20 to the end. In mode 8 the loop stops after the first
                        // period.
                        if (datiPromqna.Count > 0)
                        {
                            for (i = 0; i <= datiPromqna.Count && (rejim != 8 || i == 0); i++)
                            {
                                if (i == 0)
                                    schet1 = kad.schet[0].SazdaiPeriod(1, datiPromqna[i].AddDays(-1).Day);
                                else if (i == datiPromqna.Count)
                                    schet1 = kad.schet[0].SazdaiPeriod(datiPromqna[i - 1].Day,
                                        kad.schet[kad.schet.Count - 1].doData.Day);
                                else
                                    schet1 = kad.schet[0].SazdaiPeriod(datiPromqna[i - 1].Day,
                                        datiPromqna[i].AddDays(-1).Day);
                                // Non-accrued mode drops every accrual item, stepping the index
                                // back after each removal so none is skipped, clears all absences
                                // and recalculates.
                                if (rejim == 9)
                                {
                                    for (int iPero = 0; iPero < schet1.pera.Count; iPero++)
                                    {
                                        if (schet1.pera[iPero].nachislenie)
                                            schet1.pera.RemoveAt(iPero--);
                                    }
                                    schet1.otsastviq.Clear();
                                    schet1.SmetniSumi();
                                }

                                // rejim % 9 turns mode 9 into 0 and leaves 0, 1 and 8 unchanged,
                                // so non-accrued data is written as regular rows after stripping.
                                RedDekl1(schet1, rejim % 9, spravka, spravka1, false, false, worker);
                            }//for
                        }
                        else
                        {
                            // Without changes, a single accounting is used as it is, and several
                            // are merged by SazdaiObsta on the last one. Here SmetniSumi runs in
                            // every mode, while in the split branch it runs only for mode 9.
                            if (kad.schet.Count > 1)
                                schet1 = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                            else
                                schet1 = kad.schet[0];

                            if (rejim == 9)
                            {
                                for (int iPero = 0; iPero < schet1.pera.Count; iPero++)
                                {
                                    if (schet1.pera[iPero].nachislenie)
                                        schet1.pera.RemoveAt(iPero--);
                                }
                                schet1.otsastviq.Clear();
                            }

                            schet1.SmetniSumi();
                            RedDekl1(schet1, rejim % 9, spravka, spravka1, false, false, worker);
                        }
                    }
                }//using
            }//using
            // Range update after the run: with exactly one record so far, both ends reset to the
            // working month; otherwise the month widens whichever end it lies beyond.
            if (broiZapisi == 1)
                minMes = maxMes = Global.rabMesec;
            else
                if (Global.rabMesec < minMes)
                    minMes = Global.rabMesec;
                else if (Global.rabMesec > maxMes)
                    maxMes = Global.rabMesec;
        }

        /// <summary>
        /// Correction mode relative to the month sprMes. It needs a pero of type 99 (t99_CORDOP_TYPE);
        /// without one nothing is written. Every row is written with rejim 1.
        /// </summary>
        private void Dekl1Kor(BackgroundWorkerMasiv worker,
                System.ComponentModel.DoWorkEventArgs e, object[] param)
        {
            // Employees come from Schetovodna.KadriSKod using the search text, the comparison
            // month and the type-99 item, not from the collection built in bDobavi_Click.
            DateTime sprMes = (DateTime)param[0];
            string searchText = (string)param[1];
            int rejim = 1;
            int korPeroID = Pero.PeroIDPoTip(TIP_PERO.t99_CORDOP_TYPE);
            if (korPeroID == 0)
            {
                MessageBox.Show("Липсва перо тип 99 за автоматични корекции от минал месец!",
                    "Декларация №1",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            List<int> kadCodes = Schetovodna.KadriSKod(searchText, sprMes, korPeroID, "date1", Global.rabMesec);
            Encoding enc;
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
                enc = Encoding.GetEncoding(1251);
            else
                enc = Encoding.GetEncoding(866);

            using (StreamWriter spravka = new StreamWriter(FileSpravka(), broiZapisi > 0, enc))
            {
                using (StreamWriter spravka1 = new StreamWriter(sSpravkaNoi, broiZapisi > 0, Encoding.GetEncoding(1251)))
                {
                    if (broiZapisi == 0)
                        SpravkaAntetka(spravka1);
                    // One three-entry list is reused for every progress report: name, EGN and
                    // number, matching the columns given to FrmInfoEkran in bDobavi_Click.
                    List<string> info = new List<string>();
                    info.AddRange(new string[] { "", "", "" });
                    for (int i1 = 0; i1 < kadCodes.Count; i1++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        KadarCollection kad = new KadarCollection(kadCodes[i1], Global.rabMesec);
                        info[0] = kad[0].ime;
                        info[1] = kad[0].egn;
                        info[2] = kad[0].slNo;
                        worker.ReportProgress((int)((float)(i1 + 1) / (float)(kadCodes.Count) * 100), info);
                        Application.DoEvents();
                        List<DateTime> datiPromqna = new List<DateTime>();

                        for (int i = kad.Count - 1; i >= 1; i--)
                        {
                            // Unlike Dekl1, only VO and prodRabDen changes split the month here,
                            // and recalculation runs only in the single-period branch.
                            if (kad[i].VO.id != kad[i - 1].VO.id || kad[i].prodRabDen != kad[i - 1].prodRabDen)
                            {
                                datiPromqna.Add(kad[i - 1].dataPromqna);
                            }
                        }

                        Schetovodna schet1;
                        if (datiPromqna.Count > 0)
                        {
                            for (int i = 0; i <= datiPromqna.Count; i++)
                            {
                                if (i == 0)
                                    schet1 = kad.schet[0].SazdaiPeriod(1, datiPromqna[i].AddDays(-1).Day);
                                else if (i == datiPromqna.Count)
                                    schet1 = kad.schet[0].SazdaiPeriod(datiPromqna[i - 1].Day,
                                        kad.schet[kad.schet.Count - 1].doData.Day);
                                else
                                    schet1 = kad.schet[0].SazdaiPeriod(datiPromqna[i - 1].Day,
                                        datiPromqna[i].AddDays(-1).Day);

                                RedDekl1(schet1, rejim, spravka, spravka1, false, false, worker);
                            }//for
                        }
                        else
                        {
                            if (kad.schet.Count > 1)
                                schet1 = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                            else
                                schet1 = kad.schet[0];

                            schet1.SmetniSumi();
                            RedDekl1(schet1, rejim, spravka, spravka1, false, false, worker);
                        }
                    }
                }//using
            }//using
            if (broiZapisi == 1)
                minMes = maxMes = Global.rabMesec;
            else
                if (Global.rabMesec < minMes)
                    minMes = Global.rabMesec;
                else if (Global.rabMesec > maxMes)
                    maxMes = Global.rabMesec;
        }


        /// <summary>
        /// Fills zpo with up to NOI_ZPOMAX insured spans of the month, with start days in column 0
        /// and end days in column 1. otrDni is a semicolon-separated list with one entry per day.
        /// An entry starting with 'x' ends a span at the previous day, and a single-character entry
        /// reopens one. A longer entry names an accrual item by the number after its first
        /// character: t20 and t23 items end a span, other items reopen it.
        /// </summary>
        private void DniZPOsig(ref byte[,] zpo, string otrDni, int denOt, int denDo, DateTime naz, bool kso27, bool kso85, bool bezSO)
        {
            int z1 = 0;
            int z2 = 0;
            byte otrCount;
            bool zp = true;
            string[] otrWords = otrDni.Split(new char[] { ';' }
            , StringSplitOptions.RemoveEmptyEntries);


            // An appointment (naz) in or after the working month starts the first span on naz's
            // day when that is the 1st or the first entry is an 'x' mark, and scanning resumes at
            // that day's entry. Otherwise a denOt above 1 opens the span there; if neither
            // applies, scanning starts at the first entry with no start recorded.
            if (naz >= Global.rabMesec)
            {
                if (naz.Day == 1 || otrWords[0].StartsWith("x") || otrWords[0].StartsWith("X"))
                {
                    zpo[z1++, 0] = (byte)naz.Day;
                    otrCount = (byte)(naz.Day - 1);
                }
                else if (denOt > 1 || denOt > naz.Day)
                {
                    zpo[z1++, 0] = (byte)denOt;
                    otrCount = (byte)denOt;
                }
                else
                    otrCount = 0;
            }
            else
            {
                if (denOt > 1 || denOt > naz.Day)
                {
                    zpo[z1++, 0] = (byte)denOt;
                    otrCount = (byte)denOt;
                }
                else
                    otrCount = 0;
            }
            // zp tells whether a span is open. Each branch below flips it and records a start
            // through z1 or an end through z2, and the scan stops when either column is full.
            while (otrCount < otrWords.Length && z1 < NOI_ZPOMAX && z2 < NOI_ZPOMAX)
            {
                if (!zp && denOt > 1 && otrCount == denOt - 1)
                {
                    zp = true;
                    zpo[z1++, 0] = (byte)(otrCount + 1);
                    otrCount++;
                    continue;
                }
                // denDo closes the open span on that day and ends the scan, but only when it falls
                // before the last entry.
                if (zp && denDo < otrWords.Length - 1 && otrCount == denDo - 1)
                {
                    zp = false;
                    zpo[z2++, 1] = (byte)denDo;
                    break;
                }
                if (zp && otrWords[otrCount][0] == 'x')
                {
                    zp = false;
                    zpo[z2++, 1] = otrCount;
                }
                else if (!zp && otrWords[otrCount][0] != 'x'
                    && otrCount > 0 && otrWords[otrCount - 1][0] == 'x')
                {
                    zp = true;
                    zpo[z1++, 0] = (byte)(otrCount + 1);
                }
                else if (otrWords[otrCount].Length > 1 && otrWords[otrCount][0] != 'x')
                {
                    int ppid = int.Parse(otrWords[otrCount].Substring(1));
                    Pero per1 = Pero.nachisleniq[ppid];
                    if (zp && (per1.tipPero == TIP_PERO.t20_BOLN_TYPE || per1.tipPero == TIP_PERO.t23_BREMIR_TYPE))
                    {
                        zp = false;
                        if (otrCount > 0)
                            zpo[z2++, 1] = otrCount;
                    }
                    if (!zp && per1.tipPero != TIP_PERO.t20_BOLN_TYPE && per1.tipPero != TIP_PERO.t23_BREMIR_TYPE)
                    {
                        zp = true;
                        zpo[z1++, 0] = (byte)(otrCount + 1);
                    }
                }
                else if (!zp && otrWords[otrCount].Length == 1)
                {
                    zp = true;
                    zpo[z1++, 0] = (byte)(otrCount + 1);
                }
                otrCount++;
            }

            // When the first end precedes the first start, the month began inside a span, so the
            // starts shift down one row and row 0 gets start 0. E.g. starts {10} and ends {3}
            // become the pairs (0,3) and (10,…); the start in the last row drops off.
            if (zpo[0, 0] > zpo[0, 1] && zpo[0, 1] > 0)
            {
                for (otrCount = NOI_ZPOMAX - 1; otrCount > 0; otrCount--)
                {
                    zpo[otrCount, 0] = zpo[otrCount - 1, 0];
                }
                zpo[0, 0] = 0;
            }

        }

        #region InterfaceMethods
        /// <summary>
        /// Writes the report heading centered on 126 characters, with the employer bulstat and
        /// today's date. It ends with the column header whose widths the total line in bOK_Click
        /// follows.
        /// </summary>
        private void SpravkaAntetka(StreamWriter spravka)
        {
            spravka.WriteLine("\r\n");
            string s = "НАЦИОНАЛЕН ОСИГУРИТЕЛЕН ИНСТИТУТ";
            spravka.WriteLine(ObstiFunkcii.CenterText(s, 126));
            s = "СОФИЯ/БЪЛГАРИЯ, Бул. СТАМБОЛИЙСКИ №62-64";
            spravka.WriteLine(ObstiFunkcii.CenterText(s, 126));
            s = "Р Е Г И С Т Ъ Р  Н А  О С И Г У Р Е Н И Т Е";
            spravka.WriteLine(ObstiFunkcii.CenterText(s, 126));
            s = "С П Р А В К А - СОЦИАЛНО И ЗДРАВНО ОСИГУРЯВАНЕ";
            spravka.WriteLine(ObstiFunkcii.CenterText(s, 126));
            s = "------------------------------------------------------------";
            spravka.WriteLine(ObstiFunkcii.CenterText(s, 126));
            spravka.WriteLine();
            s = "За въведените данни за осигурител с булстат № " + rab.bulstat;
            spravka.WriteLine(ObstiFunkcii.CenterText(s, 126));
            s = "за периода от месец    година       до месец    година";
            spravka.WriteLine(ObstiFunkcii.CenterText(s, 126));
            s = "*-изпратени в НОИ; К-коригиращи данни; З-заличаващи данни                        Дата: " + DateTime.Today.ToString("dd.MM.yyyy г.");
            spravka.WriteLine(ObstiFunkcii.CenterText(s, 126));
            for (int i = 0; i < 126; i++) spravka.Write("-");
            spravka.WriteLine();
            spravka.WriteLine("| Месец | Дни,  | В т.ч. |Парично обез-| Парично     |Сума за соц. |Осигурителен |Доход, върху |        |Пореден №|Пореден № |");
            spravka.WriteLine("|   и   |зачете-|тр. стаж| щетение при |обезщетение  |разходи с    |доход с осиг.|който се дъл-|  Вид   |на квалиф|на основна|");
            spravka.WriteLine("|година | ни за |  без   |  временна   |за гледане на|осигурителни |вноски с изкл|жат вноски   |осигурен|група    |икономич. |");
            spravka.WriteLine("|       |трудов | осигур.| нетрудоспо- |дете до 2 г. |   вноски    |суми по т.19 |само за З.О. |        |професии | дейност  |");
            spravka.WriteLine("|       | стаж  | вноски |собност-пок17|дете -пок17.1|показател 19 |показател -21|показател -27| пок. 12| пок.12.1|пок. 12.3 |");
        }

        /// <summary>
        /// Interface accessors for the declaration and cover letter file names; ZapisNaDisketa,
        /// PopalniPrPismo and the worker methods reach the files through them.
        /// </summary>
        public string FileSpravka()
        {
            return sNapFile;
        }

        public string FileProtokol()
        {
            return sPrPismo;
        }

        /// <summary>
        /// Fills the cover letter from the template. Each SledvastFormat call returns the next
        /// format from the template, upper-cased, and one WriteLine fills it, in turn, with the
        /// employer, both principals, the representative, the year, the first and last month and
        /// the record count. The order of these calls must match the template's placeholders. If
        /// the template is at its end on opening, an error is shown and the method returns false.
        /// </summary>
        public bool PopalniPrPismo()
        {
            TplFile pismo = new TplFile(sPrpTpl);
            if (pismo.KraiNaFile)
            {
                MessageBox.Show("Файлът '" + sPrpTpl + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
                pismo.Close();
                return false;
            }
            // Each party is looked up by the text shown in its combo box.
            Upylnomoshten prin = new Upylnomoshten();
            prin.getObj(cbPrin.Text);
            Upylnomoshtitel upal1 = new Upylnomoshtitel();
            upal1.getObj(cbUpal1.Text);
            Upylnomoshtitel upal2 = new Upylnomoshtitel();
            upal2.getObj(cbUpal2.Text);
            Encoding enc;
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
                enc = Encoding.GetEncoding(1251);
            else
                enc = Encoding.GetEncoding(866);

            using (StreamWriter tekstFile = new StreamWriter(FileProtokol(), false, enc))
            {
                string format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, rab.companyName.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, rab.bulstat);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal1.ime.ToUpper(), upal1.strana.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal1.nasm.ToUpper(), upal1.address.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal1.obshtina.ToUpper(), upal1.oblast.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal1.lkn, ObstiFunkcii.FormatData(upal1.lkIzdNa, "dd.MM.yyyy г."), upal1.lkIzdOt.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal1.egn);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal2.ime.ToUpper(), upal2.strana.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal2.nasm.ToUpper(), upal2.address.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal2.obshtina.ToUpper(), upal2.oblast.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal2.lkn, ObstiFunkcii.FormatData(upal2.lkIzdNa, "dd.MM.yyyy г."), upal2.lkIzdOt);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, upal2.egn);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, prin.ime.ToUpper(), prin.strana.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, prin.nasm.ToUpper(), prin.address.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, prin.obshtina.ToUpper(), prin.oblast.ToUpper());
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, prin.lkn, ObstiFunkcii.FormatData(prin.lkIzdNa, "dd.MM.yyyy г."), prin.lkIzdOt);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, prin.egn);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, Global.rabMesec.Year);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                // Only the month numbers of minMes and maxMes are written; the year written before
                // them is that of the working month.
                tekstFile.WriteLine(format, minMes.Month, maxMes.Month);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, broiZapisi);
                format = pismo.SledvastFormat(tekstFile).ToUpper();
                tekstFile.WriteLine(format, "");
                pismo.SledvastFormat(tekstFile);

                pismo.Close();
            }
            return true;
        }

        /// <summary>
        /// Asks where to copy the declaration file, offering its own name, and overwrites any file
        /// there. Cancelling returns false so bOK_Click keeps the dialog open, and a copy error is
        /// shown and also returns false. On success, sPytPrp is set so bOK_Click can show the cover
        /// letter.
        /// </summary>
        public bool ZapisNaDisketa()
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.RestoreDirectory = true;
            saveDialog.Title = "Избърете къде да бъде записан файла.";
            try
            {
                saveDialog.FileName = FileSpravka();
                if (saveDialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                File.Copy(FileSpravka(), saveDialog.FileName, true);
                sPytPrp = FileProtokol();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Opens the same help topic that F1 shows through hlpD1.
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, hlpD1.HelpNamespace, HelpNavigator.TopicId, "302");
        }

        /// <summary>
        /// Checking switches Add to a unit list file: the typed unit is saved, the box becomes
        /// read-only and then shows the chosen path. Clearing the checkbox from code raises this
        /// handler again. So a cancelled file dialog, or a refusal while the comparison month is
        /// on, runs the else branch, which leaves file mode and restores the saved text.
        /// </summary>
        private void bZveno_CheckedChanged(object sender, EventArgs e)
        {
            if (bZveno.Checked)
            {
                if (ckbSprqmoMes.Checked)
                {
                    bZveno.Checked = false;
                    return;
                }
                tmpZvenoText = eZveno.Text;
                rejimFile = 1;
                eZveno.ReadOnly = true;
                if (openKadFile.ShowDialog(this) != DialogResult.OK)
                {
                    bZveno.Checked = false;
                    return;
                }
                eZveno.Text = openKadFile.FileName;
                kList = new KadListFromFile(openKadFile.FileName);
            }
            else
            {
                rejimFile = 0;
                kList.Clear();
                eZveno.Text = tmpZvenoText;
                openKadFile.FileName = "";
                eZveno.ReadOnly = false;
            }
        }

        /// <summary>
        /// Works like bZveno_CheckedChanged for an EGN list (rejimFile 2) and also locks the unit
        /// combo. Writing the path into eEgn raises eEgn_TextChanged, which clears the combo;
        /// bDobavi_Click still proceeds because rejimFile is not 0.
        /// </summary>
        private void bEGN_CheckedChanged(object sender, EventArgs e)
        {
            if (bEGN.Checked)
            {
                if (ckbSprqmoMes.Checked)
                {
                    bEGN.Checked = false;
                    return;
                }
                tmpEgnText = eEgn.Text;
                cbZveno.Enabled = false;
                rejimFile = 2;
                eEgn.ReadOnly = true;
                if (openKadFile.ShowDialog(this) != DialogResult.OK)
                {
                    bEGN.Checked = false;
                    return;
                }
                eEgn.Text = openKadFile.FileName;
                kList = new KadListFromFile(openKadFile.FileName);
            }
            else
            {
                rejimFile = 0;
                kList.Clear();
                cbZveno.Enabled = true;
                eEgn.Text = tmpEgnText;
                openKadFile.FileName = "";
                eEgn.ReadOnly = false;
            }
        }
    }

}
