/*
 * Lets the user manage the teams of the current working month and the employees in each team. Load
 * fills the sorted team list. Selecting a team copies its name into eBrigada and its members into
 * the sorted lbKadri, while tekKadID keeps each member's ID at the same index as the displayed
 * name. Adding, deleting and renaming a team call Brigada's DobaviDB, IztriiDB and ObnoviDB, then
 * update the list. Members are added through the dialog held in Global.frmTyrsene and are removed
 * by the ID at the selected index.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Sdelno
{
	public class FrmBrigadi : Form
	{
		private IContainer components;
		private ListBox lbBrigadi;
		private Button bDobavi;
		private Button bIztrii;
		private TextBox eBrigada;
		private Button bZatvori;
		private ListBox lbKadri;
		private Button bIztriiKad;
		private Button bDobaviKad;
		/// <summary>
		/// Team shown in the right panel, replaced on selection and by bDobavi. The constructor
		/// sets it to an empty Brigada, so the handlers have an object before anything is selected.
		/// </summary>
		private Brigada tekBrigada;
		/// <summary>
		/// Parallel to lbKadri.Items: index i holds the kadID of the name at item i.
		/// </summary>
		private List<int> tekKadID;
		/// <summary>
		/// Set while eBigada_Leave removes and re-adds the team. Removing the selected item fires
		/// SelectedIndexChanged with -1, which would clear eBrigada before its text is read.
		/// </summary>
		private Boolean bInit;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lbBrigadi = new System.Windows.Forms.ListBox();
			this.bIztrii = new System.Windows.Forms.Button();
			this.bDobavi = new System.Windows.Forms.Button();
			this.bIztriiKad = new System.Windows.Forms.Button();
			this.bDobaviKad = new System.Windows.Forms.Button();
			this.lbKadri = new System.Windows.Forms.ListBox();
			this.eBrigada = new System.Windows.Forms.TextBox();
			this.bZatvori = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
			System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 9);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(52, 13);
			label1.TabIndex = 2;
			label1.Text = "Бригади:";
			// 
			// panel1
			// 
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(this.lbBrigadi);
			panel1.Controls.Add(this.bIztrii);
			panel1.Controls.Add(this.bDobavi);
			panel1.Location = new System.Drawing.Point(12, 25);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(166, 318);
			panel1.TabIndex = 5;
			// 
			// lbBrigadi
			// 
			this.lbBrigadi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbBrigadi.FormattingEnabled = true;
			this.lbBrigadi.IntegralHeight = false;
			this.lbBrigadi.Location = new System.Drawing.Point(3, 3);
			this.lbBrigadi.Name = "lbBrigadi";
			this.lbBrigadi.Size = new System.Drawing.Size(156, 279);
			this.lbBrigadi.Sorted = true;
			this.lbBrigadi.TabIndex = 1;
			this.lbBrigadi.SelectedIndexChanged += new System.EventHandler(this.lbBrigadi_SelectedIndexChanged);
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bIztrii.Location = new System.Drawing.Point(84, 288);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(75, 23);
			this.bIztrii.TabIndex = 4;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
			// 
			// bDobavi
			// 
			this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bDobavi.Location = new System.Drawing.Point(3, 288);
			this.bDobavi.Name = "bDobavi";
			this.bDobavi.Size = new System.Drawing.Size(75, 23);
			this.bDobavi.TabIndex = 3;
			this.bDobavi.Text = "Добави";
			this.bDobavi.UseVisualStyleBackColor = true;
			this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
			// 
			// panel2
			// 
			panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel2.Controls.Add(this.bIztriiKad);
			panel2.Controls.Add(this.bDobaviKad);
			panel2.Controls.Add(this.lbKadri);
			panel2.Controls.Add(label4);
			panel2.Controls.Add(this.eBrigada);
			panel2.Controls.Add(label3);
			panel2.Location = new System.Drawing.Point(184, 25);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(247, 318);
			panel2.TabIndex = 6;
			// 
			// bIztriiKad
			// 
			this.bIztriiKad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bIztriiKad.Location = new System.Drawing.Point(165, 288);
			this.bIztriiKad.Name = "bIztriiKad";
			this.bIztriiKad.Size = new System.Drawing.Size(75, 23);
			this.bIztriiKad.TabIndex = 9;
			this.bIztriiKad.Text = "Изтрий";
			this.bIztriiKad.UseVisualStyleBackColor = true;
			this.bIztriiKad.Click += new System.EventHandler(this.bIztriiKad_Click);
			// 
			// bDobaviKad
			// 
			this.bDobaviKad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bDobaviKad.Location = new System.Drawing.Point(84, 288);
			this.bDobaviKad.Name = "bDobaviKad";
			this.bDobaviKad.Size = new System.Drawing.Size(75, 23);
			this.bDobaviKad.TabIndex = 4;
			this.bDobaviKad.Text = "Добави";
			this.bDobaviKad.UseVisualStyleBackColor = true;
			this.bDobaviKad.Click += new System.EventHandler(this.bDobaviKad_Click);
			// 
			// lbKadri
			// 
			this.lbKadri.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbKadri.FormattingEnabled = true;
			this.lbKadri.IntegralHeight = false;
			this.lbKadri.Location = new System.Drawing.Point(3, 61);
			this.lbKadri.Name = "lbKadri";
			this.lbKadri.Size = new System.Drawing.Size(237, 221);
			this.lbKadri.Sorted = true;
			this.lbKadri.TabIndex = 3;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(3, 45);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(129, 13);
			label4.TabIndex = 2;
			label4.Text = "Служители в бригадата:";
			// 
			// eBrigada
			// 
			this.eBrigada.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.eBrigada.Location = new System.Drawing.Point(3, 22);
			this.eBrigada.Name = "eBrigada";
			this.eBrigada.Size = new System.Drawing.Size(237, 20);
			this.eBrigada.TabIndex = 1;
			this.eBrigada.Leave += new System.EventHandler(this.eBigada_Leave);
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(3, 6);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(86, 13);
			label3.TabIndex = 0;
			label3.Text = "Наименование:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(171, 9);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(102, 13);
			label2.TabIndex = 7;
			label2.Text = "Данни за бригада:";
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(356, 349);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 9;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// FrmBrigadi
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(443, 384);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(label2);
			this.Controls.Add(panel2);
			this.Controls.Add(panel1);
			this.Controls.Add(label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmBrigadi";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Бригади";
			this.Load += new System.EventHandler(this.FrmBrigadi_Load);
			panel1.ResumeLayout(false);
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public FrmBrigadi()
		{
			InitializeComponent();
			tekBrigada = new Brigada();
			tekKadID = new List<int>();
		}
		
		private void FrmBrigadi_Load(object sender, EventArgs e)
		{
			lbBrigadi.Items.Clear();
			// Only the teams of the current working month are loaded.
			Brigada.PopalniSpisak(lbBrigadi.Items, Global.rabMesec);
		}

		private void lbBrigadi_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bInit) return;
			if (lbBrigadi.SelectedIndex == -1) {
				eBrigada.Text = "";
				lbKadri.Items.Clear();
				return;
			}
			tekBrigada = (Brigada)lbBrigadi.SelectedItem;
			eBrigada.Text = tekBrigada.brigada;
			lbKadri.Items.Clear();
			tekKadID.Clear();
			foreach (KadarPoRed kad in tekBrigada.kadri.Values) {
				Int32 nomer = lbKadri.Items.Add(kad.ime);
				// lbKadri is sorted, so Add returns the item's sorted position. Inserting at that
				// index keeps tekKadID aligned with the list items.
				tekKadID.Insert(nomer, kad.kadID);
			}
		}

		/// <summary>
		/// The team is listed only when DobaviDB returns true. Setting SelectedIndex fires
		/// SelectedIndexChanged, which loads the new team into the edit box and the member list.
		/// </summary>
		private void bDobavi_Click(object sender, EventArgs e)
		{
			tekBrigada = new Brigada();
			if (tekBrigada.DobaviDB())
				lbBrigadi.SelectedIndex = lbBrigadi.Items.Add(tekBrigada);
		}

		private void bIztrii_Click(object sender, EventArgs e)
		{
			// Selection sets tekBrigada, so it is the selected item here. Removing it fires
			// SelectedIndexChanged with -1, which clears the edit box and the member list.
			if (lbBrigadi.SelectedIndex == -1) return;
			tekBrigada.IztriiDB();
			lbBrigadi.Items.Remove(tekBrigada);
		}

		private void eBigada_Leave(object sender, EventArgs e)
		{
			// With nothing selected, the typed text is not written into any team.
			if (lbBrigadi.SelectedIndex == -1) return;
			bInit = true;
			lbBrigadi.Items.Remove(tekBrigada);
			tekBrigada.brigada = this.eBrigada.Text;
			tekBrigada.ObnoviDB();
			bInit = false;
			// Added again so the sorted list places the renamed team correctly.
			lbBrigadi.SelectedIndex = lbBrigadi.Items.Add(tekBrigada);
		}

		private void bDobaviKad_Click(object sender, EventArgs e)
		{
			FrmTyrsene frmT = Global.frmTyrsene;
			if (frmT.ShowDialog() != DialogResult.OK) return;
			// The ContainsKey check skips employees already in the team. The name is read from
			// kadri only after DobaviKadar returns true.
			if (!tekBrigada.kadri.ContainsKey(frmT.newKadID) && tekBrigada.DobaviKadar(frmT.newKadID)) {
				Int32 nomer = lbKadri.Items.Add(tekBrigada.kadri[frmT.newKadID].ime);
				// The same sorted-index insert as in lbBrigadi_SelectedIndexChanged keeps tekKadID
				// aligned.
				tekKadID.Insert(nomer, frmT.newKadID);
			}
		}

		private void bIztriiKad_Click(object sender, EventArgs e)
		{
			// The member's ID is taken from tekKadID at the selected index. The ID and the list
			// item are removed only when IztriiKadar returns true.
			if (lbKadri.SelectedIndex == -1 || tekBrigada == null) return;
			if (tekBrigada.IztriiKadar(tekKadID[lbKadri.SelectedIndex])) {
				// Removed before the list item, while SelectedIndex still points at it.
				tekKadID.RemoveAt(lbKadri.SelectedIndex);
				lbKadri.Items.RemoveAt(lbKadri.SelectedIndex);
			}
		}
	}
}
