/*
 * A search dialog for picking one record from a month's data, either by name in the list box or by
 * the values shown in three combo boxes. InitTyrseneCollection builds four kadriTyrseneCollection
 * instances from the same month, sorts each by its own key and binds them to the list and the
 * three combos. Every selection or text handler moves the other three views to the same record,
 * found with IndexOf or FindStringExact. While a handler does this, it raises the shared block
 * flags so the events it triggers return at once. Confirming a row stores its kadID for newKadID
 * and remembers the list index in a static field.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// Summary description for FrmTyrsene.
	/// </summary>
	public partial class FrmTyrsene : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns the binding sources created in InitializeComponent and is disposed with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bFind;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.BindingSource lbNamesBS;
		private System.Windows.Forms.ListBox lbNames;
		private System.Windows.Forms.BindingSource cbEgnBS;
		private System.Windows.Forms.BindingSource cbSlNoBS;
		private System.Windows.Forms.ComboBox cbEgn;
		private System.Windows.Forms.ComboBox cbSlNo;
		private System.Windows.Forms.RadioButton rbFamilyname;
		private System.Windows.Forms.RadioButton rbSurname;
		private System.Windows.Forms.RadioButton rbName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox eFind;
		private System.Windows.Forms.ComboBox cbProekt;
		private System.Windows.Forms.BindingSource cbProektBS;
		/// <summary>
		/// Stays -1 until Find or a double-click confirms a row; callers read it through newKadID
		/// after the dialog closes with OK.
		/// </summary>
		private int iNewKadID;
		/// <summary>
		/// Name-sorted source for the list box; the three fields below hold the same data sorted by
		/// slNo, proekt and EGN.
		/// </summary>
		private kadriTyrseneCollection lbNameDS;
		private kadriTyrseneCollection cbSlNoDS;
		private kadriTyrseneCollection cbProektDS;
		private kadriTyrseneCollection cbEgnDS;
		/// <summary>
		/// Static, so the last confirmed index carries over to the next instance of the dialog and
		/// is restored in Load; it starts at 0.
		/// </summary>
		private static int izbranLBIx;
		/// <summary>
		/// While one of these four flags is true, the matching handler returns at once. This stops
		/// a programmatic change from echoing back through the other controls' events.
		/// </summary>
		private bool blockLbNamesSelIxChannged;
		private bool blockCbEgnBSPosChanged;
		private bool blockCbSlNoBSPosChanged;
		private bool blockCbProektBSPosChanged;

		public FrmTyrsene()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			iNewKadID = -1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Properties

		/// <summary>
		/// Храни избран ред от Списъка с имена.
		/// </summary>
		public int newKadID
		{
			get
			{
				return iNewKadID;
			}
		}
		#endregion

		#region Form event functions

		/// <summary>
		/// Rebuilds the collections when their count no longer matches Global.kadList. It then
		/// restores the last confirmed row, or disables Find when the list is empty.
		/// </summary>
		private void FrmTyrsene_Load(object sender, System.EventArgs e)
		{

			//Initialize Unknown data
			if (Global.kadList.Count != cbSlNoDS.Count)
				InitTyrseneCollection(Global.rabMesec);

			// Clearing the box before restoring the index means any selection cleared by
			// eFind_TextChanged is reset before the saved index is applied.
			eFind.Text = "";
			if (lbNames.Items.Count > 0)
			{
				// The saved index can point past the end if the list has shrunk since it was
				// stored, so it is applied only when it is still in range.
				if (izbranLBIx < lbNames.Items.Count)
				{
					lbNames.SelectedIndex = izbranLBIx;
					lbNames.TopIndex = izbranLBIx;
				}			
			}
			else 
			{
				cbSlNo.Items.Clear();
				cbEgn.Items.Clear();
				cbProekt.Items.Clear();
				bFind.Enabled = false;
			}
			// Focuses the search box with its text selected, so the first keystroke replaces it.
			this.ActiveControl = eFind;
			eFind.SelectAll();
		}
		#endregion	

		/// <summary>
		/// Инициализира съдържанието на LookUp Colections.
		/// </summary>
		public void InitTyrseneCollection(DateTime mesec)
		{

			// The three lookup collections are constructed from this one, so all four depend on
			// the month passed in here.
			lbNameDS = new kadriTyrseneCollection(mesec);
			
			cbSlNoDS = new kadriTyrseneCollection(lbNameDS);
			cbProektDS =  new kadriTyrseneCollection(lbNameDS);
			cbEgnDS = new kadriTyrseneCollection(lbNameDS);

			#region Подреждане по начина, преди е било извикан списъка.

			//по начин за подредбата по подразбиране
			if (Global.usrSettings.tyrsenePodrejdane == 1)
				lbNameDS.SortPoPrezime();
			else if (Global.usrSettings.tyrsenePodrejdane == 2)
				lbNameDS.SortPoFamilia();
			else
				lbNameDS.SortPoIme();

			// The lookup collections always keep their own fixed order; only the name list follows
			// the user's sort choice.
			cbSlNoDS.SortPoSlNo();
			cbProektDS.SortPoProekt();
			cbEgnDS.SortPoEgn();
			#endregion

			// Setting Checked raises the radio handlers, which sort lbNameDS again and write the
			// same sort code back. ValueMember matches DisplayMember, so SelectedValue returns the
			// shown text.
			if (Global.usrSettings.tyrsenePodrejdane == 1)
			{
				rbSurname.Checked = true;
				lbNames.DisplayMember = "poPrezime";
				lbNames.ValueMember = "poPrezime";
			}
			else if (Global.usrSettings.tyrsenePodrejdane == 2)
			{
				rbFamilyname.Checked = true;
				lbNames.DisplayMember = "poFamilia";
				lbNames.ValueMember = "poFamilia";
			}
			else
			{
				rbName.Checked = true;
				lbNames.DisplayMember = "poMalkoIme";
				lbNames.ValueMember = "poMalkoIme";
			}

			// Binding is done last, so each control is filled from a collection that has already
			// been sorted.
			lbNamesBS.DataSource = lbNameDS;
			cbSlNoBS.DataSource = cbSlNoDS;
			cbProektBS.DataSource = cbProektDS;
			cbEgnBS.DataSource = cbEgnDS;
		}

		#region RadioButtons Checked changed
		/// <summary>
		/// The setting is written before the Checked test, so it also changes while this button is
		/// being unchecked. Only the button that became checked sorts the list and switches the
		/// displayed text.
		/// </summary>
		private void rbName_CheckedChanged(object sender, System.EventArgs e)
		{
			Global.usrSettings.tyrsenePodrejdane = 0;
			if (rbName.Checked == true)
			{	
				lbNameDS.SortPoIme();
				lbNames.DisplayMember = "poMalkoIme";
			}
		}
		private void rbSurname_CheckedChanged(object sender, System.EventArgs e)
		{
			Global.usrSettings.tyrsenePodrejdane = 1;
			if (rbSurname.Checked == true)
			{
				lbNameDS.SortPoPrezime();
				lbNames.DisplayMember = "poPrezime";
			}
		}
		private void rbFamilyname_CheckedChanged(object sender, System.EventArgs e)
		{
			Global.usrSettings.tyrsenePodrejdane = 2;
			if (rbFamilyname.Checked == true)
			{
				lbNameDS.SortPoFamilia();
				lbNames.DisplayMember = "poFamilia";
			}
		}
		#endregion

		#region Button Find and List Click
		/// <summary>
		/// Reached by the button or by Enter, since bFind is the AcceptButton. Setting DialogResult
		/// closes the modal dialog.
		/// </summary>
		private void bFind_Click(object sender, System.EventArgs e)
		{
			if (lbNames.SelectedIndex < 0)
			{
                MessageBox.Show("Няма избран кадър!", "Търсене...", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}

			// Reads kadID through the binding source's Current item, which follows the list box
			// selection.
			iNewKadID = ((kadriTyrsene)lbNamesBS.Current).kadID;
			izbranLBIx = lbNames.SelectedIndex;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Same confirmation path as bFind_Click.
		/// </summary>
		private void lbNames_DoubleClick(object sender, System.EventArgs e)
		{
			if (lbNames.SelectedIndex < 0)
			{
                MessageBox.Show("Няма избран кадър!", "Търсене...", MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}

			iNewKadID = ((kadriTyrsene)lbNamesBS.Current).kadID;
			izbranLBIx = lbNames.SelectedIndex;
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region Listbox SelectedIndexChanged
		/// <summary>
		/// Moves the three combo sources to the list's current record, which sits at a different
		/// index in each differently sorted collection.
		/// </summary>
		private void lbNames_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.blockLbNamesSelIxChannged == true)
				return;

			this.blockCbEgnBSPosChanged = true;
			this.blockCbSlNoBSPosChanged = true;
			this.blockCbProektBSPosChanged = true;
			this.blockLbNamesSelIxChannged = true;
			if (lbNames.SelectedIndex < 0 ) 
			{
				cbEgn.SelectedIndex = -1;
				cbSlNo.SelectedIndex = -1;
				cbProekt.SelectedIndex = -1;
			}
			else
			{
				cbEgnBS.Position = 0;
				// IndexOf finds the list's current item in this collection's own order.
				cbEgnBS.Position = cbEgnBS.IndexOf(lbNamesBS.Current);

				cbSlNoBS.Position = 0;
				cbSlNoBS.Position = cbSlNoBS.IndexOf(lbNamesBS.Current);

				cbProektBS.Position = 0;
				cbProektBS.Position = cbProektBS.IndexOf(lbNamesBS.Current);

				// The list flag is still set, so the eFind_TextChanged raised here returns without
				// searching again.
				eFind.Text = lbNames.SelectedValue.ToString();
			}
			this.blockLbNamesSelIxChannged = false;
			this.blockCbEgnBSPosChanged = false;
			this.blockCbSlNoBSPosChanged = false;
			this.blockCbProektBSPosChanged = false;
		}
		#endregion

		#region Coption Position Changed

		/// <summary>
		/// Mirrors an EGN combo change onto the list and the other two combos, using the EGN
		/// source's current item as the key.
		/// </summary>
		private void cbEgnBS_PositionChanged(object sender, System.EventArgs e)
		{
			if (this.blockCbEgnBSPosChanged == true)
				return;

			this.blockLbNamesSelIxChannged = true;
			this.blockCbSlNoBSPosChanged = true;
			this.blockCbProektBSPosChanged = true;
			if (cbEgn.SelectedIndex < 0 ) 
			{
				lbNames.SelectedIndex = -1;
				cbSlNo.SelectedIndex = -1;
				cbProekt.SelectedIndex = -1;
			}
			else
			{
				lbNamesBS.Position = lbNamesBS.IndexOf(cbEgnBS.Current);
				cbSlNoBS.Position = cbSlNoBS.IndexOf(cbEgnBS.Current);
				cbProektBS.Position = cbProektBS.IndexOf(cbEgnBS.Current);
			}
			this.blockLbNamesSelIxChannged = false;
			this.blockCbSlNoBSPosChanged = false;
			this.blockCbProektBSPosChanged = false;
		}

		/// <summary>
		/// Mirrors a slNo combo change onto the list and the EGN and proekt combos.
		/// </summary>
		private void cbSlNoBS_PositionChanged(object sender, System.EventArgs e)
		{
			if (this.blockCbSlNoBSPosChanged == true)
				return;

			this.blockLbNamesSelIxChannged = true;
			this.blockCbEgnBSPosChanged = true;
			this.blockCbProektBSPosChanged = true;
			if (cbSlNo.SelectedIndex < 0 ) 
			{
				lbNames.SelectedIndex = -1;
				cbEgn.SelectedIndex = -1;
				cbProekt.SelectedIndex = -1;
			}
			else
			{
				lbNamesBS.Position = lbNamesBS.IndexOf(cbSlNoBS.Current);
				cbEgnBS.Position = cbEgnBS.IndexOf(cbSlNoBS.Current);
				cbProektBS.Position = cbProektBS.IndexOf(cbSlNoBS.Current);
			}
			this.blockLbNamesSelIxChannged = false;
			this.blockCbEgnBSPosChanged = false;
			this.blockCbProektBSPosChanged = false;
		}

		/// <summary>
		/// Mirrors a proekt combo change onto the list and the EGN and slNo combos.
		/// </summary>
		private void cbProektBS_PositionChanged(object sender, System.EventArgs e)
		{
			if (this.blockCbProektBSPosChanged == true)
				return;

			this.blockCbEgnBSPosChanged = true;
			this.blockCbSlNoBSPosChanged = true;
			this.blockLbNamesSelIxChannged = true;
			if (cbProekt.SelectedIndex < 0 ) 
			{
				lbNames.SelectedIndex = -1;
				cbEgn.SelectedIndex = -1;
				cbSlNo.SelectedIndex = -1;
			}
			else
			{
				lbNamesBS.Position = lbNamesBS.IndexOf(cbProektBS.Current);
				cbEgnBS.Position = cbEgnBS.IndexOf(cbProektBS.Current);
				cbSlNoBS.Position = cbSlNoBS.IndexOf(cbProektBS.Current);
			}
			this.blockCbEgnBSPosChanged = false;
			this.blockCbSlNoBSPosChanged = false;
			this.blockLbNamesSelIxChannged = false;
		}
		#endregion

		#region Text Fields Changed Functions

		/// <summary>
		/// Runs an incremental search: FindString selects the first item whose displayed text
		/// starts with the typed text, ignoring case. For example, typing "ab" selects the first
		/// row beginning with "ab" or "AB". The combos are then aligned to that row.
		/// </summary>
		private void eFind_TextChanged(object sender, System.EventArgs e)
		{
			if(lbNames.Items.Count < 1 || this.blockLbNamesSelIxChannged == true)
				return;

			this.blockLbNamesSelIxChannged = true;
			this.blockCbEgnBSPosChanged = true;
			this.blockCbSlNoBSPosChanged = true;
			this.blockCbProektBSPosChanged = true;

			if (eFind.Text == "")
			{
				lbNames.SelectedIndex = -1;
				cbEgn.SelectedIndex = -1;
				cbSlNo.SelectedIndex = -1;
				cbProekt.SelectedIndex = -1;
			}
			else
			{
				lbNames.SelectedIndex = lbNames.FindString(eFind.Text);

				if (lbNames.SelectedIndex > -1)
				{
					cbEgnBS.Position = cbEgnBS.IndexOf(lbNamesBS.Current);
					cbSlNoBS.Position = cbSlNoBS.IndexOf(lbNamesBS.Current);
					cbProektBS.Position = cbProektBS.IndexOf(lbNamesBS.Current);
				}
				else
				{
					cbEgn.SelectedIndex = -1;
					cbSlNo.SelectedIndex = -1;
					cbProekt.SelectedIndex = -1;
				}
			}
			// Scrolls so the selected row is shown at the top of the list.
			lbNames.TopIndex = lbNames.SelectedIndex;

			this.blockCbSlNoBSPosChanged = false;
			this.blockCbEgnBSPosChanged = false;
			this.blockLbNamesSelIxChannged = false;
			this.blockCbProektBSPosChanged = false;
		}

		/// <summary>
		/// Lets Up and Down step through the list while typing. With 5 items and no selection (-1),
		/// Down selects 0. At index 4, Down does nothing, and Up does nothing while the index is 0
		/// or -1.
		/// </summary>
		private void eFind_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Down && lbNames.SelectedIndex < lbNames.Items.Count - 1)
			{
				lbNames.Select();
				lbNames.SelectedIndex = lbNames.SelectedIndex + 1;
			}

			if (e.KeyCode == System.Windows.Forms.Keys.Up && lbNames.SelectedIndex > 0)
			{
				lbNames.Select();
				lbNames.SelectedIndex = lbNames.SelectedIndex - 1;
			}

		}

		/// <summary>
		/// Prefix-matches the EGN text, takes the matched item and selects the same record
		/// elsewhere by exact text. The list is searched by the name form of the checked radio
		/// button, so of two rows with identical display text the first is chosen. Empty or
		/// unmatched text clears the other views and eFind.
		/// </summary>
		private void cbEgn_TextChanged(object sender, System.EventArgs e)
		{
			if (this.blockCbEgnBSPosChanged == true)
				return;

			int i;
			i = cbEgn.FindString(cbEgn.Text);
			if (i == -1 || cbEgn.Text == "")
			{
				lbNames.SelectedIndex = -1;
				cbSlNo.SelectedIndex = -1;
				cbProekt.SelectedIndex = -1;
				eFind.Text = "";
				return;
			}

			this.blockCbSlNoBSPosChanged = true;
			this.blockLbNamesSelIxChannged = true;
			this.blockCbProektBSPosChanged = true;

			kadriTyrsene kt = (kadriTyrsene) cbEgn.Items[i];
			cbSlNo.SelectedIndex = cbSlNo.FindStringExact(kt.slNo);
			cbProekt.SelectedIndex = cbProekt.FindStringExact(kt.proekt);

			if (rbFamilyname.Checked)
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poFamilia);
				eFind.Text= kt.poFamilia;
			}
			else if (rbSurname.Checked)
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poPrezime);
				eFind.Text = kt.poPrezime;
			}
			else
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poMalkoIme);
				eFind.Text = kt.poMalkoIme;
			}

			this.blockLbNamesSelIxChannged = false;
			this.blockCbSlNoBSPosChanged = false;
			this.blockCbProektBSPosChanged = false;
		}

		/// <summary>
		/// Same as cbEgn_TextChanged but keyed on slNo; the matched item's EGN and proekt pick the
		/// other combos.
		/// </summary>
		private void cbSlNo_TextChanged(object sender, System.EventArgs e)
		{
			if (this.blockCbSlNoBSPosChanged == true)
				return;

			int i;
			i = cbSlNo.FindString(cbSlNo.Text);
			if (i == -1 || cbSlNo.Text == "")
			{
				lbNames.SelectedIndex = -1;
				cbEgn.SelectedIndex = -1;
				cbProekt.SelectedIndex = -1;
				eFind.Text = "";
				return;
			}
			this.blockLbNamesSelIxChannged = true;
			this.blockCbEgnBSPosChanged = true;
			this.blockCbProektBSPosChanged = true;

			kadriTyrsene kt = (kadriTyrsene) cbSlNo.Items[i];
			cbEgn.SelectedIndex = cbEgn.FindStringExact(kt.EGN);
			cbProekt.SelectedIndex = cbProekt.FindStringExact(kt.proekt);
			if (rbFamilyname.Checked)
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poFamilia);
				eFind.Text= kt.poFamilia;
			}
			else if (rbSurname.Checked)
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poPrezime);
				eFind.Text = kt.poPrezime;
			}
			else
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poMalkoIme);
				eFind.Text = kt.poMalkoIme;
			}
			this.blockCbEgnBSPosChanged = false;
			this.blockLbNamesSelIxChannged = false;
			this.blockCbProektBSPosChanged = false;
		}

		/// <summary>
		/// Same pattern keyed on proekt; because proekt values can repeat, the first prefix match
		/// decides which record is selected.
		/// </summary>
		private void cbProekt_TextChanged(object sender, System.EventArgs e)
		{
			if (this.blockCbProektBSPosChanged == true)
				return;

			int i;
			i = cbProekt.FindString(cbProekt.Text);
			if (i == -1 || cbProekt.Text == "")
			{
				lbNames.SelectedIndex = -1;
				cbEgn.SelectedIndex = -1;
				cbSlNo.SelectedIndex = -1;
				eFind.Text = "";
				return;
			}
			this.blockLbNamesSelIxChannged = true;
			this.blockCbEgnBSPosChanged = true;
			this.blockCbSlNoBSPosChanged = true;

			kadriTyrsene kt = (kadriTyrsene) cbProekt.Items[i];
			cbEgn.SelectedIndex = cbEgn.FindStringExact(kt.EGN);
			cbSlNo.SelectedIndex = cbSlNo.FindStringExact(kt.slNo);
			if (rbFamilyname.Checked)
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poFamilia);
				eFind.Text= kt.poFamilia;
			}
			else if (rbSurname.Checked)
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poPrezime);
				eFind.Text = kt.poPrezime;
			}
			else
			{
				lbNames.SelectedIndex = lbNames.FindStringExact(kt.poMalkoIme);
				eFind.Text = kt.poMalkoIme;
			}
			this.blockCbSlNoBSPosChanged = false;
			this.blockCbEgnBSPosChanged = false;
			this.blockLbNamesSelIxChannged = false;
		}
		#endregion
	}
}
