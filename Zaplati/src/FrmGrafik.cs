/*
 * Provides a dialog for listing, creating, editing, renaming and deleting work-time templates
 * (Grafik) for the working month Global.rabMesec, and, through the second constructor, for picking
 * one of them. The loaded templates live in arrGrafik, kept index for index in step with the names
 * in lstGrafik. Selecting a name copies that template into the controls through PokajiGrafik,
 * while bNovSh_Click holds an unsaved template in novGr until bZapazi_Click stores it. Day codes
 * are edited in the CustKalendar control, either freely, from a working-week number, or as a
 * repeating run of rab and pochiva days built by SmetniRabPochiva and shifted by one day with the
 * arrow buttons. Updates and deletes of existing templates run in one SQL transaction together
 * with the matching Kadar or PromqnaKadriOtrDni call, and Promqna keeps a trailing '~' in the
 * title while edits are unsaved.
 */
namespace Zaplati
{
    using custKalendar;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;
    using Zaplati.ZPClasses;
    using Zaplati.ZPGlobal;

    /// <summary>
    /// The constructor picks the mode: management shows every editing control, while selection
    /// leaves the list, the calendar, the read-only description and OK, after which the caller can
    /// read izbranGrafik.
    /// </summary>
    public class FrmGrafik : Form
    {
        /// <summary>
        /// Templates in the same order as lstGrafik.Items; every add and remove touches both at the
        /// same index, so SelectedIndex can index this list directly.
        /// </summary>
        private ArrayList arrGrafik;
        private Button bHelp;
        private Button bIztriiGr;
        private Button bNovSh;
        private Button bOK;
        private Button bShNadqsno;
        private Button bShNalqvo;
        private Button bTransCal;
        private Button bZapazi;
        private Button bZatvori;
        /// <summary>
        /// True while combo boxes are set from code, so their SelectedIndexChanged handlers neither
        /// rebuild the calendar nor mark the form changed.
        /// </summary>
        private bool bInit;
        private ComboBox cbPochiva;
        private ComboBox cbRab;
        private ComboBox cbRS;
        private IContainer components;
        private CustKalendar ckGrafik;
        /// <summary>
        /// Id from Grafik.GetDefGrID for the working month, set by both constructors; the delete
        /// handler looks the id up again itself.
        /// </summary>
        private int defGrID;
        private TextBox eOpisanie;
        private TextBox eShablon;
        private HelpProvider hlpGrafik;
        private ListBox lstGrafik;
        private ToolStripMenuItem menuIztrii;
        private ToolStripMenuItem menuNov;
        /// <summary>
        /// A template made by bNovSh_Click that is not stored yet, or null; in selection mode it
        /// first holds the caller's template, whose name FrmGrafik_Load selects. Selecting any list
        /// item resets it to null, which is how bZapazi_Click tells a new template from an edit.
        /// </summary>
        private Grafik novGr;
        private ContextMenuStrip popMenu;
        private RadioButton rbGrafik;
        private RadioButton rbRS;
        private RadioButton rbShablon;
        private Label sPochiva;
        private Label sRab;

        /// <summary>
        /// Management mode: OK stays hidden and FrmGrafik_Load selects the first list entry.
        /// </summary>
        public FrmGrafik()
        {
            this.InitializeComponent();
            this.bOK.Visible = false;
            this.novGr = null;
            this.defGrID = Grafik.GetDefGrID(Global.rabMesec);
        }

        /// <summary>
        /// Selection mode: hides every editing and saving control and switches the calendar to
        /// rejim 1; gr only supplies the name to preselect on load.
        /// </summary>
        public FrmGrafik(Grafik gr)
        {
            this.InitializeComponent();
            this.bOK.Visible = true;
            this.novGr = gr;
            this.eShablon.Visible = false;
            this.bNovSh.Visible = false;
            this.bIztriiGr.Visible = false;
            this.eOpisanie.ReadOnly = true;
            this.bTransCal.Visible = false;
            this.bShNalqvo.Visible = false;
            this.bShNadqsno.Visible = false;
            this.rbRS.Visible = false;
            this.rbShablon.Visible = false;
            this.rbGrafik.Visible = false;
            this.cbRS.Visible = false;
            this.cbRab.Visible = false;
            this.cbPochiva.Visible = false;
            this.sRab.Visible = false;
            this.sPochiva.Visible = false;
            this.bZapazi.Visible = false;
            this.ckGrafik.rejim = 1;
            this.defGrID = Grafik.GetDefGrID(Global.rabMesec);
        }

