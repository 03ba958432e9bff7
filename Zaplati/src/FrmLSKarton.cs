/*
 * Shows one employee's card, the entry of Global.kadList at Global.CurrentKadIx with data from
 * Global.kad, as a details ListView in one of four LKartoni views picked by the top buttons.
 * ZarediDanni is the one reload path: it takes the LS_poleCollection for the current view,
 * rebuilds the columns, lets the collection fill the rows, restores the scroll position and
 * refreshes the photo window and any owned FrmLSDanniPeriod windows. Navigation, search, view
 * switching, saved combo edits and Refresh all end in it. Double-clicking a value cell lays a
 * TextBox or ComboBox over that cell, and the KeyUp and Leave handlers write the value back
 * through the row's LS_pole. When the form loses focus it raises Global.bOpresniFormi so every MDI
 * child of MainForm reloads.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

#endregion

namespace Zaplati
{
    /// <summary>
    /// Summary description for FrmLSKarton.
    /// </summary>
    public class FrmLSKarton : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;

        private Button bZatvori;
        private LS_poleCollection lsKarton;
        private ListView lstPoleta;
        private ColumnHeader columnKod;
        private ColumnHeader columnIme;
        private ColumnHeader columnStoinost;
        private ColumnHeader columnTip;
        private TextBox eDanni;
        private Button bSledvasht;
        private Button bPredishen;
        private Button bTyrsene;
        private Button bPO;
        private Button bStariSumi;
        private Button bSchet;
        private Button bKadri;
        /// <summary>
        /// The view shown. The constructor and the four view buttons set it, and ZarediDanni reads
        /// it to choose the columns and the LS_poleCollection.
        /// </summary>
        private LKartoni danni = LKartoni.Kadri;
        /// <summary>
        /// ListView column of the cell being edited. The matching value index is redIx - 2 because
        /// the Kod and Ime columns come first, so column 2 maps to stoinosti[0].
        /// </summary>
        private int redIx = 0;
        /// <summary>
        /// Row being edited. Its Tag is the LS_pole that setStoinost and ZapaziDanni write to.
        /// </summary>
        private ListViewItem redItem = null;
        private ComboBox cbDanni;
        /// <summary>
        /// Index of the first visible row. ZarediDanni saves it and the combo's add-new handler
        /// restores it, so a reload does not scroll the list back to the top.
        /// </summary>
        int topIx = 0;
        /// <summary>
        /// Set while FrmLSKarton_Activated is reloading, so an Activated event raised during that
        /// reload does not start a second one.
        /// </summary>
        bool bZarejdane = false;
        internal CheckBox ckbSnimka;
        /// <summary>
        /// Set when an editor is closed with Escape, so Danni_Leave replays Escape instead of
        /// committing. Each double-click clears it.
        /// </summary>
        private bool bEscape = false;
        /// <summary>
        /// A new instance is created each time ckbSnimka is checked. ZarediDanni calls Zaredi on it
        /// while the box stays checked.
        /// </summary>
        FrmLSSnimka frmSnimka = null;
        private HelpProvider hlpLSKarton;
        private Button bHelp;

        #region Constructor, Dispose
        public FrmLSKarton(LKartoni lk)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.danni = lk;
            // The editors are made children of the ListView so the cell rectangles taken from item
            // bounds can be used as their Bounds without converting coordinates.
            eDanni.Parent = lstPoleta;
            cbDanni.Parent = lstPoleta;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when disposing explicitly.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Read-only view of the LKartoni currently shown.
        /// </summary>
        public LKartoni karton
        {
            get => danni;
        }
        #region ZaredevaneDanni
        private void FrmLSKarton_Load(object sender, EventArgs e)
        {
            // The first load happens here. Later loads come from Activated, navigation and
            // Refresh.
            ZarediDanni();
        }

        /// <summary>
        /// Rebuilds the whole list for the current employee and view. Columns are cleared and added
        /// again because their count depends on the view and on how many entries Global.kad or its
        /// schet list holds.
        /// </summary>
        private void ZarediDanni()
        {
            // Saves the scroll position before Items.Clear resets it.
            if (lstPoleta.TopItem != null)
                topIx = lstPoleta.TopItem.Index;

            // With no employees there is nothing to show. Navigation, search and the list are
            // disabled and nothing else is loaded.
            if (Global.kadList.Count > 0)
            {
                lsKarton = Global.kad.LS.Karton(danni);
                lsKarton.OpresniIztochnici();
                bPredishen.Enabled = true;
                bSledvasht.Enabled = true;
                bTyrsene.Enabled = true;
                lstPoleta.Enabled = true;
            }
            else
            {
                bPredishen.Enabled = false;
                bSledvasht.Enabled = false;
                bTyrsene.Enabled = false;
                lstPoleta.Enabled = false;
                return;
            }

            // When pokajiUvolneni is positive every employee counts, so the buttons depend only on
            // the list bounds. Otherwise each button is enabled only if at least one entry in that
            // direction has IsUvo false for Global.rabMesec.
            if (Global.appSettings.pokajiUvolneni > 0)
            {
                bPredishen.Enabled = Global.CurrentKadIx > 0;
                bSledvasht.Enabled = Global.CurrentKadIx < Global.kadList.Count - 1;
            }
            else
            {
                bPredishen.Enabled = false;
                // Walks back from the current index. For example, at index 5 with entries 4 and 3
                // IsUvo true and 2 false, it stops at i = 3 after checking entry 2.
                for (int i = Global.CurrentKadIx; i > 0; i--)
                    if (
                        !KadarCollection.IsUvo(Global.kadList[i - 1].kadID, Global.rabMesec))
                    {
                        bPredishen.Enabled = true;
                        break;
                    }
                bSledvasht.Enabled = false;
                for (int i = Global.CurrentKadIx; i < Global.kadList.Count - 1; i++)
                    if (
                        !KadarCollection.IsUvo(Global.kadList[i + 1].kadID, Global.rabMesec))
                    {
                        bSledvasht.Enabled = true;
                        break;
                    }
            }
            // All four view buttons are reset to Popup, and the switch below flattens only the
            // active one.
            bKadri.FlatStyle =
                bSchet.FlatStyle =
                bStariSumi.FlatStyle = bPO.FlatStyle = FlatStyle.Popup;

            // The title shows slNo and ime from Global.kad[0] plus the view name.
            Text = "Личен картон: ";
            Text += string.Concat("№", Global.kad[0].slNo, " ", Global.kad[0].ime);
            switch (danni)
            {
                case LKartoni.Kadri:
                    {
                        Text += "- Кадър ";
                        bKadri.FlatStyle = FlatStyle.Flat;
                        break;
                    }
                case LKartoni.Schetovodna:
                    {
                        Text += "- Счетоводна ";
                        bSchet.FlatStyle = FlatStyle.Flat;
                        break;
                    }
                case LKartoni.StariSumi:
                    {
                        Text += " - Стари суми ";
                        bStariSumi.FlatStyle = FlatStyle.Flat;
                        break;
                    }
                case LKartoni.PlatenOtpusk:
                    {
                        Text += " - Платен отпуск ";
                        bPO.FlatStyle = FlatStyle.Flat;
                        break;
                    }

            }

            lstPoleta.BeginUpdate();
            lstPoleta.Items.Clear();
            lstPoleta.Columns.Clear();
            lstPoleta.Columns.Add("columnKod", "Код", 50, HorizontalAlignment.Center, -1);
            lstPoleta.Columns.Add("columnIme", "Наименование", 130, HorizontalAlignment.Center, -1);
            switch (danni)
            {
                case LKartoni.Kadri:
                    {
                        // Goes from the last Global.kad entry to the first, so with three entries
                        // the data columns are columnDanni2, columnDanni1 and columnDanni0, each
                        // headed by its dataPromqna.
                        for (int i = Global.kad.Count - 1; i >= 0; i--)
                        {
                            lstPoleta.Columns.Add("columnDanni" + i.ToString(), "От " + Global.kad[i].dataPromqna.ToString("dd-MM-yyyyг."), 120,
                                                    HorizontalAlignment.Right, -1);
                        }
                        break;
                    }
                case LKartoni.Schetovodna:
                    {
                        // Accounting entries are added in list order, one column per schet entry,
                        // headed by otData.
                        for (int i = 0; i < Global.kad.schet.Count; i++)
                        {
                            lstPoleta.Columns.Add("columnDanni" + i.ToString(), "От " + Global.kad.schet[i].otData.ToString("dd-MM-yyyyг."), 120,
                                                    HorizontalAlignment.Right, -1);
                        }
                        break;
                    }
                case LKartoni.StariSumi:
                case LKartoni.PlatenOtpusk:
                    {
                        // These two views have a single data column.
                        lstPoleta.Columns.Add("columnDanni0", "Данни", 120, HorizontalAlignment.Right, -1);
                        break;
                    }
            }
            // Tip is always the last column, which is why the double-click handler treats Count -
            // 1 as read-only.
            lstPoleta.Columns.Add("columnTip", "Тип", 100, HorizontalAlignment.Center, -1);

            // The collection adds the rows itself. Each item's Tag must be its LS_pole, because
            // the edit handlers cast Tag to LS_pole.
            lsKarton.PopalniListView(lstPoleta);
            lstPoleta.EndUpdate();
            // topIx is restored only if the new list still has that many rows. Otherwise the view
            // stays where the rebuild left it.
            if (lstPoleta.Items.Count > 0 && lstPoleta.Items.Count > topIx)
            {
                try
                {
                    // Scrolls to the bottom first and then to topIx. Any exception from this first
                    // step is ignored.
                    lstPoleta.TopItem = lstPoleta.Items[lstPoleta.Items.Count - 1];
                }
                catch (Exception)
                {

                }
                lstPoleta.TopItem = lstPoleta.Items[topIx];
            }
            // Keeps the photo window in step with the employee now shown.
            if (ckbSnimka.Checked)
            {
                frmSnimka.Zaredi();
            }
            //Opresni danni za period
            foreach (Form form in OwnedForms)
                if (form.GetType() == typeof(FrmLSDanniPeriod))
                    form.Refresh();
        }
        #endregion ZaredevaneDanni

        #region Events
        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Finds the clicked column and opens the editor for it. Name cells open the period window,
        /// and editable value cells get an in-place editor.
        /// </summary>
        private void lstPoleta_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A new edit starts, so an earlier Escape must not cancel it.
            bEscape = false;
            if (lstPoleta.SelectedItems.Count == 0)
            {
                eDanni.Visible = false;
                cbDanni.Visible = false;
                return;
            }

            ListViewItem item = lstPoleta.SelectedItems[0];
            Point p = e.Location;
            //Find the subItem:
            int left = 0;
            int ix = 0;
            // Hit-testing starts at the item's left edge, which moves with horizontal scrolling,
            // and adds column widths until the click falls inside one.
            Rectangle r = item.GetBounds(ItemBoundsPortion.Entire);
            left = r.Left;
            ix = 0;
            // With widths 50, 130, 120, 100 and r.Left = 0, a click at X = 200 passes 50 and 180
            // and stops at ix = 2 with left = 180. A click past every column leaves ix equal to
            // Columns.Count.
            for (; ix < lstPoleta.Columns.Count; ix++)
            {
                if (p.X < left + lstPoleta.Columns[ix].Width)
                    break;
                left += lstPoleta.Columns[ix].Width;
            }
            // Double-clicking the name column opens a non-modal FrmLSDanniPeriod for that field,
            // owned by this form. ZarediDanni refreshes it later.
            if (ix == 1)
            {
                new FrmLSDanniPeriod((LS_pole)item.Tag).Show(this);
                return;
            }
            // Kod, Tip, clicks past the last column and fields whose flags have bit value 4 set
            // are not edited.
            if (ix < 1 || ix > lstPoleta.Columns.Count - 2 || (((LS_pole)item.Tag).flags & 4) > 0)
                return;

            // Доверие            
            if (!Global.prava.LSRedak && ix != 1)
            {
                // Without the LSRedak right the editors stay hidden, so only viewing is possible.
                eDanni.Visible = false;
                cbDanni.Visible = false;
                return;
            }

            // Stored for the KeyUp and Leave handlers, which run after this method returns.
            redItem = item;
            redIx = ix;
            // Fields that take values from a nomenclature are edited with the combo, all others
            // with the text box.
            if (((LS_pole)item.Tag).iztochnik.piID > 0 && ((LS_pole)item.Tag).otNomenklatura)
            {
                LSNomenklatura lsN = new LSNomenklatura(((LS_pole)item.Tag).iztochnik.nomenklatura.nomID);
                lsN.PopalniSpisakStoinosti(cbDanni.Items, ((LS_pole)item.Tag).iztochnik.poleIx);
                // Entry 0 of the list is the add-new item. With real entries the combo only allows
                // picking. With just entry 0, free typing is allowed.
                if (((LS_pole)item.Tag).iztochnik.nomenklatura.danni.Count > 1)//0 - kod za dobavqne na nov danyk
                    cbDanni.DropDownStyle = ComboBoxStyle.DropDownList;
                else
                    cbDanni.DropDownStyle = ComboBoxStyle.DropDown;
                // The cell rectangle is in ListView coordinates, which match the editor's parent.
                cbDanni.Bounds = new Rectangle(left, r.Top, lstPoleta.Columns[ix].Width, r.Height);
                cbDanni.Show();
                // Selects the entry matching the current cell text. If there is none,
                // FindStringExact returns -1 and nothing is selected.
                cbDanni.SelectedIndex = cbDanni.FindStringExact(item.SubItems[ix].Text);

                cbDanni.Focus();
            }
            else
            {
                eDanni.Bounds = new Rectangle(left, r.Top, lstPoleta.Columns[ix].Width, r.Height);
                eDanni.Show();
                eDanni.Text = item.SubItems[ix].Text;
                eDanni.Focus();
            }
        }

        /// <summary>
        /// Escape discards the edit. Return commits it, and other keys are ignored.
        /// </summary>
        private void eDanni_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                bEscape = true;
                eDanni.Visible = false;
                return;
            }


            // Return commits the text, and any other key keeps the editor open.
            if (e.KeyCode != Keys.Return)
                return;
            LS_pole pole = (LS_pole)redItem.Tag;
            // ZapaziDanni runs only if setStoinost accepted the value. Only when both succeed is
            // the cell updated, with the stored value rather than the raw text.
            if (pole.setStoinost(eDanni.Text, redIx - 2) && pole.ZapaziDanni(redIx - 2))
            {
                redItem.SubItems[redIx].Text = pole.stoinosti[redIx - 2];
            }
            // The editor is hidden whether or not the value was saved. Hiding restores the form's
            // CancelButton through Danni_VisibleChanged.
            eDanni.Hide();
            eDanni.Text = "";
        }

        private void cbDanni_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                bEscape = true;
                cbDanni.Visible = false;
                return;
            }
            if (e.KeyCode != Keys.Return)
                return;
            LS_pole pole = (LS_pole)redItem.Tag;
            // A saved combo value reloads the whole list instead of a single cell, so any display
            // that depends on it is rebuilt.
            if (pole.setStoinost(cbDanni.Text, redIx - 2) && pole.ZapaziDanni(redIx - 2))
                ZarediDanni();
            cbDanni.Hide();
            // Clearing the selection lets the next edit start from nothing, without selecting
            // index 0, which would open the nomenclature editor.
            cbDanni.SelectedIndex = -1;
        }

        /// <summary>
        /// Moves to the previous employee and reloads.
        /// </summary>
        private void bPredishen_Click(object sender, EventArgs e)
        {
            if (Global.CurrentKadIx > 0)
            {
                if (Global.appSettings.pokajiUvolneni > 0)
                    Global.CurrentKadIx--;
                else
                {
                    // When IsUvo entries are hidden, this steps back until it has passed one entry
                    // with IsUvo false. If none is found, it stops at index 0.
                    int brPovtoreniq = 0;
                    while (brPovtoreniq < 1 && Global.CurrentKadIx > 0)
                    {
                        Global.CurrentKadIx--;
                        if (
                            !KadarCollection.IsUvo(Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec))
                            brPovtoreniq++;
                    }
                }

                ZarediDanni();
            }

        }

        /// <summary>
        /// Mirror of bPredishen_Click, stepping forward and stopping at the last index if no entry
        /// with IsUvo false is found.
        /// </summary>
        private void bSledvasht_Click(object sender, EventArgs e)
        {
            if (Global.CurrentKadIx < Global.kadList.Count - 1)
            {
                if (Global.appSettings.pokajiUvolneni > 0)
                    Global.CurrentKadIx++;
                else
                {
                    int brPovtoreniq = 0;
                    while (brPovtoreniq < 1 && Global.CurrentKadIx < Global.kadList.Count - 1)
                    {
                        Global.CurrentKadIx++;
                        if (
                            !KadarCollection.IsUvo(Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec))
                            brPovtoreniq++;
                    }
                }
                ZarediDanni();
            }
        }

        /// <summary>
        /// Runs the shared search dialog and jumps to the chosen employee if the list contains it.
        /// </summary>
        private void bTyrsene_Click(object sender, EventArgs e)
        {
            if (Global.frmTyrsene.ShowDialog() == DialogResult.OK)
            {
                // IndexOf returns -1 when the entry is not found, and then nothing changes.
                int ix = Global.kadList.IndexOf(Global.frmTyrsene.newKadID);
                if (ix >= 0 && ix < Global.kadList.Count)
                {
                    Global.CurrentKadIx = ix;
                    ZarediDanni();
                }
            }

        }
        #endregion

        /// <summary>
        /// Base Refresh only repaints. Data is reloaded only while Global.bOpresniFormi is set,
        /// which FrmLSKarton_Deactivate does around its refresh of all MDI children.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            if (Global.bOpresniFormi)
                ZarediDanni();
        }

        /// <summary>
        /// Reloads whenever the form is activated, so changes made in other windows show up here.
        /// </summary>
        private void FrmLSKarton_Activated(object sender, EventArgs e)
        {
            if (bZarejdane)
                return;
            bZarejdane = true;

            ZarediDanni();
            bZarejdane = false;
        }
        /// <summary>
        /// KeyPreview lets the form see PageUp and PageDown even while the list has focus.
        /// </summary>
        private void FrmLSKarton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Prior)
            {
                if (!bPredishen.Enabled)
                    return;
                // Only a modifier of exactly Ctrl jumps to the first entry. Any other modifier
                // acts like the Previous button.
                if (e.Modifiers != Keys.Control)
                    bPredishen_Click(sender, e);
                else if (Global.CurrentKadIx > 0)
                {
                    Global.CurrentKadIx = 0;
                    // Skips forward past IsUvo entries. bPredishen being enabled means some
                    // earlier entry has IsUvo false, so this loop stops before it passes the old
                    // index.
                    if (Global.appSettings.pokajiUvolneni == 0)
                        while (KadarCollection.IsUvo(Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec))
                            ++Global.CurrentKadIx;
                    ZarediDanni();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Next)
            {
                if (!bSledvasht.Enabled)
                    return;

                if (e.Modifiers != Keys.Control)
                    bSledvasht_Click(sender, e);
                else if (Global.CurrentKadIx < Global.kadList.Count - 1)
                {
                    // Jumps to the last employee. The loop steps back the same way, and bSledvasht
                    // being enabled ensures an entry with IsUvo false exists before the end.
                    Global.CurrentKadIx = Global.kadList.Count - 1;
                    if (Global.appSettings.pokajiUvolneni == 0)
                        while (KadarCollection.IsUvo(Global.kadList[Global.CurrentKadIx].kadID, Global.rabMesec))
                            --Global.CurrentKadIx;
                    ZarediDanni();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Each view button sets danni and reloads, and ZarediDanni builds that view's columns.
        /// </summary>
        private void bKadri_Click(object sender, EventArgs e)
        {
            danni = LKartoni.Kadri;
            bKadri.FlatStyle = FlatStyle.Flat;
            bStariSumi.FlatStyle = bSchet.FlatStyle = bPO.FlatStyle = FlatStyle.Popup;
            ZarediDanni();
        }

        private void bSchet_Click(object sender, EventArgs e)
        {
            danni = LKartoni.Schetovodna;
            bSchet.FlatStyle = FlatStyle.Flat;
            bKadri.FlatStyle = bStariSumi.FlatStyle = bPO.FlatStyle = FlatStyle.Popup;
            ZarediDanni();
        }

        private void bStariSumi_Click(object sender, EventArgs e)
        {
            danni = LKartoni.StariSumi;
            bStariSumi.FlatStyle = FlatStyle.Flat;
            bKadri.FlatStyle = bSchet.FlatStyle = bPO.FlatStyle = FlatStyle.Popup;
            ZarediDanni();
        }

        private void bPO_Click(object sender, EventArgs e)
        {
            danni = LKartoni.PlatenOtpusk;
            bPO.FlatStyle = FlatStyle.Flat;
            bKadri.FlatStyle = bSchet.FlatStyle = bStariSumi.FlatStyle = FlatStyle.Popup;
            ZarediDanni();
        }


        /// <summary>
        /// While an editor is shown the form has no CancelButton, so Escape reaches the editor's
        /// KeyUp instead of closing the form. Hiding the editor restores bZatvori.
        /// </summary>
        private void Danni_VisibleChanged(object sender, EventArgs e)
        {
            if (((Control)sender).Visible)
            {
                CancelButton = null;
                return;
            }
            CancelButton = bZatvori;
        }

        /// <summary>
        /// When focus leaves an open editor, the edit is committed as if Return had been pressed,
        /// unless Escape was recorded.
        /// </summary>
        private void Danni_Leave(object sender, EventArgs e)
        {
            if (eDanni.Visible)
                eDanni_KeyUp(sender, new KeyEventArgs(bEscape ? Keys.Escape : Keys.Return));
            else
            if (cbDanni.Visible)
                cbDanni_KeyUp(sender, new KeyEventArgs(bEscape ? Keys.Escape : Keys.Return));
        }

        private void cbDanni_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the add-new entry. It opens the nomenclature editor, reloads the values,
            // and reselects the previous text, or the first real entry (index 1) if that text is
            // gone and one exists. The scroll position is kept across the modal dialog.
            if (cbDanni.SelectedIndex == 0)
            {
                topIx = lstPoleta.TopItem.Index;
                string selItem = redItem.SubItems[redIx].Text;
                new FrmNomDanni(((LS_pole)redItem.Tag).iztochnik.nomenklatura.nomID).ShowDialog(this);
                ((LS_pole)redItem.Tag).iztochnik.nomenklatura.LoadStoinosti();
                ((LS_pole)redItem.Tag).iztochnik.nomenklatura.PopalniSpisakStoinosti(
                    cbDanni.Items, ((LS_pole)redItem.Tag).iztochnik.poleIx);
                int ix = cbDanni.FindStringExact(selItem);
                // ix is never left at 0 here, so setting SelectedIndex raises this handler again
                // without reopening the editor.
                if (ix < 1) cbDanni.SelectedIndex = cbDanni.Items.Count > 1 ? 1 : -1;
                else cbDanni.SelectedIndex = ix;
                lstPoleta.TopItem = lstPoleta.Items[topIx];
            }
        }

        /// <summary>
        /// Checking opens a new owned FrmLSSnimka. Unchecking closes it unless it was already
        /// disposed.
        /// </summary>
        private void ckbSnimka_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbSnimka.Checked)
            {
                frmSnimka = new FrmLSSnimka();
                frmSnimka.Show(this);
                return;
            }
            if (!frmSnimka.IsDisposed) frmSnimka.Close();
        }

        /// <summary>
        /// Flags a global refresh and refreshes each MDI child of MainForm, so each one reloads
        /// through its Refresh. Afterwards the previously active child is activated again.
        /// </summary>
        private void FrmLSKarton_Deactivate(object sender, EventArgs e)
        {
            Global.bOpresniFormi = true;

            // If MainForm is not open, the flag stays set and nothing is refreshed.
            MainForm ParentForm = (MainForm)Application.OpenForms["MainForm"];
            if (ParentForm == null) return;
            Form ActiveChildForm = ParentForm.ActiveMdiChild;

            foreach (Form form in Application.OpenForms)
                if (form.MdiParent == ParentForm)
                    form.Refresh();

            Global.bOpresniFormi = false;
            // The active child is remembered before the loop and activated again at the end.
            if (ActiveChildForm != null)
                ActiveChildForm.Activate();
        }

        /// <summary>
        /// Opens topic 1001 of the help file set on hlpLSKarton.
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, this.hlpLSKarton.HelpNamespace, HelpNavigator.TopicId, "1001");
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckbSnimka = new System.Windows.Forms.CheckBox();
            this.cbDanni = new System.Windows.Forms.ComboBox();
            this.bPO = new System.Windows.Forms.Button();
            this.bStariSumi = new System.Windows.Forms.Button();
            this.bSchet = new System.Windows.Forms.Button();
            this.bKadri = new System.Windows.Forms.Button();
            this.bTyrsene = new System.Windows.Forms.Button();
            this.bSledvasht = new System.Windows.Forms.Button();
            this.bPredishen = new System.Windows.Forms.Button();
            this.eDanni = new System.Windows.Forms.TextBox();
            this.lstPoleta = new System.Windows.Forms.ListView();
            this.columnKod = new System.Windows.Forms.ColumnHeader();
            this.columnIme = new System.Windows.Forms.ColumnHeader();
            this.columnStoinost = new System.Windows.Forms.ColumnHeader();
            this.columnTip = new System.Windows.Forms.ColumnHeader();
            this.bZatvori = new System.Windows.Forms.Button();
            this.hlpLSKarton = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panelHorzLine = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.ckbSnimka);
            panel1.Controls.Add(this.cbDanni);
            panel1.Controls.Add(panelHorzLine);
            panel1.Controls.Add(this.bPO);
            panel1.Controls.Add(this.bStariSumi);
            panel1.Controls.Add(this.bSchet);
            panel1.Controls.Add(this.bKadri);
            panel1.Controls.Add(this.bTyrsene);
            panel1.Controls.Add(this.bSledvasht);
            panel1.Controls.Add(this.bPredishen);
            panel1.Controls.Add(this.eDanni);
            panel1.Controls.Add(this.lstPoleta);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(428, 433);
            panel1.TabIndex = 2;
            // 
            // ckbSnimka
            // 
            this.ckbSnimka.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbSnimka.AutoSize = true;
            this.ckbSnimka.Location = new System.Drawing.Point(3, 407);
            this.ckbSnimka.Name = "ckbSnimka";
            this.ckbSnimka.Size = new System.Drawing.Size(107, 17);
            this.ckbSnimka.TabIndex = 3;
            this.ckbSnimka.Text = "Покажи снимка";
            this.ckbSnimka.UseVisualStyleBackColor = true;
            this.ckbSnimka.CheckedChanged += new System.EventHandler(this.ckbSnimka_CheckedChanged);
            // 
            // cbDanni
            // 
            this.cbDanni.FormattingEnabled = true;
            this.cbDanni.Location = new System.Drawing.Point(193, 126);
            this.cbDanni.Name = "cbDanni";
            this.cbDanni.Size = new System.Drawing.Size(121, 21);
            this.cbDanni.TabIndex = 20;
            this.cbDanni.Visible = false;
            this.cbDanni.VisibleChanged += new System.EventHandler(this.Danni_VisibleChanged);
            this.cbDanni.SelectedIndexChanged += new System.EventHandler(this.cbDanni_SelectedIndexChanged);
            this.cbDanni.Leave += new System.EventHandler(this.Danni_Leave);
            this.cbDanni.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cbDanni_KeyUp);
            // 
            // panelHorzLine
            // 
            panelHorzLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelHorzLine.Location = new System.Drawing.Point(3, 32);
            panelHorzLine.Name = "panel2";
            panelHorzLine.Size = new System.Drawing.Size(301, 1);
            panelHorzLine.TabIndex = 19;
            // 
            // bPO
            // 
            this.bPO.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.bPO.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bPO.Location = new System.Drawing.Point(228, 3);
            this.bPO.Name = "bPO";
            this.bPO.Size = new System.Drawing.Size(76, 23);
            this.bPO.TabIndex = 18;
            this.bPO.Text = "ПО";
            this.bPO.UseVisualStyleBackColor = true;
            this.bPO.Click += new System.EventHandler(this.bPO_Click);
            // 
            // bStariSumi
            // 
            this.bStariSumi.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.bStariSumi.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bStariSumi.Location = new System.Drawing.Point(153, 3);
            this.bStariSumi.Name = "bStariSumi";
            this.bStariSumi.Size = new System.Drawing.Size(76, 23);
            this.bStariSumi.TabIndex = 17;
            this.bStariSumi.Text = "Стари суми";
            this.bStariSumi.UseVisualStyleBackColor = true;
            this.bStariSumi.Click += new System.EventHandler(this.bStariSumi_Click);
            // 
            // bSchet
            // 
            this.bSchet.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.bSchet.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bSchet.Location = new System.Drawing.Point(78, 3);
            this.bSchet.Name = "bSchet";
            this.bSchet.Size = new System.Drawing.Size(76, 23);
            this.bSchet.TabIndex = 16;
            this.bSchet.Text = "Счетоводна";
            this.bSchet.UseVisualStyleBackColor = true;
            this.bSchet.Click += new System.EventHandler(this.bSchet_Click);
            // 
            // bKadri
            // 
            this.bKadri.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.bKadri.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bKadri.Location = new System.Drawing.Point(3, 3);
            this.bKadri.Name = "bKadri";
            this.bKadri.Size = new System.Drawing.Size(76, 23);
            this.bKadri.TabIndex = 15;
            this.bKadri.Text = "Кадър";
            this.bKadri.UseVisualStyleBackColor = true;
            this.bKadri.Click += new System.EventHandler(this.bKadri_Click);
            // 
            // bTyrsene
            // 
            this.bTyrsene.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bTyrsene.Location = new System.Drawing.Point(255, 374);
            this.bTyrsene.Name = "bTyrsene";
            this.bTyrsene.Size = new System.Drawing.Size(80, 23);
            this.bTyrsene.TabIndex = 7;
            this.bTyrsene.Text = "Търсене";
            this.bTyrsene.UseVisualStyleBackColor = true;
            this.bTyrsene.Click += new System.EventHandler(this.bTyrsene_Click);
            // 
            // bSledvasht
            // 
            this.bSledvasht.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSledvasht.Location = new System.Drawing.Point(341, 403);
            this.bSledvasht.Name = "bSledvasht";
            this.bSledvasht.Size = new System.Drawing.Size(80, 23);
            this.bSledvasht.TabIndex = 6;
            this.bSledvasht.Text = "Следващ >";
            this.bSledvasht.UseVisualStyleBackColor = true;
            this.bSledvasht.Click += new System.EventHandler(this.bSledvasht_Click);
            // 
            // bPredishen
            // 
            this.bPredishen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPredishen.Location = new System.Drawing.Point(341, 374);
            this.bPredishen.Name = "bPredishen";
            this.bPredishen.Size = new System.Drawing.Size(80, 23);
            this.bPredishen.TabIndex = 5;
            this.bPredishen.Text = "< Предишен";
            this.bPredishen.UseVisualStyleBackColor = true;
            this.bPredishen.Click += new System.EventHandler(this.bPredishen_Click);
            // 
            // eDanni
            // 
            this.eDanni.Location = new System.Drawing.Point(193, 91);
            this.eDanni.Name = "eDanni";
            this.eDanni.Size = new System.Drawing.Size(100, 20);
            this.eDanni.TabIndex = 4;
            this.eDanni.Visible = false;
            this.eDanni.VisibleChanged += new System.EventHandler(this.Danni_VisibleChanged);
            this.eDanni.Leave += new System.EventHandler(this.Danni_Leave);
            this.eDanni.KeyUp += new System.Windows.Forms.KeyEventHandler(this.eDanni_KeyUp);
            // 
            // lstPoleta
            // 
            this.lstPoleta.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstPoleta.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnKod,
            this.columnIme,
            this.columnStoinost,
            this.columnTip});
            this.lstPoleta.FullRowSelect = true;
            this.lstPoleta.GridLines = true;
            this.lstPoleta.Location = new System.Drawing.Point(3, 39);
            this.lstPoleta.MultiSelect = false;
            this.lstPoleta.Name = "lstPoleta";
            this.lstPoleta.Size = new System.Drawing.Size(418, 329);
            this.lstPoleta.TabIndex = 1;
            this.lstPoleta.UseCompatibleStateImageBehavior = false;
            this.lstPoleta.View = System.Windows.Forms.View.Details;
            this.lstPoleta.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstPoleta_MouseDoubleClick);
            // 
            // columnKod
            // 
            this.columnKod.Text = "Код";
            this.columnKod.Width = 50;
            // 
            // columnIme
            // 
            this.columnIme.Text = "Наименование";
            this.columnIme.Width = 130;
            // 
            // columnStoinost
            // 
            this.columnStoinost.Text = "Данни";
            this.columnStoinost.Width = 120;
            // 
            // columnTip
            // 
            this.columnTip.Text = "Тип";
            this.columnTip.Width = 100;
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(365, 451);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 0;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // hlpLSKarton
            // 
            this.hlpLSKarton.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpLSKarton.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 451);
            this.bHelp.Name = "bHelp";
            this.hlpLSKarton.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 58;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmLSKarton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(452, 486);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bZatvori);
            this.hlpLSKarton.SetHelpKeyword(this, "1001");
            this.hlpLSKarton.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(400, 350);
            this.Name = "FrmLSKarton";
            this.hlpLSKarton.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Личен картон";
            this.Deactivate += new System.EventHandler(this.FrmLSKarton_Deactivate);
            this.Activated += new System.EventHandler(this.FrmLSKarton_Activated);
            this.Load += new System.EventHandler(this.FrmLSKarton_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmLSKarton_KeyDown);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
