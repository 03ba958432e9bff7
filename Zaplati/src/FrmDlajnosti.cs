/*
 * Manages a list of positions, each with a personnel category, and can also be used to pick one
 * position. Two editors, a text box and a drop-down created in the constructor, sit above the list
 * and line up with its two columns. Selecting a row copies it into the editors. Saving inserts a
 * new position when no row is selected and updates the selected row otherwise. Typing in the list
 * searches by name, and in pick mode a double-click or OK stores the chosen name in novaDlajnost
 * and closes the form.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;
using ZPClasses = Zaplati.ZPClasses;

namespace Zaplati
{
    public partial class FrmDlajnosti : Form
    {
        /// <summary>
        /// Kept as wide as the name column and moved with it by lstDlaj_ColumnWidthChanged.
        /// </summary>
        TextBox eIme;
        ComboBox cbKat;
        /// <summary>
        /// Characters typed into the list within one timer interval, searched together as one
        /// string.
        /// </summary>
        string sZaTarsene;
        /// <summary>
        /// Row where the next search starts; -1 means no search has started since load.
        /// </summary>
        int tarseneIx;
        /// <summary>
        /// Starts as the current position and changes when a row is picked or when the current
        /// position is renamed.
        /// </summary>
        public string novaDlajnost;
        bool izborDlajnost;

        public FrmDlajnosti(bool aIzborDlajnost, string tekDlajnost)
        {
            InitializeComponent();
            izborDlajnost = aIzborDlajnost;
            lTekDlajnost.Visible = aIzborDlajnost;
            bOK.Visible = aIzborDlajnost;
            // The prefix is 15 characters long, and bZapazi_Click reads the name back with
            // Substring(15), so changing the prefix breaks that check.
            lTekDlajnost.Text = "Тек. длъжност: " + tekDlajnost;
            novaDlajnost = tekDlajnost;
            
            eIme = new System.Windows.Forms.TextBox();
            eIme.Parent = pDlaj;
            eIme.Left = lstDlaj.Left;
            eIme.Top = 10;
            eIme.Width = dl_ime.Width;
            eIme.Height = 15;
            eIme.MaxLength = 30;
            eIme.TabIndex = 1;
            eIme.Visible = true;
            eIme.KeyPress += new KeyPressEventHandler(eIme_KeyPress);
            
            cbKat = new System.Windows.Forms.ComboBox();
            cbKat.Parent = pDlaj;
            // Placed at the list's left edge plus the name column width, which puts it above the
            // category column.
            cbKat.Left = lstDlaj.Left + dl_ime.Width;
            cbKat.Top = 10;
            cbKat.Width = cKgp_nom.Width;
            cbKat.Height = 15;
            cbKat.DropDownStyle = ComboBoxStyle.DropDownList;
            cbKat.IntegralHeight = true;
            cbKat.TabIndex = 2;
            cbKat.Visible = true;
            // Shares the text box handler, so Enter in either editor saves.
            cbKat.KeyPress += new KeyPressEventHandler(eIme_KeyPress);
        }
        private void eIme_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                bZapazi_Click(sender, e);
                lstDlaj.Focus();
            }
        }
        private void FrmDlajnosti_Load(object sender, System.EventArgs e)
        {
            tarseneIx = -1;
            // Categories are loaded first, because selecting a row looks up its category text
            // among these items with FindStringExact.
            ZPClasses.Kat_personal.PopalniListControl(cbKat.Items);
            ZPClasses.Dlajnost.PopalniSpisak(lstDlaj, false);
            bOK.Enabled = false;
        }
        private void bZatvori_Click(object sender, EventArgs e)
        {
            eIme.Dispose();
            cbKat.Dispose();
            Close();
        }
        private void menuIztrii_Click(object sender, EventArgs e)
        {
            if (lstDlaj.SelectedItems.Count == 0)
            {
                return;
            }
            ZPClasses.Dlajnost D = new ZPClasses.Dlajnost(Int32.Parse(lstDlaj.SelectedItems[0].Tag.ToString()));
            // IztriiDB shows the database error itself; the row stays when it fails.
            if (D.IztriiDB(null))
            {
                lstDlaj.SelectedItems[0].Remove();
            }
        }
        private void FrmDlajnosti_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                menuIztrii_Click(sender, e);
                e.Handled = true;
            }
        }
        private void bZapazi_Click(object sender, EventArgs e)
        {
            // An empty name or no chosen category saves nothing and shows no message.
            if (eIme.Text == "" || cbKat.SelectedIndex == -1)
            {
                return;
            }
            if (lstDlaj.SelectedIndices.Count == 0)
            {
                ListViewItem i;
                // Id 0 marks a new record, and the category number is the first two characters of
                // the combo text, so "03. …" gives 3.
                ZPClasses.Dlajnost Nova = new ZPClasses.Dlajnost(0, eIme.Text, int.Parse(cbKat.Text.Remove(2)));
                if (Nova.DobaviDB(null))
                {
                    // The category cell is built as a two-digit number, a dot and the name, so it
                    // can be matched later against the combo items.
                    i = new ListViewItem(new string[] { Nova.ime, Nova.kgp.nom.ToString("00") + ". " + Nova.kgp.ime});
                    i.Tag = Nova.Id;
                    lstDlaj.Items.Add(i);
                    bNovaDlaj.FlatStyle = FlatStyle.Standard;
                }
                else
                {
                    MessageBox.Show(this, "Грешка при записването на длъжността! Проверете дали вече няма длъжност със същото наименование.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // When the edited row is the current position, the label and novaDlajnost follow
                // the new name.
                if (lTekDlajnost.Text.Substring(15) == lstDlaj.SelectedItems[0].SubItems[dl_ime.Index].Text)
                {
                    lTekDlajnost.Text = "Тек. длъжност: " + eIme.Text;
                    novaDlajnost = eIme.Text;
                }
                ZPClasses.Dlajnost D = new ZPClasses.Dlajnost(Int32.Parse(lstDlaj.SelectedItems[0].Tag.ToString()), eIme.Text, Int32.Parse(cbKat.Text.Remove(2)));
                if (D.ObnoviDB(null))
                {
                    // The row is updated only after ObnoviDB succeeds, so a failed update leaves
                    // the old text visible.
                    lstDlaj.SelectedItems[0].SubItems[cKgp_nom.Index].Text = cbKat.Text;
                    lstDlaj.SelectedItems[0].SubItems[dl_ime.Index].Text = eIme.Text;
                }
            }
        }
        private void lstDlaj_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (lstDlaj.Columns[e.ColumnIndex] == cKgp_nom)
            {
                // The combo is kept inside the list. With a list 305 wide and a name column 162
                // wide, a category width of 121 gives 162+121+1=284, so the combo is 122 wide. A
                // category width of 200 gives 363, which is over 305, so the combo is 305-162=143
                // wide.
                int cbKatWidth = dl_ime.Width + cKgp_nom.Width + 1 > lstDlaj.Width ? lstDlaj.Width - dl_ime.Width : cKgp_nom.Width + 1;
                cbKat.Width = cbKatWidth;
            }
            else
            {
                if (lstDlaj.Columns[e.ColumnIndex] == dl_ime)
                {
                    eIme.Width = dl_ime.Width;
                    int cbKatLeft = lstDlaj.Left + dl_ime.Width;
                    cbKat.Left = cbKatLeft;
                    int cbKatWidth = dl_ime.Width + cKgp_nom.Width + 1 > lstDlaj.Width ? lstDlaj.Width - dl_ime.Width : cKgp_nom.Width + 1;
                    cbKat.Width = cbKatWidth;
                }
            }
        }
        private void menuNova_Click(object sender, System.EventArgs e)
        {
            if (lstDlaj.SelectedItems.Count != 0)
            {
                // The row is deselected so that the next save inserts a record; this also raises
                // SelectedIndexChanged, which clears the editors.
                lstDlaj.SelectedItems[0].Selected = false;
            }
            // The flat style marks new-entry mode, and bNovaDlaj_Click reads it to decide between
            // cancelling and starting a new entry.
            bNovaDlaj.FlatStyle = FlatStyle.Flat;
            cbKat.SelectedIndex = -1;
            cbKat.Text = eIme.Text = "";
            eIme.Focus();
        }
        private void lstDlaj_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstDlaj.SelectedIndices.Count == 0)
            {
                eIme.Text = cbKat.Text = "";
                cbKat.SelectedIndex = -1;
                bOK.Enabled = false;
                return;
            }
            ListViewItem I=lstDlaj.SelectedItems[0];
            cbKat.SelectedIndex = cbKat.FindStringExact(I.SubItems[cKgp_nom.Index].Text);
            eIme.Text = I.SubItems[dl_ime.Index].Text;
            bNovaDlaj.FlatStyle = FlatStyle.Standard;
            bOK.Enabled=true;
        }
        private void lstDlaj_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Restarting the 300 ms timer on every key lets quickly typed characters build one
            // search string.
            PressTimer.Stop();
            PressTimer.Start();
            sZaTarsene += e.KeyChar.ToString();
            if (tarseneIx == -1)
            {
                tarseneIx = 0;
            }
            Tarsi();
        }
        private void PressTimer_Tick(object sender, System.EventArgs e)
        {
            PressTimer.Stop();
            sZaTarsene = "";
            // After the pause the start index moves one row forward and wraps to 0 past the last
            // row. With 5 rows, 3 becomes 4, and 4 becomes -1 and then 0.
            if (tarseneIx > lstDlaj.Items.Count - 2)
            {
                tarseneIx = -1;
            }
            tarseneIx++;
        }
        private void Tarsi()
        {
            if (sZaTarsene == "")
            {
                return;
            }
            // The returned row becomes the start index for the next search.
            tarseneIx = ZPGlobal.FunkciiControli.TarsiTextSpisak(lstDlaj, sZaTarsene, tarseneIx, dl_ime.Index);
        }
        private void eTarsene_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter in the menu search box moves the start row forward with the same wrap and
                // then searches for the box text.
                if (tarseneIx > lstDlaj.Items.Count - 2)
                {
                    tarseneIx = -1;
                }
                tarseneIx++;
                sZaTarsene = eTarsene.Text;
                Tarsi();
            }
        }
        private void bNovaDlaj_Click(object sender, EventArgs e)
        {
            // A second click while in new-entry mode cancels it and clears the editors.
            if (bNovaDlaj.FlatStyle == FlatStyle.Flat)
            {
                bNovaDlaj.FlatStyle = FlatStyle.Standard;
                eIme.Text = "";
                cbKat.SelectedIndex = -1;
                lstDlaj.Focus();
            }
            else
            {
                menuNova_Click(sender, e);
            }
        }
        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, hlpDlajnost.HelpNamespace, HelpNavigator.TopicId, "803");
        }
        private void lstDlaj_DoubleClick(object sender, System.EventArgs e)
        {
            if (!izborDlajnost)
            {
                return;
            }
            // The name comes from the first column of the selected row; the caller reads it from
            // novaDlajnost after the form closes.
            novaDlajnost = lstDlaj.SelectedItems[0].SubItems[dl_ime.Index].Text;
            Close();
        }
        private void bOK_Click(object sender, EventArgs e)
        {
            if (!izborDlajnost)
            {
                return;
            }
            // bOK is enabled only while a row is selected, because SelectedIndexChanged turns it
            // on and off.
            novaDlajnost = lstDlaj.SelectedItems[0].SubItems[dl_ime.Index].Text;
            Close();  
        }
    }
}