        /// <summary>
        /// Opens the help file configured on hlpGrafik at the same topic id that
        /// InitializeComponent assigns to the form.
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, this.hlpGrafik.HelpNamespace, HelpNavigator.TopicId, "802");
        }

        /// <summary>
        /// Deletes the selected template after confirmation; the context menu and the Delete key
        /// reach the same code. The default entry is refused by comparing its list text with the
        /// reserved default name.
        /// </summary>
        private void bIztriiGr_Click(object sender, EventArgs e)
        {
            if (this.lstGrafik.SelectedIndex != -1)
            {
                if (this.lstGrafik.SelectedItem.ToString() == "По подразбиране")
                {
                    MessageBox.Show(this, "Не можете да изтриете графика по подразбиране!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете шаблонa '" + this.lstGrafik.SelectedItem.ToString() + "'?\nНа всички кадри, за които е избран този шаблон, ще бъде сложен график по подразбиране.", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                {
                    // The default id is fetched before the transaction opens, so
                    // Kadar.ObnoviGrafik can point everything that used the deleted template at
                    // the default one, as the confirmation text announces.
                    int defGrID = Grafik.GetDefGrID(Global.rabMesec);
                    SqlConnection connection = new SqlConnection(Global.strPredprConn);
                    SqlTransaction tr;
                    // If the connection cannot open or the transaction cannot start, nothing has
                    // changed yet, so the handler reports and returns.
                    try
                    {
                        if (connection.State != ConnectionState.Open)
                        {
                            connection.Open();
                        }
                        tr = connection.BeginTransaction("DelGr");
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Грешка при изтриване на график.", "FrmGrafik::bIztriiGr_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    int selectedIndex = this.lstGrafik.SelectedIndex;
                    try
                    {
                        // The && short-circuits: Kadar.ObnoviGrafik runs only after IztriiDB
                        // succeeded, and both use tr so they commit or roll back together. A false
                        // from either is turned into an exception to reach the shared rollback
                        // path.
                        if ((((Grafik) this.arrGrafik[selectedIndex]).IztriiDB(tr) && Kadar.ObnoviGrafik(tr, Global.rabMesec, ((Grafik) this.arrGrafik[selectedIndex]).gr_id, defGrID)) == true)
                        {
                            // The template leaves arrGrafik and lstGrafik at the same index,
                            // keeping the two aligned.
                            this.arrGrafik.RemoveAt(selectedIndex);
                            this.lstGrafik.Items.RemoveAt(selectedIndex);
                            this.Promqna(false);
                        }
                        else
                        {
                            throw new Exception();
                        }
                        tr.Commit();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Грешка при изтриване на график.", "FrmGrafik::bIztriiGr_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // Rollback failures are swallowed; finally closes the connection on every
                        // path.
                        try
                        {
                            tr.Rollback("DelGr");
                        }
                        catch (Exception)
                        {
                        }
                        return;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // Reached only after a successful commit, since every failure path returns
                    // first.
                    Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
                    // Selects the entry above the removed one; removing the first entry gives -1,
                    // which leaves no selection.
                    this.lstGrafik.SelectedIndex = selectedIndex - 1;
                }
            }
        }

        /// <summary>
        /// Starts an unsaved template: the flat button style marks that one is pending, and the '~'
        /// marker is set after PokajiGrafik shows the blank template. The list selection is left
        /// alone; picking any list item afterward drops novGr.
        /// </summary>
        private void bNovSh_Click(object sender, EventArgs e)
        {
            this.bNovSh.FlatStyle = FlatStyle.Flat;
            this.novGr = new Grafik(Global.rabMesec);
            this.novGr.ime = "";
            this.PokajiGrafik(this.novGr);
            this.Promqna(true);
            this.eShablon.Text = "";
            this.eShablon.Focus();
        }

        /// <summary>
        /// bOK has DialogResult OK, so the form closes after this handler unless DialogResult is
        /// reset to None, which keeps the dialog open when nothing is selected. Otherwise the
        /// selected template is saved through bZapazi_Click before closing.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (this.lstGrafik.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали шаблон за работно време!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                base.DialogResult = DialogResult.None;
            }
            else
            {
                this.bZapazi_Click(sender, e);
            }
        }

        /// <summary>
        /// Moves the month's day codes one day later. In free mode each day takes the previous
        /// day's code with '=' and '$' turned into '*', the last day falls off and the first
        /// becomes '*'; for example [*,-,=,*] gives '*;*;-;*;'.
        /// </summary>
        private void bShNadqsno_Click(object sender, EventArgs e)
        {
            int den;
            this.Promqna(true);
            string[] mesecDniMasiv = this.ckGrafik.MesecDniMasiv;
            if (this.rbGrafik.Checked)
            {
                string novGrafik = "*;";
                for (den = 1; den < mesecDniMasiv.Length; den++)
                {
                    if ((mesecDniMasiv[den - 1] == "=") || (mesecDniMasiv[den - 1] == "$"))
                    {
                        novGrafik = novGrafik + "*;";
                    }
                    else
                    {
                        novGrafik = novGrafik + mesecDniMasiv[den - 1] + ";";
                    }
                }
                this.ckGrafik.SmeniMesec(this.ckGrafik.mesec, novGrafik, -1);
            }
            else if (this.rbShablon.Checked)
            {
                // In template mode the cycle is pushed one day later and a new first day is chosen
                // so that the run it joins is no longer than cbRab or cbPochiva allows.
                int j;
                int brRab;
                int brPochiva;
                int k;
                int rab = 1;
                int pochiva = 1;
                try
                {
                    rab = int.Parse(this.cbRab.Text);
                    pochiva = int.Parse(this.cbPochiva.Text);
                }
                catch (Exception)
                {
                    return;
                }
                // Any code other than '*' or '-' means the month is not a pure cycle, so it is
                // rebuilt from day one by SmetniRabPochiva, ignoring '=' and '$', instead of being
                // shifted.
                for (den = 0; den < mesecDniMasiv.Length; den++)
                {
                    if ((mesecDniMasiv[den] != "*") && (mesecDniMasiv[den] != "-"))
                    {
                        this.SmetniRabPochiva(0, true);
                        this.Promqna(true);
                        return;
                    }
                }
                string parvi = "";
                // Example with rab 2: a leading '*','*' is a run of 2, not below 2, so the new
                // first day is '-'; a leading run of one '*' would get another '*'.
                if (mesecDniMasiv[0] == "*")
                {
                    try
                    {
                        brRab = 1;
                        for (j = 1; j < mesecDniMasiv.Length; j++)
                        {
                            if (mesecDniMasiv[j] != "*")
                            {
                                break;
                            }
                            brRab++;
                        }
                        if (brRab < rab)
                        {
                            parvi = "*;";
                        }
                        else
                        {
                            parvi = "-;";
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                else if (mesecDniMasiv[0] == "-")
                {
                    try
                    {
                        brPochiva = 1;
                        for (k = 1; k < mesecDniMasiv.Length; k++)
                        {
                            if (mesecDniMasiv[k] != "-")
                            {
                                break;
                            }
                            brPochiva++;
                        }
                        if (brPochiva < pochiva)
                        {
                            parvi = "-;";
                        }
                        else
                        {
                            parvi = "*;";
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                // All days but the last follow the new first day, so the month keeps its length.
                for (den = 0; den < (mesecDniMasiv.Length - 1); den++)
                {
                    parvi = parvi + mesecDniMasiv[den] + ";";
                }
                this.ckGrafik.SmeniMesec(this.ckGrafik.mesec, parvi, -1);
            }
        }

        /// <summary>
        /// Mirror of bShNadqsno_Click: each day takes the next day's code, the first day falls off
        /// and a new last day is added. In free mode the new last day is '*' and a moved '=' or '$'
        /// becomes '*'; for example [*,-,=,*] gives '-;*;*;*;'.
        /// </summary>
        private void bShNalqvo_Click(object sender, EventArgs e)
        {
            int den;
            this.Promqna(true);
            string[] mesecDniMasiv = this.ckGrafik.MesecDniMasiv;
            if (this.rbGrafik.Checked)
            {
                string novGrafik = "";
                for (den = 0; den < (mesecDniMasiv.Length - 1); den++)
                {
                    if ((mesecDniMasiv[den + 1] == "=") || (mesecDniMasiv[den + 1] == "$"))
                    {
                        novGrafik = novGrafik + "*;";
                    }
                    else
                    {
                        novGrafik = novGrafik + mesecDniMasiv[den + 1] + ";";
                    }
                }
                novGrafik = novGrafik + "*;";
                this.ckGrafik.SmeniMesec(this.ckGrafik.mesec, novGrafik, -1);
            }
            else if (this.rbShablon.Checked)
            {
                int j;
                int brRab;
                int k;
                int brPochiva;
                int rab = 1;
                int pochiva = 1;
                try
                {
                    rab = int.Parse(this.cbRab.Text);
                    pochiva = int.Parse(this.cbPochiva.Text);
                }
                catch (Exception)
                {
                    return;
                }
                for (den = 0; den < mesecDniMasiv.Length; den++)
                {
                    if ((mesecDniMasiv[den] != "*") && (mesecDniMasiv[den] != "-"))
                    {
                        this.SmetniRabPochiva(0, true);
                        this.Promqna(true);
                        return;
                    }
                }
                // The trailing run decides the appended day: with pochiva 1 and a last '-'
                // preceded by '*', the run is 1, not below 1, so '*' is appended.
                string posleden = "";
                if (mesecDniMasiv[mesecDniMasiv.Length - 1] == "*")
                {
                    try
                    {
                        brRab = 1;
                        for (j = mesecDniMasiv.Length - 2; j >= 0; j--)
                        {
                            if (mesecDniMasiv[j] != "*")
                            {
                                break;
                            }
                            brRab++;
                        }
                        if (brRab < rab)
                        {
                            posleden = "*;";
                        }
                        else
                        {
                            posleden = "-;";
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                else if (mesecDniMasiv[mesecDniMasiv.Length - 1] == "-")
                {
                    try
                    {
                        brPochiva = 1;
                        for (k = mesecDniMasiv.Length - 2; k >= 0; k--)
                        {
                            if (mesecDniMasiv[k] != "-")
                            {
                                break;
                            }
                            brPochiva++;
                        }
                        if (brPochiva < pochiva)
                        {
                            posleden = "-;";
                        }
                        else
                        {
                            posleden = "*;";
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                string novGrafik = "";
                for (den = 1; den < mesecDniMasiv.Length; den++)
                {
                    novGrafik = novGrafik + mesecDniMasiv[den] + ";";
                }
                novGrafik = novGrafik + posleden;
                this.ckGrafik.SmeniMesec(this.ckGrafik.mesec, novGrafik, -1);
            }
        }

        /// <summary>
        /// Replaces the calendar's days with the string FrmKalendar.GetCalendar returns for the
        /// working month; unlike the other edits, this does not add the '~' marker.
        /// </summary>
        private void bTransCal_Click(object sender, EventArgs e)
        {
            this.ckGrafik.SmeniMesec(this.ckGrafik.mesec, FrmKalendar.GetCalendar(null, Global.rabMesec), -1);
        }

        /// <summary>
        /// With novGr set, the new template is validated and inserted; otherwise the selected
        /// template is updated in a transaction. Both paths write the mode fields so that only the
        /// checked radio's numbers are non-zero: rs for working week, rab and pochiva for template,
        /// all zero for free.
        /// </summary>
        private void bZapazi_Click(object sender, EventArgs e)
        {
            if (this.novGr != null)
            {
                // Empty names and the reserved default name are refused for new templates.
                if ((this.eShablon.Text.Length < 1) || (this.eShablon.Text == "По подразбиране"))
                {
                    MessageBox.Show("Некоректно име на шаблон.", "Grafik::bZapazi_Click", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                this.bNovSh.FlatStyle = FlatStyle.Standard;
                if (this.rbRS.Checked)
                {
                    this.novGr.rs = int.Parse(this.cbRS.Text);
                    this.novGr.rab = this.novGr.pochiva = 0;
                }
                else if (this.rbShablon.Checked)
                {
                    this.novGr.rab = int.Parse(this.cbRab.Text);
                    this.novGr.pochiva = int.Parse(this.cbPochiva.Text);
                    this.novGr.rs = 0;
                }
                else
                {
                    this.novGr.rs = this.novGr.rab = this.novGr.pochiva = 0;
                }
                this.novGr.grafik = this.ckGrafik.MesecDni;
                this.novGr.opisanie = this.eOpisanie.Text;
                this.novGr.ime = this.eShablon.Text;
                // DobaviDB gets null, so the insert runs without a transaction. On success the
                // template is appended to both lists and selected, which fires
                // lstGrafik_SelectedIndexChanged and clears novGr there as well.
                if (this.novGr.DobaviDB(null))
                {
                    this.arrGrafik.Add(this.novGr);
                    this.lstGrafik.SelectedIndex = this.lstGrafik.Items.Add(this.novGr.ime);
                }
                else
                {
                    // DobaviDB has shown the error; the new template stays unsaved and marked.
                    this.bNovSh.FlatStyle = FlatStyle.Flat;
                    return;
                }
                this.novGr = null;
            }
            else
            {
                // With no selection there is nothing to update.
                if (this.lstGrafik.SelectedIndex == -1)
                {
                    return;
                }
                // The default entry may be saved but not renamed: its list text must still equal
                // the name box.
                if ((this.lstGrafik.SelectedItem.ToString() == "По подразбиране") && (this.lstGrafik.SelectedItem.ToString() != this.eShablon.Text))
                {
                    MessageBox.Show("Не може да променяте името на графика по подразбиране.", "Grafik::bZapazi_Click", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The edits are copied into the template object first, so ObnoviDB and
                // PromqnaKadriOtrDni work with the new values.
                Grafik gr = (Grafik) this.arrGrafik[this.lstGrafik.SelectedIndex];
                gr.ime = this.eShablon.Text;
                gr.opisanie = this.eOpisanie.Text;
                gr.grafik = this.ckGrafik.MesecDni;
                if (this.rbRS.Checked)
                {
                    gr.rs = int.Parse(this.cbRS.Text);
                    gr.rab = 0;
                    gr.pochiva = 0;
                }
                else if (this.rbShablon.Checked)
                {
                    gr.rab = int.Parse(this.cbRab.Text);
                    gr.pochiva = int.Parse(this.cbPochiva.Text);
                    gr.rs = 0;
                }
                else
                {
                    gr.rab = gr.rs = gr.pochiva = 0;
                }
                SqlConnection connection = new SqlConnection(Global.strPredprConn);
                SqlTransaction tr;
                try
                {
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }
                    tr = connection.BeginTransaction("SaveGr");
                }
                catch (Exception)
                {
                    MessageBox.Show("Грешка при запазване на промените.", "FrmGrafik::bZapazi_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                try
                {
                    // ObnoviDB and PromqnaKadriOtrDni share tr; the || skips the second call when
                    // the first fails, and either failure becomes an exception that rolls back
                    // both.
                    if ((!gr.ObnoviDB(tr) || !gr.PromqnaKadriOtrDni(tr)) == true)
                    {
                        throw new Exception();
                    }
                    tr.Commit();
                }
                catch (Exception)
                {
                    MessageBox.Show("Грешка при запазване на промените.", "FrmGrafik::bZapazi_Click", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    try
                    {
                        tr.Rollback("SaveGr");
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }
                finally
                {
                    connection.Close();
                }
                // Assigns the property its own value, so any effect comes from the CurrentKadIx
                // setter; it runs only after a successful commit.
                Global.CurrentKadIx = Global.CurrentKadIx;
                // The list text is replaced in place so a rename shows without reloading; the
                // template keeps its index in arrGrafik.
                this.lstGrafik.Items[this.lstGrafik.SelectedIndex] = gr.ime;
                Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);
            }
            this.Promqna(false);
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// A user change of the rest count rebuilds the month from day one while keeping '=' and
        /// '$' days, since ignorePraznici is false.
        /// </summary>
        private void cbPochiva_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.cbPochiva.SelectedIndex != -1) && !this.bInit)
            {
                this.SmetniRabPochiva(0, false);
                this.Promqna(true);
            }
        }

        /// <summary>
        /// Same as cbPochiva_SelectedIndexChanged, for the work count.
        /// </summary>
        private void cbRab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((this.cbRab.SelectedIndex != -1) && !this.bInit)
            {
                this.SmetniRabPochiva(0, false);
                this.Promqna(true);
            }
        }

        /// <summary>
        /// Copies the chosen working-week number into the calendar's rabSedm; ignored when neither
        /// a list item nor a new template is being edited, or while bInit is set.
        /// </summary>
        private void cbRS_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((this.lstGrafik.SelectedIndex != -1) || (this.novGr != null)) && !this.bInit)
            {
                this.ckGrafik.rabSedm = int.Parse(this.cbRS.Text);
                this.Promqna(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// PopalniSpisak fills lstGrafik and returns the matching templates. An empty result gets
        /// one freshly constructed template stored with DobaviDB(null), whose result is not
        /// checked, so the list always has at least one entry afterwards.
        /// </summary>
        private void FrmGrafik_Load(object sender, EventArgs e)
        {
            this.arrGrafik = Grafik.PopalniSpisak(this.lstGrafik, Global.rabMesec);
            if (this.arrGrafik.Count < 1)
            {
                Grafik grafik = new Grafik(Global.rabMesec);
                grafik.DobaviDB(null);
                this.arrGrafik.Add(grafik);
                this.lstGrafik.Items.Add(grafik.ime);
            }
            // Management mode selects the first entry; selection mode selects the entry whose text
            // exactly equals the caller's template name, or -1 when none matches. Selecting fires
            // lstGrafik_SelectedIndexChanged, which fills the editor.
            if (this.novGr == null)
            {
                this.lstGrafik.SelectedIndex = (this.lstGrafik.Items.Count > 0) ? 0 : -1;
            }
            else
            {
                this.lstGrafik.SelectedIndex = this.lstGrafik.FindStringExact(this.novGr.ime);
            }
            this.Promqna(false);
        }

        /// <summary>
        /// Template behind the current list selection; read it only while an item is selected,
        /// because index -1 makes the ArrayList indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public Grafik izbranGrafik
        {
            get
            {
                return (Grafik) this.arrGrafik[this.lstGrafik.SelectedIndex];
            }
        }

        /// <summary>
        /// Builds the layout. The three number combos start disabled and hold '1' to '7', so their
        /// index is the value minus one; the calendar starts at rabSedm 5 and rejim 0; the context
        /// menu reuses bNovSh_Click and bIztriiGr_Click; bOK and bZatvori carry OK and Cancel
        /// results; AcceptButton makes Enter click bZapazi. rbGrafik gets no CheckedChanged
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Panel panel = new System.Windows.Forms.Panel();
            this.bNovSh = new System.Windows.Forms.Button();
            this.eShablon = new System.Windows.Forms.TextBox();
            System.Windows.Forms.GroupBox grDanni = new System.Windows.Forms.GroupBox();
            this.bTransCal = new System.Windows.Forms.Button();
            this.bShNalqvo = new System.Windows.Forms.Button();
            this.bShNadqsno = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            this.eOpisanie = new System.Windows.Forms.TextBox();
            this.bZapazi = new System.Windows.Forms.Button();
            this.sPochiva = new System.Windows.Forms.Label();
            this.sRab = new System.Windows.Forms.Label();
            this.cbPochiva = new System.Windows.Forms.ComboBox();
            this.cbRab = new System.Windows.Forms.ComboBox();
            this.cbRS = new System.Windows.Forms.ComboBox();
            this.rbGrafik = new System.Windows.Forms.RadioButton();
            this.rbShablon = new System.Windows.Forms.RadioButton();
            this.rbRS = new System.Windows.Forms.RadioButton();
            this.ckGrafik = new CustKalendar();
            this.bIztriiGr = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            this.lstGrafik = new System.Windows.Forms.ListBox();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuNov = new System.Windows.Forms.ToolStripMenuItem();
            this.menuIztrii = new System.Windows.Forms.ToolStripMenuItem();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.hlpGrafik = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            panel.SuspendLayout();
            grDanni.SuspendLayout();
            this.popMenu.SuspendLayout();
            base.SuspendLayout();
            panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel.Controls.Add(this.bNovSh);
            panel.Controls.Add(this.eShablon);
            panel.Controls.Add(grDanni);
            panel.Controls.Add(this.bIztriiGr);
            panel.Controls.Add(label2);
            panel.Controls.Add(this.lstGrafik);
            panel.Location = new System.Drawing.Point(12, 12);
            panel.Name = "panel1";
            panel.Size = new System.Drawing.Size(0x1e2, 0x171);
            panel.TabIndex = 1;
            this.bNovSh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bNovSh.Location = new System.Drawing.Point(3, 0x14c);
            this.bNovSh.Name = "bNovSh";
            this.bNovSh.Size = new System.Drawing.Size(90, 0x17);
            this.bNovSh.TabIndex = 1;
            this.bNovSh.Text = "Нов";
            this.bNovSh.UseVisualStyleBackColor = true;
            this.bNovSh.Click += new System.EventHandler(this.bNovSh_Click);
            this.eShablon.Location = new System.Drawing.Point(3, 0x27);
            this.eShablon.Name = "eShablon";
            this.eShablon.Size = new System.Drawing.Size(0xb7, 20);
            this.eShablon.TabIndex = 3;
            grDanni.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grDanni.Controls.Add(this.bTransCal);
            grDanni.Controls.Add(this.bShNalqvo);
            grDanni.Controls.Add(this.bShNadqsno);
            grDanni.Controls.Add(label);
            grDanni.Controls.Add(this.eOpisanie);
            grDanni.Controls.Add(this.bZapazi);
            grDanni.Controls.Add(this.sPochiva);
            grDanni.Controls.Add(this.sRab);
            grDanni.Controls.Add(this.cbPochiva);
            grDanni.Controls.Add(this.cbRab);
            grDanni.Controls.Add(this.cbRS);
            grDanni.Controls.Add(this.rbGrafik);
            grDanni.Controls.Add(this.rbShablon);
            grDanni.Controls.Add(this.rbRS);
            grDanni.Controls.Add(this.ckGrafik);
            grDanni.Location = new System.Drawing.Point(0xc0, 7);
            grDanni.Name = "grDanni";
            grDanni.Size = new System.Drawing.Size(0x11f, 0x163);
            grDanni.TabIndex = 4;
            grDanni.TabStop = false;
            grDanni.Text = "Данни за шаблона:";
            this.bTransCal.Location = new System.Drawing.Point(9, 0xf6);
            this.bTransCal.Name = "bTransCal";
            this.bTransCal.Size = new System.Drawing.Size(0x8b, 0x17);
            this.bTransCal.TabIndex = 0x10;
            this.bTransCal.Text = "Прехвърли от календар";
            this.bTransCal.UseVisualStyleBackColor = true;
            this.bTransCal.Click += new System.EventHandler(this.bTransCal_Click);
            this.bShNalqvo.Location = new System.Drawing.Point(0xe4, 0xf4);
            this.bShNalqvo.Name = "bShNalqvo";
            this.bShNalqvo.Size = new System.Drawing.Size(0x19, 0x17);
            this.bShNalqvo.TabIndex = 13;
            this.bShNalqvo.Text = "<-";
            this.bShNalqvo.UseVisualStyleBackColor = true;
            this.bShNalqvo.Click += new System.EventHandler(this.bShNalqvo_Click);
            this.bShNadqsno.Location = new System.Drawing.Point(0xfe, 0xf4);
            this.bShNadqsno.Name = "bShNadqsno";
            this.bShNadqsno.Size = new System.Drawing.Size(0x19, 0x17);
            this.bShNadqsno.TabIndex = 14;
            this.bShNadqsno.Text = "->";
            this.bShNadqsno.UseVisualStyleBackColor = true;
            this.bShNadqsno.Click += new System.EventHandler(this.bShNadqsno_Click);
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(6, 0x10);
            label.Name = "label4";
            label.Size = new System.Drawing.Size(60, 13);
            label.TabIndex = 12;
            label.Text = "Описание:";
            this.eOpisanie.Location = new System.Drawing.Point(9, 0x20);
            this.eOpisanie.Name = "eOpisanie";
            this.eOpisanie.Size = new System.Drawing.Size(0x10e, 20);
            this.eOpisanie.TabIndex = 5;
            this.bZapazi.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bZapazi.Location = new System.Drawing.Point(0xcc, 0x147);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(0x4b, 0x17);
            this.bZapazi.TabIndex = 15;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            this.sPochiva.AutoSize = true;
            this.sPochiva.Location = new System.Drawing.Point(0xd1, 0x12e);
            this.sPochiva.Name = "sPochiva";
            this.sPochiva.Size = new System.Drawing.Size(0x1d, 13);
            this.sPochiva.TabIndex = 9;
            this.sPochiva.Text = "Поч.";
            this.sRab.AutoSize = true;
            this.sRab.Location = new System.Drawing.Point(0x85, 0x12c);
            this.sRab.Name = "sRab";
            this.sRab.Size = new System.Drawing.Size(0x1d, 13);
            this.sRab.TabIndex = 8;
            this.sRab.Text = "Раб.";
            this.cbPochiva.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPochiva.Enabled = false;
            this.cbPochiva.FormattingEnabled = true;
            this.cbPochiva.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7" });
            this.cbPochiva.Location = new System.Drawing.Point(0xf4, 0x129);
            this.cbPochiva.Name = "cbPochiva";
            this.cbPochiva.Size = new System.Drawing.Size(0x23, 0x15);
            this.cbPochiva.TabIndex = 12;
            this.cbPochiva.SelectedIndexChanged += new System.EventHandler(this.cbPochiva_SelectedIndexChanged);
            this.cbRab.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRab.Enabled = false;
            this.cbRab.FormattingEnabled = true;
            this.cbRab.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7" });
            this.cbRab.Location = new System.Drawing.Point(0xa8, 0x129);
            this.cbRab.Name = "cbRab";
            this.cbRab.Size = new System.Drawing.Size(0x23, 0x15);
            this.cbRab.TabIndex = 11;
            this.cbRab.SelectedIndexChanged += new System.EventHandler(this.cbRab_SelectedIndexChanged);
            this.cbRS.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRS.Enabled = false;
            this.cbRS.FormattingEnabled = true;
            this.cbRS.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7" });
            this.cbRS.Location = new System.Drawing.Point(0xa8, 0x10f);
            this.cbRS.Name = "cbRS";
            this.cbRS.Size = new System.Drawing.Size(0x23, 0x15);
            this.cbRS.TabIndex = 10;
            this.cbRS.SelectedIndexChanged += new System.EventHandler(this.cbRS_SelectedIndexChanged);
            this.rbGrafik.AutoSize = true;
            this.rbGrafik.Location = new System.Drawing.Point(6, 0x141);
            this.rbGrafik.Name = "rbGrafik";
            this.rbGrafik.Size = new System.Drawing.Size(0x7f, 0x11);
            this.rbGrafik.TabIndex = 9;
            this.rbGrafik.TabStop = true;
            this.rbGrafik.Text = "Произволен график";
            this.rbGrafik.UseVisualStyleBackColor = true;
            this.rbShablon.AutoSize = true;
            this.rbShablon.Location = new System.Drawing.Point(6, 0x12a);
            this.rbShablon.Name = "rbShablon";
            this.rbShablon.Size = new System.Drawing.Size(0x40, 0x11);
            this.rbShablon.TabIndex = 8;
            this.rbShablon.TabStop = true;
            this.rbShablon.Text = "Шаблон";
            this.rbShablon.UseVisualStyleBackColor = true;
            this.rbShablon.CheckedChanged += new System.EventHandler(this.rbShablon_CheckedChanged);
            this.rbRS.AutoSize = true;
            this.rbRS.Location = new System.Drawing.Point(6, 0x113);
            this.rbRS.Name = "rbRS";
            this.rbRS.Size = new System.Drawing.Size(0x72, 0x11);
            this.rbRS.TabIndex = 7;
            this.rbRS.TabStop = true;
            this.rbRS.Text = "Работна седмица";
            this.rbRS.UseVisualStyleBackColor = true;
            this.rbRS.CheckedChanged += new System.EventHandler(this.rbRS_CheckedChanged);
            this.ckGrafik.Location = new System.Drawing.Point(6, 0x37);
            this.ckGrafik.Name = "ckGrafik";
            this.ckGrafik.rabSedm = 5;
            this.ckGrafik.rejim = 0;
            this.ckGrafik.Size = new System.Drawing.Size(0x116, 0xc3);
            this.ckGrafik.TabIndex = 6;
            this.bIztriiGr.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bIztriiGr.Location = new System.Drawing.Point(0x60, 0x14c);
            this.bIztriiGr.Name = "bIztriiGr";
            this.bIztriiGr.Size = new System.Drawing.Size(90, 0x17);
            this.bIztriiGr.TabIndex = 2;
            this.bIztriiGr.Text = "Изтрий";
            this.bIztriiGr.UseVisualStyleBackColor = true;
            this.bIztriiGr.Click += new System.EventHandler(this.bIztriiGr_Click);
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 0x17);
            label2.Name = "label1";
            label2.Size = new System.Drawing.Size(0x37, 13);
            label2.TabIndex = 1;
            label2.Text = "Шаблони:";
            this.lstGrafik.ContextMenuStrip = this.popMenu;
            this.lstGrafik.FormattingEnabled = true;
            this.lstGrafik.Location = new System.Drawing.Point(3, 0x3e);
            this.lstGrafik.Name = "lstGrafik";
            this.lstGrafik.Size = new System.Drawing.Size(0xb7, 0x108);
            this.lstGrafik.TabIndex = 0;
            this.lstGrafik.SelectedIndexChanged += new System.EventHandler(this.lstGrafik_SelectedIndexChanged);
            this.lstGrafik.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstGrafik_KeyUp);
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuNov, this.menuIztrii });
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(0x92, 0x30);
            this.menuNov.Name = "menuNov";
            this.menuNov.Size = new System.Drawing.Size(0x91, 0x16);
            this.menuNov.Text = "Нов шаблон";
            this.menuNov.Click += new System.EventHandler(this.bNovSh_Click);
            this.menuIztrii.Name = "menuIztrii";
            this.menuIztrii.Size = new System.Drawing.Size(0x91, 0x16);
            this.menuIztrii.Text = "Изтриване";
            this.menuIztrii.Click += new System.EventHandler(this.bIztriiGr_Click);
            this.bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(0x19a, 0x183);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(0x4b, 0x17);
            this.bZatvori.TabIndex = 0x10;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(0x149, 0x183);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(0x4b, 0x17);
            this.bOK.TabIndex = 0x11;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Visible = false;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            this.hlpGrafik.HelpNamespace = "Zaplati.chm";
            this.bHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0xcc);
            this.hlpGrafik.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 0x183);
            this.bHelp.Name = "bHelp";
            this.hlpGrafik.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(0x17, 0x17);
            this.bHelp.TabIndex = 0x38;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            base.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.bZatvori;
            base.ClientSize = new System.Drawing.Size(0x1fe, 0x1a6);
            base.Controls.Add(this.bHelp);
            base.Controls.Add(this.bOK);
            base.Controls.Add(panel);
            base.Controls.Add(this.bZatvori);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpGrafik.SetHelpKeyword(this, "802");
            this.hlpGrafik.SetHelpNavigator(this, HelpNavigator.TopicId);
            base.MaximizeBox = false;
            base.Name = "FrmGrafik";
            this.hlpGrafik.SetShowHelp(this, true);
            this.Text = "Шаблони работно време";
            base.Load += new System.EventHandler(this.FrmGrafik_Load);
            panel.ResumeLayout(false);
            panel.PerformLayout();
            grDanni.ResumeLayout(false);
            grDanni.PerformLayout();
            this.popMenu.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The Delete key in the list takes the same path as the delete button, confirmation
        /// included.
        /// </summary>
        private void lstGrafik_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.bIztriiGr_Click(sender, e);
            }
        }

        /// <summary>
        /// Selecting an entry drops any unsaved new template, loads the selected one and clears the
        /// '~' marker; the clear comes after PokajiGrafik because its radio changes mark the form
        /// changed. Index -1 is ignored, so losing the selection keeps the last shown values.
        /// </summary>
        private void lstGrafik_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lstGrafik.SelectedIndex != -1)
            {
                this.novGr = null;
                this.bNovSh.FlatStyle = FlatStyle.Standard;
                this.eShablon.Text = this.lstGrafik.SelectedItem.ToString();
                this.PokajiGrafik((Grafik) this.arrGrafik[this.lstGrafik.SelectedIndex]);
                this.Promqna(false);
            }
        }

        /// <summary>
        /// Copies a template into the controls with bInit set. rs takes priority: non-zero rs
        /// checks the working-week radio with cbRS at rs-1, else non-zero rab checks the template
        /// radio with cbRab at rab-1 and cbPochiva at pochiva-1, else free mode; for example rs 0,
        /// rab 4, pochiva 2 gives indexes 3 and 1.
        /// </summary>
        private void PokajiGrafik(Grafik gr)
        {
            this.bInit = true;
            this.eOpisanie.Text = gr.opisanie;
            this.ckGrafik.SmeniMesec(gr.rab_mesec, gr.grafik, gr.rs);
            if (gr.rs != 0)
            {
                this.rbRS.Checked = true;
                this.cbRS.SelectedIndex = gr.rs - 1;
            }
            else if (gr.rab != 0)
            {
                // The combos are filled before the radio is checked so that
                // rbShablon_CheckedChanged finds values and skips its defaults.
                this.cbRab.SelectedIndex = gr.rab - 1;
                this.cbPochiva.SelectedIndex = gr.pochiva - 1;
                this.rbShablon.Checked = true;
            }
            else
            {
                this.rbGrafik.Checked = true;
            }
            this.bInit = false;
        }

        /// <summary>
        /// Adds the trailing '~' when true and strips it when false; each call is a no-op if the
        /// title is already in that state. Needs a non-empty Text, which InitializeComponent sets.
        /// </summary>
        private void Promqna(bool bPromqna)
        {
            if (bPromqna)
            {
                if (this.Text[this.Text.Length - 1] != '~')
                {
                    this.Text = this.Text + "~";
                }
            }
            else if (this.Text[this.Text.Length - 1] == '~')
            {
                this.Text = this.Text.Remove(this.Text.Length - 1);
            }
        }

        /// <summary>
        /// Fires both for the radio gaining and for the one losing the check. Working-week mode
        /// enables cbRS and disables the shift buttons; leaving it re-enables them. Outside bInit,
        /// an empty cbRS gets index 4 ('5'), whose change handler applies it, while an existing
        /// value is applied by calling the handler directly, since no change event would fire.
        /// </summary>
        private void rbRS_CheckedChanged(object sender, EventArgs e)
        {
            if ((this.lstGrafik.SelectedIndex != -1) || (this.novGr != null))
            {
                this.Promqna(true);
                if (this.rbRS.Checked)
                {
                    this.cbRS.Enabled = true;
                    this.bShNadqsno.Enabled = this.bShNalqvo.Enabled = false;
                    if (!this.bInit)
                    {
                        if (this.cbRS.SelectedIndex == -1)
                        {
                            this.cbRS.SelectedIndex = 4;
                        }
                        else
                        {
                            this.cbRS_SelectedIndexChanged(sender, e);
                        }
                    }
                }
                else
                {
                    this.cbRS.Enabled = false;
                    this.bShNadqsno.Enabled = this.bShNalqvo.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Template mode enables both combos and gives empty ones index 1 ('2'). cbRab is set under
        /// bInit so its handler does not rebuild; setting cbPochiva may fire its handler, and the
        /// direct call afterwards rebuilds again from the same values, so a combo that already had
        /// a value still rebuilds the calendar.
        /// </summary>
        private void rbShablon_CheckedChanged(object sender, EventArgs e)
        {
            if ((this.lstGrafik.SelectedIndex != -1) || (this.novGr != null))
            {
                this.Promqna(true);
                if (this.rbShablon.Checked)
                {
                    this.cbRab.Enabled = true;
                    this.cbPochiva.Enabled = true;
                    if (this.cbRab.SelectedIndex == -1)
                    {
                        this.bInit = true;
                        this.cbRab.SelectedIndex = 1;
                        this.bInit = false;
                    }
                    if (this.cbPochiva.SelectedIndex == -1)
                    {
                        this.cbPochiva.SelectedIndex = 1;
                    }
                    if (!this.bInit)
                    {
                        this.cbPochiva_SelectedIndexChanged(sender, e);
                    }
                }
                else
                {
                    this.cbRab.Enabled = false;
                    this.cbPochiva.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole month as a repeating cycle of cbRab days written as '*' followed by
        /// cbPochiva days written as '-', then hands it to the calendar. With ignorePraznici false,
        /// days already holding '=' or '$' keep that code but still count toward the current run. A
        /// negative nachalo pre-fills that many days with '-', a positive one with '*'; every call
        /// in this form passes 0.
        /// </summary>
        private void SmetniRabPochiva(int nachalo, bool ignorePraznici)
        {
            int brRab = 0;
            int brPochiva = 0;
            string[] mesecDniMasiv = this.ckGrafik.MesecDniMasiv;
            string rezultat = "";
            // The day count comes from the calendar's month, and with ignorePraznici false
            // mesecDniMasiv is indexed up to this many days.
            int dniVMeseca = DateTime.DaysInMonth(this.ckGrafik.mesec.Year, this.ckGrafik.mesec.Month);
            int den = 0;
            for (den = 0; den < Math.Abs(nachalo); den++)
            {
                if (nachalo < 0)
                {
                    if (ignorePraznici)
                    {
                        rezultat = rezultat + "-;";
                    }
                    else if ((mesecDniMasiv[den] == "=") || (mesecDniMasiv[den] == "$"))
                    {
                        rezultat = rezultat + mesecDniMasiv[den] + ";";
                    }
                    else
                    {
                        rezultat = rezultat + "-;";
                    }
                    brPochiva++;
                }
                else if (nachalo > 0)
                {
                    if (ignorePraznici)
                    {
                        rezultat = rezultat + "*;";
                    }
                    else if ((mesecDniMasiv[den] == "=") || (mesecDniMasiv[den] == "$"))
                    {
                        rezultat = rezultat + mesecDniMasiv[den] + ";";
                    }
                    else
                    {
                        rezultat = rezultat + "*;";
                    }
                    brRab++;
                }
            }
            // Example, rab 2, pochiva 1, a 5-day month, nachalo 0: '*','*' (den 2), '-' (den 3),
            // '*', '*' where den reaches 5 inside the work loop, giving '*;*;-;*;*;'.
            den = Math.Abs(nachalo);
            while (den < dniVMeseca)
            {
                while (brRab < int.Parse(this.cbRab.Text))
                {
                    if (ignorePraznici)
                    {
                        rezultat = rezultat + "*;";
                    }
                    else if ((mesecDniMasiv[den] == "=") || (mesecDniMasiv[den] == "$"))
                    {
                        rezultat = rezultat + mesecDniMasiv[den] + ";";
                    }
                    else
                    {
                        rezultat = rezultat + "*;";
                    }
                    brRab++;
                    // A month that ends inside a work run is written out and the method returns
                    // here; one ending inside a rest run leaves through the break and the outer
                    // loop test.
                    if (++den == dniVMeseca)
                    {
                        this.ckGrafik.SmeniMesec(this.ckGrafik.mesec, rezultat, -1);
                        return;
                    }
                }
                brRab = 0;
                while (brPochiva < int.Parse(this.cbPochiva.Text))
                {
                    if (ignorePraznici)
                    {
                        rezultat = rezultat + "-;";
                    }
                    else if ((mesecDniMasiv[den] == "=") || (mesecDniMasiv[den] == "$"))
                    {
                        rezultat = rezultat + mesecDniMasiv[den] + ";";
                    }
                    else
                    {
                        rezultat = rezultat + "-;";
                    }
                    brPochiva++;
                    den++;
                    if (den == dniVMeseca)
                    {
                        break;
                    }
                }
                // The decrement and increment cancel, so den stays on the first day after the rest
                // run.
                den--;
                brPochiva = 0;
                den++;
            }
            this.ckGrafik.SmeniMesec(this.ckGrafik.mesec, rezultat, -1);
        }
    }
}
