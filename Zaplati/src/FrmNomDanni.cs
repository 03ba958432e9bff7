/*
 * Edits the value rows of one nomenclature in a grid and writes each changed row to the
 * lsn_stoinost table. Load builds one text column per entry that LSNomStoinosti.PopalniSpisak puts
 * into arrStoinosti, and stores each column's data type in tipove; parsing and row validation use
 * that type by column index. Cell formatting reads values straight from lsNom.redove.
 * CellValueChanged stores an edit, refuses a value already present in the same column, and then
 * runs the validation and save handlers itself. The last row of lsNom.redove serves as a blank
 * placeholder, which is never saved or deleted, and deleting rows renumbers the rows after them in
 * the database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public class FrmNomDanni : Form
    {
        private System.ComponentModel.IContainer components;
        private Button bZatvori;
        private DataGridView dgvStoinosti;
        private ZPClasses.LSNomenklatura lsNom;
        private BindingSource bindStoinosti;
        /// <summary>
        /// One data type per column, indexed like the grid columns; sized from lsNom.danni.Count,
        /// and the same array instance is handed to every row object.
        /// </summary>
        private TipDanni[] tipove;
        /// <summary>
        /// LSNomStoinosti entries in column order; the save reads entry i's lsndID as the key of
        /// column i.
        /// </summary>
        private System.Collections.ArrayList arrStoinosti;
        private Button bIztrii;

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
            this.bZatvori = new System.Windows.Forms.Button();
            this.dgvStoinosti = new System.Windows.Forms.DataGridView();
            this.bIztrii = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStoinosti)).BeginInit();
            this.SuspendLayout();
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(447, 292);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 0;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // dgvStoinosti
            // 
            this.dgvStoinosti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvStoinosti.AllowUserToDeleteRows = false;
            this.dgvStoinosti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStoinosti.Location = new System.Drawing.Point(12, 12);
            this.dgvStoinosti.MultiSelect = false;
            this.dgvStoinosti.Name = "dgvStoinosti";
            this.dgvStoinosti.Size = new System.Drawing.Size(510, 274);
            this.dgvStoinosti.TabIndex = 1;
            this.dgvStoinosti.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvStoinosti_CellValueChanged);
            this.dgvStoinosti.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvStoinosti_CellBeginEdit);
            this.dgvStoinosti.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvStoinosti_RowValidating);
            this.dgvStoinosti.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvStoinosti_CellValidated);
            this.dgvStoinosti.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvStoinosti_CellParsing);
            this.dgvStoinosti.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvStoinosti_CellFormatting);
            this.dgvStoinosti.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvStoinosti_CellEndEdit);
            this.dgvStoinosti.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvStoinosti_RowValidated);
            this.dgvStoinosti.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvStoinosti_KeyUp);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Location = new System.Drawing.Point(366, 292);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 2;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // FrmNomDanni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(534, 327);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.dgvStoinosti);
            this.Controls.Add(this.bZatvori);
            this.MinimumSize = new System.Drawing.Size(150, 300);
            this.Name = "FrmNomDanni";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Данни за номенклатура";
            this.Load += new System.EventHandler(this.FrmNomDanni_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvStoinosti)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Takes an already loaded nomenclature. The type array is only sized here and is filled on
        /// Load.
        /// </summary>
        public FrmNomDanni(ZPClasses.LSNomenklatura nom)
        {
            InitializeComponent();
            arrStoinosti = new System.Collections.ArrayList();
            lsNom = nom;
            this.Text = "Номенклатура '" + lsNom.nomIme + "'";
            bindStoinosti = new BindingSource();
            bindStoinosti.AllowNew = false;
            tipove = new TipDanni[lsNom.danni.Count];
        }

        /// <summary>
        /// Same setup as the other constructor, but the nomenclature is loaded from its id.
        /// </summary>
        public FrmNomDanni(int nomid)
        {
            InitializeComponent();
            arrStoinosti = new System.Collections.ArrayList();
            lsNom = new ZPClasses.LSNomenklatura(nomid);
            this.Text = "Номенклатура '" + lsNom.nomIme + "'";
            bindStoinosti = new BindingSource();
            bindStoinosti.AllowNew = false;
            tipove = new TipDanni[lsNom.danni.Count];
        }

        /// <summary>
        /// While true, the save and value-change handlers return without doing anything.
        /// </summary>
        private bool bInit;

        private void FrmNomDanni_Load(object sender, EventArgs e)
        {
            // Mono's DataGridView loses what is typed into its own new row of a bound list (it
            // adds, cancels and removes list items under the edit), so the grid gets no new row:
            // the rows end in a blank placeholder row, saved once a value is typed into it. New rows
            // share the tipove array itself, so the types filled below apply to rows added later.
            lsNom.redove.Add(new ZPClasses.LSNomenklatura.LSNomRed(lsNom.danni.Count) { tipove = tipove });
            bindStoinosti.DataSource = lsNom.redove;
            // The grid is unbound before Rows.Clear, since clearing the rows of a data-bound
            // DataGridView throws; with AutoGenerateColumns off, only the columns built below
            // appear.
            dgvStoinosti.DataSource = null;
            dgvStoinosti.AutoGenerateColumns = false;
            dgvStoinosti.Rows.Clear();
            dgvStoinosti.Columns.Clear();
            dgvStoinosti.DataSource = bindStoinosti;

            arrStoinosti.Clear();
            ZPClasses.LSNomStoinosti.PopalniSpisak(lsNom, arrStoinosti);
            for (int i = 0; i < arrStoinosti.Count; i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.HeaderText = ((ZPClasses.LSNomStoinosti)arrStoinosti[i]).ime;
                // Every column binds to the same property; the text each cell shows comes from
                // CellFormatting, which indexes the row by column.
                col.DataPropertyName = "stoinosti";
                col.MaxInputLength = 50;
                dgvStoinosti.Columns.Add(col);
                // arrStoinosti must hold no more entries than lsNom.danni.Count, the length tipove
                // was given.
                tipove[i] = ((ZPClasses.LSNomStoinosti)arrStoinosti[i]).tipDanni;
            }
        }

        private void dgvStoinosti_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Skips the grid's own new row, the row-header column (index -1) and any row beyond
            // the list.
            if (dgvStoinosti.NewRowIndex == e.RowIndex || e.ColumnIndex < 0
                || e.RowIndex >= lsNom.redove.Count) return;

            // The row indexer gives the value of one column, e.g. row 2, column 1 shows
            // lsNom.redove[2][1].
            e.Value = lsNom.redove[e.RowIndex][e.ColumnIndex];
            e.FormattingApplied = true;
        }

        private void dgvStoinosti_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex < 0) return;
            // ParseStoinost may rewrite the text through ref into the form for the column's type,
            // and that text becomes the parsed value; its success flag is ignored here because
            // RowValidating does the checking.
            string val = e.Value.ToString();
            ZPLichenSastav.TipDanniServiz.ParseStoinost(ref val, tipove[e.ColumnIndex]);
            e.Value = val;
        }

        private void dgvStoinosti_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // The trailing placeholder row is not saved.
            if (e.RowIndex == lsNom.redove.Count - 1 || bInit)
                return;
            SqlConnection sqlConn = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConn;
            try
            {
                sqlConn.Open();
                // One select and then an insert or update per column. A row is keyed in the table
                // by (lsnd_id, lsn_id, lsns_red), and lsns_red is the row's list index, so a row
                // with two columns costs four statements.
                for (int i = 0; i < tipove.Length; i++)
                {
                    sqlComm.Parameters.Clear();
                    sqlComm.CommandText =
                        "select lsns_id from lsn_stoinost where lsnd_id = " +
                        ((ZPClasses.LSNomStoinosti)arrStoinosti[i]).lsndID +
                        " and lsn_id = " + lsNom.nomID + " and lsns_red = " + e.RowIndex;
                    // ExecuteScalar gives null when no row matches, and then the value is inserted
                    // instead of updated.
                    object ids = sqlComm.ExecuteScalar();
                    if (ids == null)
                    {
                        sqlComm.CommandText = String.Format(
                            "insert into lsn_stoinost values({0}, {1}, {2}, @stoinost)",
                            ((ZPClasses.LSNomStoinosti)arrStoinosti[i]).lsndID,
                            lsNom.nomID, e.RowIndex);
                    }
                    else
                    {
                        sqlComm.CommandText = String.Format(
                            "update lsn_stoinost set lsn_id = {0}, lsnd_id = {1}, lsns_red = {2}, "+
                                "lsns_stoinost = @stoinost where lsns_id = {3}",
                            lsNom.nomID,
                            ((ZPClasses.LSNomStoinosti)arrStoinosti[i]).lsndID, e.RowIndex,
                            ids.ToString());
                    }
                    // The stored text is the cell's formatted value, which CellFormatting read
                    // from lsNom.redove. Parameters were cleared at the top of the iteration, so
                    // @stoinost is added once per statement.
                    sqlComm.Parameters.AddWithValue("@stoinost",
                        Convert.ToString(dgvStoinosti[i, e.RowIndex].FormattedValue));
                    sqlComm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Columns written before the failing one stay written.
                MessageBox.Show(ex.Message, "FrmNomDanni::dgvStoinosti_RowValidated",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { sqlConn.Close(); }
        }

        private void dgvStoinosti_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The placeholder row passes without checks.
            if (e.RowIndex == lsNom.redove.Count - 1)
                return;
            string val = "";
            for (int i = 0; i < dgvStoinosti.Columns.Count; i++)
            {
                // The first column that fails cancels the row and marks it with an error text. No
                // further columns are checked.
                if (dgvStoinosti[i,e.RowIndex].FormattedValue == null)
                {
                    e.Cancel = true;
                    dgvStoinosti.Rows[e.RowIndex].ErrorText = "Невалидна стойност!";
                    return;
                }
                val = dgvStoinosti[i, e.RowIndex].FormattedValue.ToString();
                // An empty value is refused before ParseStoinost is reached, so blank cells never
                // go to the parser.
                if (val == "" || !ZPLichenSastav.TipDanniServiz.ParseStoinost(ref val, tipove[i]))
                {
                    e.Cancel = true;
                    dgvStoinosti.Rows[e.RowIndex].ErrorText = "Невалидна стойност!";
                    return;
                }
            }
        }

        private void dgvStoinosti_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Clears the row's mark once any of its cells finishes validating.
            dgvStoinosti.Rows[e.RowIndex].ErrorText = "";
        }

        private void dgvStoinosti_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores the grid's new row, rows outside the list and changes made while bInit is
            // set.
            if (e.RowIndex == dgvStoinosti.NewRowIndex
                || e.RowIndex >= lsNom.redove.Count || bInit)
                return;
            // Checks the same column across all other rows with an ordinal string comparison. For
            // example, if row 1 holds "A", typing "A" in row 4 warns and restores row 4's stored
            // value.
            for (int i = 0; i < lsNom.redove.Count; i++)
            {
                if (i != e.RowIndex
                    && lsNom.redove[i].stoinosti[e.ColumnIndex]
                        == dgvStoinosti[e.ColumnIndex, e.RowIndex].Value.ToString())
                {
                    MessageBox.Show(this,"Стойността вече присъства в номенклатурата!",
                        dgvStoinosti[e.ColumnIndex, e.RowIndex].Value.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Setting Value raises this handler again with the restored value.
                    dgvStoinosti[e.ColumnIndex, e.RowIndex].Value = lsNom.redove[e.RowIndex].stoinosti[e.ColumnIndex];
                    return;
                }
            }
            // The list is updated before the placeholder check, so that check and the save both
            // see the new value.
            lsNom.redove[e.RowIndex].stoinosti[e.ColumnIndex]
                = dgvStoinosti[e.ColumnIndex, e.RowIndex].Value.ToString();
            // A placeholder given a value (not the empty one a refused duplicate is reset to) gets
            // a new one after it. Mono's DataGridView raises no row events, so the row is checked
            // and saved here, once every value in it passes.
            if (e.RowIndex == lsNom.redove.Count - 1 && lsNom.redove[e.RowIndex].stoinosti[e.ColumnIndex] != "")
                bindStoinosti.Add(new ZPClasses.LSNomenklatura.LSNomRed(lsNom.danni.Count) { tipove = tipove });
            // Arguments are built by hand so the same checks as a real row validation run; the row
            // is saved only if they do not cancel.
            DataGridViewCellCancelEventArgs v = new DataGridViewCellCancelEventArgs(e.ColumnIndex, e.RowIndex);
            dgvStoinosti_RowValidating(sender, v);
            if (!v.Cancel)
                dgvStoinosti_RowValidated(sender, e);
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            // Selected cells are turned into selected rows, leaving out the placeholder row.
            foreach (DataGridViewCell cell in dgvStoinosti.SelectedCells)
                if (cell.RowIndex != lsNom.redove.Count - 1)
                    dgvStoinosti.Rows[cell.RowIndex].Selected = true;
            SqlConnection sqlConn = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConn;
            try
            {
                sqlConn.Open();
                // From the highest index down: the rows are taken from lsNom.redove and the grid
                // re-reads it only afterwards, so each row still to go keeps its index (its lsns_red).
                foreach (DataGridViewRow row in dgvStoinosti.SelectedRows.Cast<DataGridViewRow>().OrderByDescending(r => r.Index))
                {
                    sqlComm.CommandText = String.Format(
                        "delete from lsn_stoinost where lsn_id = {0} and lsns_red = {1}",
                        lsNom.nomID, row.Index);
                    sqlComm.ExecuteNonQuery();
                    // Later rows of this nomenclature shift down one place, so lsns_red keeps
                    // matching the list index. Deleting rows 1 and 3 from rows 0 to 4 removes 3 (4
                    // becomes 3), then 1 (2 and 3 become 1 and 2).
                    sqlComm.CommandText = "update lsn_stoinost set lsns_red = lsns_red - 1 where lsns_red >= "
                        + row.Index + " and lsn_id = " + lsNom.nomID;
                    sqlComm.ExecuteNonQuery();
                    lsNom.redove.RemoveAt(row.Index);
                }
                // The grid re-reads the list once, after all removals.
                bindStoinosti.ResetBindings(false);
            }
            catch (Exception ex)
            {
                // Rows deleted before the failure stay removed from both the table and the list,
                // and the grid is not reset.
                MessageBox.Show(ex.Message, "FrmNomDanni::bIztrii_Click",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { sqlConn.Close(); }
        }

        private void dgvStoinosti_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key goes to the same handler as the button, because the grid's own row
            // deletion is switched off.
            if (e.KeyCode == Keys.Delete)
                bIztrii_Click(sender, e);
        }

        private void dgvStoinosti_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // With no cancel button during an edit, Escape cancels the edit instead of closing the
            // form.
            CancelButton = null;
        }

        private void dgvStoinosti_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Restores the button removed in CellBeginEdit.
            CancelButton = bZatvori;
        }
    }
}
