/*
 * Lists clients in a sorted list box and edits one client at a time in five text boxes. Load fills
 * the list through Klient.PopalniSpisak, and selecting an item copies its fields into the boxes.
 * The save and delete buttons write back through DobaviDB and IztriiDB on the selected Klient. The
 * list selection is the state the handlers share: with nothing selected, saving creates a new
 * Klient, so bNov_Click clears the selection first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sdelno
{
	/// <summary>
	/// Клиенти (менюто Сделно): списък на клиентите с добавяне, редакция и изтриване.
	/// </summary>
	public class FrmKlienti : Form
	{
		private IContainer components;
		private ListBox lbKlienti;
		private TextBox eKlient;
		private TextBox eBulstat;
		private TextBox eTelefon;
		private TextBox eAdres;
		private TextBox eDopInfo;
		private Button bNov;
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
		/// The labels and boxes are placed in one loop, 44 pixels apart, and index i pairs a label,
		/// a box and its maximum length, so the three arrays must keep the same order. For example,
		/// i = 1 puts the Булстат box at y = 72 with at most 20 characters.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbKlienti = new System.Windows.Forms.ListBox();
			this.eKlient = new System.Windows.Forms.TextBox();
			this.eBulstat = new System.Windows.Forms.TextBox();
			this.eTelefon = new System.Windows.Forms.TextBox();
			this.eAdres = new System.Windows.Forms.TextBox();
			this.eDopInfo = new System.Windows.Forms.TextBox();
			this.bNov = new System.Windows.Forms.Button();
			this.bZapazi = new System.Windows.Forms.Button();
			this.bIztrii = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbKlienti
			// 
			this.lbKlienti.FormattingEnabled = true;
			this.lbKlienti.IntegralHeight = false;
			this.lbKlienti.Location = new System.Drawing.Point(12, 12);
			this.lbKlienti.Name = "lbKlienti";
			this.lbKlienti.Size = new System.Drawing.Size(200, 222);
			this.lbKlienti.Sorted = true;
			this.lbKlienti.TabIndex = 0;
			this.lbKlienti.SelectedIndexChanged += new System.EventHandler(this.lbKlienti_SelectedIndexChanged);
			// 
			// полетата с етикетите си
			// 
			string[] etiketi = { "Клиент:", "Булстат:", "Телефон:", "Адрес:", "Доп. информация:" };
			TextBox[] poleta = { this.eKlient, this.eBulstat, this.eTelefon, this.eAdres, this.eDopInfo };
			int[] maxDaljina = { 100, 20, 50, 255, 255 };
			for (int i = 0; i < poleta.Length; i++)
			{
				System.Windows.Forms.Label label = new System.Windows.Forms.Label();
				label.AutoSize = true;
				label.Location = new System.Drawing.Point(224, 12 + i * 44);
				label.Text = etiketi[i];
				this.Controls.Add(label);
				poleta[i].Location = new System.Drawing.Point(224, 28 + i * 44);
				poleta[i].Size = new System.Drawing.Size(260, 20);
				poleta[i].MaxLength = maxDaljina[i];
				poleta[i].TabIndex = 1 + i;
				this.Controls.Add(poleta[i]);
			}
			// 
			// bNov
			// 
			this.bNov.Location = new System.Drawing.Point(12, 241);
			this.bNov.Name = "bNov";
			this.bNov.Size = new System.Drawing.Size(75, 23);
			this.bNov.TabIndex = 6;
			this.bNov.Text = "Нов";
			this.bNov.UseVisualStyleBackColor = true;
			this.bNov.Click += new System.EventHandler(this.bNov_Click);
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
			// FrmKlienti
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(496, 276);
			this.Controls.Add(this.lbKlienti);
			this.Controls.Add(this.bNov);
			this.Controls.Add(this.bZapazi);
			this.Controls.Add(this.bIztrii);
			this.Controls.Add(this.bZatvori);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmKlienti";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Клиенти";
			this.Load += new System.EventHandler(this.FrmKlienti_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public FrmKlienti()
		{
			InitializeComponent();
		}

		private void FrmKlienti_Load(object sender, EventArgs e)
		{
			lbKlienti.Items.Clear();
			Klient.PopalniSpisak(lbKlienti.Items);
		}

		private void lbKlienti_SelectedIndexChanged(object sender, EventArgs e)
		{
			Klient kl = lbKlienti.SelectedItem as Klient;
			if (kl == null)
				return;
			eKlient.Text = kl.klient;
			eBulstat.Text = kl.bulstat;
			eTelefon.Text = kl.telefon;
			eAdres.Text = kl.adres;
			eDopInfo.Text = kl.dopInfo;
		}

		private void bNov_Click(object sender, EventArgs e)
		{
			lbKlienti.SelectedIndex = -1;
			eKlient.Text = eBulstat.Text = eTelefon.Text = eAdres.Text = eDopInfo.Text = "";
			eKlient.Focus();
		}

		private void bZapazi_Click(object sender, EventArgs e)
		{
			if (eKlient.Text.Trim() == "")
			{
				eKlient.Focus();
				return;
			}
			// Без избран клиент се записва нов.
			Klient kl = lbKlienti.SelectedItem as Klient ?? new Klient();
			kl.klient = eKlient.Text.Trim();
			kl.bulstat = eBulstat.Text;
			kl.telefon = eTelefon.Text;
			kl.adres = eAdres.Text;
			kl.dopInfo = eDopInfo.Text;
			// If DobaviDB reports failure, the boxes keep their text so the user can correct it
			// and save again.
			if (!kl.DobaviDB())
				return;
			// Махане и добавяне, за да се покаже новото име на мястото му в сортирания списък.
			lbKlienti.Items.Remove(kl);
			lbKlienti.Items.Add(kl);
			lbKlienti.SelectedItem = kl;
		}

		private void bIztrii_Click(object sender, EventArgs e)
		{
			Klient kl = lbKlienti.SelectedItem as Klient;
			if (kl == null)
				return;
			if (MessageBox.Show(this, "Да бъде ли изтрит клиент '" + kl.klient + "'?", this.Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			if (kl.IztriiDB())
			{
				lbKlienti.Items.Remove(kl);
				// Resetting through bNov_Click empties the boxes, which still show the deleted
				// client.
				bNov_Click(sender, e);
			}
		}
	}
}
