/*
 * Maintains the list of operation types. Load fills lbVid through VidOperaciq.PopalniSpisak.
 * bDobavi adds the name typed in eVidOp, and bIztrii deletes the selected type. Double-clicking an
 * item places the hidden eVidRedac over it for in-place renaming: Enter saves the new name through
 * ObnoviDB, while Escape or leaving the box hides it. While the box is shown, AcceptButton and
 * CancelButton are null, and every path that hides it restores them to bDobavi and bZatvori.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sdelno
{
	public class FrmVidOperaciq : Form
	{
		private IContainer components;
		private TextBox eVidOp;
		private ListBox lbVid;
		private Button bDobavi;
		private Button bIztrii;
		private Button bZatvori;
		/// <summary>
		/// In-place editor for the selected item, hidden until an item is double-clicked.
		/// </summary>
		private TextBox eVidRedac;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.eVidOp = new System.Windows.Forms.TextBox();
			this.lbVid = new System.Windows.Forms.ListBox();
			this.bDobavi = new System.Windows.Forms.Button();
			this.bIztrii = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.eVidRedac = new System.Windows.Forms.TextBox();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 9);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(80, 13);
			label1.TabIndex = 0;
			label1.Text = "Вид операция:";
			// 
			// eVidOp
			// 
			this.eVidOp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eVidOp.Location = new System.Drawing.Point(12, 25);
			this.eVidOp.Name = "eVidOp";
			this.eVidOp.Size = new System.Drawing.Size(237, 20);
			this.eVidOp.TabIndex = 1;
			// 
			// lbVid
			// 
			this.lbVid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbVid.FormattingEnabled = true;
			this.lbVid.IntegralHeight = false;
			this.lbVid.Location = new System.Drawing.Point(12, 51);
			this.lbVid.Name = "lbVid";
			this.lbVid.Size = new System.Drawing.Size(237, 184);
			this.lbVid.TabIndex = 2;
			this.lbVid.DoubleClick += new System.EventHandler(this.lbKoef_DoubleClick);
			// 
			// bDobavi
			// 
			this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bDobavi.Location = new System.Drawing.Point(12, 241);
			this.bDobavi.Name = "bDobavi";
			this.bDobavi.Size = new System.Drawing.Size(75, 23);
			this.bDobavi.TabIndex = 3;
			this.bDobavi.Text = "Добави";
			this.bDobavi.UseVisualStyleBackColor = true;
			this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bIztrii.Location = new System.Drawing.Point(93, 241);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(75, 23);
			this.bIztrii.TabIndex = 4;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(174, 241);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 5;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// eVidRedac
			// 
			this.eVidRedac.AcceptsReturn = true;
			this.eVidRedac.Location = new System.Drawing.Point(12, 81);
			this.eVidRedac.Name = "eVidRedac";
			this.eVidRedac.Size = new System.Drawing.Size(237, 20);
			this.eVidRedac.TabIndex = 6;
			this.eVidRedac.Visible = false;
			this.eVidRedac.Leave += new System.EventHandler(this.eKoefRedac_Leave);
			this.eVidRedac.KeyUp += new System.Windows.Forms.KeyEventHandler(this.eKoefRedac_KeyUp);
			// 
			// FrmVidOperaciq
			// 
			this.AcceptButton = this.bDobavi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(261, 276);
			this.Controls.Add(this.eVidRedac);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bIztrii);
			this.Controls.Add(this.bDobavi);
			this.Controls.Add(this.lbVid);
			this.Controls.Add(this.eVidOp);
			this.Controls.Add(label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmVidOperaciq";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Видове операции";
			this.Load += new System.EventHandler(this.FrmVidOperaciq_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmVidOperaciq_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public FrmVidOperaciq()
		{
			InitializeComponent();
			// Parenting the edit box to the list box puts its Location in list box coordinates,
			// the same ones GetItemRectangle returns.
			this.eVidRedac.Parent = lbVid;
		}

		private void FrmVidOperaciq_Load(object sender, EventArgs e)
		{
			lbVid.Items.Clear();
			VidOperaciq.PopalniSpisak(lbVid.Items);
		}

		private void bDobavi_Click(object sender, EventArgs e)
		{
			VidOperaciq vid = new VidOperaciq(eVidOp.Text);
			// Empty and already-listed names are rejected before DobaviDB runs, so nothing is
			// saved for them.
			if (eVidOp.Text != "" && lbVid.FindStringExact(eVidOp.Text) == -1 && vid.DobaviDB())
				lbVid.Items.Add(vid);
		}

		private void bIztrii_Click(object sender, EventArgs e)
		{
			// The item stays listed unless IztriiDB returns true.
			if(lbVid.SelectedItem != null && ((VidOperaciq)lbVid.SelectedItem).IztriiDB())
				lbVid.Items.RemoveAt(lbVid.SelectedIndex);
		}

		/// <summary>
		/// Leaving the box cancels the edit without saving; only Enter saves.
		/// </summary>
		private void eKoefRedac_Leave(object sender, EventArgs e)
		{
			this.eVidRedac.Hide();
			this.CancelButton = this.bZatvori;
			this.AcceptButton = this.bDobavi;
		}

		private void eKoefRedac_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape) {
				this.eVidRedac.Hide();
				this.CancelButton = this.bZatvori;
				this.AcceptButton = this.bDobavi;
			} else if (e.KeyCode == Keys.Return && this.eVidRedac.Text != "") {
				// FindStringExact ignores case and also finds the item being edited, so a rename
				// that keeps the same name, or changes only its case, is rejected.
				if (lbVid.FindStringExact(eVidRedac.Text) >= 0) {
					MessageBox.Show(this, "Коефициент с това име вече съществува!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// The box opens only when SelectedIndex is not -1, so this is the double-clicked
				// item.
				VidOperaciq vop = (VidOperaciq)lbVid.SelectedItem;
				vop.vid = this.eVidRedac.Text;
				if (vop.ObnoviDB()) {
	            	// The item is removed and added again so the list shows the new name; lbVid is
	            	// unsorted, so it moves to the end.
	            	lbVid.Items.RemoveAt(lbVid.SelectedIndex);
	            	lbVid.Items.Add(vop);
				}
				this.eVidRedac.Hide();
				this.CancelButton = this.bZatvori;
				this.AcceptButton = this.bDobavi;
			}
		}

		private void lbKoef_DoubleClick(object sender, EventArgs e)
		{
			if(lbVid.SelectedIndex != -1) {
				// GetItemRectangle returns the item's bounds in lbVid coordinates, so the box
				// covers that item's row.
				Rectangle rect = lbVid.GetItemRectangle(lbVid.SelectedIndex);
				this.eVidRedac.Location = new Point(rect.Left, rect.Top);
				this.eVidRedac.Text = ((VidOperaciq)lbVid.SelectedItem).vid;
				this.eVidRedac.Show();
				this.eVidRedac.Focus();
				// Cleared so that Escape and Enter reach the edit box's KeyUp instead of closing
				// the dialog through bZatvori or adding a type through bDobavi.
				this.CancelButton = null;
				this.AcceptButton = null;
			}
		}

		private void FrmVidOperaciq_FormClosing(object sender, FormClosingEventArgs e)
		{
		}
	}
}
