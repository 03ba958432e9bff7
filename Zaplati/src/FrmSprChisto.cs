/*
 * Net pay report for the working month. For each employee that KadriPoRedCollection returns for
 * the entered unit, it totals accruals and deductions over all accounting records after
 * SmetniSumi. Non-cash payments are taken back out of the deductions. One row is added per
 * employee, and the grand totals are accumulated along the way and added as a last row.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Справка "Чисто възнаграждение" за работния месец: начисления, удръжки и чисто (начисления
    /// минус удръжки) на служителите от звеното, по всички счетоводни записи на месеца, с общ ред.
    /// Безкасовото плащане (тип 49) изплаща чистото и не е удръжка от него (както fChistaSuma в
    /// Doplastane).
    /// </summary>
    public class FrmSprChisto : Form
    {
        private TextBox eZveno;
        private CheckBox ckbUvolneni;
        private Button bSpravka;
        private Button bZatvori;
        private ListView lvRezultat;

        public FrmSprChisto()
        {
            InitializeComponent();
        }

        private void bSpravka_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            lvRezultat.BeginUpdate();
            lvRezultat.Items.Clear();
            decimal obstoNach = 0, obstoUdr = 0;
            try
            {
                // The check box decides whether dismissed employees are included.
                KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, ckbUvolneni.Checked, 0);
                for (int i = 0; i < kadri.Count; i++)
                {
                    SchetovodnaCollection schet = new SchetovodnaCollection(kadri[i].kadID, Global.rabMesec, false);
                    decimal nach = 0, udr = 0;
                    for (int j = 0; j < schet.Count; j++)
                    {
                        // SmetniSumi runs before sumaNachisleniq and sumaUdrajki are read, so the
                        // totals reflect the current items.
                        schet[j].SmetniSumi();
                        nach += schet[j].sumaNachisleniq;
                        udr += schet[j].sumaUdrajki;
                        PeroCollection bezk = schet[j].pera.PeraPoTip(TIP_PERO.t49_BEZKP_TYPE);
                        for (int k = 0; k < bezk.Count; k++)
                        {
                            // Only items with sumira set are taken out. For example, accruals of
                            // 1000 and deductions of 300, of which 200 is a non-cash payment, give
                            // deductions of 100 and net pay of 900.
                            if (bezk[k].sumira)
                            {
                                udr -= bezk[k].zakraglenaSumaPero;
                            }
                        }
                    }
                    ListViewItem red = new ListViewItem(kadri[i].kadSlNo);
                    red.SubItems.Add(kadri[i].ime);
                    red.SubItems.Add(nach.ToString("0.00"));
                    red.SubItems.Add(udr.ToString("0.00"));
                    red.SubItems.Add((nach - udr).ToString("0.00"));
                    lvRezultat.Items.Add(red);
                    obstoNach += nach;
                    obstoUdr += udr;
                }
                // The totals row has an empty number cell, and its net value is the grand accruals
                // minus the grand deductions.
                ListViewItem obsto = new ListViewItem("");
                obsto.SubItems.Add("Общо");
                obsto.SubItems.Add(obstoNach.ToString("0.00"));
                obsto.SubItems.Add(obstoUdr.ToString("0.00"));
                obsto.SubItems.Add((obstoNach - obstoUdr).ToString("0.00"));
                lvRezultat.Items.Add(obsto);
            }
            finally
            {
                lvRezultat.EndUpdate();
                Cursor = Cursors.Default;
            }
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.ckbUvolneni = new System.Windows.Forms.CheckBox();
            this.bSpravka = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.lvRezultat = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Звено:";
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(60, 12);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(100, 20);
            this.eZveno.TabIndex = 0;
            // 
            // ckbUvolneni
            // 
            this.ckbUvolneni.AutoSize = true;
            this.ckbUvolneni.Location = new System.Drawing.Point(175, 14);
            this.ckbUvolneni.Name = "ckbUvolneni";
            this.ckbUvolneni.TabIndex = 1;
            this.ckbUvolneni.Text = "С уволнените";
            this.ckbUvolneni.UseVisualStyleBackColor = true;
            // 
            // lvRezultat
            // 
            this.lvRezultat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvRezultat.Columns.Add("Сл. №", 70);
            this.lvRezultat.Columns.Add("Име", 200);
            this.lvRezultat.Columns.Add("Начисления", 90, HorizontalAlignment.Right);
            this.lvRezultat.Columns.Add("Удръжки", 90, HorizontalAlignment.Right);
            this.lvRezultat.Columns.Add("Чисто", 90, HorizontalAlignment.Right);
            this.lvRezultat.FullRowSelect = true;
            this.lvRezultat.GridLines = true;
            this.lvRezultat.Location = new System.Drawing.Point(12, 40);
            this.lvRezultat.Name = "lvRezultat";
            this.lvRezultat.Size = new System.Drawing.Size(560, 350);
            this.lvRezultat.TabIndex = 2;
            this.lvRezultat.View = System.Windows.Forms.View.Details;
            // 
            // bSpravka
            // 
            this.bSpravka.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSpravka.Location = new System.Drawing.Point(416, 398);
            this.bSpravka.Name = "bSpravka";
            this.bSpravka.Size = new System.Drawing.Size(75, 23);
            this.bSpravka.TabIndex = 3;
            this.bSpravka.Text = "Справка";
            this.bSpravka.UseVisualStyleBackColor = true;
            this.bSpravka.Click += new System.EventHandler(this.bSpravka_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(497, 398);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // FrmSprChisto
            // 
            this.AcceptButton = this.bSpravka;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(584, 433);
            this.Controls.Add(this.lvRezultat);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bSpravka);
            this.Controls.Add(this.ckbUvolneni);
            this.Controls.Add(this.eZveno);
            this.Controls.Add(label1);
            this.Name = "FrmSprChisto";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Чисто възнаграждение";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
