/*
 * Lists document types in a grid and writes each edit or deletion straight to the database. Load
 * builds the list and a BindingSource over it; cell edits call ObnoviDB, and the Delete key or
 * button calls IztriiDB before removing the row from the binding.
 */
#region

using System;
using System.Windows.Forms;
using Zaplati.ZPClasses;

#endregion

namespace Zaplati.NoiNap
{
	public partial class FrmTipDokument : Form
	{
		public FrmTipDokument()
		{
			InitializeComponent();
		}

		private void FrmTipDokument_Load( object sender, EventArgs e )
		{
			dokumenti = TipDokument.SazdaiSpisak();
			bind = new BindingSource( dokumenti, "" );
			dgvDokumenti.DataSource = bind;
			dgvDokumenti.Columns[0].DataPropertyName = "tip";
			dgvDokumenti.Columns[0].HeaderText = "Тип";
			dgvDokumenti.Columns[1].DataPropertyName = "ime";
			dgvDokumenti.Columns[1].HeaderText = "Име";
			dgvDokumenti.Columns.RemoveAt( 2 );
		}

		private void bIztrii_Click( object sender, EventArgs e )
		{
			// Types numbered below 4 cannot be deleted.
			if ( dgvDokumenti.CurrentRow.Index < 0 || dokumenti[dgvDokumenti.CurrentRow.Index].tip < 4 )
				return;
			dokumenti[dgvDokumenti.CurrentRow.Index].IztriiDB(null);
			bind.RemoveAt( dgvDokumenti.CurrentRow.Index );
		}

		private void dgvDokumenti_CellEndEdit( object sender, DataGridViewCellEventArgs e )
		{
			// A type edit passes the old type from CellBeginEdit; a name edit passes null.
			if ( e.ColumnIndex == 0 )
				dokumenti[e.RowIndex].ObnoviDB( star_tip );
			else
				dokumenti[e.RowIndex].ObnoviDB(null);
		}

		private void dgvDokumenti_CellBeginEdit( object sender, DataGridViewCellCancelEventArgs e )
		{
			// Keep the tip from before the edit, because ObnoviDB receives it when a column 0 edit
			// ends.
			if ( e.ColumnIndex == 0 )
				star_tip = dokumenti[e.RowIndex].tip;
		}

		private void dgvDokumenti_KeyUp( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Delete )
				bIztrii_Click( sender, e );
		}
	}
}
