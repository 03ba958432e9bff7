/*
 * Edits a Paragraf object passed in by the caller. The constructor copies its fields into the
 * controls, and every edit marks the title with a trailing "~", which serves as a dirty flag. Save
 * checks that flag, validates, copies the text fields back and calls DobaviDB. The birth filter
 * and the insured-type list are written into the Paragraf as soon as the user changes them. The
 * text fields and the checkbox reach it only on a successful save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using System.Data.SqlClient;

namespace Zaplati
{
    public class FrmNovParagraf : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.TextBox eParIme;
        private RadioButton rbBezuslovno;
        private RadioButton rbSled59;
        private RadioButton rbPredi60;
        private ComboBox cbVO;
        private ListBox lstVO;
        private Panel panel1;
        private TextBox eDopInfo;
        private TextBox eDopOsn;
        private TextBox eOsn;
        private TextBox eDopIme;
        private Button bIztrVO;
        private Button bDobaviVO;
        private TextBox eBic;
        private CheckBox ckbBezk;
        private TextBox eIBAN;
        private TextBox eBezkOsn;
        private GroupBox groupBox3;
        private HelpProvider hlpParagraf;
        private Button bHelp;
        /// <summary>
        /// The object being edited, held by reference, so changes made here are visible to the
        /// caller.
        /// </summary>
        private Paragraf par;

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
            this.rbBezuslovno = new System.Windows.Forms.RadioButton();
            this.rbSled59 = new System.Windows.Forms.RadioButton();
            this.rbPredi60 = new System.Windows.Forms.RadioButton();
            this.eDopOsn = new System.Windows.Forms.TextBox();
            this.eOsn = new System.Windows.Forms.TextBox();
            this.eDopIme = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.eParIme = new System.Windows.Forms.TextBox();
            this.cbVO = new System.Windows.Forms.ComboBox();
            this.lstVO = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.eDopInfo = new System.Windows.Forms.TextBox();
            this.bIztrVO = new System.Windows.Forms.Button();
            this.bDobaviVO = new System.Windows.Forms.Button();
            this.ckbBezk = new System.Windows.Forms.CheckBox();
            this.eBic = new System.Windows.Forms.TextBox();
            this.eIBAN = new System.Windows.Forms.TextBox();
            this.eBezkOsn = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.hlpParagraf = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.Label label10;
            label1 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(102, 13);
            label1.TabIndex = 2;
            label1.Text = "Име на параграф: ";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.rbBezuslovno);
            groupBox1.Controls.Add(this.rbSled59);
            groupBox1.Controls.Add(this.rbPredi60);
            groupBox1.Location = new System.Drawing.Point(12, 32);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(102, 88);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Родени";
            // 
            // rbBezuslovno
            // 
            this.rbBezuslovno.AutoSize = true;
            this.rbBezuslovno.Location = new System.Drawing.Point(6, 65);
            this.rbBezuslovno.Name = "rbBezuslovno";
            this.rbBezuslovno.Size = new System.Drawing.Size(85, 17);
            this.rbBezuslovno.TabIndex = 2;
            this.rbBezuslovno.TabStop = true;
            this.rbBezuslovno.Text = "Безусловно";
            this.rbBezuslovno.UseVisualStyleBackColor = true;
            this.rbBezuslovno.CheckedChanged += new System.EventHandler(this.rbPredi60_CheckedChanged);
            // 
            // rbSled59
            // 
            this.rbSled59.AutoSize = true;
            this.rbSled59.Location = new System.Drawing.Point(6, 42);
            this.rbSled59.Name = "rbSled59";
            this.rbSled59.Size = new System.Drawing.Size(85, 17);
            this.rbSled59.TabIndex = 1;
            this.rbSled59.TabStop = true;
            this.rbSled59.Text = "След 1959г.";
            this.rbSled59.UseVisualStyleBackColor = true;
            this.rbSled59.CheckedChanged += new System.EventHandler(this.rbPredi60_CheckedChanged);
            // 
            // rbPredi60
            // 
            this.rbPredi60.AutoSize = true;
            this.rbPredi60.Location = new System.Drawing.Point(6, 19);
            this.rbPredi60.Name = "rbPredi60";
            this.rbPredi60.Size = new System.Drawing.Size(92, 17);
            this.rbPredi60.TabIndex = 0;
            this.rbPredi60.TabStop = true;
            this.rbPredi60.Text = "Преди 1960г.";
            this.rbPredi60.UseVisualStyleBackColor = true;
            this.rbPredi60.CheckedChanged += new System.EventHandler(this.rbPredi60_CheckedChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(117, 41);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(75, 13);
            label2.TabIndex = 6;
            label2.Text = "СО вид осиг.:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(184, 135);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(115, 13);
            label3.TabIndex = 9;
            label3.Text = "Допълнителни данни";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(13, 158);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(225, 13);
            label4.TabIndex = 10;
            label4.Text = "Допълнителна информация за параграфа:";
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox2.Controls.Add(this.eDopOsn);
            groupBox2.Controls.Add(label7);
            groupBox2.Controls.Add(this.eOsn);
            groupBox2.Controls.Add(label6);
            groupBox2.Controls.Add(this.eDopIme);
            groupBox2.Controls.Add(label5);
            groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupBox2.Location = new System.Drawing.Point(13, 199);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(440, 97);
            groupBox2.TabIndex = 12;
            groupBox2.TabStop = false;
            groupBox2.Text = "Банкови документи";
            // 
            // eDopOsn
            // 
            this.eDopOsn.Location = new System.Drawing.Point(6, 71);
            this.eDopOsn.MaxLength = 50;
            this.eDopOsn.Name = "eDopOsn";
            this.eDopOsn.Size = new System.Drawing.Size(211, 20);
            this.eDopOsn.TabIndex = 5;
            this.eDopOsn.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(6, 55);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(90, 13);
            label7.TabIndex = 4;
            label7.Text = "Още пояснения:";
            // 
            // eOsn
            // 
            this.eOsn.Location = new System.Drawing.Point(223, 32);
            this.eOsn.MaxLength = 50;
            this.eOsn.Name = "eOsn";
            this.eOsn.Size = new System.Drawing.Size(211, 20);
            this.eOsn.TabIndex = 3;
            this.eOsn.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(220, 16);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(66, 13);
            label6.TabIndex = 2;
            label6.Text = "Основание:";
            // 
            // eDopIme
            // 
            this.eDopIme.Location = new System.Drawing.Point(6, 32);
            this.eDopIme.MaxLength = 30;
            this.eDopIme.Name = "eDopIme";
            this.eDopIme.Size = new System.Drawing.Size(211, 20);
            this.eDopIme.TabIndex = 1;
            this.eDopIme.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 16);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(175, 13);
            label5.TabIndex = 0;
            label5.Text = "Допълнително име на параграф:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(6, 45);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(27, 13);
            label8.TabIndex = 1;
            label8.Text = "BIC:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(6, 72);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(35, 13);
            label9.TabIndex = 3;
            label9.Text = "IBAN:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.ForeColor = System.Drawing.SystemColors.ControlText;
            label10.Location = new System.Drawing.Point(6, 97);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(66, 13);
            label10.TabIndex = 5;
            label10.Text = "Основание:";
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(378, 302);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 0;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bZapazi.Location = new System.Drawing.Point(297, 302);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 1;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // eParIme
            // 
            this.eParIme.Location = new System.Drawing.Point(120, 6);
            this.eParIme.MaxLength = 20;
            this.eParIme.Name = "eParIme";
            this.eParIme.Size = new System.Drawing.Size(132, 20);
            this.eParIme.TabIndex = 3;
            this.eParIme.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // cbVO
            // 
            this.cbVO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVO.DropDownWidth = 120;
            this.cbVO.FormattingEnabled = true;
            this.cbVO.Location = new System.Drawing.Point(120, 57);
            this.cbVO.Name = "cbVO";
            this.cbVO.Size = new System.Drawing.Size(72, 21);
            this.cbVO.TabIndex = 5;
            // 
            // lstVO
            // 
            this.lstVO.FormattingEnabled = true;
            this.lstVO.Location = new System.Drawing.Point(198, 41);
            this.lstVO.Name = "lstVO";
            this.lstVO.Size = new System.Drawing.Size(54, 82);
            this.lstVO.TabIndex = 7;
            this.lstVO.DoubleClick += new System.EventHandler(this.lstVO_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(0, 151);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(470, 1);
            this.panel1.TabIndex = 8;
            // 
            // eDopInfo
            // 
            this.eDopInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eDopInfo.Location = new System.Drawing.Point(13, 174);
            this.eDopInfo.MaxLength = 50;
            this.eDopInfo.Name = "eDopInfo";
            this.eDopInfo.Size = new System.Drawing.Size(441, 20);
            this.eDopInfo.TabIndex = 11;
            this.eDopInfo.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // bIztrVO
            // 
            this.bIztrVO.Location = new System.Drawing.Point(120, 84);
            this.bIztrVO.Name = "bIztrVO";
            this.bIztrVO.Size = new System.Drawing.Size(33, 23);
            this.bIztrVO.TabIndex = 13;
            this.bIztrVO.Text = "<-";
            this.bIztrVO.UseVisualStyleBackColor = true;
            this.bIztrVO.Click += new System.EventHandler(this.lstVO_DoubleClick);
            // 
            // bDobaviVO
            // 
            this.bDobaviVO.Location = new System.Drawing.Point(159, 84);
            this.bDobaviVO.Name = "bDobaviVO";
            this.bDobaviVO.Size = new System.Drawing.Size(33, 23);
            this.bDobaviVO.TabIndex = 14;
            this.bDobaviVO.Text = "->";
            this.bDobaviVO.UseVisualStyleBackColor = true;
            this.bDobaviVO.Click += new System.EventHandler(this.bDobaviVO_Click);
            // 
            // ckbBezk
            // 
            this.ckbBezk.AutoSize = true;
            this.ckbBezk.Location = new System.Drawing.Point(6, 19);
            this.ckbBezk.Name = "ckbBezk";
            this.ckbBezk.Size = new System.Drawing.Size(153, 17);
            this.ckbBezk.TabIndex = 0;
            this.ckbBezk.Text = "Параграф за осигуровки";
            this.ckbBezk.UseVisualStyleBackColor = true;
            this.ckbBezk.CheckedChanged += new System.EventHandler(this.ckbBezk_CheckedChanged);
            // 
            // eBic
            // 
            this.eBic.Enabled = false;
            this.eBic.Location = new System.Drawing.Point(47, 42);
            this.eBic.MaxLength = 8;
            this.eBic.Name = "eBic";
            this.eBic.Size = new System.Drawing.Size(142, 20);
            this.eBic.TabIndex = 2;
            this.eBic.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // eIBAN
            // 
            this.eIBAN.Enabled = false;
            this.eIBAN.Location = new System.Drawing.Point(47, 68);
            this.eIBAN.MaxLength = 22;
            this.eIBAN.Name = "eIBAN";
            this.eIBAN.Size = new System.Drawing.Size(142, 20);
            this.eIBAN.TabIndex = 4;
            this.eIBAN.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // eBezkOsn
            // 
            this.eBezkOsn.Enabled = false;
            this.eBezkOsn.Location = new System.Drawing.Point(78, 94);
            this.eBezkOsn.MaxLength = 70;
            this.eBezkOsn.Name = "eBezkOsn";
            this.eBezkOsn.Size = new System.Drawing.Size(111, 20);
            this.eBezkOsn.TabIndex = 6;
            this.eBezkOsn.TextChanged += new System.EventHandler(this.edit_TextChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.eBezkOsn);
            this.groupBox3.Controls.Add(label10);
            this.groupBox3.Controls.Add(this.ckbBezk);
            this.groupBox3.Controls.Add(this.eIBAN);
            this.groupBox3.Controls.Add(label8);
            this.groupBox3.Controls.Add(label9);
            this.groupBox3.Controls.Add(this.eBic);
            this.groupBox3.Location = new System.Drawing.Point(258, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(195, 120);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Безкасово плащане";
            // 
            // hlpParagraf
            // 
            this.hlpParagraf.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpParagraf.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 302);
            this.bHelp.Name = "bHelp";
            this.hlpParagraf.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 55;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmNovParagraf
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(465, 337);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.bDobaviVO);
            this.Controls.Add(this.bIztrVO);
            this.Controls.Add(groupBox2);
            this.Controls.Add(this.eDopInfo);
            this.Controls.Add(label4);
            this.Controls.Add(label3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lstVO);
            this.Controls.Add(label2);
            this.Controls.Add(this.cbVO);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.eParIme);
            this.Controls.Add(label1);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpParagraf.SetHelpKeyword(this, "806");
            this.hlpParagraf.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmNovParagraf";
            this.hlpParagraf.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Нов параграф";
            this.Load += new System.EventHandler(this.FrmNovParagraf_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FrmNovParagraf(Paragraf Par)
        {
            InitializeComponent();
            par = Par;
            // An empty name marks a new paragraph. Checking rbBezuslovno fires
            // rbPredi60_CheckedChanged, which writes bezuslovno into par.rodeni.
            if (par.ime == "")
            {
                rbBezuslovno.Checked = true;
                eDopInfo.Text = "";
                eParIme.Text = "";
                this.Text = "Нов параграф";
                eDopOsn.Text = "";
                eOsn.Text = "";
                eDopIme.Text = "";
                lstVO.Items.Clear();
            }
            else
            {
                // The title starts as the paragraph name, so Promqna can later append or strip the
                // "~" marker.
                this.Text = eParIme.Text = par.ime;
                if (par.rodeni == FilterRodeni.bezuslovno)
                    rbBezuslovno.Checked = true;
                else
                    if (par.rodeni == FilterRodeni.predi60)
                        rbPredi60.Checked = true;
                    else
                        if (par.rodeni == FilterRodeni.sled59)
                            rbSled59.Checked = true;
                eDopInfo.Text = par.info;
                eDopIme.Text = par.dopIme;
                eOsn.Text = par.osn;
                eDopOsn.Text = par.dopOsn;
                ckbBezk.Checked = par.zaBezkosovo;
                eBic.Text = par.bic;
                eIBAN.Text = par.iban;
                eBezkOsn.Text = par.osnovanieBezkasovo;
                // lstVO is filled from par.vo in the same order, because lstVO_DoubleClick removes
                // the same index from both.
                par.vo.PopylniListControl(lstVO.Items);
            }
            eParIme.Focus();
        }

        private void FrmNovParagraf_Load(object sender, System.EventArgs e)
        {
            new VOCollection(true).PopylniListControl(cbVO.Items);
            // Clears any "~" added by change events that fired while the constructor filled the
            // controls.
            Promqna(false);
        }

        /// <summary>
        /// Adds the "~" suffix once when pr is true and strips it when pr is false. For example,
        /// "Нов параграф" becomes "Нов параграф~" and back again.
        /// </summary>
        private void Promqna(bool pr)
        {
            if (pr && this.Text[this.Text.Length - 1] != '~')
                this.Text += "~";
            else if (!pr && this.Text[this.Text.Length - 1] == '~')
                this.Text = this.Text.Remove(this.Text.Length - 1);
        }

        /// <summary>
        /// Used by both the double-click and the "&lt;-" button. The selected index is read before
        /// lstVO.Items.RemoveAt, because removing the item changes the selection.
        /// </summary>
        private void lstVO_DoubleClick(object sender, System.EventArgs e)
        {
            if (lstVO.SelectedIndex == -1)
                return;
            par.vo.RemoveAt(lstVO.SelectedIndex);
            lstVO.Items.RemoveAt(lstVO.SelectedIndex);
            Promqna(true);
        }

        private void bDobaviVO_Click(object sender, System.EventArgs e)
        {
            if (cbVO.SelectedIndex == -1)
                return;
            lstVO.Items.Add(cbVO.Text);
            // The insured-type code is the first two characters of the combo text, so an item
            // reading "05…" gives Vid_osiguren(5).
            par.vo.Dobavi(new Vid_osiguren(int.Parse(cbVO.Text.Remove(2))));
            Promqna(true);
        }

        /// <summary>
        /// All three radio buttons share this handler. It fires for the button being unchecked as
        /// well as the one being checked, and par.rodeni ends up matching the checked button.
        /// </summary>
        private void rbPredi60_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbBezuslovno.Checked)
                par.rodeni = FilterRodeni.bezuslovno;
            else
                if (rbPredi60.Checked)
                    par.rodeni = FilterRodeni.predi60;
                else
                    if (rbSled59.Checked)
                        par.rodeni = FilterRodeni.sled59;
            Promqna(true);
        }

        private void bZapazi_Click(object sender, System.EventArgs e)
        {
            // bZapazi has DialogResult OK, which would close the form. Setting None keeps it open
            // when nothing changed or validation fails.
            if (this.Text[this.Text.Length - 1] != '~')
                DialogResult = DialogResult.None;
            else
            {
                if (eParIme.Text == "")
                {
                    MessageBox.Show(this, "Не сте въвели име на параграф!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eParIme.Focus();
                    DialogResult = DialogResult.None;
                }
                else
                    if (lstVO.Items.Count == 0)
                    {
                        MessageBox.Show(this, "Не сте въвели за кои видове осигурен важи параграфът!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        cbVO.Focus();
                        DialogResult = DialogResult.None;
                    }
                    else
                    {
                        // Only valid input reaches this point: a non-empty name and at least one
                        // insured type. The form then closes with OK.
                        par.ime = eParIme.Text;
                        par.info = eDopInfo.Text;
                        par.osn = eOsn.Text;
                        par.dopIme = eDopIme.Text;
                        par.dopOsn = eDopOsn.Text;
                        par.zaBezkosovo = ckbBezk.Checked;
                        par.bic = eBic.Text;
                        par.iban = eIBAN.Text;
                        par.osnovanieBezkasovo = eBezkOsn.Text;
                        par.DobaviDB(null);
                        Promqna(false);
                    }
            }
        }

        private void ckbBezk_CheckedChanged(object sender, EventArgs e)
        {
            // The bank fields are editable only while the checkbox is ticked, but their text is
            // saved either way.
            eBic.Enabled = eIBAN.Enabled = eBezkOsn.Enabled = ckbBezk.Checked;
            Promqna(true);
        }

        private void edit_TextChanged(object sender, EventArgs e)
        {
            Promqna(true);
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens the same help topic, 806, that the form registers as its own help keyword.
            Help.ShowHelp(this, hlpParagraf.HelpNamespace, HelpNavigator.TopicId, "806");
        }
    }
}
