/*
 * Shows nine numbered groups, loaded one per number from 1 to 9, in a list box, and edits one of
 * them through two text boxes built in the constructor. Selecting a row splits its text into
 * number and name. Saving checks the number, writes the record with ObnoviDB and rewrites the
 * matching row. Deleting saves an empty name. Every handler relies on row index plus one being the
 * group number, so the list must keep all nine rows in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zaplati
{
	public class FrmKvGrupa : System.Windows.Forms.Form
	{
		// Required designer variable.
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox lstKV;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.ContextMenuStrip popMenu;
        private System.Windows.Forms.ToolStripMenuItem menuIztrii;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.Panel pKv;
        private System.Windows.Forms.Button bIztrii;

		/// <summary>
		/// The components container owns the context menu, which is created with it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the delete button is wired to the same handler as the context menu
		/// item. The Close button returns DialogResult.Cancel and is the CancelButton, so it and
		/// Escape close the form. The Save button is the AcceptButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lstKV = new System.Windows.Forms.ListBox();
			this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuIztrii = new System.Windows.Forms.ToolStripMenuItem();
			this.bZatvori = new System.Windows.Forms.Button();
			this.bZapazi = new System.Windows.Forms.Button();
			this.pKv = new System.Windows.Forms.Panel();
			this.bIztrii = new System.Windows.Forms.Button();
			this.hlpKvGrupa = new System.Windows.Forms.HelpProvider();
			this.bHelp = new System.Windows.Forms.Button();
			this.popMenu.SuspendLayout();
			this.pKv.SuspendLayout();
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
			// lstKV
			// 
			this.lstKV.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lstKV.ContextMenuStrip = this.popMenu;
			this.lstKV.FormattingEnabled = true;
			this.lstKV.Location = new System.Drawing.Point(3, 49);
			this.lstKV.Name = "lstKV";
			this.lstKV.Size = new System.Drawing.Size(200, 121);
			this.lstKV.TabIndex = 0;
			this.lstKV.SelectedIndexChanged += new System.EventHandler(this.lstKV_SelectedIndexChanged);
			this.lstKV.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstKV_MouseDown);
			this.lstKV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstKV_KeyUp);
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
			this.bZatvori.Location = new System.Drawing.Point(142, 224);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 3;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// bZapazi
			// 
			this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZapazi.Location = new System.Drawing.Point(128, 176);
			this.bZapazi.Name = "bZapazi";
			this.bZapazi.Size = new System.Drawing.Size(75, 23);
			this.bZapazi.TabIndex = 4;
			this.bZapazi.Text = "Запази";
			this.bZapazi.UseVisualStyleBackColor = true;
			this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
			// 
			// pKv
			// 
			this.pKv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pKv.Controls.Add(this.bIztrii);
			this.pKv.Controls.Add(this.label2);
			this.pKv.Controls.Add(this.label1);
			this.pKv.Controls.Add(this.bZapazi);
			this.pKv.Controls.Add(this.lstKV);
			this.pKv.Location = new System.Drawing.Point(12, 12);
			this.pKv.Name = "pKv";
			this.pKv.Size = new System.Drawing.Size(210, 206);
			this.pKv.TabIndex = 5;
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bIztrii.Location = new System.Drawing.Point(47, 176);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(75, 23);
			this.bIztrii.TabIndex = 5;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
			// 
			// hlpKvGrupa
			// 
			this.hlpKvGrupa.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.hlpKvGrupa.SetHelpKeyword(this.bHelp, "");
			this.bHelp.Location = new System.Drawing.Point(12, 224);
			this.bHelp.Name = "bHelp";
			this.hlpKvGrupa.SetShowHelp(this.bHelp, true);
			this.bHelp.Size = new System.Drawing.Size(23, 23);
			this.bHelp.TabIndex = 56;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// FrmKvGrupa
			// 
			this.AcceptButton = this.bZapazi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(234, 259);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(this.pKv);
			this.Controls.Add(this.bZatvori);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.hlpKvGrupa.SetHelpKeyword(this, "810");
			this.hlpKvGrupa.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.MaximizeBox = false;
			this.Name = "FrmKvGrupa";
			this.hlpKvGrupa.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Квалификац. групи";
			this.Load += new System.EventHandler(this.FrmKvGrupa_Load);
			this.popMenu.ResumeLayout(false);
			this.pKv.ResumeLayout(false);
			this.pKv.PerformLayout();
			this.ResumeLayout(false);

        }
        /// <summary>
        /// The two text boxes are created in the constructor rather than here, so
        /// InitializeComponent never touches them.
        /// </summary>
        private TextBox eKod;
        private HelpProvider hlpKvGrupa;
        private Button bHelp;
        private TextBox eIme;

        /// <summary>
        /// The text boxes are placed relative to lstKV and pKv, so they can only be built after
        /// InitializeComponent has run.
        /// </summary>
        public FrmKvGrupa()
        {
            InitializeComponent();

            eKod = new TextBox();
            eKod.Size = new Size(20, 15);
            eKod.Parent = pKv;
            eKod.Location = new Point(lstKV.Left, 21);
            // Two characters match the two-digit group numbers.
            eKod.MaxLength = 2;
            eKod.TabIndex = 10;
            eKod.Visible = true;
            // Both boxes share one handler, so Enter in either box saves.
            eKod.KeyPress += new KeyPressEventHandler(eIme_KeyPress);
            eIme = new TextBox();
            // The name box takes the rest of the list width, 200 - 20 = 180, and starts right
            // after the number box, so the two together span the list.
            eIme.Size = new Size(lstKV.Width - eKod.Width, 15);
            eIme.Parent = pKv;
            eIme.Location = new Point(lstKV.Left + eKod.Width, 21);
            eIme.MaxLength = 30;
            eIme.TabIndex = 11;
            eIme.Visible = true;
            eIme.KeyPress += new KeyPressEventHandler(eIme_KeyPress);
        }
        /// <summary>
        /// Each group is loaded by number, so row i - 1 holds group i.
        /// </summary>
        private void FrmKvGrupa_Load(object sender, EventArgs e)
        {
            for (int i = 1; i <= 9; i++)
            {
                ZPClasses.Kv_grupa kv = new Zaplati.ZPClasses.Kv_grupa(i);
                // This layout must match the parsing in lstKV_SelectedIndexChanged and the rebuilt
                // items in bZapazi_Click and lstKV_KeyUp.
                lstKV.Items.Add(kv.nom.ToString("00") + ".   " + kv.ime);
            }
            lstKV.Focus();
        }

        private void lstKV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No selection clears both boxes, for example after a click on empty list space.
            if (lstKV.SelectedIndex == -1)
            {
                eKod.Text = "";
                eIme.Text = "";
                return;
            }
            // Items are laid out as two digits, a dot and three spaces, so the name starts at
            // index 6. For example, "03.   Name" gives "03" and "Name".
            eKod.Text = lstKV.SelectedItem.ToString().Remove(2);
            eIme.Text = lstKV.SelectedItem.ToString().Substring(6);
        }

        /// <summary>
        /// Handles Enter and Escape for both text boxes. Other keys fall through and are typed as
        /// usual.
        /// </summary>
        private void eIme_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // This keeps the key out of the text box.
                e.Handled = true;
                bZapazi_Click(sender, e);
                lstKV.Focus();
            }
            // Escape also puts CancelButton back to the Close button.
            if (e.KeyChar == (char)27)
            {
                e.Handled = true;
                eIme.Hide();
                lstKV.Focus();
                this.CancelButton = bZatvori;
            }
        }

        /// <summary>
        /// Runs on a key release with a row selected. Only Delete acts.
        /// </summary>
        private void lstKV_KeyUp(object sender, KeyEventArgs e)
        {
            if (lstKV.SelectedIndex == -1)
                return;
            if (e.KeyCode == Keys.Delete)
            {
                // Clearing a group saves it with an empty name. The group number is the list index
                // plus one.
                ZPClasses.Kv_grupa kv = new Zaplati.ZPClasses.Kv_grupa(lstKV.SelectedIndex + 1, "");
                kv.ObnoviDB(null);
                lstKV.Items[lstKV.SelectedIndex] = (lstKV.SelectedIndex + 1).ToString("00") + ".   ";
            }
        }

        private void menuIztrii_Click(object sender, EventArgs e)
        {
            // The menu item and the delete button reuse the Delete-key path by passing a synthetic
            // key event.
            lstKV_KeyUp(sender, new KeyEventArgs(Keys.Delete));
        }

        private void lstKV_MouseDown(object sender, MouseEventArgs e)
        {
            // Selecting the item under the cursor first makes the context menu act on the clicked
            // row. A click on empty space returns NoMatches, taken as -1, which clears the
            // selection, so a delete does nothing.
            int idx = lstKV.IndexFromPoint(e.Location);
            lstKV.SelectedIndex = idx == ListBox.NoMatches ? -1 : idx;
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            // Int32.Parse raises FormatException for empty or non-numeric text such as "ab", which
            // shows a warning. Text such as "0" parses but then fails the range check.
            int nomer=0;
            try
            {
                nomer = Int32.Parse(eKod.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show(this, "Номерът на квалификационната група трябва да е число!", 
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (nomer < 1 || nomer > 9)
            {
                MessageBox.Show(this, "Номерът на квалификационната група трябва да е от 1 до 9!\n", 
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Question);
                return;
            }
            ZPClasses.Kv_grupa kv = new ZPClasses.Kv_grupa(nomer, eIme.Text);
            // The list row is rewritten only when ObnoviDB reports success, so a failed write
            // leaves the old text showing.
            if (kv.ObnoviDB(null))
            {
                // Items were added for groups 1 to 9 in order, so group 3 sits at index 2.
                lstKV.Items[nomer - 1] = nomer.ToString("00") + ".   " + eIme.Text;
            }
        }

        /// <summary>
        /// Opens the same help file and topic 810 that the form itself uses for F1.
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, hlpKvGrupa.HelpNamespace, HelpNavigator.TopicId, "810");
        }
    }
}
