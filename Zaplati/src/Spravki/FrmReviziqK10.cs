/*
 * Collects monthly contribution totals for the unit typed in eZveno and writes them to a text
 * report built from a template. On OK the dialog checks the period and choices and saves them as
 * settings. Then, for each month of the period, it loads the staff list and, if there are any
 * staff, runs one of three calculation methods, picked by cbZa's index, inside an FrmInfoEkran
 * progress window. Each method adds its month's totals to the shared spisakDanni dictionary under
 * a lock. When every month is done, ZapisSpravka writes one line per month to srevk10.ref, which
 * is then shown in an FrmDocument window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Spravki;

/// <summary>
/// Modal dialog whose OK and close buttons carry DialogResult values, so OK closes the form unless
/// bOK_Click sets DialogResult back to None.
/// </summary>
public class FrmReviziqK10 : Form
{
    /// <summary>
    /// Form for K-10 revision reports with generation, formatting, and presentation of revision data
    /// </summary>
    public FrmReviziqK10()
    {
        // The controls must exist before the Load handler copies the saved choices into them;
        // nastr and spisakDanni are only read later, in Load and bOK_Click.
        InitializeComponent();
        nastr = new NastroikiRevK10();
        spisakDanni = [];
    }
    /// <summary>
    /// Report file name, relative to the working directory; ZapisSpravka overwrites it and
    /// bOK_Click opens it in FrmDocument with the same code page 1251.
    /// </summary>
    private const string sRefK10 = "srevk10.ref";
    /// <summary>
    /// Template whose formats ZapisSpravka reads section by section; if it cannot be opened, no
    /// report is written.
    /// </summary>
    private const string sTplK10 = "srevk10.tpl";

    /// <summary>
    /// Saved dialog choices: read in Load and written back in bOK_Click before the calculations
    /// start, so an interrupted run still keeps the new choices.
    /// </summary>
    private NastroikiRevK10 nastr;
    /// <summary>
    /// Month totals keyed by the first day of each month. One entry is added for every month of the
    /// period, even a month with no staff, and the calculation methods add into it under a lock.
    /// </summary>
    Dictionary<DateTime, DanniRev> spisakDanni;

    private IContainer components;
    private Button bOK;
    private Button bZatvori;
    private Button bHelp;
    private HelpProvider hlpSRevK10;
    private TextBox eZveno;
    private ToolTip toolTip;
    /// <summary>
    /// Advance summators of the working month, plus a blank one that Load inserts at index 0.
    /// </summary>
    private ComboBox cbSumAvans;
    /// <summary>
    /// Kinds of insured; used only when index 0 of cbZa is chosen.
    /// </summary>
    private ComboBox cbVO;
    /// <summary>
    /// Index 0, 1 or 2 makes bOK_Click run SpravkaDoo, SpravkaZo or SpravkaDzpo respectively.
    /// </summary>
    private ComboBox cbZa;
    /// <summary>
    /// Passed to each calculation method, where it decides whether KorekciiPoKod's return value or
    /// its out value is added.
    /// </summary>
    private CheckBox ckbKorekcii;
    private RadioButton rbBezuslovno;
    private RadioButton rbSled;
    private RadioButton rbPredi;
    private TextBox eDo;
    private TextBox eOt;
    /// <summary>
    /// Read only in ZapisSpravka, where it copies the due amounts into the paid amounts before
    /// printing.
    /// </summary>
    private CheckBox ckbDaljimiVneseni;
    private Label lVO;

    protected override void Dispose(bool disposing)
    {
        // Only components, which holds the tooltip, needs disposing here; the child controls are
        // disposed by base.Dispose.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-style layout: the controls go into panel1 and two group boxes, and the event
    /// handlers are wired. The help provider opens topic 111 of Zaplati.chm, the same topic that
    /// bHelp_Click shows.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ckbDaljimiVneseni = new CheckBox();
        rbBezuslovno = new RadioButton();
        rbSled = new RadioButton();
        rbPredi = new RadioButton();
        eDo = new TextBox();
        eOt = new TextBox();
        ckbKorekcii = new CheckBox();
        cbSumAvans = new ComboBox();
        cbVO = new ComboBox();
        lVO = new Label();
        cbZa = new ComboBox();
        eZveno = new TextBox();
        bOK = new Button();
        bZatvori = new Button();
        bHelp = new Button();
        hlpSRevK10 = new HelpProvider();
        toolTip = new ToolTip(components);
        Panel panel1 = new Panel();
        GroupBox groupBox2 = new GroupBox();
        GroupBox groupBox1 = new GroupBox();
        Label label6 = new Label();
        Label label5 = new Label();
        Panel panel3 = new Panel();
        Panel panel2 = new Panel();
        Label label4 = new Label();
        Label label2 = new Label();
        Label label1 = new Label();
        panel1.SuspendLayout();
        groupBox2.SuspendLayout();
        groupBox1.SuspendLayout();
        SuspendLayout();
        // 
        // panel1
        // 
        panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        panel1.BorderStyle = BorderStyle.Fixed3D;
        panel1.Controls.Add(ckbDaljimiVneseni);
        panel1.Controls.Add(groupBox2);
        panel1.Controls.Add(groupBox1);
        panel1.Controls.Add(panel3);
        panel1.Controls.Add(panel2);
        panel1.Controls.Add(ckbKorekcii);
        panel1.Controls.Add(cbSumAvans);
        panel1.Controls.Add(cbVO);
        panel1.Controls.Add(label4);
        panel1.Controls.Add(lVO);
        panel1.Controls.Add(cbZa);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(eZveno);
        panel1.Controls.Add(label1);
        panel1.Location = new System.Drawing.Point(12, 12);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(277, 213);
        panel1.TabIndex = 0;
        // 
        // ckbDaljimiVneseni
        // 
        ckbDaljimiVneseni.AutoSize = true;
        ckbDaljimiVneseni.Location = new System.Drawing.Point(6, 90);
        ckbDaljimiVneseni.Name = "ckbDaljimiVneseni";
        ckbDaljimiVneseni.Size = new System.Drawing.Size(208, 17);
        ckbDaljimiVneseni.TabIndex = 10;
        ckbDaljimiVneseni.Text = "Дължими вноски = внесени вноски";
        ckbDaljimiVneseni.UseVisualStyleBackColor = true;
        // 
        // groupBox2
        // 
        groupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        groupBox2.Controls.Add(rbBezuslovno);
        groupBox2.Controls.Add(rbSled);
        groupBox2.Controls.Add(rbPredi);
        groupBox2.Location = new System.Drawing.Point(161, 118);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new System.Drawing.Size(109, 88);
        groupBox2.TabIndex = 12;
        groupBox2.TabStop = false;
        groupBox2.Text = "Родени";
        // 
        // rbBezuslovno
        // 
        rbBezuslovno.AutoSize = true;
        rbBezuslovno.Checked = true;
        rbBezuslovno.Location = new System.Drawing.Point(6, 65);
        rbBezuslovno.Name = "rbBezuslovno";
        rbBezuslovno.Size = new System.Drawing.Size(85, 17);
        rbBezuslovno.TabIndex = 0;
        rbBezuslovno.TabStop = true;
        rbBezuslovno.Text = "Безусловно";
        rbBezuslovno.UseVisualStyleBackColor = true;
        // 
        // rbSled
        // 
        rbSled.AutoSize = true;
        rbSled.Location = new System.Drawing.Point(6, 42);
        rbSled.Name = "rbSled";
        rbSled.Size = new System.Drawing.Size(77, 17);
        rbSled.TabIndex = 0;
        rbSled.Text = "След 1959";
        rbSled.UseVisualStyleBackColor = true;
        // 
        // rbPredi
        // 
        rbPredi.AutoSize = true;
        rbPredi.Location = new System.Drawing.Point(6, 19);
        rbPredi.Name = "rbPredi";
        rbPredi.Size = new System.Drawing.Size(84, 17);
        rbPredi.TabIndex = 0;
        rbPredi.Text = "Преди 1960";
        rbPredi.UseVisualStyleBackColor = true;
        // 
        // groupBox1
        // 
        groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        groupBox1.Controls.Add(label6);
        groupBox1.Controls.Add(eDo);
        groupBox1.Controls.Add(eOt);
        groupBox1.Controls.Add(label5);
        groupBox1.Location = new System.Drawing.Point(3, 119);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new System.Drawing.Size(152, 87);
        groupBox1.TabIndex = 11;
        groupBox1.TabStop = false;
        groupBox1.Text = "Период";
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new System.Drawing.Point(6, 48);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(67, 13);
        label6.TabIndex = 2;
        label6.Text = "До (ММ-ГГ):";
        // 
        // eDo
        // 
        eDo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        eDo.Location = new System.Drawing.Point(79, 45);
        eDo.Name = "eDo";
        eDo.Size = new System.Drawing.Size(67, 20);
        eDo.TabIndex = 2;
        // 
        // eOt
        // 
        eOt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        eOt.Location = new System.Drawing.Point(79, 19);
        eOt.Name = "eOt";
        eOt.Size = new System.Drawing.Size(67, 20);
        eOt.TabIndex = 1;
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Location = new System.Drawing.Point(6, 22);
        label5.Name = "label5";
        label5.Size = new System.Drawing.Size(65, 13);
        label5.TabIndex = 0;
        label5.Text = "От (ММ-ГГ):";
        // 
        // panel3
        // 
        panel3.BorderStyle = BorderStyle.FixedSingle;
        panel3.Location = new System.Drawing.Point(-2, 56);
        panel3.Name = "panel3";
        panel3.Size = new System.Drawing.Size(277, 1);
        panel3.TabIndex = 9;
        // 
        // panel2
        // 
        panel2.BorderStyle = BorderStyle.FixedSingle;
        panel2.Location = new System.Drawing.Point(131, -2);
        panel2.Name = "panel2";
        panel2.Size = new System.Drawing.Size(1, 59);
        panel2.TabIndex = 8;
        // 
        // ckbKorekcii
        // 
        ckbKorekcii.AutoSize = true;
        ckbKorekcii.Location = new System.Drawing.Point(50, 31);
        ckbKorekcii.Name = "ckbKorekcii";
        ckbKorekcii.Size = new System.Drawing.Size(75, 17);
        ckbKorekcii.TabIndex = 2;
        ckbKorekcii.Text = "Корекции";
        toolTip.SetToolTip(ckbKorekcii, "Дали да се включат корекциите в справката.");
        ckbKorekcii.UseVisualStyleBackColor = true;
        // 
        // cbSumAvans
        // 
        cbSumAvans.DropDownStyle = ComboBoxStyle.DropDownList;
        cbSumAvans.FormattingEnabled = true;
        cbSumAvans.Location = new System.Drawing.Point(101, 63);
        cbSumAvans.Name = "cbSumAvans";
        cbSumAvans.Size = new System.Drawing.Size(169, 21);
        cbSumAvans.TabIndex = 6;
        // 
        // cbVO
        // 
        cbVO.DropDownStyle = ComboBoxStyle.DropDownList;
        cbVO.FormattingEnabled = true;
        cbVO.Location = new System.Drawing.Point(222, 29);
        cbVO.Name = "cbVO";
        cbVO.Size = new System.Drawing.Size(48, 21);
        cbVO.TabIndex = 5;
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new System.Drawing.Point(3, 66);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(92, 13);
        label4.TabIndex = 4;
        label4.Text = "Суматор аванси:";
        // 
        // lVO
        // 
        lVO.AutoSize = true;
        lVO.Location = new System.Drawing.Point(138, 32);
        lVO.Name = "lVO";
        lVO.Size = new System.Drawing.Size(78, 13);
        lVO.TabIndex = 4;
        lVO.Text = "Вид осигурен:";
        // 
        // cbZa
        // 
        cbZa.DropDownStyle = ComboBoxStyle.DropDownList;
        cbZa.FormattingEnabled = true;
        cbZa.Items.AddRange(new object[] {
            "ДОО",
            "НЗОК",
            "ДЗПО"});
        cbZa.Location = new System.Drawing.Point(185, 3);
        cbZa.Name = "cbZa";
        cbZa.Size = new System.Drawing.Size(85, 21);
        cbZa.TabIndex = 3;
        cbZa.SelectedIndexChanged += new EventHandler(cbZa_SelectedIndexChanged);
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(135, 6);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(23, 13);
        label2.TabIndex = 2;
        label2.Text = "За:";
        // 
        // eZveno
        // 
        eZveno.Location = new System.Drawing.Point(50, 3);
        eZveno.Name = "eZveno";
        eZveno.Size = new System.Drawing.Size(75, 20);
        eZveno.TabIndex = 1;
        toolTip.SetToolTip(eZveno, "Звено/служител, за когот да се направи справката.");
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(3, 6);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(41, 13);
        label1.TabIndex = 0;
        label1.Text = "Звено:";
        // 
        // bOK
        // 
        bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        bOK.DialogResult = DialogResult.OK;
        bOK.Location = new System.Drawing.Point(133, 231);
        bOK.Name = "bOK";
        bOK.Size = new System.Drawing.Size(75, 23);
        bOK.TabIndex = 1;
        bOK.Text = "OK";
        bOK.UseVisualStyleBackColor = true;
        bOK.Click += new EventHandler(bOK_Click);
        // 
        // bZatvori
        // 
        bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        bZatvori.DialogResult = DialogResult.Cancel;
        bZatvori.Location = new System.Drawing.Point(214, 231);
        bZatvori.Name = "bZatvori";
        bZatvori.Size = new System.Drawing.Size(75, 23);
        bZatvori.TabIndex = 2;
        bZatvori.Text = "Затвори";
        bZatvori.UseVisualStyleBackColor = true;
        // 
        // bHelp
        // 
        bHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        bHelp.Location = new System.Drawing.Point(12, 231);
        bHelp.Name = "bHelp";
        bHelp.Size = new System.Drawing.Size(23, 23);
        bHelp.TabIndex = 3;
        bHelp.Text = "?";
        toolTip.SetToolTip(bHelp, "Помощ");
        bHelp.UseVisualStyleBackColor = true;
        bHelp.Click += new EventHandler(bHelp_Click);
        // 
        // hlpSRevK10
        // 
        hlpSRevK10.HelpNamespace = "Zaplati.chm";
        // 
        // toolTip
        // 
        toolTip.AutoPopDelay = 5000;
        toolTip.InitialDelay = 200;
        toolTip.ReshowDelay = 100;
        // 
        // FrmReviziqK10
        // 
        AcceptButton = bOK;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = bZatvori;
        ClientSize = new System.Drawing.Size(301, 266);
        Controls.Add(bHelp);
        Controls.Add(bZatvori);
        Controls.Add(bOK);
        Controls.Add(panel1);
        FormBorderStyle = FormBorderStyle.Fixed3D;
        hlpSRevK10.SetHelpKeyword(this, "111");
        hlpSRevK10.SetHelpNavigator(this, HelpNavigator.TopicId);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FrmReviziqK10";
        hlpSRevK10.SetShowHelp(this, true);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Справка ревизия обр. К-10";
        Load += new EventHandler(FrmReviziqK10_Load);
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        groupBox2.ResumeLayout(false);
        groupBox2.PerformLayout();
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ResumeLayout(false);
    }

    /// <summary>
    /// Fills the lists and restores the last saved choices once, before the form is shown.
    /// </summary>
    private void FrmReviziqK10_Load(object sender, EventArgs e)
    {
        // The blank summator at index 0 gives a choice with no advance pera. If the saved name is
        // not found, FindStringExact returns -1 and the blank summator is selected.
        cbSumAvans.Items.AddRange(Sumator.SumatoriVMesec(Global.rabMesec, false, null).ToArray());
        cbSumAvans.Items.Insert(0, new Sumator(0, "", Global.rabMesec, 0, 0, new PeroCollection()));
        cbSumAvans.SelectedIndex = Math.Max(0, cbSumAvans.FindStringExact(nastr.sSumAvans));

        VOCollection voList = new VOCollection(true);
        voList.PopylniListControl(cbVO.Items);
        // If the saved name is not in the list, FindStringExact gives -1 and no kind is selected;
        // bOK_Click rejects that when index 0 of cbZa is chosen.
        cbVO.SelectedIndex = cbVO.FindStringExact(nastr.sVO);

        // Setting the index raises cbZa_SelectedIndexChanged, which enables or disables the
        // kind-of-insured controls to match; with no saved match the index stays -1.
        cbZa.SelectedIndex = cbZa.FindStringExact(nastr.sZa);
        ckbDaljimiVneseni.Checked = nastr.bDaljimiVneseni;
        ckbKorekcii.Checked = nastr.bKorekcii;

        // iRodeni values 0, 1 and 2 map to rbPredi, rbSled and rbBezuslovno; any other stored
        // value falls through to rbSled.
        if (nastr.iRodeni == 2)
        {
            rbBezuslovno.Checked = true;
        }
        else if (nastr.iRodeni == 0)
        {
            rbPredi.Checked = true;
        }
        else
        {
            rbSled.Checked = true;
        }
    }

    private void cbZa_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The kind of insured matters only for index 0 (ДОО), whose staff query and method use it;
        // for any other index the label and combo are disabled.
        lVO.Enabled = cbVO.Enabled = cbZa.SelectedIndex == 0;
    }

    private void bHelp_Click(object sender, EventArgs e)
    {
        // Opens the same help file and topic as the form's F1 help set up in InitializeComponent.
        Help.ShowHelp(this, hlpSRevK10.HelpNamespace, HelpNavigator.TopicId, "111");
    }

    /// <summary>
    /// Validates the input, saves the settings, runs one calculation per month with a progress
    /// window, then writes and shows the report. Each validation failure sets DialogResult to None
    /// so that the OK button does not close the dialog.
    /// </summary>
    private void bOK_Click(object sender, EventArgs e)
    {
        // The field holds only month and year; prefixing "01-" gives a full date parsed with the
        // current culture, so with a day-month-year culture "03-24" becomes 1 March 2024.
        if (!DateTime.TryParse("01-" + eOt.Text, out DateTime ot))
        {
            MessageBox.Show(this, "Невалидна дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            eOt.Focus();
            DialogResult = DialogResult.None;
            return;
        }

        if (!DateTime.TryParse("01-" + eDo.Text, out DateTime doMesec))
        {
            MessageBox.Show(this, "Невалидна дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            eDo.Focus();
            DialogResult = DialogResult.None;
            return;
        }

        // The start must not be after the end, and the end may not be after Global.tekMesec; for
        // example, a period from 05-24 to 03-24 is rejected.
        if (ot > doMesec || doMesec > Global.tekMesec)
        {
            MessageBox.Show(this, "Невалиден период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            eOt.Focus();
            DialogResult = DialogResult.None;
            return;
        }

        if (cbZa.SelectedIndex == -1)
        {
            MessageBox.Show(this, "Не сте изпрали за кои осигуровки се прави справката!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            cbZa.Focus();
            DialogResult = DialogResult.None;
            return;
        }

        // Only ДОО needs a kind of insured, because its staff query filters by vo_id and
        // SpravkaDoo reads the kind's id.
        if (cbZa.SelectedIndex == 0 && cbVO.SelectedIndex == -1)
        {
            MessageBox.Show(this, "При справка за ДОО трябва да изберете вид осигурен, за който се прави справката!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            cbVO.Focus();
            DialogResult = DialogResult.None;
            return;
        }

        // The settings are saved before the calculation, so they are kept even if the run is
        // interrupted later.
        nastr.bDaljimiVneseni = ckbDaljimiVneseni.Checked;
        nastr.bKorekcii = ckbKorekcii.Checked;
        if (rbBezuslovno.Checked)
        {
            nastr.iRodeni = 2;
        }
        else if (rbPredi.Checked)
        {
            nastr.iRodeni = 0;
        }
        else
        {
            nastr.iRodeni = 1;
        }
        // The summator is stored by its display text and found again with FindStringExact on the
        // next Load.
        nastr.sSumAvans = cbSumAvans.Text;
        nastr.sZa = cbZa.Text;
        // An empty kind is not saved, so the previously saved kind survives a run for НЗОК or ДЗПО
        // in which nothing is selected.
        if (cbVO.Text != "")
        {
            nastr.sVO = cbVO.Text;
        }
        nastr.Zapazvane();

        // Clearing drops totals left by an earlier OK press. The loop steps one calendar month at
        // a time from ot to doMesec inclusive, so 01-24 to 03-24 gives three months.
        spisakDanni.Clear();
        for (DateTime mesec = ot; mesec <= doMesec; mesec = mesec.AddMonths(1))
        {
            // The entry is added before the staff check, so a month with no staff still yields a
            // report row of zeros.
            spisakDanni.Add(mesec, new DanniRev());
            FrmInfoEkran infoEkran;
            string zaglavie = Text + " - месец " + mesec.ToString("MM.yyyy г.");

            if (cbZa.SelectedIndex == 0)
            {
                // For ДОО the staff query gets an extra condition on the selected kind's id.
                KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, mesec, 0, cbVO.SelectedIndex == -1 ? "" : "and vo_id = " + ((Vid_osiguren)cbVO.SelectedItem).id);
                if (kadri.Count == 0)
                {
                    // With no staff there is no calculation and no progress window for this month.
                    continue;
                }

                // The delegate is bound by method name, so renaming SpravkaDoo only shows up at
                // run time, when CreateDelegate throws.
                Delegate metod = Delegate.CreateDelegate(typeof(SpravkaMetod), this, "SpravkaDoo");
                // The order of this array must match the indexes SpravkaDoo reads. mesec is passed
                // twice and becomes both the month and the date used to match corrections.
                object[] param = new object[]
                {
                    kadri,
                    cbSumAvans.SelectedItem,
                    cbVO.SelectedIndex == -1 ? null : cbVO.SelectedItem,
                    (FilterRodeni)nastr.iRodeni,
                    ckbKorekcii.Checked,
                    mesec,
                    mesec
                };
                infoEkran = new FrmInfoEkran(zaglavie, metod, param);
            }
            else if (cbZa.SelectedIndex == 1)
            {
                // НЗОК and ДЗПО use the same staff query, without a kind-of-insured condition.
                KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, mesec, true, 0);
                if (kadri.Count == 0)
                {
                    continue;
                }

                Delegate metod = Delegate.CreateDelegate(typeof(SpravkaMetod), this, "SpravkaZo");
                // Six entries, one fewer than for ДОО because no kind of insured is passed;
                // SpravkaZo reads them from index 0 to 5.
                object[] param = new object[]
                {
                    kadri,
                    cbSumAvans.SelectedItem,
                    (FilterRodeni)nastr.iRodeni,
                    ckbKorekcii.Checked,
                    mesec,
                    mesec
                };
                infoEkran = new FrmInfoEkran(zaglavie, metod, param);
            }
            else
            {
                // Same query as for НЗОК; SpravkaDzpo reads the same six-entry layout.
                KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, mesec, true, 0);
                if (kadri.Count == 0)
                {
                    continue;
                }

                Delegate metod = Delegate.CreateDelegate(typeof(SpravkaMetod), this, "SpravkaDzpo");
                object[] param = new object[]
                {
                    kadri,
                    cbSumAvans.SelectedItem,
                    (FilterRodeni)nastr.iRodeni,
                    ckbKorekcii.Checked,
                    mesec,
                    mesec
                };
                infoEkran = new FrmInfoEkran(zaglavie, metod, param);
            }

            // The progress window runs the chosen method and blocks until the method finishes or
            // is interrupted.
            infoEkran.ShowDialog(this);
            // On an interrupt the loop stops, no report is written and the dialog stays open;
            // months already calculated stay in spisakDanni until the next OK clears them.
            if (infoEkran.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }
        }

        // If the template is missing, the method returns without showing a report; DialogResult is
        // still OK at this point, so the dialog closes.
        if (!ZapisSpravka())
        {
            return;
        }

        // Opens the report just written, reading it with the same code page 1251, as a child of
        // this dialog's owner.
        FrmDocument document = new FrmDocument(sRefK10, Encoding.GetEncoding(1251));
        document.MdiParent = Owner;
        document.Text = sRefK10;
        document.Show();
    }

    /// <summary>
    /// Sums one month of ДОО figures over the staff list into a DanniRev, then adds that DanniRev
    /// to spisakDanni. For each employee who passes the birth-year filter and has any contribution
    /// percentage, the advance is split off from gross pay. Its share of the contributions goes to
    /// the a_ fields, and the remainder goes to the z_ fields.
    /// </summary>
    [RazdelqneSpravka]
    private void SpravkaDoo(BackgroundWorkerMasiv worker, DoWorkEventArgs e, object[] param)
    {
        KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
        Sumator sumAvans = (Sumator)param[1];
        // Not null here, because bOK_Click requires a kind of insured for ДОО.
        Vid_osiguren vo = (Vid_osiguren)param[2];
        FilterRodeni rodeni = (FilterRodeni)param[3];
        bool korekcii = (bool)param[4];
        // Both dates come from the same value in bOK_Click, so corrections are matched against
        // this same month.
        DateTime mesec = (DateTime)param[5];
        DateTime nachalo = (DateTime)param[6];
        DanniRev danni = new DanniRev();

        Sumator sumRl, sumSl;
        // Kind id 27 uses a different pair of summators for the two contribution totals; every
        // other kind uses the same pair.
        if (vo.id == 27)
        {
            sumRl = new Sumator(-502, true, mesec);
            sumSl = new Sumator(-104, true, mesec);
        }
        else
        {
            sumRl = new Sumator(-500, true, mesec);
            sumSl = new Sumator(-103, true, mesec);
        }
        Sumator sumRl2 = new Sumator(-512, true, mesec);
        Sumator sumBruto = new Sumator(1, true, mesec);
        Sumator sumBruto3 = new Sumator(3, true, mesec);
        Sumator sumRl3 = new Sumator(-507, true, mesec);
        Sumator sumSl2 = new Sumator(-108, true, mesec);
        // Receives the out value of KorekciiPoKod, which is added instead of the returned value
        // when corrections are excluded.
        decimal korekciaOt = 0;

        for (int idx = 0; idx < kadri.Count; idx++)
        {
            // predi60 keeps only staff born up to 1959 and sled59 only those born from 1960 on, so
            // someone born in 1959 counts only under predi60. Filtered staff neither report
            // progress nor check for cancellation.
            if (rodeni == FilterRodeni.predi60 && kadri[idx].dataRajdane.Year > 1959)
            {
                continue;
            }
            if (rodeni == FilterRodeni.sled59 && kadri[idx].dataRajdane.Year < 1960)
            {
                continue;
            }
            // Checked once per kept employee. On cancel the method returns before the lock below,
            // so the partial totals for this month are never added.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            // Percent of the list reached, counting filtered staff too; for example, the 3rd of 4
            // employees reports 75.
            worker.ReportProgress((int)((idx + 1) / (float)kadri.Count * 100f), kadri[idx]);

            KadarCollection kadar = new KadarCollection((long)kadri[idx].kadID, mesec);
            Schetovodna schet;
            if (kadar.schet.Count > 0)
            {
                // Only the last accounting record of the month is used; an employee with none is
                // skipped.
                schet = kadar.schet[kadar.schet.Count - 1].SazdaiObsta();
            }
            else
            {
                continue;
            }

            decimal procentRl = schet.ProcentSumator(sumRl, TIP_PERO.t97_OsVn_TYPE, 1m, true);
            decimal procentSl = schet.ProcentSumator(sumSl, TIP_PERO.t64_LO_TYPE, 1m, true);
            decimal procentRl3 = schet.ProcentSumator(sumRl3, TIP_PERO.t97_OsVn_TYPE, 1m, true);
            decimal procentSl2 = schet.ProcentSumator(sumSl2, TIP_PERO.t64_LO_TYPE, 1m, true);
            decimal procentRl2 = schet.ProcentSumator(sumRl2, TIP_PERO.t97_OsVn_TYPE, 1m, true);
            // If all five percentages add up to less than 0.01, the employee owes none of these
            // contributions and is skipped before SmetniSumi runs.
            if (procentRl + procentSl + procentRl2 + procentRl3 + procentSl2 < 0.01m)
            {
                continue;
            }

            schet.SmetniSumi();
            decimal avans = 0;
            // The advance is the rounded amount of each advance-type pero of the chosen summator
            // that the record holds, plus its correction. The blank summator has no pera, so avans
            // stays 0 and all pay counts as the remainder.
            for (int z = 0; z < sumAvans.pera.Count; z++)
            {
                if (sumAvans.pera[z].tipPero == TIP_PERO.t42_AVANS_TYPE)
                {
                    if (schet.pera[sumAvans.pera[z].kodPero, false] is not null)
                    {
                        avans += schet.pera[sumAvans.pera[z].kodPero, false].zakraglenaSumaPero;
                    }
                    // The correction is fetched even when the pero itself is absent from the
                    // record, so a correction alone can still form an advance.
                    decimal korekcia = schet.KorekciiPoKod(sumAvans.pera[z].kodPero, false, nachalo, SravnenieData.ravno, out korekciaOt);
                    if (korekcii)
                    {
                        avans += korekcia;
                    }
                    else
                    {
                        avans += korekciaOt;
                    }
                }
            }

            // Gross pay is split here: bruto 1000, avans 300 and bruto3 50 give a_bruto 300 and
            // z_bruto 750, and the report line shows 1050 in total.
            danni.a_bruto += avans;
            decimal bruto = schet.SumaSumator(sumBruto, 1, korekcii, nachalo, SravnenieData.ravno);
            decimal bruto3 = schet.SumaSumator(sumBruto3, 3, korekcii, nachalo, SravnenieData.ravno);
            danni.z_bruto += bruto - avans;
            danni.z_bruto += bruto3;

            // The advance goes through OsD before the percentages apply. Its due share is
            // subtracted from the summator totals so that nothing is counted twice: with 300 after
            // OsD and procentRl 10, 30 goes to a_daljimi and 30 less goes to z_daljimi_rl.
            avans = schet.OsD(avans);
            decimal daljimiRl = avans * procentRl / 100m;
            decimal daljimiRl2 = avans * procentRl2 / 100m;
            danni.a_daljimi += daljimiRl + daljimiRl2;
            danni.z_daljimi_rl += schet.SumaSumator(sumRl, sumRl.kod, korekcii, nachalo, SravnenieData.ravno) - daljimiRl;
            danni.z_daljimi_rl += schet.SumaSumator(sumRl2, sumRl2.kod, korekcii, nachalo, SravnenieData.ravno) - daljimiRl2;
            // sumRl3, sumSl and sumSl2 have no advance share and are added whole.
            danni.z_daljimi_rl += schet.SumaSumator(sumRl3, sumRl3.kod, korekcii, nachalo, SravnenieData.ravno);
            danni.z_daljimi_sl += schet.SumaSumator(sumSl, sumSl.kod, korekcii, nachalo, SravnenieData.ravno);
            danni.z_daljimi_sl += schet.SumaSumator(sumSl2, sumSl2.kod, korekcii, nachalo, SravnenieData.ravno);
        }

        // The lock keeps concurrent calls from losing each other's additions; the + operator
        // builds a new DanniRev that replaces the entry.
        lock (spisakDanni)
        {
            spisakDanni[mesec] = spisakDanni[mesec] + danni;
        }
    }

    /// <summary>
    /// Same flow as SpravkaDoo, but for НЗОК. It uses its own summators, adds a percentage taken
    /// from the t47 pero, and sorts the pera of sumDop by type into the two contribution totals.
    /// Only sumRl's amount is split with the advance.
    /// </summary>
    [RazdelqneSpravka]
    private void SpravkaZo(BackgroundWorkerMasiv worker, DoWorkEventArgs e, object[] param)
    {
        KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
        Sumator sumAvans = (Sumator)param[1];
        // Indexes are one lower than in SpravkaDoo because no kind of insured is passed.
        FilterRodeni rodeni = (FilterRodeni)param[2];
        bool korekcii = (bool)param[3];
        DateTime mesec = (DateTime)param[4];
        DateTime nachalo = (DateTime)param[5];
        DanniRev danni = new DanniRev();

        Sumator sumRl = new Sumator(Konstanti.OsZOSumator, true, mesec);
        Sumator sumDop = new Sumator(-510, true, mesec);
        Sumator sumRl2 = new Sumator(-509, true, mesec);
        Sumator sumRl3 = new Sumator(-511, true, mesec);
        Sumator sumSl = new Sumator(-108, true, mesec);
        Sumator sumBruto = new Sumator(1, true, mesec);
        Sumator sumBruto3 = new Sumator(3, true, mesec);
        decimal korekciaOt = 0;

        for (int idx = 0; idx < kadri.Count; idx++)
        {
            if (rodeni == FilterRodeni.predi60 && kadri[idx].dataRajdane.Year > 1959)
            {
                continue;
            }
            if (rodeni == FilterRodeni.sled59 && kadri[idx].dataRajdane.Year < 1960)
            {
                continue;
            }
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            worker.ReportProgress((int)((idx + 1) / (float)kadri.Count * 100f), kadri[idx]);

            KadarCollection kadar = new KadarCollection((long)kadri[idx].kadID, mesec);
            Schetovodna schet;
            if (kadar.schet.Count > 0)
            {
                schet = kadar.schet[kadar.schet.Count - 1].SazdaiObsta();
            }
            else
            {
                continue;
            }

            decimal procentRl = schet.ProcentSumator(sumRl, TIP_PERO.t97_OsVn_TYPE, 1m, true);
            // The t47 pero's own percent counts toward the skip check; an employee without that
            // pero adds 0.
            decimal procent47 = schet.pera[TIP_PERO.t47_ZO_TYPE] is null ? 0m : ((Tip47)schet.pera[TIP_PERO.t47_ZO_TYPE]).procent;
            decimal procentRl3 = schet.ProcentSumator(sumRl3, TIP_PERO.t97_OsVn_TYPE, 1m, true);
            decimal procentSl = schet.ProcentSumator(sumSl, TIP_PERO.t64_LO_TYPE, 1m, true);
            decimal procentRl2 = schet.ProcentSumator(sumRl2, TIP_PERO.t97_OsVn_TYPE, 1m, true);
            decimal procentDop = schet.ProcentSumator(sumDop, TIP_PERO.NESASTESTVUVAST_TIP, 1m, false);
            // Six percentages are summed here instead of five; an employee whose total is below
            // 0.01 is skipped.
            if (procentRl + procent47 + procentRl2 + procentRl3 + procentSl + procentDop < 0.01m)
            {
                continue;
            }

            schet.SmetniSumi();
            decimal avans = 0;
            decimal korekcia;
            for (int z = 0; z < sumAvans.pera.Count; z++)
            {
                if (sumAvans.pera[z].tipPero == TIP_PERO.t42_AVANS_TYPE)
                {
                    if (schet.pera[sumAvans.pera[z].kodPero, false] is not null)
                    {
                        avans += schet.pera[sumAvans.pera[z].kodPero, false].zakraglenaSumaPero;
                    }
                    korekcia = schet.KorekciiPoKod(sumAvans.pera[z].kodPero, false, nachalo, SravnenieData.ravno, out korekciaOt);
                    if (korekcii)
                    {
                        avans += korekcia;
                    }
                    else
                    {
                        avans += korekciaOt;
                    }
                }
            }

            danni.a_bruto += avans;
            decimal bruto = schet.SumaSumator(sumBruto, sumBruto.kod, korekcii, nachalo, SravnenieData.ravno);
            decimal bruto3 = schet.SumaSumator(sumBruto3, sumBruto3.kod, korekcii, nachalo, SravnenieData.ravno);
            danni.z_bruto += bruto - avans;
            danni.z_bruto += bruto3;

            avans = schet.OsD(avans);
            decimal daljimiRl = avans * procentRl / 100m;
            danni.a_daljimi += daljimiRl;
            // Only sumRl carries the advance share; sumRl2 and sumRl3 are added whole.
            danni.z_daljimi_rl += schet.SumaSumator(sumRl, sumRl.kod, korekcii, nachalo, SravnenieData.ravno) - daljimiRl;
            danni.z_daljimi_rl += schet.SumaSumator(sumRl2, sumRl2.kod, korekcii, nachalo, SravnenieData.ravno);
            danni.z_daljimi_rl += schet.SumaSumator(sumRl3, sumRl3.kod, korekcii, nachalo, SravnenieData.ravno);

            // Each pero of sumDop is looked up with its own nachislenie flag. t97 pera go to the
            // first contribution total and t64 pera to the second, each with its correction. Pera
            // of other types, or missing from the record, are ignored.
            foreach (Pero pero in sumDop.pera)
            {
                if (pero.tipPero == TIP_PERO.t97_OsVn_TYPE && schet.pera[pero.kodPero, pero.nachislenie] is not null)
                {
                    danni.z_daljimi_rl += schet.pera[pero.kodPero, pero.nachislenie].zakraglenaSumaPero;
                    korekcia = schet.KorekciiPoKod(pero.kodPero, pero.nachislenie, nachalo, SravnenieData.ravno, out korekciaOt);
                    if (korekcii)
                    {
                        danni.z_daljimi_rl += korekcia;
                    }
                    else
                    {
                        danni.z_daljimi_rl += korekciaOt;
                    }
                }
                else if (pero.tipPero == TIP_PERO.t64_LO_TYPE && schet.pera[pero.kodPero, pero.nachislenie] is not null)
                {
                    danni.z_daljimi_sl += schet.pera[pero.kodPero, pero.nachislenie].zakraglenaSumaPero;
                    korekcia = schet.KorekciiPoKod(pero.kodPero, pero.nachislenie, nachalo, SravnenieData.ravno, out korekciaOt);
                    if (korekcii)
                    {
                        danni.z_daljimi_sl += korekcia;
                    }
                    else
                    {
                        danni.z_daljimi_sl += korekciaOt;
                    }
                }
            }

            // The t47 pero's amount and correction go to the second total; its correction is
            // looked up with a false flag.
            if (schet.pera[TIP_PERO.t47_ZO_TYPE] is not null)
            {
                Tip47 pero47 = (Tip47)schet.pera[TIP_PERO.t47_ZO_TYPE];
                danni.z_daljimi_sl += pero47.zakraglenaSumaPero;
                korekcia = schet.KorekciiPoKod(pero47.kodPero, false, nachalo, SravnenieData.ravno, out korekciaOt);
                if (korekcii)
                {
                    danni.z_daljimi_sl += korekcia;
                }
                else
                {
                    danni.z_daljimi_sl += korekciaOt;
                }
            }

            danni.z_daljimi_sl += schet.SumaSumator(sumSl, sumSl.kod, korekcii, nachalo, SravnenieData.ravno);
        }

        lock (spisakDanni)
        {
            spisakDanni[mesec] = spisakDanni[mesec] + danni;
        }
    }

    /// <summary>
    /// Same flow for ДЗПО, but the advance split is done pero by pero. In the first variant
    /// summator, only pera on the FRZ base have a due share on the advance. sumDop's total is added
    /// to the remainder's gross pay.
    /// </summary>
    [RazdelqneSpravka]
    private void SpravkaDzpo(BackgroundWorkerMasiv worker, DoWorkEventArgs e, object[] param)
    {
        KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
        Sumator sumAvans = (Sumator)param[1];
        FilterRodeni rodeni = (FilterRodeni)param[2];
        bool korekcii = (bool)param[3];
        DateTime mesec = (DateTime)param[4];
        DateTime nachalo = (DateTime)param[5];
        DanniRev danni = new DanniRev();

        Sumator sumRl = new Sumator(-505, true, mesec);
        Sumator sumSl = new Sumator(-107, true, mesec);
        Sumator sumDop = new Sumator(-1000, true, mesec);
        Sumator sumRlVariant = new Sumator(-504, true, mesec);
        Sumator sumSlVariant = new Sumator(-106, true, mesec);
        Sumator sumBruto = new Sumator(1, true, mesec);
        Sumator sumBruto3 = new Sumator(3, true, mesec);
        decimal korekciaOt = 0;

        for (int idx = 0; idx < kadri.Count; idx++)
        {
            if (rodeni == FilterRodeni.predi60 && kadri[idx].dataRajdane.Year > 1959)
            {
                continue;
            }
            if (rodeni == FilterRodeni.sled59 && kadri[idx].dataRajdane.Year < 1960)
            {
                continue;
            }
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            worker.ReportProgress((int)((idx + 1) / (float)kadri.Count * 100f), kadri[idx]);

            KadarCollection kadar = new KadarCollection((long)kadri[idx].kadID, mesec);
            Schetovodna schet;
            if (kadar.schet.Count > 0)
            {
                schet = kadar.schet[kadar.schet.Count - 1].SazdaiObsta();
            }
            else
            {
                continue;
            }

            // Four percentages decide the skip, as in the other methods.
            decimal procentRlVariant = schet.ProcentSumator(sumRlVariant, TIP_PERO.t97_OsVn_TYPE, 1m, true);
            decimal procentRl = schet.ProcentSumator(sumRl, TIP_PERO.t97_OsVn_TYPE, 1m, true);
            decimal procentSlVariant = schet.ProcentSumator(sumSlVariant, TIP_PERO.t64_LO_TYPE, 1m, true);
            decimal procentSl = schet.ProcentSumator(sumSl, TIP_PERO.t64_LO_TYPE, 1m, true);
            if (procentRlVariant + procentRl + procentSlVariant + procentSl < 0.01m)
            {
                continue;
            }

            schet.SmetniSumi();
            decimal avans = 0;
            decimal korekcia;
            for (int z = 0; z < sumAvans.pera.Count; z++)
            {
                if (sumAvans.pera[z].tipPero == TIP_PERO.t42_AVANS_TYPE)
                {
                    if (schet.pera[sumAvans.pera[z].kodPero, false] is not null)
                    {
                        avans += schet.pera[sumAvans.pera[z].kodPero, false].zakraglenaSumaPero;
                    }
                    korekcia = schet.KorekciiPoKod(sumAvans.pera[z].kodPero, false, nachalo, SravnenieData.ravno, out korekciaOt);
                    if (korekcii)
                    {
                        avans += korekcia;
                    }
                    else
                    {
                        avans += korekciaOt;
                    }
                }
            }

            danni.a_bruto += avans;
            decimal bruto = schet.SumaSumator(sumBruto, 1, korekcii, nachalo, SravnenieData.ravno);
            decimal bruto3 = schet.SumaSumator(sumBruto3, 3, korekcii, nachalo, SravnenieData.ravno);
            // sumDop's total is added to z_bruto only, never to a_bruto.
            decimal dop = schet.SumaSumator(sumDop, -1000, korekcii, nachalo, SravnenieData.ravno);
            danni.z_bruto += bruto - avans;
            danni.z_bruto += bruto3 + dop;

            avans = schet.OsD(avans);
            // Only t97 pera present in the record are used. Each is added whole with its
            // correction, minus, for FRZ pera, the share that falls on the advance.
            for (int r = 0; r < sumRlVariant.pera.Count; r++)
            {
                if (sumRlVariant.pera[r].tipPero == TIP_PERO.t97_OsVn_TYPE && schet.pera[sumRlVariant.pera[r].kodPero, false] is not null)
                {
                    Tip97 pero97 = (Tip97)schet.pera[sumRlVariant.pera[r].kodPero, false];
                    // Only pera on the FRZ base are split between the advance and the rest; the other variants go
                    // wholly to z_daljimi_rl.
                    if (pero97.variant == VidOsD.FRZ)
                    {
                        // For example, avans 300 after OsD and procent 5 give 15 to a_daljimi and
                        // the rounded amount minus 15 to z_daljimi_rl.
                        decimal daljimi = avans * pero97.procent / 100m;
                        danni.a_daljimi += daljimi;
                        danni.z_daljimi_rl += pero97.zakraglenaSumaPero - daljimi;
                        korekcia = schet.KorekciiPoKod(pero97.kodPero, false, nachalo, SravnenieData.ravno, out korekciaOt);
                        if (korekcii)
                        {
                            danni.z_daljimi_rl += korekcia;
                        }
                        else
                        {
                            danni.z_daljimi_rl += korekciaOt;
                        }
                    }
                    else
                    {
                        danni.z_daljimi_rl += pero97.zakraglenaSumaPero;
                        korekcia = schet.KorekciiPoKod(pero97.kodPero, false, nachalo, SravnenieData.ravno, out korekciaOt);
                        if (korekcii)
                        {
                            danni.z_daljimi_rl += korekcia;
                        }
                        else
                        {
                            danni.z_daljimi_rl += korekciaOt;
                        }
                    }
                }
            }
            // sumRl is added whole, with no advance share.
            danni.z_daljimi_rl += schet.SumaSumator(sumRl, sumRl.kod, korekcii, nachalo, SravnenieData.ravno);

            // Each t64 pero present in the record is added whole with its correction, whatever its
            // variant, so the second total has no advance share.
            for (int s = 0; s < sumSlVariant.pera.Count; s++)
            {
                if (sumSlVariant.pera[s].tipPero == TIP_PERO.t64_LO_TYPE && schet.pera[sumSlVariant.pera[s].kodPero, false] is not null)
                {
                    Tip64 pero64 = (Tip64)schet.pera[sumSlVariant.pera[s].kodPero, false];
                    if (pero64.variant == VidOsD.FRZ)
                    {
                        danni.z_daljimi_sl += pero64.zakraglenaSumaPero;
                        korekcia = schet.KorekciiPoKod(pero64.kodPero, false, nachalo, SravnenieData.ravno, out korekciaOt);
                        if (korekcii)
                        {
                            danni.z_daljimi_sl += korekcia;
                        }
                        else
                        {
                            danni.z_daljimi_sl += korekciaOt;
                        }
                    }
                    else
                    {
                        danni.z_daljimi_sl += pero64.zakraglenaSumaPero;
                        korekcia = schet.KorekciiPoKod(pero64.kodPero, false, nachalo, SravnenieData.ravno, out korekciaOt);
                        if (korekcii)
                        {
                            danni.z_daljimi_sl += korekcia;
                        }
                        else
                        {
                            danni.z_daljimi_sl += korekciaOt;
                        }
                    }
                }
            }
            danni.z_daljimi_sl += schet.SumaSumator(sumSl, sumSl.kod, korekcii, nachalo, SravnenieData.ravno);
        }

        // Same locked merge into the month's entry as in the other two methods.
        lock (spisakDanni)
        {
            spisakDanni[mesec] = spisakDanni[mesec] + danni;
        }
    }

    /// <summary>
    /// Writes the header and one row per month of spisakDanni to srevk10.ref, using formats taken
    /// in order from srevk10.tpl; returns false only when the template cannot be opened. The
    /// SledvastFormat calls must follow the template's sections in order: title, period, kind of
    /// insured, the row format reused for every month, and the closing part.
    /// </summary>
    private bool ZapisSpravka()
    {
        TplFile tpl = new TplFile(sTplK10);
        // KraiNaFile right after opening is treated as a missing template, as the message says.
        if (tpl.KraiNaFile)
        {
            MessageBox.Show("Файлът 'srevk10.tpl' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            tpl.Close();
            return false;
        }

        // Copying the keys allows indexed access; the first and last copied months are written as
        // the period bounds. The dictionary holds at least one month, because bOK_Click adds each
        // month before any skip.
        DateTime[] meseci = new DateTime[spisakDanni.Keys.Count];
        spisakDanni.Keys.CopyTo(meseci, 0);

        // Passing false overwrites any earlier report; the code page matches the one FrmDocument
        // uses to read it back.
        using (StreamWriter sw = new StreamWriter(sRefK10, false, Encoding.GetEncoding(1251)))
        {
            string format = tpl.SledvastFormat(sw);
            sw.WriteLine(format, cbZa.Text);

            format = tpl.SledvastFormat(sw);
            sw.WriteLine(format, meseci[0].ToString("MM.yyyy"), meseci[meseci.Length - 1].ToString("MM.yyyy"));

            // The kind-of-insured format is always consumed to keep the template in step, but a
            // line is written only for ДОО, whose kind is always selected.
            format = tpl.SledvastFormat(sw);
            if (cbZa.SelectedIndex == 0)
            {
                sw.WriteLine(format, ((Vid_osiguren)cbVO.SelectedItem).id);
            }

            format = tpl.SledvastFormat(sw);
            for (int m = 0; m < meseci.Length; m++)
            {
                DanniRev danni = spisakDanni[meseci[m]];
                // The copy changes the stored DanniRev objects, so the due amounts are printed as
                // the paid amounts below.
                if (ckbDaljimiVneseni.Checked)
                {
                    danni.a_vneseni = danni.a_daljimi;
                    danni.z_vneseni_rl = danni.z_daljimi_rl;
                    danni.z_vneseni_sl = danni.z_daljimi_sl;
                }

                // Paid amounts of 0 and dates equal to Konstanti.NullDate print as empty strings;
                // the second value is the sum of both gross parts.
                sw.WriteLine(format, new object[]
                {
                    meseci[m].ToString("MM-yyyy"),
                    danni.a_bruto + danni.z_bruto,
                    danni.a_bruto,
                    danni.a_dataIzplastane == Konstanti.NullDate ? "" : danni.a_dataIzplastane.ToString("dd-MM-yy"),
                    danni.a_daljimi,
                    danni.a_vneseni == 0m ? "" : danni.a_vneseni.ToString("0.00"),
                    danni.a_dataVnasqne == Konstanti.NullDate ? "" : danni.a_dataVnasqne.ToString("dd-MM-yy"),
                    danni.z_bruto,
                    danni.z_dataIzplastane == Konstanti.NullDate ? "" : danni.z_dataIzplastane.ToString("dd-MM-yy"),
                    danni.z_daljimi_rl,
                    danni.z_daljimi_sl,
                    danni.z_vneseni_rl == 0m ? "" : danni.z_vneseni_rl.ToString("0.00"),
                    danni.z_vneseni_sl == 0m ? "" : danni.z_vneseni_sl.ToString("0.00"),
                    danni.z_dataVnasqne == Konstanti.NullDate ? "" : danni.z_dataVnasqne.ToString("dd-MM-yy")
                });
            }

            // Final template section; its returned format is not used.
            tpl.SledvastFormat(sw);
        }

        // The template is closed only after the writer's using block has ended.
        tpl.Close();
        return true;
    }

    /// <summary>
    /// Settings stored under the section name SprRevK10: the summator, insurance type and kind by
    /// display text, the two check boxes, and the birth-filter number.
    /// </summary>
    private class NastroikiRevK10 : Nastroiki
    {
        public string sSumAvans;
        public string sZa;
        public string sVO;
        public bool bDaljimiVneseni, bKorekcii;
        public byte iRodeni; //0 - преди, 1 - след, 2 - безусловно

        internal NastroikiRevK10()
        {
        }

        /// <summary>
        /// Without a config every value gets its default; with one, each missing key gets the same
        /// default. A bool that fails to parse becomes false, since TryParse sets its out value to
        /// false, and an unparsable iRodeni becomes 2.
        /// </summary>
        protected override void ZarediNastroiki()
        {
            if (config == null)
            {
                sSumAvans = sVO = "";
                iRodeni = 2;
                bDaljimiVneseni = false;
                sZa = "";
                bKorekcii = false;
            }
            else
            {
                if (config.Stoinosti["sSumAvans"] != null)
                {
                    sSumAvans = config.Stoinosti["sSumAvans"].Value;
                }
                else
                {
                    sSumAvans = "";
                }

                if (config.Stoinosti["sZa"] != null)
                {
                    sZa = config.Stoinosti["sZa"].Value;
                }
                else
                {
                    sZa = "";
                }

                if (config.Stoinosti["sVO"] != null)
                {
                    sVO = config.Stoinosti["sVO"].Value;
                }
                else
                {
                    sVO = "";
                }

                if (config.Stoinosti["bDaljimiVneseni"] != null)
                {
                    bool.TryParse(config.Stoinosti["bDaljimiVneseni"].Value, out bDaljimiVneseni);
                }
                else
                {
                    bDaljimiVneseni = false;
                }

                if (config.Stoinosti["bKorekcii"] != null)
                {
                    bool.TryParse(config.Stoinosti["bKorekcii"].Value, out bKorekcii);
                }
                else
                {
                    bKorekcii = false;
                }

                if (config.Stoinosti["iRodeni"] != null)
                {
                    if (!byte.TryParse(config.Stoinosti["iRodeni"].Value, out iRodeni))
                    {
                        iRodeni = 2;
                    }
                }
                else
                {
                    iRodeni = 2;
                }
            }
        }

        /// <summary>
        /// Each key is added if absent and updated otherwise. Bools and the byte are written with
        /// ToString, for example True and 2, which ZarediNastroiki parses back.
        /// </summary>
        protected override void ZapazvaneNastroiki()
        {
            if (config.Stoinosti["sSumAvans"] == null)
            {
                config.Stoinosti.Add("sSumAvans", sSumAvans);
            }
            else
            {
                config.Stoinosti["sSumAvans"].Value = sSumAvans;
            }

            if (config.Stoinosti["sZa"] == null)
            {
                config.Stoinosti.Add("sZa", sZa);
            }
            else
            {
                config.Stoinosti["sZa"].Value = sZa;
            }

            if (config.Stoinosti["sVO"] == null)
            {
                config.Stoinosti.Add("sVO", sVO);
            }
            else
            {
                config.Stoinosti["sVO"].Value = sVO;
            }

            if (config.Stoinosti["bDaljimiVneseni"] == null)
            {
                config.Stoinosti.Add("bDaljimiVneseni", bDaljimiVneseni.ToString());
            }
            else
            {
                config.Stoinosti["bDaljimiVneseni"].Value = bDaljimiVneseni.ToString();
            }

            if (config.Stoinosti["bKorekcii"] == null)
            {
                config.Stoinosti.Add("bKorekcii", bKorekcii.ToString());
            }
            else
            {
                config.Stoinosti["bKorekcii"].Value = bKorekcii.ToString();
            }

            if (config.Stoinosti["iRodeni"] == null)
            {
                config.Stoinosti.Add("iRodeni", iRodeni.ToString());
            }
            else
            {
                config.Stoinosti["iRodeni"].Value = iRodeni.ToString();
            }
        }

        protected override void SetSectionName()
        {
            sectionName = "SprRevK10";
        }
    }

    /// <summary>
    /// Month totals: a_ fields hold the part tied to the advance and z_ fields the remainder, with
    /// _rl and _sl for the first and second contribution totals.
    /// </summary>
    private class DanniRev
    {
        public decimal a_bruto;
        public decimal a_daljimi;
        public decimal a_vneseni;
        public DateTime a_dataIzplastane;
        public DateTime a_dataVnasqne;
        public decimal z_bruto;
        public decimal z_daljimi_rl;
        public decimal z_daljimi_sl;
        public decimal z_vneseni_rl;
        public decimal z_vneseni_sl;
        public DateTime z_dataIzplastane;
        public DateTime z_dataVnasqne;

        public DanniRev()
        {
            Reset();
        }

        /// <summary>
        /// Sets every amount to 0 and every date to Konstanti.NullDate, which ZapisSpravka prints
        /// as blank.
        /// </summary>
        public void Reset()
        {
            a_bruto = a_daljimi = a_vneseni = z_bruto = z_daljimi_rl = z_daljimi_sl = z_vneseni_rl = z_vneseni_sl = 0m;
            a_dataIzplastane = a_dataVnasqne = z_dataIzplastane = z_dataVnasqne = Konstanti.NullDate;
        }

        /// <summary>
        /// Returns a new object and leaves both operands unchanged. Amounts are added field by
        /// field, and each date is taken from d2 only where the same date in d1 is NullDate.
        /// </summary>
        public static DanniRev operator +(DanniRev d1, DanniRev d2)
        {
            DanniRev rezultat = new DanniRev();
            if (d1.a_dataIzplastane == Konstanti.NullDate)
            {
                rezultat.a_dataIzplastane = d2.a_dataIzplastane;
            }
            if (d1.a_dataVnasqne == Konstanti.NullDate)
            {
                rezultat.a_dataVnasqne = d2.a_dataVnasqne;
            }
            if (d1.z_dataIzplastane == Konstanti.NullDate)
            {
                rezultat.z_dataIzplastane = d2.z_dataIzplastane;
            }
            if (d1.z_dataVnasqne == Konstanti.NullDate)
            {
                rezultat.z_dataVnasqne = d2.z_dataVnasqne;
            }
            rezultat.a_bruto = d1.a_bruto + d2.a_bruto;
            rezultat.a_daljimi = d1.a_daljimi + d2.a_daljimi;
            rezultat.a_vneseni = d1.a_vneseni + d2.a_vneseni;
            rezultat.z_bruto = d1.z_bruto + d2.z_bruto;
            rezultat.z_daljimi_rl = d1.z_daljimi_rl + d2.z_daljimi_rl;
            rezultat.z_daljimi_sl = d1.z_daljimi_sl + d2.z_daljimi_sl;
            rezultat.z_vneseni_rl = d1.z_vneseni_rl + d2.z_vneseni_rl;
            rezultat.z_vneseni_sl = d1.z_vneseni_sl + d2.z_vneseni_sl;
            return rezultat;
        }
    }
}
