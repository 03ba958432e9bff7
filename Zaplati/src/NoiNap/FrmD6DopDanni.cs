/*
 * Dialog that edits the extra data for declaration No. 6 before it is produced. The constructor
 * binds eight amount boxes to the decimal properties of the D6DopDanni taken from the given
 * D6Danni, and the date box to that D6Danni's dataPlastane. The Parse handlers check each edit and
 * set bGreshka, which bOK_Click reads to keep the dialog open. The zeroing checkbox unlocks the
 * payment type, date and correction controls, and the checkbox and combo handlers write their
 * state straight back into the shared D6Danni.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace Zaplati.NoiNap
{
	public partial class FrmD6DopDanni : Form
	{
		#region

		private readonly D6DopDanni csDopDanni;
		private readonly D6Danni csDanni;
		/// <summary>
		/// Result of the most recent Parse on any bound box, not of all boxes, so a later valid
		/// edit clears an earlier error.
		/// </summary>
		private bool bGreshka;

		#endregion

		/// <summary>
		///		Конструктор
		/// </summary>
		public FrmD6DopDanni( D6Danni d )
		{
			InitializeComponent();
			csDanni = d;
			csDopDanni = d.dopDanni;
			ckbKorekcii.Checked = d.korekcii;
			cbPlastane.SelectedIndex = (int)d.vidPlastane;
			eMesec.Text = d.mesec.ToString( "MM-yyyy" );
			eData.Text = d.dataPlastane.ToString( "dd-MM-yyyy" );
			// Each amount binding gets the same Format/Parse pair, so all eight boxes show two
			// decimals and share one set of checks.
			eDoo.DataBindings.Add( "Text", csDopDanni, "doo" );
			eDoo.DataBindings[0].Format += FrmD6DopDanni_FormatFloat;
			eDoo.DataBindings[0].Parse += FrmD6DopDanni_ParseFloat;
			eUpf.DataBindings.Add( "Text", csDopDanni, "upf" );
			eUpf.DataBindings[0].Format += FrmD6DopDanni_FormatFloat;
			eUpf.DataBindings[0].Parse += FrmD6DopDanni_ParseFloat;
			eDzpo.DataBindings.Add( "Text", csDopDanni, "dzpo" );
			eDzpo.DataBindings[0].Format += FrmD6DopDanni_FormatFloat;
			eDzpo.DataBindings[0].Parse += FrmD6DopDanni_ParseFloat;
			ePpf.DataBindings.Add( "Text", csDopDanni, "ppf" );
			ePpf.DataBindings[0].Format += FrmD6DopDanni_FormatFloat;
			ePpf.DataBindings[0].Parse += FrmD6DopDanni_ParseFloat;
			eZo.DataBindings.Add( "Text", csDopDanni, "zo" );
			eZo.DataBindings[0].Format += FrmD6DopDanni_FormatFloat;
			eZo.DataBindings[0].Parse += FrmD6DopDanni_ParseFloat;
			eGv.DataBindings.Add( "Text", csDopDanni, "gv" );
			eGv.DataBindings[0].Format += FrmD6DopDanni_FormatFloat;
			eGv.DataBindings[0].Parse += FrmD6DopDanni_ParseFloat;
			eDod.DataBindings.Add( "Text", csDopDanni, "dod" );
			eDod.DataBindings[0].Format += FrmD6DopDanni_FormatFloat;
			eDod.DataBindings[0].Parse += FrmD6DopDanni_ParseFloat;
			eDod2.DataBindings.Add( "Text", csDopDanni, "dod2" );
			eDod2.DataBindings[0].Format += FrmD6DopDanni_FormatFloat;
			eDod2.DataBindings[0].Parse += FrmD6DopDanni_ParseFloat;
			eData.DataBindings.Add( "Text", csDanni, "dataPlastane" );
			eData.DataBindings[0].Format += FrmD6DopDanni_FormatData;
			eData.DataBindings[0].Parse += FrmD6DopDanni_ParseData;
		}

		/// <summary>
		/// On an unparsable date, warns, refocuses the box and puts back the current dataPlastane,
		/// so the bound value stays unchanged.
		/// </summary>
		private void FrmD6DopDanni_ParseData( object sender, ConvertEventArgs e )
		{
			DateTime d;
			if ( !DateTime.TryParse( e.Value.ToString(), out d ) )
			{
				bGreshka = true;
				MessageBox.Show( this, "Некоректна стойност!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				( (Binding)sender ).Control.Focus();
				e.Value = csDanni.dataPlastane;
			}
			else
				bGreshka = false;
		}

		private void FrmD6DopDanni_FormatData( object sender, ConvertEventArgs e )
		{
			// Shows the bound date as, for example, 05.03.2014.
			e.Value = ( (DateTime)e.Value ).ToString( "dd.MM.yyyy" );
		}

		private void FrmD6DopDanni_ParseFloat( object sender, ConvertEventArgs e )
		{
			string s = e.Value.ToString();
			decimal val;
			Control ctrl = ( (Binding)sender ).Control;
			// Rejects text that is not a decimal and negative numbers; for example "-5" is refused
			// and the box reverts to the stored amount.
			if ( !decimal.TryParse( s, out val ) || val < 0 )
			{
				bGreshka = true;
				MessageBox.Show( this, "Некоректна стойност!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				ctrl.Focus();
				// The control name picks which property's current value is written back, so a
				// renamed box would lose its revert.
				switch ( ctrl.Name )
				{
					case "eDoo":
						e.Value = csDopDanni.doo;
						break;

					case "eUpf":
						e.Value = csDopDanni.upf;
						break;

					case "eDzpo":
						e.Value = csDopDanni.dzpo;
						break;

					case "ePpf":
						e.Value = csDopDanni.ppf;
						break;

					case "eZo":
						e.Value = csDopDanni.zo;
						break;

					case "eGv":
						e.Value = csDopDanni.gv;
						break;

					case "eDod":
						e.Value = csDopDanni.dod;
						break;

					case "eDod2":
						e.Value = csDopDanni.dod2;
						break;
				}
			}
			else
			{
				// With payment type ДОД, only the two tax boxes may hold a nonzero amount;
				// entering 100 in eDoo stores 0 instead.
				if ( ctrl != eDod && ctrl != eDod2 && ( cbPlastane.SelectedIndex == (int)D6VidPlastane.ДОД && val != 0 ) )
				{
					bGreshka = true;
					MessageBox.Show( this, "При вид плащане ДОД не може да има суми за осигуровки!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
					ctrl.Focus();
					e.Value = 0m;
				}
				else
				{
					bGreshka = false;
					e.Value = val;
				}
			}
		}

		private void FrmD6DopDanni_FormatFloat( object sender, ConvertEventArgs e )
		{
			// For example 3.5 is shown as "3.50".
			e.Value = ( (decimal)e.Value ).ToString( "0.00" );
		}

		/// <summary>
		///		Собственост за връщане на попълнения обект
		/// </summary>
		public D6DopDanni dopDanni
		{
			get
			{
				return csDopDanni;
			}
		}

		/// <summary>
		/// True when the user chose to zero the main data.
		/// </summary>
		public bool samoDopDanni
		{
			get
			{
				return ckbZanuli.Checked;
			}
		}

		private void bZatvori_Click( object sender, EventArgs e )
		{
			// Answering No sets DialogResult to None, which cancels the Cancel result the button
			// carries and keeps the dialog open.
			if ( MessageBox.Show( this, "Прекъсване на процедурата?", "Декларация №6", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == System.Windows.Forms.DialogResult.No )
			{
				DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
			// On confirmed close the amounts are reset before the dialog returns Cancel.
			csDopDanni.ResetSumi();
		}

		private void bOK_Click( object sender, EventArgs e )
		{
			bool bDanak = false;
			// Only with zeroing checked, a payment date after 1 January 2014 and a type other than
			// ДОД is tax forbidden.
			if ( ckbZanuli.Checked && csDanni.dataPlastane > new DateTime( 2014, 1, 1 ) && csDanni.vidPlastane != D6VidPlastane.ДОД )
			{
				if ( csDopDanni.dod > 0 || csDopDanni.dod2 > 0 )
				{
					MessageBox.Show( this, "Не може да има данък в друг вид плащане освен вид плащане ДОД!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
					bDanak = true;
				}
			}
			// None overrides the button's OK result, so the dialog stays open while an error is
			// pending.
			if ( bGreshka || bDanak )
				DialogResult = System.Windows.Forms.DialogResult.None;
		}

		private void ckbZanuli_CheckedChanged( object sender, EventArgs e )
		{
			// The chained assignment gives the three controls and csDanni.samoDopDanni the same
			// value as the checkbox.
			cbPlastane.Enabled = eData.Enabled = ckbKorekcii.Enabled = csDanni.samoDopDanni = ckbZanuli.Checked;
		}

		private void ckbKorekcii_CheckedChanged( object sender, EventArgs e )
		{
			csDanni.korekcii = ckbKorekcii.Checked;
		}

		private void cbPlastane_SelectedIndexChanged( object sender, EventArgs e )
		{
			// The combo index is cast to D6VidPlastane, so the item order must match the enum
			// order.
			csDanni.vidPlastane = (D6VidPlastane)cbPlastane.SelectedIndex;
		}
	}
}
