using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Форма за работа с номенклатурите и техните данни
    /// </summary>
    public partial class FrmLSNomenklaturi : Form
    {
        List<Zaplati.ZPClasses.LSNomenklatura> nomenklaturi;
        BindingSource bindNom;
        List<LSNomStoinosti> nomDanni;
        BindingSource bindDanni;
        LSNomenklatura tekNom;

        ComboBox cbTipove;

        /// <summary>
        /// Конструктор по подразбиране
        /// </summary>
        public FrmLSNomenklaturi()
        {
            InitializeComponent();
            cbTipove = new ComboBox();
            nomenklaturi = new List<Zaplati.ZPClasses.LSNomenklatura>();
            bindNom = new BindingSource();
            nomDanni = new List<Zaplati.ZPClasses.LSNomStoinosti>();
            bindDanni = new BindingSource();

            // The bindings make no rows (AllowNew is false): new field rows are the placeholders
            // made in dgvNom_RowEnter and dgvNomDanni_CellValueChanged, with their owning list tekNom.
        }

        private void FrmLSNomenklaturi_Load(object sender, EventArgs e)
        {
            Int32 i;
            // Fills the type choices with the names of TipDanni values 0 to 8; the combo column
            // stores these strings, so they must match what tipKatoString accepts.
            for (i = 0; i < 9; i++)
            {
                cbTipove.Items.Add(((TipDanni)i).ToString());
            }

            ArrayList al = new ArrayList();
            LSNomenklatura.PopalniSpisak(al);
            nomenklaturi.AddRange((LSNomenklatura[])al.ToArray(typeof(LSNomenklatura)));
            // Mono's DataGridView loses what is typed into its own new row of a bound list (it
            // adds, cancels and removes list items under the edit), so the grids get no new row:
            // each list ends in a blank placeholder item, saved once the user names it.
            nomenklaturi.Add(new LSNomenklatura());

            bindNom.AllowNew = false;
            bindNom.DataSource = nomenklaturi;
            dgvNom.DataSource = bindNom;
            dgvNom.Columns.Remove("nomID");
            dgvNom.Columns.Remove("danni");
            dgvNom.Columns.Remove("flags");

            DataGridViewButtonColumn colOpen = new DataGridViewButtonColumn();
            colOpen.Name = "colOpen";
            colOpen.Text = "...";
            colOpen.Width = 25;
            colOpen.MinimumWidth = 25;
            colOpen.UseColumnTextForButtonValue = true;
            dgvNom.Columns.Add(colOpen);
            // The first remaining column gets the grid width minus 30, leaving room for the
            // 25-wide button column.
            dgvNom.Columns[0].Width = dgvNom.Width - 30;

            dgvNomDanni.AutoGenerateColumns = false;
            DataGridViewTextBoxColumn colIme = new DataGridViewTextBoxColumn();
            colIme.Name = "ime";
            colIme.DataPropertyName = "ime";
            colIme.MaxInputLength = 50;
            dgvNomDanni.Columns.Add(colIme);

            DataGridViewComboBoxColumn colTip = new DataGridViewComboBoxColumn();
            colTip.Name = "tipDanni";
            colTip.DataSource = cbTipove.Items;
            colTip.DataPropertyName = "tipKatoString";
            dgvNomDanni.Columns.Add(colTip);

            bindDanni.AllowNew = false;
            bindDanni.DataSource = nomDanni;
            dgvNomDanni.DataSource = bindDanni;
        }

        private void dgvNom_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Pins the button column at 25; setting the same width again does not loop.
            if (e.Column.Name == "colOpen")
            {
                e.Column.Width = 25;
            }
        }

        private void dgvNom_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Колона с номекнлатурите
            if (e.ColumnIndex == dgvNom.Columns["nomIme"].Index)
            {
                // A name edit is saved at once, also for a row just typed into the placeholder,
                // which then becomes the current list.
                nomenklaturi[e.RowIndex].DobaviDB(null);
                // Makes it the current list with its fields, as on entering the row; a named
                // placeholder gets a new one after it.
                dgvNom_RowEnter(sender, e);
                if (e.RowIndex == nomenklaturi.Count - 1)
                {
                    bindNom.Add(new LSNomenklatura());
                }
            }
        }

        private void dgvNom_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Колона с бутона за данните
            if (e.ColumnIndex == dgvNom.Columns["colOpen"].Index && nomenklaturi[e.RowIndex].nomID > 0)
            {
                // Values are loaded before the dialog opens; the placeholder row is skipped
                // because it has no saved list.
                nomenklaturi[e.RowIndex].LoadStoinosti();
                FrmNomDanni f = new FrmNomDanni(nomenklaturi[e.RowIndex]);
                f.ShowDialog(this);
            }
        }

        private void dgvNom_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The field grid stays disabled while the placeholder row (a list not saved yet) is
            // current, since tekNom is null there and both the label handler and the new field rows
            // depend on it.
            dgvNomDanni.Enabled = false;

            if (nomenklaturi[e.RowIndex].nomID < 1)
            {
                tekNom = null;
                nomDanni.Clear();
                // The lists are plain List objects, so the binding must be told they changed.
                bindDanni.ResetBindings(false);
                return;
            }

            // Set before enabling for the same label reason.
            tekNom = nomenklaturi[e.RowIndex];
            dgvNomDanni.Enabled = true;
            ArrayList al = new ArrayList();
            LSNomStoinosti.PopalniSpisak(nomenklaturi[e.RowIndex], al);
            nomDanni.Clear();
            nomDanni.AddRange((LSNomStoinosti[])al.ToArray(typeof(LSNomStoinosti)));
            nomDanni.Add(new LSNomStoinosti() { nomenklatura = tekNom });
            bindDanni.ResetBindings(false);
        }

        private void bIztriiNom_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(this, "Сигурни ли сте че искате да изтриете избраните номенклатури?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dr == DialogResult.No)
            {
                return;
            }

            // Any row with a selected cell becomes fully selected, so SelectedRows covers it; the
            // placeholder row never does.
            foreach (DataGridViewCell dgvc in dgvNom.SelectedCells)
            {
                if (!dgvNom.Rows[dgvc.RowIndex].IsNewRow)
                {
                    dgvNom.Rows[dgvc.RowIndex].Selected = true;
                }
            }

            // The indices are taken first, highest down, so each row still to go keeps its place.
            foreach (int idx in dgvNom.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderByDescending(i => i).ToList())
            {
                // A row leaves the list only when its database delete returns true.
                if (nomenklaturi[idx].IztriiDB(null))
                {
                    nomenklaturi.RemoveAt(idx);
                }
            }

            bindNom.ResetBindings(false);
        }

        private void dgvNom_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The Delete key goes through the same confirmation as the button.
                bIztriiNom_Click(sender, e);
            }
        }

        private void dgvNomDanni_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Every committed cell edit is saved at once, new rows included; grid rows must follow
            // nomDanni order.
            nomDanni[e.RowIndex].DobaviDB(null);
            if (e.RowIndex == nomDanni.Count - 1)
            {
                bindDanni.Add(new LSNomStoinosti() { nomenklatura = tekNom });
            }
        }

        private void dgvNomDanni_EnabledChanged(object sender, EventArgs e)
        {
            if (dgvNomDanni.Enabled)
            {
                lNom.Text = "Данни за '" + tekNom.nomIme + "'";
            }
            else
            {
                lNom.Text = "Данни за";
            }
        }

        private void bIztriiDanni_Click(object sender, EventArgs e)
        {
            // Fields are deleted without confirmation, unlike lists.
            foreach (DataGridViewCell dgvc in dgvNomDanni.SelectedCells)
            {
                if (!dgvNomDanni.Rows[dgvc.RowIndex].IsNewRow)
                {
                    dgvNomDanni.Rows[dgvc.RowIndex].Selected = true;
                }
            }

            // The indices are taken first, highest down, so each row still to go keeps its place.
            foreach (int idx in dgvNomDanni.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderByDescending(i => i).ToList())
            {
                if (nomDanni[idx].IztriiDB(null))
                {
                    nomDanni.RemoveAt(idx);
                }
            }

            bindDanni.ResetBindings(false);
        }

        private void dgvNomDanni_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                bIztriiDanni_Click(sender, e);
            }
        }

        private void dgvNom_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the name column is checked, and the blank placeholder row may be left empty.
            if (e.RowIndex == nomenklaturi.Count - 1 || dgvNom.Columns[e.ColumnIndex].Name != "nomIme")
            {
                return;
            }

            // An empty name keeps the cell in edit until one is entered; spaces alone pass.
            if (e.FormattedValue == null || e.FormattedValue.ToString() == "")
            {
                e.Cancel = true;
                MessageBox.Show(this, "Не сте въвели име за номенклатурата!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dgvNomDanni_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex == nomDanni.Count - 1 || dgvNomDanni.Columns[e.ColumnIndex].Name != "ime")
            {
                return;
            }

            if (e.FormattedValue == null || e.FormattedValue.ToString() == "")
            {
                e.Cancel = true;
                MessageBox.Show(this, "Не сте въвели име за данните!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Same topic id as the form's help keyword; change both together.
            Help.ShowHelp(this, hlpLSNom.HelpNamespace, HelpNavigator.TopicId, "1030");
        }

    }
}
