/*
 * Shows saved D6Danni rows for a chosen range of months and lets the user edit them in the grid,
 * delete one, or pass a selection to FrmNapDekl6. Load fills both month combos from the distinct
 * months stored in d6_danni, and choosing months refills the shared list danni one month at a time
 * through D6Danni.DanniZaMesec. Grid handlers turn cell text into typed values and back, check
 * dates per cell and completeness per row, and save each complete row with ObnoviDB when the user
 * leaves it. The constructor must build the columns before Load selects months, because selecting
 * a month triggers the refill.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.NoiNap
{
    public partial class FrmIzprateniDekl6 : Form
    {
        /// <summary>
        /// The one list bound to bsPoleta. It is cleared and refilled in place, never replaced, so
        /// the binding always points at the same object.
        /// </summary>
        List<D6Danni> danni;
        
        public FrmIzprateniDekl6()
        {
            InitializeComponent();
            danni = new List<D6Danni>();
            // The list is the source before the columns are built: Mono binds each column to its
            // D6Danni property only then. Columns are built here because AutoGenerateColumns is off.
            bsPoleta.DataSource = danni;
            PopalniPoleta();
        }

        private void FrmIzprateniDekl6_Load(object sender, EventArgs e)
        {
            // Rows whose d6d_mesec equals Konstanti.NullDate are left out. The sentinel is passed
            // as a parameter formatted MM-dd-yyyy.
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select distinct d6d_mesec from d6_danni where d6d_mesec != @nullDate", conn);
            cmd.Parameters.AddWithValue("@nullDate", Konstanti.NullDate.ToString("MM-dd-yyyy"));
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    // Both combos get identical items in reader order, as MM-yyyy text.
                    // cbMesec_SelectedIndexChanged parses that same format back.
                    cbDoMesec.Items.Add(((DateTime)rdr[0]).ToString("MM-yyyy"));
                    cbOtMesec.Items.Add(((DateTime)rdr[0]).ToString("MM-yyyy"));
                }
                rdr.Close();
            }
            catch (Exception exc)
            {
                // On a failure the message is shown and the form stays open with whatever months
                // were read before it.
                MessageBox.Show(this, exc.Message, "FrmIzprateniDekl6_load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            // Setting cbOtMesec first fires the shared handler while cbDoMesec is still -1, so
            // nothing loads; setting cbDoMesec then loads just the working month. If
            // Global.rabMesec has no saved data, FindStringExact returns -1, both combos stay
            // unselected and the grid stays empty.
            if (cbOtMesec.Items.Count > 0)
            {
                cbOtMesec.SelectedIndex = cbOtMesec.FindStringExact(Global.rabMesec.ToString("MM-yyyy"));
                cbDoMesec.SelectedIndex = cbDoMesec.FindStringExact(Global.rabMesec.ToString("MM-yyyy"));
            }
            else
                bsPoleta.DataSource = danni;
        }

        /// <summary>
        /// Clears and rebuilds all twelve columns. Name is what the validation handlers look up
        /// ("mesec", "dataPlastane"), while DataPropertyName must match a D6Danni member; the tax
        /// columns have short names but bind to the obsto* members.
        /// </summary>
        private void PopalniPoleta()
        {
            dgvDanni.SuspendLayout();
            dgvDanni.Columns.Clear();
            //Вид и дата на плащане
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = "mesec";
            col.HeaderText = "За месец";
            col.DisplayIndex = 0;
            col.DataPropertyName = "mesec";
            dgvDanni.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = "dataPlastane";
            col.HeaderText = "Дата на изплащане/начисляване";
            col.DisplayIndex = 1;
            col.DataPropertyName = "dataPlastane";
            dgvDanni.Columns.Add(col);

            DataGridViewComboBoxColumn colCb = new DataGridViewComboBoxColumn();
            colCb.Name = "vidPlStr";
            // A bound vidPlStr value is only shown if it equals one of these D6Danni.Plastaniq
            // items.
            colCb.Items.AddRange(D6Danni.Plastaniq);
            colCb.HeaderText = "Вид плащане";
            colCb.DisplayIndex = 2;
            colCb.DataPropertyName = "vidPlStr";
            dgvDanni.Columns.Add(colCb);

            col = new DataGridViewTextBoxColumn();
            col.Name = "korekcii";
            col.HeaderText = "Код корекции";
            col.DisplayIndex = 3;
            col.DataPropertyName = "korekcii";
            dgvDanni.Columns.Add(col);
            //Данъци
            col = new DataGridViewTextBoxColumn();
            col.Name = "doo";
            col.HeaderText = "ДОО";
            col.DisplayIndex = 4;
            col.DataPropertyName = "obstoDoo";
            dgvDanni.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = "upf";
            col.HeaderText = "Учителски ПФ";
            col.DisplayIndex = 5;
            col.DataPropertyName = "obstoUpf";
            dgvDanni.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = "dzpo";
            col.HeaderText = "Универсален ПФ (ДЗПО)";
            col.DisplayIndex = 6;
            col.DataPropertyName = "obstoDzpo";
            dgvDanni.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = "ppf";
            col.HeaderText = "Професионален ПФ";
            col.DisplayIndex = 7;
            col.DataPropertyName = "obstoPpf";
            dgvDanni.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = "zo";
            col.HeaderText = "Здравно осиг.";
            col.DisplayIndex = 8;
            col.DataPropertyName = "obstoZo";
            dgvDanni.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = "gv";
            col.HeaderText = "ГВРС";
            col.DisplayIndex = 9;
            col.DataPropertyName = "obstoGv";
            dgvDanni.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = "dod";
            col.HeaderText = "Данък по чл. 42 ал. 5";
            col.DisplayIndex = 10;
            col.DataPropertyName = "obstoDod";
            dgvDanni.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.Name = "dod2";
            col.HeaderText = "Данък по чл. 42 ал. 6";
            col.DisplayIndex = 11;
            col.DataPropertyName = "obstoDod2";
            dgvDanni.Columns.Add(col);

            dgvDanni.ResumeLayout();
        }

        /// <summary>
        /// Shared by both combos and does nothing until both have a selection. The range is
        /// inclusive: from month 1 to month 3 of one year makes three DanniZaMesec calls. If the
        /// start month is after the end month, the loop never runs and the grid is emptied.
        /// </summary>
        private void cbMesec_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbOtMesec.SelectedIndex == -1 || cbDoMesec.SelectedIndex == -1)
            {
                return;
            }
            // ParseExact with MM-yyyy gives the first day of that month, so adding months keeps
            // stepping through first days.
            DateTime oMesec = DateTime.ParseExact(cbOtMesec.Text, "MM-yyyy", null);
            DateTime doMesec = DateTime.ParseExact(cbDoMesec.Text, "MM-yyyy", null);
            danni.Clear();
            for (DateTime mes = oMesec; mes <= doMesec; mes = mes.AddMonths(1))
            {
                danni.AddRange(D6Danni.DanniZaMesec(mes));
            }
            // The same list object is rebound. List<T> raises no change events, so ResetBindings
            // (with metadata, which Mono needs) is what makes the grid reread it.
            bsPoleta.DataSource = danni;
            bsPoleta.ResetBindings(true);
        }

        /// <summary>
        /// Turns edited text back into the bound type, mirroring dgvDanni_CellFormatting. For bool
        /// only "1" becomes true. For DateTime, empty text becomes Konstanti.NullDate, the marker
        /// that the row checks look for. For float, only empty text is handled here (as 0); other
        /// text is left to the grid's default parsing.
        /// </summary>
        private void dgvDanni_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.DesiredType == typeof(bool))
            {
                e.Value = (string)e.Value == "1";
                e.ParsingApplied = true;
            }
            else if (e.DesiredType == typeof(DateTime))
            {
                // In the mesec and dataPlastane columns, CellValidating has already rejected
                // non-empty text that does not parse, so DateTime.Parse only sees valid dates
                // there.
                if ((string)e.Value == "")
                    e.Value = Konstanti.NullDate;
                else
                    e.Value = DateTime.Parse((string)e.Value);
                e.ParsingApplied = true;
            }
            else if (e.DesiredType == typeof(float) && (string)e.Value == "")
            {
                e.Value = (float)0;
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Chooses a format by the runtime type of the value: dates via ObstiFunkcii.FormatData as
        /// dd.MM.yyyy, bool as "1"/"0", float with two decimals. Any other type returns early, so
        /// FormattingApplied stays false and the grid formats it as usual.
        /// </summary>
        private void dgvDanni_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == null) return;
            switch (e.Value.GetType().Name)
            {
                case "DateTime":
                    e.Value = ObstiFunkcii.FormatData((DateTime)e.Value, "dd.MM.yyyy");
                    break;
                case "Boolean":
                    e.Value = (bool)e.Value ? "1" : "0";
                    break;
                case "Single":
                    e.Value = ((float)e.Value).ToString("0.00");
                    break;
                default:
                    return;
            }
            e.FormattingApplied = true;
        }

        /// <summary>
        /// While a cell is being edited there is no CancelButton, so Esc cancels the edit instead
        /// of closing the form through bZatvori.
        /// </summary>
        private void dgvDanni_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            this.CancelButton = null;
        }

        /// <summary>
        /// Restores bZatvori as the Esc target once editing ends.
        /// </summary>
        private void dgvDanni_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.CancelButton = bZatvori;
        }

        /// <summary>
        /// Only the two date columns are checked. Empty text is allowed here; it becomes NullDate
        /// and is caught at row level by RowValidating.
        /// </summary>
        private void dgvDanni_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == dgvDanni.Columns["dataPlastane"].Index ||
                e.ColumnIndex == dgvDanni.Columns["mesec"].Index)
            {
                DateTime val;
                if ((string)e.FormattedValue != "" && !DateTime.TryParse((string)e.FormattedValue, out val))
                {
                    MessageBox.Show(this, "Некоректна стойност за дата!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The new-row placeholder and indexes past the bound list are skipped. A row missing
        /// either date cannot be left: Cancel keeps focus on it until both are filled.
        /// </summary>
        private void dgvDanni_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex == dgvDanni.NewRowIndex || e.RowIndex >= bsPoleta.Count)
                return;
            if (((D6Danni)bsPoleta[e.RowIndex]).mesec == Konstanti.NullDate || ((D6Danni)bsPoleta[e.RowIndex]).dataPlastane == Konstanti.NullDate)
            {
                MessageBox.Show(this, "Не са въведени всички данни за записа!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Uses the same completeness test as dgvDanni_RowValidating, so only rows that passed
        /// validation reach ObnoviDB.
        /// </summary>
        private void dgvDanni_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Every complete row the user leaves is written to the database, whether or not it was edited.
            if (e.RowIndex != dgvDanni.NewRowIndex && e.RowIndex < bsPoleta.Count &&
                ((D6Danni)bsPoleta[e.RowIndex]).mesec != Konstanti.NullDate &&
                ((D6Danni)bsPoleta[e.RowIndex]).dataPlastane != Konstanti.NullDate)
            {
                ((D6Danni)bsPoleta[e.RowIndex]).ObnoviDB();
            }
        }

        /// <summary>
        /// Delete needs exactly one selected row. Disketa needs at least one; the selection may
        /// include the new row, which bDisketa_Click skips.
        /// </summary>
        private void dgvDanni_SelectionChanged(object sender, EventArgs e)
        {
            bIztrii.Enabled = dgvDanni.SelectedRows.Count == 1;
            bDisketa.Enabled = dgvDanni.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Delete is always swallowed, so the grid never handles it itself; it is sent to
        /// bIztrii_Click only when that button is enabled.
        /// </summary>
        private void dgvDanni_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (bIztrii.Enabled)
                {
                    this.bIztrii_Click(this.bIztrii, e);
                }
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// The row leaves the grid only when IztriiDB returns true. Removing a row from the bound
        /// grid also removes its item from danni through bsPoleta.
        /// </summary>
        private void bIztrii_Click(object sender, EventArgs e)
        {
            if (dgvDanni.SelectedRows.Count == 0 || dgvDanni.SelectedRows[0].Index >= bsPoleta.Count)
                return;
            if (((D6Danni)bsPoleta[dgvDanni.SelectedRows[0].Index]).IztriiDB())
                dgvDanni.Rows.RemoveAt(dgvDanni.SelectedRows[0].Index);
        }

        /// <summary>
        /// Collects the selected data rows, skipping the new row. god == 0 means no year has been
        /// seen yet; the first row sets it, and a row from a different year shows a warning and
        /// opens nothing. If only the new row is selected, an empty list is passed on.
        /// </summary>
        private void bDisketa_Click(object sender, EventArgs e)
        {
            List<D6Danni> izbrani = new List<D6Danni>();
            int god = 0;
            for (int a = 0; a < dgvDanni.SelectedRows.Count; a++)
            {
                if (dgvDanni.SelectedRows[a].Index != dgvDanni.NewRowIndex)
                {
                    if (god == 0)
                    {
                        god = ((D6Danni)bsPoleta[dgvDanni.SelectedRows[a].Index]).mesec.Year;
                    }
                    else if (god != ((D6Danni)bsPoleta[dgvDanni.SelectedRows[a].Index]).mesec.Year)
                    {
                        MessageBox.Show(this, "Не можете да подавате в една декларация данни от различни години!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    izbrani.Add((D6Danni)bsPoleta[dgvDanni.SelectedRows[a].Index]);
                }
            }
            // The declaration form is shown modally, owned by this form's owner.
            new FrmNapDekl6(izbrani).ShowDialog(this.Owner);
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens topic 304 of the help file, the same topic F1 reaches through hlpD6Izprateni.
            Help.ShowHelp(this, hlpD6Izprateni.HelpNamespace, HelpNavigator.TopicId, "304");
        }
    }
}
