/*
 * Edits the paragraphs of the working month (Global.rabMesec). On load, cbParag gets the paragraph
 * names and cbPera gets the peras that can be added. Picking a paragraph loads it into par and
 * lists its peras in lstParPera, which the buttons then change. Every change goes through Promqna,
 * which sets bPromqnaParag and marks the title with '~'. Each action that would replace par or
 * close the form first offers to save through bZapazi_Click.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public class FrmParagraf : Form
    {
        private IContainer components;
        private Button bParRedak;
        private Button bParNov;
        private Button bParIztrii;
        private ComboBox cbParag;
        private Button bIztriiPero;
        private Button bDobaviPero;
        private ListBox lstParPera;
        private ComboBox cbPera;
        private Button bZatvori;
        private Button bZapazi;
        private Label lDopInfo;
        private HelpProvider hlpParagraf;
        private Button bHelp;
        /// <summary>
        /// True while par has changes not yet saved; it is set and cleared only through Promqna.
        /// </summary>
        private bool bPromqnaParag;
        /// <summary>
        /// The paragraph being edited; null before the first selection and after a delete, and the
        /// handlers that use par.pera rely on cbParag having a selection to mean par is set.
        /// </summary>
        private Paragraf par;
        /// <summary>
        /// Guard flag for cbParag_SelectedIndexChanged; each place that sets it resets it right
        /// after changing the combo.
        /// </summary>
        private bool bInit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Besides layout, this sets bZapazi as AcceptButton and bZatvori as CancelButton, so Enter
        /// runs the save handler and Esc runs the close handler with its save prompt.
        /// </summary>
        private void InitializeComponent()
        {
            cbPera = new ComboBox();
            bIztriiPero = new Button();
            bDobaviPero = new Button();
            lstParPera = new ListBox();
            bParRedak = new Button();
            bParNov = new Button();
            bParIztrii = new Button();
            cbParag = new ComboBox();
            lDopInfo = new Label();
            bZatvori = new Button();
            bZapazi = new Button();
            hlpParagraf = new HelpProvider();
            bHelp = new Button();
            var panel1 = new Panel();
            var groupBox2 = new GroupBox();
            var groupBox1 = new GroupBox();
            panel1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panel1.BorderStyle = BorderStyle.Fixed3D;
            panel1.Controls.Add(cbPera);
            panel1.Controls.Add(bIztriiPero);
            panel1.Controls.Add(bDobaviPero);
            panel1.Controls.Add(lstParPera);
            panel1.Controls.Add(groupBox2);
            panel1.Location = new System.Drawing.Point(12, 87);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(356, 215);
            panel1.TabIndex = 0;
            cbPera.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPera.FormattingEnabled = true;
            cbPera.Location = new System.Drawing.Point(3, 158);
            cbPera.Name = "cbPera";
            cbPera.Size = new System.Drawing.Size(346, 21);
            cbPera.TabIndex = 4;
            bIztriiPero.Location = new System.Drawing.Point(94, 185);
            bIztriiPero.Name = "bIztriiPero";
            bIztriiPero.Size = new System.Drawing.Size(85, 23);
            bIztriiPero.TabIndex = 3;
            bIztriiPero.Text = "Изтрий перо";
            bIztriiPero.UseVisualStyleBackColor = true;
            bIztriiPero.Click += bIztriiPero_Click;
            bDobaviPero.Location = new System.Drawing.Point(3, 185);
            bDobaviPero.Name = "bDobaviPero";
            bDobaviPero.Size = new System.Drawing.Size(85, 23);
            bDobaviPero.TabIndex = 2;
            bDobaviPero.Text = "Добави перо";
            bDobaviPero.UseVisualStyleBackColor = true;
            bDobaviPero.Click += bDobaviPero_Click;
            lstParPera.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            lstParPera.FormattingEnabled = true;
            lstParPera.ItemHeight = 15;
            lstParPera.Location = new System.Drawing.Point(3, 57);
            lstParPera.Name = "lstParPera";
            lstParPera.Size = new System.Drawing.Size(346, 94);
            lstParPera.TabIndex = 1;
            lstParPera.DoubleClick += lstParPera_DoubleClick;
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(bParRedak);
            groupBox2.Controls.Add(bParNov);
            groupBox2.Controls.Add(bParIztrii);
            groupBox2.Controls.Add(cbParag);
            groupBox2.Location = new System.Drawing.Point(3, 3);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(346, 48);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            groupBox2.Text = "Параграф";
            bParRedak.Location = new System.Drawing.Point(265, 19);
            bParRedak.Name = "bParRedak";
            bParRedak.Size = new System.Drawing.Size(75, 23);
            bParRedak.TabIndex = 3;
            bParRedak.Text = "Редакция";
            bParRedak.UseVisualStyleBackColor = true;
            bParRedak.Click += bParRedak_Click;
            bParNov.Location = new System.Drawing.Point(184, 19);
            bParNov.Name = "bParNov";
            bParNov.Size = new System.Drawing.Size(75, 23);
            bParNov.TabIndex = 2;
            bParNov.Text = "Нов";
            bParNov.UseVisualStyleBackColor = true;
            bParNov.Click += bParNov_Click;
            bParIztrii.Location = new System.Drawing.Point(103, 19);
            bParIztrii.Name = "bParIztrii";
            bParIztrii.Size = new System.Drawing.Size(75, 23);
            bParIztrii.TabIndex = 1;
            bParIztrii.Text = "Изтриване";
            bParIztrii.UseVisualStyleBackColor = true;
            bParIztrii.Click += bParIztrii_Click;
            cbParag.DropDownStyle = ComboBoxStyle.DropDownList;
            cbParag.FormattingEnabled = true;
            cbParag.Location = new System.Drawing.Point(6, 21);
            cbParag.Name = "cbParag";
            cbParag.Size = new System.Drawing.Size(91, 21);
            cbParag.TabIndex = 0;
            cbParag.SelectedIndexChanged += cbParag_SelectedIndexChanged;
            groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBox1.Controls.Add(lDopInfo);
            groupBox1.FlatStyle = FlatStyle.Flat;
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(356, 69);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Допълнителна информация";
            lDopInfo.FlatStyle = FlatStyle.Flat;
            lDopInfo.Location = new System.Drawing.Point(6, 16);
            lDopInfo.Name = "lDopInfo";
            lDopInfo.Size = new System.Drawing.Size(344, 50);
            lDopInfo.TabIndex = 0;
            bZatvori.DialogResult = DialogResult.Cancel;
            bZatvori.Location = new System.Drawing.Point(293, 308);
            bZatvori.Name = "bZatvori";
            bZatvori.Size = new System.Drawing.Size(75, 23);
            bZatvori.TabIndex = 2;
            bZatvori.Text = "Затвори";
            bZatvori.UseVisualStyleBackColor = true;
            bZatvori.Click += bZatvori_Click;
            bZapazi.Location = new System.Drawing.Point(212, 308);
            bZapazi.Name = "bZapazi";
            bZapazi.Size = new System.Drawing.Size(75, 23);
            bZapazi.TabIndex = 3;
            bZapazi.Text = "Запази";
            bZapazi.UseVisualStyleBackColor = true;
            bZapazi.Click += bZapazi_Click;
            hlpParagraf.HelpNamespace = "Zaplati.chm";
            bHelp.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            hlpParagraf.SetHelpKeyword(bHelp, "");
            bHelp.Location = new System.Drawing.Point(12, 308);
            bHelp.Name = "bHelp";
            hlpParagraf.SetShowHelp(bHelp, true);
            bHelp.Size = new System.Drawing.Size(23, 23);
            bHelp.TabIndex = 54;
            bHelp.Text = "?";
            bHelp.UseVisualStyleBackColor = true;
            bHelp.Click += bHelp_Click;
            AcceptButton = bZapazi;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bZatvori;
            ClientSize = new System.Drawing.Size(380, 343);
            Controls.Add(bHelp);
            Controls.Add(bZapazi);
            Controls.Add(bZatvori);
            Controls.Add(groupBox1);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            hlpParagraf.SetHelpKeyword(this, "806");
            hlpParagraf.SetHelpNavigator(this, HelpNavigator.TopicId);
            MaximizeBox = false;
            Name = "FrmParagraf";
            hlpParagraf.SetShowHelp(this, true);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Параграфи";
            Load += FrmParagraf_Load;
            panel1.ResumeLayout(false);
            groupBox2.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
        /// <summary>
        /// The peras offered in cbPera, held in the same order as the combo items.
        /// </summary>
        private PeroCollection peraCB;

        public FrmParagraf()
        {
            InitializeComponent();
        }

        private void FrmParagraf_Load(object sender, EventArgs e)
        {
            // Resets the editing state each time the form loads, so no change is flagged before a
            // paragraph is chosen.
            bPromqnaParag = false;
            par = null;
            var pc = new PeroCollection(TipPeroCollection.vsichki);
            // peraCB and cbPera.Items must stay in the same order, because bDobaviPero_Click looks
            // items up in peraCB by the combo's index.
            peraCB = new PeroCollection(pc.PeraPoTip(TIP_PERO.t20_BOLN_TYPE, TIP_PERO.t21_TZ_TYPE, TIP_PERO.t22_GLD23G_TYPE, TIP_PERO.t23_BREMIR_TYPE, TIP_PERO.t24_GLD2G_TYPE,
                TIP_PERO.t25_BOLNR_TYPE, TIP_PERO.t26_BOLN26_TYPE, TIP_PERO.t27_BOLN27_TYPE, TIP_PERO.t30_TIP30_TYPE, TIP_PERO.t31_TIP31_TYPE),false);
            // The collection from pc.NachUdr(false) is appended after the typed peras, so those
            // items come last in cbPera too.
            peraCB.Dobavi(pc.NachUdr(false));
            peraCB.PopalniSpisak(cbPera.Items);
            // Only paragraphs of the working month are listed, and the same month is passed
            // whenever a paragraph is loaded by name.
            Paragraf.PopalniSpisak(cbParag.Items,Global.rabMesec);
        }

        /// <summary>
        /// Builds the label from par.info, a line break, the birth filter text and the insured-kind
        /// ids; rodeni values other than the three listed add no filter text. For ids 1 and 3 the
        /// tail reads " СО вид осигурен: 1, 3, ", with a trailing separator.
        /// </summary>
        private void PokajiDopInfo()
        {
            if (par == null)
            {
                lDopInfo.Text = "";
                return;
            }
            lDopInfo.Text = par.info + "\n";
            switch (par.rodeni)
            {
                case FilterRodeni.bezuslovno:
                    lDopInfo.Text += "Безусловно;";
                    break;
                case FilterRodeni.predi60:
                    lDopInfo.Text += "Преди 1960;";
                    break;
                case FilterRodeni.sled59:
                    lDopInfo.Text += "След 1959;";
                    break;
            }
            lDopInfo.Text += " СО вид осигурен: ";
            foreach (Vid_osiguren vo in par.vo)
            {
                lDopInfo.Text += vo.id + ", ";
            }
        }

        private void cbParag_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set while the code changes the selection itself, so the paragraph is not reloaded
            // over par.
            if (bInit)
            {
                return;
            }
            if (bPromqnaParag)
            {
                // Only Yes/No is offered, because the selection has already changed and cannot be
                // cancelled. The save must run before par is replaced, since it stores the
                // previous paragraph.
                var rez = MessageBox.Show(this, "Искате ли да запазите данните на параграфа?",
                    "Параграфи", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rez == DialogResult.Yes)
                    bZapazi_Click(sender, e);
            }
            // The newly loaded paragraph starts unchanged even when the user chose No, so the
            // edits to the old one are dropped.
            Promqna(false);
            par = new Paragraf(cbParag.SelectedItem.ToString(), Global.rabMesec);
            // Cleared first so the rows match par.pera index for index, which the add and remove
            // handlers rely on.
            lstParPera.Items.Clear();
            par.pera.PopalniSpisak(lstParPera.Items);

            PokajiDopInfo();
        }

        private void bParNov_Click(object sender, EventArgs e)
        {
            // Cancel leaves the current paragraph and its changes untouched.
            if (bPromqnaParag)
            {
                var rez = MessageBox.Show(this, "Искате ли да запазите данните на параграфа?",
                    "Параграфи", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (rez == DialogResult.Yes)
                    bZapazi_Click(sender, e);
                if (rez == DialogResult.Cancel)
                    return;
            }
            // FrmNovParagraf fills the blank Paragraf.
            var novPar = new Paragraf();
            (new FrmNovParagraf(novPar)).ShowDialog(this);
            // An empty name after the dialog means no paragraph was created.
            if (novPar.ime != "")
            {
                par = novPar;
                lstParPera.Items.Clear();
                // The new paragraph is flagged as changed because nothing here writes it to the
                // database; it is stored only when bZapazi_Click runs.
                Promqna(true);
                // Stops SelectedIndexChanged from loading the new, unsaved paragraph from the
                // database and discarding par.
                bInit = true;
                cbParag.SelectedIndex=cbParag.Items.Add(par.ime);
                bInit = false;
                PokajiDopInfo();
            }
        }

        private void bParRedak_Click(object sender, EventArgs e)
        {
            if (cbParag.SelectedIndex == -1)
                return;
            // The save prompt appears only when the combo text differs from par.ime; otherwise the
            // current paragraph is edited in place with its pending changes kept.
            if (bPromqnaParag && cbParag.Text != par.ime)
            {
                var rez = MessageBox.Show(this, "Искате ли да запазите данните на параграфа?",
                    "Параграфи", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (rez == DialogResult.Yes)
                    bZapazi_Click(sender, e);
                if (rez == DialogResult.Cancel)
                    return;
            }
            (new FrmNovParagraf(par)).ShowDialog(this);
            // Flagged as changed after the dialog closes, whether or not anything was edited in
            // it.
            Promqna(true);
            PokajiDopInfo();
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            if (bPromqnaParag)
            {
                var rez = MessageBox.Show(this, "Искате ли да запазите данните на параграфа?",
                    "Параграфи", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (rez == DialogResult.Yes)
                    bZapazi_Click(sender, e);
                if (rez == DialogResult.Cancel)
                    return;
            }
            Close();
        }

        private void bDobaviPero_Click(object sender, EventArgs e)
        {
            // With a paragraph selected, par is expected to be set, since selecting one loads it.
            if (cbPera.SelectedIndex == -1 || cbParag.SelectedIndex == -1)
                return;
            // Items.Add returns the new row index, which is used as the insert position, so list
            // rows and par.pera stay aligned one to one.
            par.pera.Insert(lstParPera.Items.Add(peraCB[cbPera.SelectedIndex].palnoIme),
                peraCB[cbPera.SelectedIndex]);
            Promqna(true);
        }

        private void bIztriiPero_Click(object sender, EventArgs e)
        {
            if (lstParPera.SelectedIndex == -1 || cbParag.SelectedIndex == -1)
                return;
            // The collection is updated before the list box, because removing the list item
            // changes SelectedIndex.
            par.pera.RemoveAt(lstParPera.SelectedIndex);
            lstParPera.Items.RemoveAt(lstParPera.SelectedIndex);
            Promqna(true);
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            // Does nothing while no paragraph is loaded.
            if (par == null)
                return;
            // The change flag is cleared only when the save succeeds, so a failed save still
            // prompts later.
            if (par.DobaviDB((SqlTransaction) null))
                Promqna(false);
        }

        private void bParIztrii_Click(object sender, EventArgs e)
        {
            // Only a paragraph with par_id of 1 or more is deleted.
            if (cbParag.SelectedIndex == -1 || par.par_id < 1)
                return;
            // When IztriiDB returns false, the combo, list and par are left as they were.
            if (par.IztriiDB((SqlTransaction)null))
            {
                // Without the guard, removing the item and clearing the selection would run the
                // handler, which calls SelectedItem.ToString() on null.
                bInit = true;
                cbParag.Items.RemoveAt(cbParag.SelectedIndex);
                lstParPera.Items.Clear();
                par = null;
                cbParag.SelectedIndex = -1;
                bInit = false;
                lDopInfo.Text = "";
            }
        }
        /// <summary>
        /// Отбелязва в заглавието дали има незапазени промени
        /// </summary>
        /// <param name="bPromqna">Указва дали има промяна</param>
        private void Promqna(bool bPromqna)
        {
            // For example, the title "Параграфи" becomes "Параграфи~" on true and returns to
            // "Параграфи" on false.
            if (bPromqna)
            {
                // Checking the last character keeps repeated calls to a single '~'. The title must
                // not be empty here.
                if (Text[Text.Length-1]!='~')
                    Text += "~";
                bPromqnaParag = true;
            }
            else
            {
                bPromqnaParag = false;
                if (Text[Text.Length - 1] == '~')
                    Text=Text.Remove(Text.Length - 1);
            }
        }

        /// <summary>
        /// Removes the row only when one is selected and a paragraph is chosen, the same as the
        /// button.
        /// </summary>
        private void lstParPera_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a row removes that item.
            bIztriiPero_Click(sender, e);
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Uses the same topic id as the form's F1 help.
            Help.ShowHelp(this, hlpParagraf.HelpNamespace, HelpNavigator.TopicId,"806");
        }
    }
}
