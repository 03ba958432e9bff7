/*
 * Edits the staffing list of one subdivision, stored in table pod_dlajnost under the subdivision
 * code, with each row holding a number, a classification code, a position and a count. On load the
 * position combo column gets its list and the grid is filled from the database in number order.
 * The number column is not kept as entered: cell formatting recomputes it from the rows above.
 * Cell and row validation gate each edit; a validated row is then written back with a delete
 * followed by an insert. Removing a row asks for confirmation and either deletes and renumbers in
 * the database or reloads the grid, using the bBlock flag and the two captured delete fields to
 * coordinate these grid events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
	/// <summary>
	/// Summary description for FrmPodStat.
	/// </summary>
	public class FrmPodStat : System.Windows.Forms.Form
	{
		#region 1. Задължителни членове

	///<summary>
	/// Конструктор с параметри: код и име на поделение 
	///</summary>
    public FrmPodStat(string shifar, string ime)
    {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The subdivision code kept here becomes the @shifar parameter of every query in the
            // form, and its name is used in the window title.
            podelenie = new Podelenie(shifar, ime);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#endregion 1. Задължителни членове

		#region 2. Член-данни
		private IContainer components;
		private Zaplati.ZPClasses.Podelenie podelenie;
		private Button bZatvori;
		//от Form Designer
        private DataGridView dgvDlajnosti;
        private DataGridViewTextBoxColumn columnNo;
        private DataGridViewComboBoxColumn columnDlaj;
        private DataGridViewTextBoxColumn columnBroi;
        private BindingSource bsDlajnost;
        private DataGridViewTextBoxColumn colNkpd;
        /// <summary>
        /// Set only while ZarediSpisak clears the grid, so that the RowsRemoved raised by Clear
        /// does not ask for confirmation or delete anything from the database.
        /// </summary>
        private bool bBlock;
        /// <summary>
        /// Number and position id of the last removed row, captured in RowsCollectionChanged and
        /// read afterwards in RowsRemoved, because the row's cells are no longer reachable there.
        /// </summary>
        private object delNom;
        private object delDlId;
		#endregion 2. Член-данни

		#region 3. Методи

		#region 3.1. Методи, автоматично генерирани от Form Designer-а
		//от Form Designer
		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bZatvori = new System.Windows.Forms.Button();
            this.dgvDlajnosti = new System.Windows.Forms.DataGridView();
            this.columnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNkpd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDlaj = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnBroi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bsDlajnost = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDlajnosti)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDlajnost)).BeginInit();
            this.SuspendLayout();
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(365, 231);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 0;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // dgvDlajnosti
            // 
            this.dgvDlajnosti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDlajnosti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDlajnosti.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnNo,
            this.colNkpd,
            this.columnDlaj,
            this.columnBroi});
            this.dgvDlajnosti.Location = new System.Drawing.Point(12, 12);
            this.dgvDlajnosti.MultiSelect = false;
            this.dgvDlajnosti.Name = "dgvDlajnosti";
            this.dgvDlajnosti.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDlajnosti.Size = new System.Drawing.Size(428, 213);
            this.dgvDlajnosti.TabIndex = 1;
            this.dgvDlajnosti.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvDlajnosti_RowValidating);
            this.dgvDlajnosti.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDlajnosti_CellValidated);
            this.dgvDlajnosti.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvDlajnosti_CellFormatting);
            this.dgvDlajnosti.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvDlajnosti_CellValidating);
            this.dgvDlajnosti.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDlajnosti_RowValidated);
            this.dgvDlajnosti.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvDlajnosti_EditingControlShowing);
            this.dgvDlajnosti.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvDlajnosti_RowsRemoved);
            this.dgvDlajnosti.Rows.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(this.dgvDlajnosti_RowsCollectionChanged);
            // 
            // columnNo
            // 
            this.columnNo.HeaderText = "№";
            this.columnNo.Name = "columnNo";
            this.columnNo.ReadOnly = true;
            this.columnNo.Width = 60;
            // 
            // colNkpd
            // 
            this.colNkpd.HeaderText = "НКПД";
            this.colNkpd.Name = "colNkpd";
            // 
            // columnDlaj
            // 
            this.columnDlaj.HeaderText = "Длъжност";
            this.columnDlaj.Name = "columnDlaj";
            this.columnDlaj.Width = 165;
            // 
            // columnBroi
            // 
            this.columnBroi.HeaderText = "Брой";
            this.columnBroi.Name = "columnBroi";
            this.columnBroi.Width = 60;
            // 
            // FrmPodStat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(452, 266);
            this.Controls.Add(this.dgvDlajnosti);
            this.Controls.Add(this.bZatvori);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPodStat";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmPodStat";
            this.Load += new System.EventHandler(this.FrmPodStat_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDlajnosti)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDlajnost)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion 3.1. Методи, автоматично генерирани от Form Designer-а

		 /// <summary>
        /// Инициализира формата при първото й отваряне
        /// </summary>
        private void FrmPodStat_Load(object sender, EventArgs e)
        {
            //Заглавие на формата
            this.Text = "Щат за поделение '" + podelenie.ime + "'";

            //попълване списъка с длъжности
            List<Dlajnost> lstDl = new List<Dlajnost>();
            // The combo column needs its item list before rows are added, because every loaded row
            // puts an integer position id into it.
            Dlajnost.PopalniSpisak(lstDl, true);
            lstDl.Add(new Dlajnost());

            bsDlajnost.DataSource = lstDl;
            columnDlaj.DataSource = bsDlajnost;
            columnDlaj.DisplayMember = "ime";
            columnDlaj.ValueMember = "Id";
            columnDlaj.DataPropertyName = "ime";

            // Runs after the combo column is configured, since ZarediSpisak adds rows whose third
            // value must match a ValueMember.
            ZarediSpisak();
            
        }


        #endregion 3. Методи

        /// <summary>
        /// Зарежда списъка с длъжностите
        /// </summary>
        private void ZarediSpisak()
        {
            bBlock = true;
            // Clear removes every row and raises RowsRemoved, which is ignored while the flag is
            // true.
            dgvDlajnosti.Rows.Clear();
            bBlock=false;

           System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Global.strPredprConn);
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Connection = conn;
            // Ordering by pdl_nom matters because cell formatting derives each displayed number
            // from the row above it.
            cmd.CommandText = "select pdl_nom, dl_id, pdl_broi, pdl_nkpd from pod_dlajnost " +
                "where pod_shifar = @shifar order by pdl_nom";
            // A null subdivision code is sent as an empty string, so the query returns no rows
            // rather than failing.
            cmd.Parameters.AddWithValue("@shifar", podelenie.shifar ?? "");

            try
            {
                conn.Open();

                System.Data.SqlClient.SqlDataReader rdr = cmd.ExecuteReader();
               
                while (rdr.Read())
                {
                    // Values are passed in grid column order: number, classification code,
                    // position id, count. A null position id is loaded as 0.
                    if (rdr.IsDBNull(1))   //dl_Id е null - проблем при зареждани
                        dgvDlajnosti.Rows.Add(rdr[0].ToString(), rdr[3].ToString(), 0, (int)rdr[2]);
                    else
                        dgvDlajnosti.Rows.Add(rdr[0].ToString(), rdr[3].ToString(), (int)rdr[1], (int)rdr[2]);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "FrmPodStat::ZarediSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// Форматира номера - броя
        /// </summary>
        private void dgvDlajnosti_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                if (e.RowIndex == 0) //първи ред
                {
                    e.Value = "1";
                }
                else if (e.RowIndex == dgvDlajnosti.NewRowIndex) //нов ред
                {
                    // The new row shows the previous row's number plus one; for example, with a
                    // previous number of 6 it shows 7.
                    e.Value = (int.Parse(dgvDlajnosti[0, e.RowIndex - 1].FormattedValue.ToString()) + 1).ToString();
                }
                else
                    e.Value = (int.Parse(dgvDlajnosti[0, e.RowIndex - 1].FormattedValue.ToString()) +
                               int.Parse(dgvDlajnosti[columnBroi.Index, e.RowIndex - 1].FormattedValue.ToString())).ToString();
            }
        }

        /// <summary>
        /// Настройка на автоматичното попълване в клетката за НКПД
        /// </summary>
        private void dgvDlajnosti_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses one TextBox editing control for all text columns, so the suggestion
            // source has to be set or cleared each time an editor is shown; otherwise
            // classification suggestions would also appear while the count is being edited.
            if (e.Control is TextBox)
            {
                TextBox tb = (TextBox)e.Control;
                if (dgvDlajnosti.CurrentCell.ColumnIndex == colNkpd.Index)
                {
                    tb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    tb.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    tb.AutoCompleteCustomSource = Global.nkpdList;
                }
                else
                    tb.AutoCompleteCustomSource = null;
            }
        }

        /// <summary>
        /// Обновява данните
        /// </summary>
        private void dgvDlajnosti_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // The number saved is the formatted (computed) value, not the stored cell value, so
            // the database receives the running number that is shown on screen.
            if (e.RowIndex != dgvDlajnosti.NewRowIndex)
                ObnoviDlajnost(Convert.ToInt32(dgvDlajnosti[columnNo.Index, e.RowIndex].FormattedValue),
                               (int)dgvDlajnosti[columnDlaj.Index, e.RowIndex].Value,
                               Convert.ToInt32(dgvDlajnosti[columnBroi.Index, e.RowIndex].Value),
                               dgvDlajnosti[colNkpd.Index, e.RowIndex].FormattedValue.ToString());
        }

        /// <summary>
        /// Запомня данните на изтрития ред, преди RowsRemoved (Mono не вдига UserDeletingRow)
        /// </summary>
        private void dgvDlajnosti_RowsCollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            DataGridViewRow row = e.Element as DataGridViewRow;
            // This handler may also see other collection actions, such as the one raised by Clear;
            // only a Remove that carries a row records data.
            if (e.Action == System.ComponentModel.CollectionChangeAction.Remove && row != null)
            {
                delNom = row.Cells[columnNo.Index].Value;
                delDlId = row.Cells[columnDlaj.Index].Value;
            }
        }

        /// <summary>
        /// Изтрива данните
        /// </summary>
        private void dgvDlajnosti_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            // Removals during a reload are ignored, as is the case where the removed index equals
            // NewRowIndex + 1.
            if (!bBlock && e.RowIndex != dgvDlajnosti.NewRowIndex + 1)
            {
                if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете избрания ред?", this.Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    IztriiDlajnost(Convert.ToInt32(delNom),
                                   (int)delDlId);
                else
                    ZarediSpisak();
            }
        }

        /// <summary>
        /// Валидация на брой
        /// </summary>
        private void dgvDlajnosti_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // The uncommitted new row is not validated, so the user can leave it empty.
            if (e.RowIndex == dgvDlajnosti.NewRowIndex) return;

            if (e.ColumnIndex == columnBroi.Index)
            {
                dgvDlajnosti[e.ColumnIndex,e.RowIndex].ErrorText = "";
                int i;
                // The count must parse as an integer of at least 1; for example, "0", "-2" and
                // "abc" are rejected. Cancelling the event keeps the cell in edit mode until the
                // value is corrected.
                if (!int.TryParse(e.FormattedValue.ToString(), out i) || i < 1)
                {
                    dgvDlajnosti[e.ColumnIndex, e.RowIndex].ErrorText = "Невалиден брой!";
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Обработка на стойност НКПД (само първото число, озн. НКПД в клетката)
        /// </summary>
        private void dgvDlajnosti_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == colNkpd.Index)
            {
                // Only the text before the first space is kept, so choosing a suggestion such as
                // "2411 описание" stores "2411".
                dgvDlajnosti[e.ColumnIndex, e.RowIndex].Value =
                            dgvDlajnosti[e.ColumnIndex, e.RowIndex].FormattedValue.ToString().Split(' ')[0];
            }
        }

        /// <summary>
        /// Валидация на реда
        /// </summary>
        private void dgvDlajnosti_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex == dgvDlajnosti.NewRowIndex) return;

            dgvDlajnosti.Rows[e.RowIndex].ErrorText = "";
            // Position and count are both required; cancelling keeps focus on the row, so
            // RowValidated, and with it the database write, runs only for complete rows.
            if (dgvDlajnosti[columnDlaj.Index, e.RowIndex].Value == null ||
                dgvDlajnosti[columnBroi.Index, e.RowIndex].Value == null)
            {
                dgvDlajnosti.Rows[e.RowIndex].ErrorText = "Непълна информация!";
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Добавя/променя длъжност
        /// </summary>
        private void ObnoviDlajnost(int nom, int dl_id, int broi, string nkpd)
        {
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Global.strPredprConn);
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Connection = conn;
            // Delete-then-insert acts as an upsert keyed by subdivision code and number. The
            // insert lists no columns, so the five values must follow the table's column order.
            cmd.CommandText = "delete from pod_dlajnost where pod_shifar = @shifar and pdl_nom = @nom " +
                              " insert into pod_dlajnost values(@shifar, @nom, @dl_id, @broi, @nkpd)";
            cmd.Parameters.AddWithValue("@shifar", podelenie.shifar ?? "");
            cmd.Parameters.AddWithValue("@nom", nom);
            cmd.Parameters.AddWithValue("@dl_id", dl_id);
            cmd.Parameters.AddWithValue("@broi", broi);
            cmd.Parameters.AddWithValue("@nkpd", nkpd ?? "");
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "FrmPodStat::ObnoviDlajnost", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Изтриваме данните
        /// </summary>
        private void IztriiDlajnost(int nom, int dl_id)
        {
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Global.strPredprConn);
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Connection = conn;
            // After the row is deleted, every later row of the same subdivision has its number
            // reduced by one.
            cmd.CommandText = "delete from pod_dlajnost where pod_shifar = @shifar and pdl_nom = @nom " +
                              " update pod_dlajnost set pdl_nom = pdl_nom - 1 " +
                              "where pod_shifar = @shifar and pdl_nom > @nom";
            cmd.Parameters.AddWithValue("@shifar", podelenie.shifar ?? "");
            cmd.Parameters.AddWithValue("@nom", nom);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "FrmPodStat::IztriiDlajnost", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
