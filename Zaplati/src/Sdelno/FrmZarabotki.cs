/*
 * Lists one employee's Zarabotka entries for Global.rabMesec with their total. The employee combo
 * box is filled from Global.kadList in the same order, so its selected index maps back to a list
 * entry and, through kadID, to the id used for loading. Each employee change, and each
 * FrmRedakZarabotka dialog or delete that succeeds, calls Zaredi. Zaredi rebuilds the rows from
 * Zarabotka.ZarabotkiZaKadar, and each row keeps its Zarabotka in Tag for the edit and delete
 * handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Sdelno
{
	/// <summary>
	/// Заработки (менюто Сделно): сделните заработки на един служител за работния месец, с
	/// въвеждане, редакция (FrmRedakZarabotka) и изтриване. Отваря се като MDI прозорец.
	/// </summary>
	public class FrmZarabotki : Form
	{
		private IContainer components;
		private ComboBox cbSlujitel;
		private ListView lvZarabotki;
		private Label lSuma;
		private Button bNova;
		private Button bRedak;
		private Button bIztrii;
		private Button bZatvori;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The three left buttons are set up in one loop, 81 pixels apart, with handlers taken from
		/// a parallel array. For example, i = 2 puts Изтрий at x = 174 with tab index 4, so
		/// bZatvori takes 5. A double-click on the list reuses bRedak_Click.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			this.cbSlujitel = new System.Windows.Forms.ComboBox();
			this.lvZarabotki = new System.Windows.Forms.ListView();
			this.lSuma = new System.Windows.Forms.Label();
			this.bNova = new System.Windows.Forms.Button();
			this.bRedak = new System.Windows.Forms.Button();
			this.bIztrii = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 15);
			label1.Name = "label1";
			label1.Text = "Служител:";
			// 
			// cbSlujitel
			// 
			this.cbSlujitel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cbSlujitel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSlujitel.Location = new System.Drawing.Point(80, 12);
			this.cbSlujitel.Name = "cbSlujitel";
			this.cbSlujitel.Size = new System.Drawing.Size(500, 21);
			this.cbSlujitel.TabIndex = 0;
			this.cbSlujitel.SelectedIndexChanged += new System.EventHandler(this.cbSlujitel_SelectedIndexChanged);
			// 
			// lvZarabotki
			// 
			this.lvZarabotki.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvZarabotki.Columns.Add("Ден", 40);
			this.lvZarabotki.Columns.Add("Операция", 220);
			this.lvZarabotki.Columns.Add("Брой", 70, HorizontalAlignment.Right);
			this.lvZarabotki.Columns.Add("Мярка", 60);
			this.lvZarabotki.Columns.Add("Сума", 80, HorizontalAlignment.Right);
			this.lvZarabotki.Columns.Add("Поръчка", 90);
			this.lvZarabotki.FullRowSelect = true;
			this.lvZarabotki.HideSelection = false;
			this.lvZarabotki.MultiSelect = false;
			this.lvZarabotki.Location = new System.Drawing.Point(12, 39);
			this.lvZarabotki.Name = "lvZarabotki";
			this.lvZarabotki.Size = new System.Drawing.Size(568, 250);
			this.lvZarabotki.TabIndex = 1;
			this.lvZarabotki.View = System.Windows.Forms.View.Details;
			this.lvZarabotki.DoubleClick += new System.EventHandler(this.bRedak_Click);
			// 
			// lSuma
			// 
			this.lSuma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lSuma.Location = new System.Drawing.Point(380, 295);
			this.lSuma.Name = "lSuma";
			this.lSuma.Size = new System.Drawing.Size(200, 13);
			this.lSuma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// бутоните
			// 
			Button[] butoni = { this.bNova, this.bRedak, this.bIztrii };
			string[] nadpisi = { "Нова", "Редакция", "Изтрий" };
			EventHandler[] obrabotki = { this.bNova_Click, this.bRedak_Click, this.bIztrii_Click };
			for (int i = 0; i < butoni.Length; i++)
			{
				butoni[i].Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
				butoni[i].Location = new System.Drawing.Point(12 + i * 81, 315);
				butoni[i].Size = new System.Drawing.Size(75, 23);
				butoni[i].TabIndex = 2 + i;
				butoni[i].Text = nadpisi[i];
				butoni[i].UseVisualStyleBackColor = true;
				butoni[i].Click += obrabotki[i];
			}
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.Location = new System.Drawing.Point(505, 315);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 5;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// FrmZarabotki
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(592, 350);
			this.Controls.Add(label1);
			this.Controls.Add(this.cbSlujitel);
			this.Controls.Add(this.lvZarabotki);
			this.Controls.Add(this.lSuma);
			this.Controls.Add(this.bNova);
			this.Controls.Add(this.bRedak);
			this.Controls.Add(this.bIztrii);
			this.Controls.Add(this.bZatvori);
			this.Name = "FrmZarabotki";
			this.ShowIcon = false;
			this.Text = "Заработки";
			this.Load += new System.EventHandler(this.FrmZarabotki_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public FrmZarabotki()
		{
			InitializeComponent();
		}

		private void FrmZarabotki_Load(object sender, EventArgs e)
		{
			this.Text = "Заработки за м. " + Global.rabMesec.ToString("MM.yyyy г.");
			// Индексът в cbSlujitel е индексът в Global.kadList.
			for (int i = 0; i < Global.kadList.Count; i++)
				cbSlujitel.Items.Add(string.Format("{0,-8} {1}", Global.kadList[i].kadSlNo, Global.kadList[i].ime));
			// Global.CurrentKadIx is preselected only when it falls inside the list, and otherwise
			// the first employee is. Setting SelectedIndex fires cbSlujitel_SelectedIndexChanged,
			// which loads the rows.
			if (Global.CurrentKadIx >= 0 && Global.CurrentKadIx < cbSlujitel.Items.Count)
				cbSlujitel.SelectedIndex = Global.CurrentKadIx;
			else if (cbSlujitel.Items.Count > 0)
				cbSlujitel.SelectedIndex = 0;
		}

		/// <summary>
		/// Returns -1 with no selection, which Zaredi and bNova_Click treat as having no employee.
		/// </summary>
		private int kadID
		{
			get { return cbSlujitel.SelectedIndex < 0 ? -1 : Global.kadList[cbSlujitel.SelectedIndex].kadID; }
		}

		private void cbSlujitel_SelectedIndexChanged(object sender, EventArgs e)
		{
			Zaredi();
		}

		/// <summary>
		/// With no employee the rows are cleared and the total reads 0.00. A porachka with ID 0 or
		/// less leaves the order column empty.
		/// </summary>
		private void Zaredi()
		{
			lvZarabotki.Items.Clear();
			decimal suma = 0;
			if (kadID >= 0)
			{
				foreach (Zarabotka zar in Zarabotka.ZarabotkiZaKadar(kadID, Global.rabMesec))
				{
					ListViewItem it = new ListViewItem(new string[] {
						zar.dataOt.Day.ToString("00"), zar.operaciq.ToString(),
						zar.broi.ToString("0.00"), zar.operaciq.mqrka, zar.smetnataSuma.ToString("0.00"),
						zar.porachka.ID > 0 ? zar.porachka.nomer : "" });
					it.Tag = zar;
					lvZarabotki.Items.Add(it);
					suma += zar.smetnataSuma;
				}
			}
			lSuma.Text = "Общо: " + suma.ToString("0.00");
		}

		private void bNova_Click(object sender, EventArgs e)
		{
			if (kadID < 0)
				return;
			// A new entry copies the selected one through the Zarabotka copy constructor.
			// Otherwise the operations are refreshed and the first value of Operaciq.operacii is
			// used, stopping with a message if there are none. kadID and rabMesec are set
			// afterwards in both cases, so the entry belongs to the current employee and month.
			Zarabotka zar;
			// Новата заработка започва като копие на избраната (операция, ден, поръчка),
			// иначе с първата операция.
			if (lvZarabotki.SelectedItems.Count > 0)
				zar = new Zarabotka((Zarabotka)lvZarabotki.SelectedItems[0].Tag);
			else
			{
				Operaciq.OpresniOperacii();
				if (Operaciq.operacii.Count == 0)
				{
					MessageBox.Show(this, "Няма въведени операции!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				zar = new Zarabotka();
				zar.operaciq = new List<Operaciq>(Operaciq.operacii.Values)[0];
			}
			zar.kadID = kadID;
			zar.rabMesec = Global.rabMesec;
			// The rows are reloaded only when the dialog returns OK.
			if (new FrmRedakZarabotka(zar).ShowDialog(this) == DialogResult.OK)
				Zaredi();
		}

		private void bRedak_Click(object sender, EventArgs e)
		{
			if (lvZarabotki.SelectedItems.Count == 0)
				return;
			if (new FrmRedakZarabotka((Zarabotka)lvZarabotki.SelectedItems[0].Tag).ShowDialog(this) == DialogResult.OK)
				Zaredi();
		}

		private void bIztrii_Click(object sender, EventArgs e)
		{
			if (lvZarabotki.SelectedItems.Count == 0)
				return;
			Zarabotka zar = (Zarabotka)lvZarabotki.SelectedItems[0].Tag;
			if (MessageBox.Show(this, "Да бъде ли изтрита заработка '" + zar.ToString() + "'?", this.Text,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// The rows are reloaded only when IztriiDB reports success.
			if (zar.IztriiDB())
				Zaredi();
		}

		private void bZatvori_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
