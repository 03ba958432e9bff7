/*
 * Keeps a list of division code and name pairs. The list box is filled from Podelenie on load, and
 * each row holds the code padded to 14 columns followed by the name. Selecting a row copies both
 * parts into two text boxes built in the constructor. Saving goes through DobaviDB and then
 * replaces or adds the row with that code. Deleting goes through IztriiDB from one handler, which
 * the Delete key, the context menu and the button all reach. Another button opens FrmPodStat for
 * the selected row.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPClasses;

namespace Zaplati {
	/// <summary>
	/// Поддръжка на наименованията на поделенията.
	/// </summary>
	public partial class FrmPodeleniq : Form
	{
		private TextBox eIme;
		private TextBox eKod;
		private System.ComponentModel.IContainer components;
		private ListBox lstPod;
		private Button bZatvori;
		private ContextMenuStrip popMenu;
		private ToolStripMenuItem menuIztrii;
		private Button bZapazi;
		private Panel pPod;
		private Button bIztrii;
		private HelpProvider hlpPodeleniq;
		private Button bHelp;
		private Button bStat;
		
	    /// <summary>
	    /// The two text boxes are created here, not in InitializeComponent. eIme starts where eKod
	    /// ends, so together they span the list width. MaxLength 12 keeps a code shorter than the
	    /// 14-column pad.
	    /// </summary>
	    public FrmPodeleniq()
		{
			InitializeComponent();
			eKod=new TextBox();
			eKod.Size=new System.Drawing.Size(100,15);
			eKod.Parent=pPod;
			eKod.Location=new System.Drawing.Point(lstPod.Left,21);
			eKod.MaxLength=12;
			eKod.Visible=true;
			eKod.TabIndex=10;
			eKod.KeyPress+=new KeyPressEventHandler(eIme_KeyPress);
			eIme=new TextBox();
			eIme.Size=new System.Drawing.Size(lstPod.Width-eKod.Width,15);
			eIme.Parent=pPod;
			eIme.Location=new System.Drawing.Point(lstPod.Left+eKod.Width,21);
			eIme.MaxLength=120;
			eIme.Visible=true;
			eIme.TabIndex=11;
			eIme.KeyPress+=new KeyPressEventHandler(eIme_KeyPress);
		}

		private void FrmPodeleniq_Load(object sender,EventArgs e)
		{
			Podelenie.PopalniSpisak(lstPod.Items,false);
		}
		private void lstPod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lstPod.SelectedIndex==-1) {
				eKod.Text="";
				eIme.Text="";
				return;
			}
			// The code is the text before the first space and the name is everything from column
			// 14, so "A1" padded to 14 and followed by "Sales" gives "A1" and "Sales". This split
			// only holds for codes without spaces.
			eKod.Text=lstPod.Items[lstPod.SelectedIndex].ToString().Remove(lstPod.Items[lstPod.SelectedIndex].ToString().IndexOf(' '));
			eIme.Text=lstPod.Items[lstPod.SelectedIndex].ToString().Substring(14);
		}
		private void eIme_KeyPress(object sender,KeyPressEventArgs e)
		{
			// Both boxes share this handler: Enter saves and moves focus back to the list, and Esc
			// (27) only moves focus back.
			if(e.KeyChar=='\r') {
				e.Handled=true;
				bZapazi_Click(sender,e);
				lstPod.Focus();
			}
			if(e.KeyChar==27) {
				e.Handled=true;
				lstPod.Focus();
			}
		}
		private void lstPod_KeyUp(object sender,KeyEventArgs e)
		{
			if(lstPod.SelectedIndex==-1) {
				return;
			}
			if(e.KeyCode==Keys.Delete) {
				string item=lstPod.Items[lstPod.SelectedIndex].ToString();
				int prbInd=item.IndexOf(' ');
				// The row leaves the list only when IztriiDB returns true.
				if(new Podelenie(item.Remove(prbInd),item.Substring(prbInd).Trim()).IztriiDB(null)) {
					lstPod.Items.RemoveAt(lstPod.SelectedIndex);
				}
			}
		}

		private void menuIztrii_Click(object sender, System.EventArgs e)
		{
			// A synthetic Delete key event sends the menu item and the button down the same delete
			// path.
			lstPod_KeyUp(sender,new KeyEventArgs(Keys.Delete));
		}
		
		private void lstPod_MouseDown(object sender, MouseEventArgs e)
		{
			// Selects the item under the pointer before the context menu opens, so Delete acts on
			// it; an empty area gives NoMatches, taken as -1, which clears the selection.
			int idx = lstPod.IndexFromPoint(e.Location);
			lstPod.SelectedIndex = idx == ListBox.NoMatches ? -1 : idx;
		}

		private void bZatvori_Click(object sender, System.EventArgs e)
		{
			eIme.Dispose();
			eKod.Dispose();
			this.Close();
		}

		private void bZapazi_Click(object sender, System.EventArgs e)
		{
			Podelenie podelenie=new Podelenie(eKod.Text,eIme.Text);
			if(podelenie.DobaviDB(null)) {
				// FindString matches the padded code as a prefix, so an existing row with that
				// code is overwritten instead of added twice.
				int ix=lstPod.FindString(String.Format("{0,-14}",eKod.Text));
				if(ix==-1) {
					lstPod.Items.Add(String.Format("{0,-14}{1}",eKod.Text,eIme.Text));
				} else {
					lstPod.Items[ix]=String.Format("{0,-14}{1}",eKod.Text,eIme.Text);
				}
			}
		}

		private void bStat_Click(object sender,EventArgs e)
		{
			if(lstPod.SelectedIndex!=-1) {
				string item=lstPod.Items[lstPod.SelectedIndex].ToString();
				int prbInd=item.IndexOf(' ');
				FrmPodStat frmPodStat=new FrmPodStat(item.Remove(prbInd),item.Substring(prbInd).Trim());
				frmPodStat.ShowDialog(this);
			}
		}

		private void bHelp_Click(object sender,EventArgs e)
		{
			Help.ShowHelp(this,hlpPodeleniq.HelpNamespace,HelpNavigator.TopicId,"805");
		}
	}
}
