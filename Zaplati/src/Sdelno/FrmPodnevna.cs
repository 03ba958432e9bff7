/*
 * A report form that loads piecework earnings for a day range of the working month and shows one
 * grid row per earning. Clicking bZaredi checks both days and clears the grid, then ZarediDanni
 * runs a single query and fills rows. Each row's Tag stores the earning's zar_id. The edit and
 * delete handlers read that Tag back to build a Zarabotka. Deleting from the menu and pressing
 * Delete in the grid both go through dgvResults_UserDeletingRow. A row leaves the grid only when
 * that handler does not cancel.
 */
namespace Sdelno 
{
  #region using ...

  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Drawing;
  using System.Data.SqlClient;
  using Zaplati.ZPGlobal;

  #endregion

  /// <summary>
  /// Daily piecework earnings for the working month in Global.rabMesec, with edit and delete from
  /// the context menu.
  /// </summary>
  public class FrmPodnevna : Form
  {
    /// <summary>
    /// Connects the Zaredi button, the grid's row deletion and the two menu items to their
    /// handlers. The grid allows only single, full-row selection, so the menu handlers find at most
    /// one selected row. Enter triggers bZaredi as AcceptButton. Escape triggers bZatvori as
    /// CancelButton, and its Cancel dialog result closes the form.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new global::System.ComponentModel.Container();
      global::System.Windows.Forms.Label label3;
      global::System.Windows.Forms.Label label4;
      global::System.Windows.Forms.Label label5;
      global::System.Windows.Forms.GroupBox groupBox1;
      global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new global::System.Windows.Forms.DataGridViewCellStyle();
      global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new global::System.Windows.Forms.DataGridViewCellStyle();
      this.eZveno = new global::System.Windows.Forms.TextBox();
      this.bZaredi = new global::System.Windows.Forms.Button();
      this.eDoDen = new global::System.Windows.Forms.TextBox();
      this.eOtDen = new global::System.Windows.Forms.TextBox();
      this.bZatvori = new global::System.Windows.Forms.Button();
      this.dgvResults = new global::System.Windows.Forms.DataGridView();
      this.colData = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colSlNo = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colIme = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colOperaciq = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colBroi = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colMqrka = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colSuma = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colPorachka = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
      this.cmMenu = new global::System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuRedak = new global::System.Windows.Forms.ToolStripMenuItem();
      this.menuIztrii = new global::System.Windows.Forms.ToolStripMenuItem();
      label3 = new global::System.Windows.Forms.Label();
      label4 = new global::System.Windows.Forms.Label();
      label5 = new global::System.Windows.Forms.Label();
      groupBox1 = new global::System.Windows.Forms.GroupBox();
      groupBox1.SuspendLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this.dgvResults)).BeginInit();
      this.cmMenu.SuspendLayout();
      this.SuspendLayout();
      label3.AutoSize = true;
      label3.Location = new global::System.Drawing.Point (6, 24);
      label3.Name = "label1";
      label3.Size = new global::System.Drawing.Size (41, 13);
      label3.TabIndex = 8;
      label3.Text = "Звено:";
      label4.AutoSize = true;
      label4.Location = new global::System.Drawing.Point (169, 24);
      label4.Name = "label2";
      label4.Size = new global::System.Drawing.Size (44, 13);
      label4.TabIndex = 8;
      label4.Text = "От ден:";
      label5.AutoSize = true;
      label5.Location = new global::System.Drawing.Point (249, 24);
      label5.Name = "label3";
      label5.Size = new global::System.Drawing.Size (46, 13);
      label5.TabIndex = 8;
      label5.Text = "До ден:";
      groupBox1.Anchor = ((global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
      groupBox1.Controls.Add(label3);
      groupBox1.Controls.Add(this.eZveno);
      groupBox1.Controls.Add(this.bZaredi);
      groupBox1.Controls.Add(label4);
      groupBox1.Controls.Add(this.eDoDen);
      groupBox1.Controls.Add(label5);
      groupBox1.Controls.Add(this.eOtDen);
      groupBox1.Location = new global::System.Drawing.Point (12, 12);
      groupBox1.Name = "groupBox1";
      groupBox1.Size = new global::System.Drawing.Size (570, 48);
      groupBox1.TabIndex = 12;
      groupBox1.TabStop = false;
      this.eZveno.Location = new global::System.Drawing.Point (53, 21);
      this.eZveno.Name = "eZveno";
      this.eZveno.Size = new global::System.Drawing.Size (110, 20);
      this.eZveno.TabIndex = 0;
      this.bZaredi.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
      this.bZaredi.Location = new global::System.Drawing.Point (489, 19);
      this.bZaredi.Name = "bZaredi";
      this.bZaredi.Size = new global::System.Drawing.Size (75, 23);
      this.bZaredi.TabIndex = 10;
      this.bZaredi.Text = "Зареди";
      this.bZaredi.UseVisualStyleBackColor = true;
      this.bZaredi.Click += new global::System.EventHandler(this.bZaredi_Click);
      this.eDoDen.Location = new global::System.Drawing.Point (301, 21);
      this.eDoDen.Name = "eDoDen";
      this.eDoDen.Size = new global::System.Drawing.Size (25, 20);
      this.eDoDen.TabIndex = 2;
      this.eOtDen.Location = new global::System.Drawing.Point (216, 21);
      this.eOtDen.Name = "eOtDen";
      this.eOtDen.Size = new global::System.Drawing.Size (25, 20);
      this.eOtDen.TabIndex = 1;
      this.bZatvori.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
      this.bZatvori.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
      this.bZatvori.Location = new global::System.Drawing.Point (507, 334);
      this.bZatvori.Name = "bZatvori";
      this.bZatvori.Size = new global::System.Drawing.Size (75, 23);
      this.bZatvori.TabIndex = 11;
      this.bZatvori.Text = "Затвори";
      this.bZatvori.UseVisualStyleBackColor = true;
      this.dgvResults.AllowUserToAddRows = false;
      this.dgvResults.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
      this.dgvResults.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvResults.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
            this.colData,
            this.colSlNo,
            this.colIme,
            this.colOperaciq,
            this.colBroi,
            this.colMqrka,
            this.colSuma,
            this.colPorachka});
      this.dgvResults.ContextMenuStrip = this.cmMenu;
      this.dgvResults.Location = new global::System.Drawing.Point (12, 66);
      this.dgvResults.MultiSelect = false;
      this.dgvResults.Name = "dgvResults";
      this.dgvResults.SelectionMode = global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dgvResults.Size = new global::System.Drawing.Size (570, 262);
      this.dgvResults.TabIndex = 13;
      this.dgvResults.UserDeletingRow += new global::System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvResults_UserDeletingRow);
      this.colData.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.colData.HeaderText = "Дата";
      this.colData.Name = "colData";
      this.colData.ReadOnly = true;
      this.colData.Width = 58;
      this.colSlNo.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.colSlNo.HeaderText = "Сл. №";
      this.colSlNo.Name = "colSlNo";
      this.colSlNo.ReadOnly = true;
      this.colSlNo.Width = 62;
      this.colIme.HeaderText = "Служител";
      this.colIme.Name = "colIme";
      this.colIme.ReadOnly = true;
      this.colIme.Width = 200;
      this.colOperaciq.HeaderText = "Операция";
      this.colOperaciq.Name = "colOperaciq";
      this.colOperaciq.ReadOnly = true;
      this.colBroi.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle1.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.colBroi.DefaultCellStyle = dataGridViewCellStyle1;
      this.colBroi.HeaderText = "Количество";
      this.colBroi.Name = "colBroi";
      this.colBroi.ReadOnly = true;
      this.colBroi.Width = 91;
      this.colMqrka.HeaderText = "Мярка";
      this.colMqrka.Name = "colMqrka";
      this.colMqrka.ReadOnly = true;
      this.colSuma.AutoSizeMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      dataGridViewCellStyle2.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.colSuma.DefaultCellStyle = dataGridViewCellStyle2;
      this.colSuma.HeaderText = "Сума";
      this.colSuma.Name = "colSuma";
      this.colSuma.ReadOnly = true;
      this.colSuma.Width = 58;
      this.colPorachka.HeaderText = "Поръчка";
      this.colPorachka.Name = "colPorachka";
      this.colPorachka.ReadOnly = true;
      this.cmMenu.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.menuRedak,
            this.menuIztrii});
      this.cmMenu.Name = "cmMenu";
      this.cmMenu.Size = new global::System.Drawing.Size (153, 70);
      this.menuRedak.Name = "menuRedak";
      this.menuRedak.Size = new global::System.Drawing.Size (152, 22);
      this.menuRedak.Text = "Редактирай";
      this.menuRedak.Click += new global::System.EventHandler(this.menuRedak_Click);
      this.menuIztrii.Name = "menuIztrii";
      this.menuIztrii.Size = new global::System.Drawing.Size (152, 22);
      this.menuIztrii.Text = "Изтрий";
      this.menuIztrii.Click += new global::System.EventHandler(this.menuIztrii_Click);
      this.AcceptButton = this.bZaredi;
      this.AutoScaleDimensions = new global::System.Drawing.SizeF (6F, 13F);
      this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.bZatvori;
      this.ClientSize = new global::System.Drawing.Size (594, 369);
      this.Controls.Add(this.dgvResults);
      this.Controls.Add(groupBox1);
      this.Controls.Add(this.bZatvori);
      this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FrmPodnevna";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Подневна справка";
      groupBox1.ResumeLayout(false);
      groupBox1.PerformLayout();
      ((global::System.ComponentModel.ISupportInitialize)(this.dgvResults)).EndInit();
      this.cmMenu.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    public FrmPodnevna()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only the two day fields are checked; the team code is passed unchecked. An empty code
    /// becomes the pattern '%', which matches every non-null staff number.
    /// </summary>
    private void bZaredi_Click(object sender, EventArgs e)
    {
      int from;
      // The start day must be 1 to the number of days in the working month, e.g. 29 for February
      // 2024.
      if (eOtDen.Text == String.Empty || 
          !Int32.TryParse(eOtDen.Text, out from) || 
          from < 1 || 
          from > DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month))
      {
        MessageBox.Show(this, "Невалиден начален ден!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        // Keeps the form open after a validation error.
        DialogResult = DialogResult.None;
        eOtDen.Focus();
        return;
      }
      int to;
      // The end day may equal the start day but not precede it.
      if (eDoDen.Text == String.Empty ||
          !Int32.TryParse(eDoDen.Text, out to) || 
          to < from || 
          to > DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month))
      {
        MessageBox.Show(this, "Невалиден краен ден!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        DialogResult = DialogResult.None;
        eDoDen.Focus();
        return;
      }     
      // Cleared first so repeated loads don't append rows. If the connection fails, the grid stays
      // empty.
      dgvResults.Rows.Clear();
      ZarediDanni(eZveno.Text, from, to);
    }

    private void ZarediDanni(string zveno, int otDen, int doDen)
    {
      // The using block disposes the connection on every exit, including the early return after a
      // failed Open.
      using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
      {
        try
        {
          conn.Open();
        }
        catch (Exception ex)
        {
		      MessageBox.Show(ex.Message, "FrmPodnevna::ZarediDanni", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        
        // Paired with ResumeLayout below, so the grid is laid out once after all rows are added
        // rather than once per row.
        dgvResults.SuspendLayout();

        SqlCommand cmd = new SqlCommand ();
        cmd.Connection = conn;
        // Each operation gets the rate with the latest data_ot not after Global.rabMesec. Each
        // earning is joined to the employee's latest record whose k_data_promqna falls between
        // Global.rabMesec and the earning date, and only staff numbers that start with the team
        // code are kept. Dates go in as MM-dd-yyyy text.
        cmd.CommandText = String.Format (
                            "select zar_id, zar_data_ot, k_slno, k_ime, op_kod, op_operaciq, " + 
                            "       zar_broi, op_mqrka, zar_suma, zar_flagove, razcenka, porachka_nomer " + 
                            "from sdelno_zarabotki sz " + 
                            "   inner join kadri k on sz.kad_id = k.kad_id " + 
                            "   inner join (" + 
                            "        select so.op_id, op_kod, op_operaciq, razcenka, op_norma, op_mqrka, vop_id, sr.data_ot " + 
                            "        from sdelno_operacii so " + 
                            "             inner join sdelno_razcenki sr on sr.op_id = so.op_id " + 
                            "        where sr.data_ot in ( " + 
                            "             select  max(data_ot) " + 
                            "             from sdelno_razcenki " + 
                            "             where op_id = so.op_id and data_ot <= '{0}')" + 
                            "  ) as tbl on sz.op_id = tbl.op_id " + 
                            "  left join sdelno_porachki sp on sz.porachka_id = sp.porachka_id " + 
                            "where zar_data_ot between '{1}' and '{2}' " + 
                            "      and k_data_promqna = (select max(k_data_promqna) from kadri where kad_id = k.kad_id and k_data_promqna between '{0}' and zar_data_ot) " + 
                            "      and k_slno like @zveno + '%' " + 
                            "order by zar_data_ot, k.kad_id", 
          Global.rabMesec.ToString ("MM-dd-yyyy"),
          new DateTime (Global.rabMesec.Year, Global.rabMesec.Month, otDen).ToString ("MM-dd-yyyy"),
          new DateTime (Global.rabMesec.Year, Global.rabMesec.Month, doDen).ToString ("MM-dd-yyyy")
        );
        // Only the team code is a SQL parameter, so the % wildcard is appended in SQL and the
        // code's own text cannot change the query. The three dates are written into the command
        // text by String.Format, and {0} is used twice.
        cmd.Parameters.AddWithValue("@zveno", zveno);
        SqlDataReader dr = cmd.ExecuteReader ();
        decimal dcStojnost;
        decimal dcBroi;
        int rowIdx;
        while (dr.Read ())
        {
          dcStojnost = 0;
          // These unboxing casts need exact column types: decimal for quantity, amount and rate,
          // smallint for flags, bigint for zar_id, and datetime for the date. A different type or
          // a NULL throws InvalidCastException.
          dcBroi = (decimal)dr["zar_broi"];
          // Flag bit 1 set means the stored amount is used as is. Otherwise the amount is quantity
          // times the rate, rounded half away from zero: 12.5 × 0.333 = 4.1625 → 4.16, and 0.125 →
          // 0.13.
          if (((short)dr["zar_flagove"] & 1) > 0)
          {
            dcStojnost = Math.Round((decimal)dr["zar_suma"], 2, MidpointRounding.AwayFromZero);
          }
          else
          {
            dcStojnost = Math.Round (dcBroi * (decimal)dr["razcenka"], 2, MidpointRounding.AwayFromZero);
          }
          // Values must stay in the same order as the grid columns.
          rowIdx = dgvResults.Rows.Add (
                     new object[] {
                       ((DateTime)dr["zar_data_ot"]).ToString("dd-MM-yyyy"),
                       dr["k_slno"],
                       dr["k_ime"],
                       String.Format ("{0,3}. {1}", dr["op_kod"], dr["op_operaciq"]),
                       dcBroi,
                       dr["op_mqrka"],
                       dcStojnost.ToString ("0.00"),
                       dr["porachka_nomer"],
                     }
                   );
          // The tag holds zar_id as a long. Edit and delete read it back with a (long) cast.
          dgvResults.Rows[rowIdx].Tag = (long)dr["zar_id"];
        }

        // Passing true runs the layout that was held back while rows were added.
        dgvResults.ResumeLayout (true);
      }
    }

    /// <summary>
    /// Returns when no row is selected. Otherwise it treats the menu command like a Delete key
    /// press on the selected row.
    /// </summary>
    private void menuIztrii_Click(object sender, EventArgs e)
    {
      if (dgvResults.SelectedRows.Count != 1)
      {
        return;
      }
      // Reuses the grid's deletion handler, so the menu and the Delete key both confirm and delete
      // in the database the same way. Rows.Remove does not raise UserDeletingRow again.
      DataGridViewRowCancelEventArgs iArg = new DataGridViewRowCancelEventArgs(dgvResults.SelectedRows[0]);
      dgvResults_UserDeletingRow(dgvResults, iArg);
      if (!iArg.Cancel)
      {
        // Runs only after the database delete succeeded, so the grid and the table stay in step.
        dgvResults.Rows.Remove(dgvResults.SelectedRows[0]);
      }
    }

    /// <summary>
    /// The grid calls this when the user presses Delete on a row. The menu handler also calls it
    /// directly. Setting e.Cancel keeps the row in the grid, whether the user answered No or the
    /// delete did not go through.
    /// </summary>
    private void dgvResults_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
    {
      if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете заработката?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
      {
        e.Cancel = true;
        return;
      }
      // Every row has a long Tag, because rows come only from ZarediDanni and AllowUserToAddRows
      // is false. So this cast does not meet an empty new-row placeholder.
      Zarabotka zZarabotka = new Zarabotka((long)e.Row.Tag);
      // An ID of -1 or a failed database delete cancels the removal, so the row stays visible.
      if (zZarabotka.ID == -1 || !zZarabotka.IztriiDB ())
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Builds a Zarabotka from the row's zar_id and edits it in a modal dialog. The row is
    /// refreshed from that same object afterwards, so no new query runs.
    /// </summary>
    private void menuRedak_Click(object sender, EventArgs e)
    {
      if (dgvResults.SelectedRows.Count != 1)
      {
        return;
      }
      DataGridViewRow dgvSelectedRow = dgvResults.SelectedRows[0];
      Zarabotka iZarabotka = new Zarabotka((long)dgvSelectedRow.Tag);
      // Only an OK result updates the row; any other result leaves it as loaded.
      if (new FrmRedakZarabotka(iZarabotka).ShowDialog(this) != DialogResult.OK)
      {
        return;
      }
      // The indices follow the column order Data, SlNo, Ime, Operaciq, Broi, Mqrka, Suma,
      // Porachka. The staff number, name and order cells are not refreshed.
      dgvSelectedRow.Cells[0].Value = iZarabotka.dataOt.ToString("dd-MM-yyyy");
      dgvSelectedRow.Cells[3].Value = iZarabotka.operaciq.ToString();
      dgvSelectedRow.Cells[4].Value = iZarabotka.broi.ToString("0.00");
      dgvSelectedRow.Cells[5].Value = iZarabotka.operaciq.mqrka;
      dgvSelectedRow.Cells[6].Value = iZarabotka.smetnataSuma.ToString("0.00");
    }

    #region Dispose

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose (bool disposing)
    {
      // components owns cmMenu, because the menu was created with this container. Disposing the
      // container therefore disposes the context menu.
      if (disposing && (components != null)) {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

   #endregion
   
    #region GD Variables
    /// <summary>
    /// Container created in InitializeComponent and passed to the ContextMenuStrip constructor;
    /// Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private global::System.Windows.Forms.Button bZatvori;
    private global::System.Windows.Forms.Button bZaredi;
    private global::System.Windows.Forms.TextBox eZveno;
    private global::System.Windows.Forms.TextBox eOtDen;
    private global::System.Windows.Forms.TextBox eDoDen;
    private global::System.Windows.Forms.DataGridView dgvResults;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn colData;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn colSlNo;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn colIme;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn colOperaciq;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn colBroi;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn colMqrka;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn colSuma;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn colPorachka;
    private global::System.Windows.Forms.ContextMenuStrip cmMenu;
    private global::System.Windows.Forms.ToolStripMenuItem menuRedak;
    private global::System.Windows.Forms.ToolStripMenuItem menuIztrii;
    #endregion
  }
}
