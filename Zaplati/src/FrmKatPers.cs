/*
 * Edits the twelve personnel categories, each shown in the list as a two-digit number, a dot,
 * three spaces and a name. Load fills the rows from ZPClasses.Kat_personal, and selecting a row
 * splits it into the number box eKod and the name box eIme. Saving checks that the number is 1 to
 * 12, calls ObnoviDB(null) on a Kat_personal built from both boxes, and rewrites row number-1.
 * Delete, whether from the key, the context menu or the button, saves an empty name for the
 * selected row. Row index and category number are tied: row 0 is category 1.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Zaplati
{
	/// <summary>
	/// Summary description for katper.
	/// </summary>
	public class FrmKatPers : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.ContextMenuStrip popMenu;
		private System.Windows.Forms.ToolStripMenuItem menuIztrii;
		private System.Windows.Forms.Panel pKat;
		private System.Windows.Forms.Button bIztrii;
		private System.Windows.Forms.Button bZapazi;
		private System.Windows.Forms.ListBox lstKat;
		private System.Windows.Forms.HelpProvider hlpKatPers;
		private System.Windows.Forms.Button bHelp;
		private System.Windows.Forms.TextBox eIme;
		private System.Windows.Forms.TextBox eKod;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.ComponentModel.IContainer components;

		public FrmKatPers()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			// Code for Edit boxes
			//
			eKod = new TextBox();
			// The two text boxes are built here, after InitializeComponent, and placed on pKat
			// above the list, eKod at its left edge and eIme filling the rest of its width.
			eKod.Size = new Size(20, 15);
			eKod.Parent = pKat;
			eKod.Location = new Point(lstKat.Left,21);
			// Two characters match the two-digit number format used in the list rows.
			eKod.MaxLength = 2;
			eKod.TabIndex = 10;
			eKod.Visible = true;
			// Both boxes share one key handler, so Enter saves and Escape returns focus to the
			// list from either.
			eKod.KeyPress += new KeyPressEventHandler(this.eIme_KeyPress);
			//
			// Two controls: eIme and eKod
			//
			eIme = new TextBox();
			eIme.Size = new Size(lstKat.Width-eKod.Width, 15);
			eIme.Parent = pKat;
			eIme.Location = new Point(lstKat.Left+eKod.Width, 21);
			eIme.MaxLength = 30;
			eIme.TabIndex = 11;
			eIme.Visible = true;
			eIme.KeyPress += new KeyPressEventHandler(this.eIme_KeyPress);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuIztrii = new System.Windows.Forms.ToolStripMenuItem();
			this.bZatvori = new System.Windows.Forms.Button();
			this.pKat = new System.Windows.Forms.Panel();
			this.bIztrii = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.bZapazi = new System.Windows.Forms.Button();
			this.lstKat = new System.Windows.Forms.ListBox();
			this.hlpKatPers = new System.Windows.Forms.HelpProvider();
			this.bHelp = new System.Windows.Forms.Button();
			this.popMenu.SuspendLayout();
			this.pKat.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(21, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "№:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(30, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(86, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Наименование:";
			// 
			// popMenu
			// 
			this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIztrii});
			this.popMenu.Name = "popMenu";
			this.popMenu.Size = new System.Drawing.Size(140, 26);
			// 
			// menuIztrii
			// 
			this.menuIztrii.Name = "menuIztrii";
			this.menuIztrii.Size = new System.Drawing.Size(139, 22);
			this.menuIztrii.Text = "Изтриване";
			this.menuIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(144, 276);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 3;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// pKat
			// 
			this.pKat.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pKat.Controls.Add(this.bIztrii);
			this.pKat.Controls.Add(this.label2);
			this.pKat.Controls.Add(this.label1);
			this.pKat.Controls.Add(this.bZapazi);
			this.pKat.Controls.Add(this.lstKat);
			this.pKat.Location = new System.Drawing.Point(12, 12);
			this.pKat.Name = "pKat";
			this.pKat.Size = new System.Drawing.Size(210, 258);
			this.pKat.TabIndex = 5;
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bIztrii.Location = new System.Drawing.Point(47, 228);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(75, 23);
			this.bIztrii.TabIndex = 5;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
			// 
			// bZapazi
			// 
			this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZapazi.Location = new System.Drawing.Point(128, 228);
			this.bZapazi.Name = "bZapazi";
			this.bZapazi.Size = new System.Drawing.Size(75, 23);
			this.bZapazi.TabIndex = 4;
			this.bZapazi.Text = "Запази";
			this.bZapazi.UseVisualStyleBackColor = true;
			this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
			// 
			// lstKat
			// 
			this.lstKat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lstKat.ContextMenuStrip = this.popMenu;
			this.lstKat.FormattingEnabled = true;
			this.lstKat.Location = new System.Drawing.Point(3, 49);
			this.lstKat.Name = "lstKat";
			this.lstKat.Size = new System.Drawing.Size(200, 173);
			this.lstKat.TabIndex = 0;
			this.lstKat.SelectedIndexChanged += new System.EventHandler(this.lstKat_SelectedIndexChanged);
			this.lstKat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstKat_MouseDown);
			this.lstKat.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstKat_KeyUp);
			// 
			// hlpKatPers
			// 
			this.hlpKatPers.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.hlpKatPers.SetHelpKeyword(this.bHelp, "804");
			this.hlpKatPers.SetHelpNavigator(this.bHelp, System.Windows.Forms.HelpNavigator.TopicId);
			this.bHelp.Location = new System.Drawing.Point(12, 276);
			this.bHelp.Name = "bHelp";
			this.hlpKatPers.SetShowHelp(this.bHelp, true);
			this.bHelp.Size = new System.Drawing.Size(23, 23);
			this.bHelp.TabIndex = 56;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// FrmKatPers
			// 
			this.AcceptButton = this.bZapazi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(234, 311);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(this.pKat);
			this.Controls.Add(this.bZatvori);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.hlpKatPers.SetHelpKeyword(this, "805");
			this.hlpKatPers.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.MaximizeBox = false;
			this.Name = "FrmKatPers";
			this.hlpKatPers.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Категории персонал";
			this.Load += new System.EventHandler(this.FrmKatPers_Load);
			this.popMenu.ResumeLayout(false);
			this.pKat.ResumeLayout(false);
			this.pKat.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmKatPers_Load(object sender, System.EventArgs e)
		{
			// The loop bound fixes the list at exactly 12 rows, which the index-to-number mapping
			// elsewhere relies on.
			for(int i=1; i <= 12; i++)
			{
				ZPClasses.Kat_personal k = new ZPClasses.Kat_personal(i);
				lstKat.Items.Add(k.nom.ToString("00") + ".   " + k.ime);
			}
			lstKat.Focus();
		}

		private void lstKat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Няма избрано
			if (lstKat.SelectedIndex==-1)
			{
				eKod.Text="";
				eIme.Text="";
				return;
			}
			// Takes the first two characters as the number and skips the six-character "NN.   "
			// prefix for the name, e.g. "07.   X" gives "07" and "X"; a cleared row gives an empty
			// name.
			eKod.Text = lstKat.SelectedItem.ToString().Remove(2);
			eIme.Text = lstKat.SelectedItem.ToString().Substring(6);
		}

		private void eIme_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Char 13 is Enter; it is marked handled and triggers the same save as the button.
			if (e.KeyChar==(char)13)
			{
				e.Handled=true;
				bZapazi_Click(sender,e);
				lstKat.Focus();
				return;
			}
			// Char 27 is Escape, which only moves focus back to the list without saving.
			if 	(e.KeyChar==27)
			{
				e.Handled=true;
				lstKat.Focus();
			}
		}

		private void lstKat_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (lstKat.SelectedIndex == -1)
				return;
			if (e.KeyCode == Keys.Delete)
			{
				// Index 0 maps to category 1.
				int nom = lstKat.SelectedIndex+1;
				ZPClasses.Kat_personal k = new ZPClasses.Kat_personal(nom,"");
				k.ObnoviDB(null);
				// The row keeps its number with no name, so it still splits correctly when
				// selected.
				lstKat.Items[lstKat.SelectedIndex] = nom.ToString("00")+".   ";
			}
		}

		private void menuIztrii_Click(object sender, System.EventArgs e)
		{
			// Passes a synthetic Delete key through the KeyUp path; the delete button is wired
			// here too.
			lstKat_KeyUp(sender,new KeyEventArgs(Keys.Delete));
		}

		private void lstKat_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Right-click selects the row under the pointer so the context menu acts on it; a
			// click below the last row gives NoMatches, taken as -1, which clears the selection, so
			// delete then does nothing.
			int idx = lstKat.IndexFromPoint(e.Location);
			lstKat.SelectedIndex = idx == ListBox.NoMatches ? -1 : idx;
		}

		private void bZapazi_Click(object sender, System.EventArgs e)
		{
			int i=0;
			try
			{
				i = int.Parse(eKod.Text);
			}
			catch( FormatException)
			{
				MessageBox.Show(this,"Номерът на категорията персонал трябва да е число!",Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Only 1 to 12 map to an existing row; the number is checked, not the selected row.
			if (i<1 || i>12)
			{
				MessageBox.Show(this,"Въвели сте номер на категория персонал по-голям от 12!\n",
					"Категории персонал",MessageBoxButtons.OK,MessageBoxIcon.Question);
				return;
			}
			ZPClasses.Kat_personal k = new ZPClasses.Kat_personal(i,eIme.Text);
			k.ObnoviDB(null);
			// Writes to the row for the typed number, not the selected one, so typing 3 updates
			// row index 2.
			lstKat.Items[i-1] = i.ToString("00")+".   "+eIme.Text;
		}

		private void bHelp_Click(object sender, System.EventArgs e)
		{
			// Opens topic 804 of the form's help file, the same topic set as the help button's
			// keyword.
			System.Windows.Forms.Help.ShowHelp(this,
				hlpKatPers.HelpNamespace,
				HelpNavigator.TopicId, "804");
		}
	}
}
