/*
 * Edits the "nkpd" or "nkid" code list for the working year Global.rabMesec.Year, showing each
 * entry in a sorted list box as the code padded to 10 characters followed by the name. The
 * constructor adds a code box and a name box; Save writes an entry through Nkpd or Nkid and then
 * updates or adds its row, while delete, delete-all and both imports go through the entry classes
 * or NKBase before the list is changed or rebuilt. Searching shares state: sZaTarsene holds the
 * text sought and tarseneIx the row to start from. Both are fed by keys typed in the list, by the
 * context-menu search box and by edits to the name box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
	public partial class FrmNKpdNKid : Form
	{
		/// <summary>
		/// Expected to be "nkpd" or "nkid"; it picks the code length (8 or 4), the title and the
		/// entry class. Any other value leaves eKod's MaxLength unset and makes Save use Nkid.
		/// </summary>
		private string sTip;
		private TextBox eIme;
		private TextBox eKod;
		private string sZaTarsene;
		/// <summary>
		/// Row where the next search starts; the Enter and timer handlers move it on and wrap it to
		/// 0 after the last row.
		/// </summary>
		private int tarseneIx;

		public FrmNKpdNKid(string tip)
		{
			this.InitializeComponent();
			// eKod sits at the list's left edge and eIme takes the rest of the list's width, so
			// the two boxes line up above the code and name columns of the rows.
			this.eKod = new TextBox();
			this.eKod.Size = new Size(70,15);
			this.eKod.Parent = pNK;
			this.eKod.Location = new Point(this.lstNK.Left, 21);
			if (tip == "nkpd") 
			{
				this.eKod.MaxLength = 8;
			}
			else if (tip == "nkid") 
			{
				this.eKod.MaxLength = 4;
			}
			this.eKod.Visible = true;
			this.eKod.TabIndex = 1;
			// Both boxes share eIme_KeyPress, so Enter searches and Escape returns focus to the
			// list from either of them.
			this.eKod.KeyPress +=new KeyPressEventHandler(eIme_KeyPress);
			this.eIme = new TextBox();
			this.eIme.Size = new Size(this.lstNK.Width - this.eKod.Width, 15);
			this.eIme.Parent = pNK;
			this.eIme.Location = new Point(this.lstNK.Left + this.eKod.Width, 21);
			this.eIme.MaxLength = 100;
			this.eIme.Visible = true;
			this.eIme.TabIndex = 2;
			this.eIme.KeyPress +=new KeyPressEventHandler(eIme_KeyPress);
			this.eIme.TextChanged +=new EventHandler(eIme_TextChanged);

			this.sTip = tip;
			if (this.sTip == "nkpd") 
			{
				this.Text = "НКПД";
			}
			else if (this.sTip == "nkid")
			{
				this.Text = "КИД";
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void FrmNKpdNKid_Load(object sender, EventArgs e)
		{
			NKBase.PopalniListControl(this.lstNK.Items, Global.rabMesec.Year, this.sTip);
		}

		private void lstNK_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void lstNK_KeyUp(object sender, KeyEventArgs e)
		{
			if (this.lstNK.SelectedIndex == -1) return;
			if (e.KeyCode == Keys.Delete) 
			{
				if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете код " + this.lstNK.SelectedItem.ToString().Remove((this.sTip == "nkid" ? 4 : 8)) + " от номенклатурата?", this.Text, 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) 
				{
					string s = "";
					// A row "0111      Text" in an nkid list gives code "0111" through Remove(4)
					// and name "Text" through Substring(10), because Save pads codes to 10
					// characters.
					string kod = this.lstNK.Items[this.lstNK.SelectedIndex].ToString();
					
					try {if (sTip =="nkid")  s = kod.Remove(4);
						else s =kod.Remove(8);} 
					catch (FormatException)  
					{
						MessageBox.Show(this,"Въвели сте невалиден код!",this.Text,MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);
					}
	
					if (this.sTip == "nkid") 
					{
						Nkid nv = new Nkid(s,kod.Substring(10),Global.rabMesec.Year);
						nv.IztriiDB(null);
					}
					else if (this.sTip == "nkpd")
					{
						Nkpd np = new Nkpd(s,kod.Substring(10),Global.rabMesec.Year);
						np.IztriiDB(null);
					}
					// The row is removed only after IztriiDB returns, so if the database call
					// throws the row stays in the list.
					this.lstNK.Items.RemoveAt(this.lstNK.SelectedIndex);
				}
			}
		}

		private void menuIztrii_Click(object sender, EventArgs e)
		{
			this.lstNK_KeyUp(sender, new KeyEventArgs(Keys.Delete));
		}

		private void lstNK_MouseDown(object sender, MouseEventArgs e)
		{
			// A click away from every row clears the selection and both boxes; a click on a row
			// copies its name and code into them.
			int idx = this.lstNK.IndexFromPoint(e.Location);
			this.lstNK.SelectedIndex = idx == ListBox.NoMatches ? -1 : idx;
			if (this.lstNK.SelectedIndex == -1) 
			{
				this.eIme.Text = "";
				this.eKod.Text = "";
				return;
			}
			int izbranIx = this.lstNK.SelectedIndex;
			this.eIme.Text = this.lstNK.SelectedItem.ToString().Substring(10);
			// Setting eIme.Text raises eIme_TextChanged, which clears eKod and runs a search over
			// lstNK, so the saved index is put back before the code is read from the selected row.
			this.lstNK.SelectedIndex = izbranIx;
			this.eKod.Text = 
				this.lstNK.SelectedItem.ToString().Remove((this.sTip == "nkpd" ? 8 : 4)); 
		}

		private void bIztriiVs_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете всички кодове от номенклатурата?", this.Text, 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) 
			{
				this.lstNK.Items.Clear();
				NKBase.IztriiGodina(Global.rabMesec.Year, this.sTip);
			}
		
		}

		private void bGodinaImport_Click(object sender, EventArgs e)
		{
			int godina;
			// A year that does not parse as an integer stops here before NKBase is called;
			// otherwise entries are imported from that year into the working year and the list is
			// rebuilt.
			if (!int.TryParse(this.eGodina.Text, out godina)) 
			{
				MessageBox.Show(this, "Трябва да въведете годината, от която да се вземат данните!", 
					this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			NKBase.ImportDanni(Global.rabMesec.Year, godina, this.sTip);

			this.lstNK.Items.Clear();
			NKBase.PopalniListControl(this.lstNK.Items, Global.rabMesec.Year, this.sTip);
		}

		private void bFileImport_Click(object sender, EventArgs e)
		{
			if (this.openFileDlg.ShowDialog() != DialogResult.OK)
				return;

			this.lstNK.Items.Clear();
			NKBase.ImportDanni(Global.rabMesec.Year, this.openFileDlg.FileName, sTip);
			NKBase.PopalniListControl(this.lstNK.Items, Global.rabMesec.Year, this.sTip);
		}

		private void bZapazi_Click(object sender, EventArgs e)
		{
			string kod = this.eKod.Text;
			// Only an empty code is rejected here; when DobaviDB returns false the list is left
			// unchanged.
			if (kod == "")
			{
				MessageBox.Show(this,"Невалиден код!",this.Text,MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return;
			}
			if (sTip == "nkpd") 
			{
				Nkpd nv = new Nkpd(kod,this.eIme.Text,Global.rabMesec.Year);
				if (!nv.DobaviDB(null)) return;
			}
			else
			{
				Nkid nv = new Nkid(kod,this.eIme.Text,Global.rabMesec.Year);
				if (!nv.DobaviDB(null)) return;
			}
			// FindString matches rows that begin with the code padded to 10 characters, so saving
			// "0111" again replaces the row "0111      old name" rather than adding a second one.
			int index = this.lstNK.FindString(String.Format("{0,-10}",kod));
			if (index >= 0)
			{
				this.lstNK.Items[index] = String.Format("{0,-10}{1}",kod,this.eIme.Text);
			}
			else 
			{
				this.lstNK.Items.Add(String.Format("{0,-10}{1}",kod,this.eIme.Text));
			}
		}

		private void Tarsi() 
		{
			if (this.sZaTarsene == "") 
			{
				return;
			}
			
			try 
			{
				// Text that parses as Int64, such as "0111", is searched with 0 and any other text
				// with 10, the column where names start; the returned index becomes the next start
				// row. Any other exception clears the search text.
				Int64.Parse(this.sZaTarsene);
				this.tarseneIx = FunkciiControli.TarsiTextSpisak(this.lstNK, this.sZaTarsene, this.tarseneIx, 0);
			}
			catch (FormatException)
			{
				this.tarseneIx = FunkciiControli.TarsiTextSpisak(this.lstNK, this.sZaTarsene, this.tarseneIx, 10);
			}
			catch (Exception )
			{
				this.sZaTarsene = "";
			}
			
		}

		private void eTarsene_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r') 
			{
				e.Handled = true;
				// Enter moves the start on one row with wrap-around: with 5 rows and tarseneIx 4,
				// the check sets it to -1 and the increment brings it to 0.
				if (this.tarseneIx > this.lstNK.Items.Count - 2)
				{
					this.tarseneIx = -1;
				}
				this.tarseneIx++;
				this.sZaTarsene = this.eTarsene.Text;
				this.Tarsi();
			}
		}

		private void PressTimer_Tick(object sender, EventArgs e)
		{
			// Fires 500 ms after the last key typed in the list; it ends the typed prefix so the
			// next key starts a new search, and moves the start row on with the same wrap as
			// Enter.
			this.PressTimer.Stop();
			this.sZaTarsene = "";
			if (this.tarseneIx > this.lstNK.Items.Count - 2)
			{
				this.tarseneIx = -1;
			}
			this.tarseneIx++;
		}

		private void lstNK_KeyDown(object sender, KeyEventArgs e)
		{
			// Letter, digit and space keys build the search prefix and are kept from the list;
			// other keys keep their own handling.
			bool cifraNum = e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9;
			if ((e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
				|| cifraNum || e.KeyCode == Keys.Space)
			{
				// Restarting the timer on every key keeps the prefix growing while keys come less
				// than 500 ms apart.
				this.PressTimer.Stop();
				this.PressTimer.Start();
				// NumPad keys are turned into their digit, e.g. NumPad3 gives '3'; for A–Z, D0–D9
				// and Space the Keys value already equals the character code.
				this.sZaTarsene = this.sZaTarsene + (cifraNum ? (char)('0' + (e.KeyCode - Keys.NumPad0)) : (char)e.KeyCode).ToString();
				if (this.tarseneIx == -1)
				{
					this.tarseneIx = 0;
				}
				this.Tarsi();
				e.SuppressKeyPress = true;
			}
		}

		private void bZatvori_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void eIme_TextChanged(object sender, EventArgs e)
		{
			// Each edit of the name clears the code box and reruns the search through the Enter
			// path, which also moves tarseneIx on by one row.
			this.eKod.Text = "";
			this.eTarsene.Text = eIme.Text;
			this.eTarsene_KeyPress(eTarsene,new KeyPressEventArgs('\r'));
		}

		private void eIme_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter (13) searches with the text in the context-menu search box; Escape (27) sends
			// focus back to the list.
			if (e.KeyChar == 13)
			{
				e.Handled = true;
				this.eTarsene_KeyPress(eTarsene,e);
			}
			if (e.KeyChar == 27)
			{
				e.Handled = true;
				this.lstNK.Focus();
			}
		}
	}
}
