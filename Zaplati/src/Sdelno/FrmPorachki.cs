/*
 * Edits orders: a list of Porachka objects, filtered by ckbAktualni, and an edit area for number,
 * description, client and the closed flag. Load puts an empty Klient first in the combo box and
 * the clients after it, and only then fills the order list, because showing an order selects its
 * client in that combo box. Saving and deleting go through DobaviDB and IztriiDB on the selected
 * Porachka, and with no selection a new one is created.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sdelno
{
	/// <summary>
	/// Поръчки (менюто Сделно): номер, описание, клиент и приключване на поръчките.
	/// </summary>
	public class FrmPorachki : Form
	{
		private IContainer components;
		private ListBox lbPorachki;
		private CheckBox ckbAktualni;
		private TextBox eNomer;
		private TextBox eOpisanie;
		private ComboBox cbKlient;
		private CheckBox ckbPrikliuchena;
		private Button bNova;
		private Button bZapazi;
		private Button bIztrii;
		private Button bZatvori;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Control[] lets the combo box share the layout loop with the text boxes, so MaxLength and
		/// DropDownStyle are set after the loop on the concrete fields.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbPorachki = new System.Windows.Forms.ListBox();
			this.ckbAktualni = new System.Windows.Forms.CheckBox();
			this.eNomer = new System.Windows.Forms.TextBox();
			this.eOpisanie = new System.Windows.Forms.TextBox();
			this.cbKlient = new System.Windows.Forms.ComboBox();
			this.ckbPrikliuchena = new System.Windows.Forms.CheckBox();
			this.bNova = new System.Windows.Forms.Button();
			this.bZapazi = new System.Windows.Forms.Button();
			this.bIztrii = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbPorachki
			// 
			this.lbPorachki.FormattingEnabled = true;
			this.lbPorachki.IntegralHeight = false;
			this.lbPorachki.Location = new System.Drawing.Point(12, 12);
			this.lbPorachki.Name = "lbPorachki";
			this.lbPorachki.Size = new System.Drawing.Size(200, 196);
			this.lbPorachki.TabIndex = 0;
			this.lbPorachki.SelectedIndexChanged += new System.EventHandler(this.lbPorachki_SelectedIndexChanged);
			// 
			// ckbAktualni
			// 
			this.ckbAktualni.AutoSize = true;
			this.ckbAktualni.Checked = true;
			this.ckbAktualni.Location = new System.Drawing.Point(12, 214);
			this.ckbAktualni.Name = "ckbAktualni";
			this.ckbAktualni.TabIndex = 1;
			this.ckbAktualni.Text = "Само неприключени";
			this.ckbAktualni.UseVisualStyleBackColor = true;
			this.ckbAktualni.CheckedChanged += new System.EventHandler(this.ckbAktualni_CheckedChanged);
			// 
			// полетата с етикетите си
			// 
			string[] etiketi = { "Номер:", "Описание:", "Клиент:" };
			Control[] poleta = { this.eNomer, this.eOpisanie, this.cbKlient };
			for (int i = 0; i < poleta.Length; i++)
			{
				System.Windows.Forms.Label label = new System.Windows.Forms.Label();
				label.AutoSize = true;
				label.Location = new System.Drawing.Point(224, 12 + i * 44);
				label.Text = etiketi[i];
				this.Controls.Add(label);
				poleta[i].Location = new System.Drawing.Point(224, 28 + i * 44);
				poleta[i].Size = new System.Drawing.Size(260, 20);
				poleta[i].TabIndex = 2 + i;
				this.Controls.Add(poleta[i]);
			}
			this.eNomer.MaxLength = 50;
			this.eOpisanie.MaxLength = 255;
			this.cbKlient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// ckbPrikliuchena
			// 
			this.ckbPrikliuchena.AutoSize = true;
			this.ckbPrikliuchena.Location = new System.Drawing.Point(224, 146);
			this.ckbPrikliuchena.Name = "ckbPrikliuchena";
			this.ckbPrikliuchena.TabIndex = 5;
			this.ckbPrikliuchena.Text = "Приключена";
			this.ckbPrikliuchena.UseVisualStyleBackColor = true;
			// 
			// bNova
			// 
			this.bNova.Location = new System.Drawing.Point(12, 241);
			this.bNova.Name = "bNova";
			this.bNova.Size = new System.Drawing.Size(75, 23);
			this.bNova.TabIndex = 6;
			this.bNova.Text = "Нова";
			this.bNova.UseVisualStyleBackColor = true;
			this.bNova.Click += new System.EventHandler(this.bNova_Click);
			// 
			// bZapazi
			// 
			this.bZapazi.Location = new System.Drawing.Point(93, 241);
			this.bZapazi.Name = "bZapazi";
			this.bZapazi.Size = new System.Drawing.Size(75, 23);
			this.bZapazi.TabIndex = 7;
			this.bZapazi.Text = "Запази";
			this.bZapazi.UseVisualStyleBackColor = true;
			this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
			// 
			// bIztrii
			// 
			this.bIztrii.Location = new System.Drawing.Point(174, 241);
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size(75, 23);
			this.bIztrii.TabIndex = 8;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(409, 241);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 9;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// FrmPorachki
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(496, 276);
			this.Controls.Add(this.lbPorachki);
			this.Controls.Add(this.ckbAktualni);
			this.Controls.Add(this.ckbPrikliuchena);
			this.Controls.Add(this.bNova);
			this.Controls.Add(this.bZapazi);
			this.Controls.Add(this.bIztrii);
			this.Controls.Add(this.bZatvori);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmPorachki";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Поръчки";
			this.Load += new System.EventHandler(this.FrmPorachki_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public FrmPorachki()
		{
			InitializeComponent();
		}

		private void FrmPorachki_Load(object sender, EventArgs e)
		{
			// Празният клиент на първо място означава поръчка без клиент.
			cbKlient.Items.Add(new Klient());
			Klient.PopalniSpisak(cbKlient.Items);
			ckbAktualni_CheckedChanged(sender, e);
		}

		/// <summary>
		/// Runs on every toggle and once from Load. It rebuilds the list with the checked state
		/// passed to Porachka.PopalniSpisak, then resets the edit area because the old selection is
		/// gone.
		/// </summary>
		private void ckbAktualni_CheckedChanged(object sender, EventArgs e)
		{
			lbPorachki.Items.Clear();
			Porachka.PopalniSpisak(lbPorachki.Items, ckbAktualni.Checked);
			bNova_Click(sender, e);
		}

		private void lbPorachki_SelectedIndexChanged(object sender, EventArgs e)
		{
			Porachka por = lbPorachki.SelectedItem as Porachka;
			if (por == null)
				return;
			eNomer.Text = por.nomer;
			eOpisanie.Text = por.opisanie;
			cbKlient.SelectedItem = por.klient;
			// An index of -1 here falls back to the empty Klient at index 0.
			if (cbKlient.SelectedIndex == -1)
				cbKlient.SelectedIndex = 0;
			ckbPrikliuchena.Checked = por.prikliuchena;
		}

		private void bNova_Click(object sender, EventArgs e)
		{
			lbPorachki.SelectedIndex = -1;
			eNomer.Text = eOpisanie.Text = "";
			if (cbKlient.Items.Count > 0)
				cbKlient.SelectedIndex = 0;
			ckbPrikliuchena.Checked = false;
			eNomer.Focus();
		}

		private void bZapazi_Click(object sender, EventArgs e)
		{
			if (eNomer.Text.Trim() == "")
			{
				eNomer.Focus();
				return;
			}
			// Без избрана поръчка се записва нова.
			Porachka por = lbPorachki.SelectedItem as Porachka ?? new Porachka();
			por.nomer = eNomer.Text.Trim();
			por.opisanie = eOpisanie.Text;
			// With nothing chosen, a new empty Klient is stored, matching what the first entry
			// stands for.
			por.klient = cbKlient.SelectedItem as Klient ?? new Klient();
			por.prikliuchena = ckbPrikliuchena.Checked;
			if (!por.DobaviDB())
				return;
			// The order is removed first so an edited one is not listed twice. It goes back in
			// unless only open orders are shown and it is now closed; in that case the edit area
			// is reset instead.
			lbPorachki.Items.Remove(por);
			// Приключена поръчка не остава в списъка на неприключените.
			if (!(ckbAktualni.Checked && por.prikliuchena))
			{
				lbPorachki.Items.Add(por);
				lbPorachki.SelectedItem = por;
			}
			else
				bNova_Click(sender, e);
		}

		private void bIztrii_Click(object sender, EventArgs e)
		{
			Porachka por = lbPorachki.SelectedItem as Porachka;
			if (por == null)
				return;
			if (MessageBox.Show(this, "Да бъде ли изтрита поръчка '" + por.nomer + "'?", this.Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			if (por.IztriiDB())
			{
				lbPorachki.Items.Remove(por);
				bNova_Click(sender, e);
			}
		}
	}
}
