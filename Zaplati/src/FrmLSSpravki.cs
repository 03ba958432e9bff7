/*
 * Report form over personnel cards. On load it reads every field definition and offers four cards,
 * and choosing a card lists that card's fields as check boxes. The report button rebuilds the grid
 * with two fixed columns plus one per checked field. It then loads each entry of Global.kadList
 * for the working month and fills a row from the last record and from the last value of each
 * checked field.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Справка по личен състав: за всеки служител от списъка за работния месец - стойностите на
    /// избраните полета от избрания картон (последната стойност на полето).
    /// </summary>
    public class FrmLSSpravki : Form
    {
        private ComboBox cbKarton;
        private CheckedListBox clbPoleta;
        private ListView lvRezultat;
        private Button bSpravka;
        private Button bZatvori;
        /// <summary>
        /// All field definitions are loaded once on load, while poletaKarton is the subset for the
        /// currently selected card and is refilled on each change.
        /// </summary>
        private LS_poleCollection vsichkiPoleta;
        private LS_poleCollection poletaKarton;

        public FrmLSSpravki()
        {
            InitializeComponent();
        }

        private void FrmLSSpravki_Load(object sender, EventArgs e)
        {
            vsichkiPoleta = new LS_poleCollection(true);
            cbKarton.Items.Clear();
            cbKarton.Items.AddRange(new object[] { LKartoni.Kadri, LKartoni.Schetovodna, LKartoni.StariSumi, LKartoni.PlatenOtpusk });
            // Setting SelectedIndex raises SelectedIndexChanged, which fills clbPoleta, so the
            // field list is ready when the form appears.
            cbKarton.SelectedIndex = 0;
        }

        private void cbKarton_SelectedIndexChanged(object sender, EventArgs e)
        {
            poletaKarton = vsichkiPoleta.Karton((LKartoni)cbKarton.SelectedItem);
            clbPoleta.Items.Clear();
            for (int i = 0; i < poletaKarton.Count; i++)
                clbPoleta.Items.Add(poletaKarton[i]);
        }

        private void bSpravka_Click(object sender, EventArgs e)
        {
            if (clbPoleta.CheckedItems.Count == 0)
            {
                MessageBox.Show(this, "Не е избрано нито едно поле!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            LKartoni karton = (LKartoni)cbKarton.SelectedItem;
            Cursor = Cursors.WaitCursor;
            lvRezultat.BeginUpdate();
            lvRezultat.Items.Clear();
            // Columns are rebuilt each time in the order of the checked items, which is the same
            // order in which the subitems are added below.
            lvRezultat.Columns.Clear();
            lvRezultat.Columns.Add("Сл. №", 60);
            lvRezultat.Columns.Add("Име", 180);
            foreach (LS_pole p in clbPoleta.CheckedItems)
                lvRezultat.Columns.Add(p.ime, 110);
            try
            {
                for (int i = 0; i < Global.kadList.Count; i++)
                {
                    KadarCollection kc = new KadarCollection(Global.kadList[i].kadID, Global.rabMesec);
                    // Employees with no records in the working month get no row.
                    if (kc.Count == 0)
                        continue;
                    LS_poleCollection ls = kc.LS.Karton(karton);
                    // The number and name come from the last record of the month.
                    ListViewItem red = new ListViewItem(kc[kc.Count - 1].slNo);
                    red.SubItems.Add(kc[kc.Count - 1].ime);
                    foreach (LS_pole p in clbPoleta.CheckedItems)
                    {
                        // The field is looked up by code and card in the employee's own data. A
                        // missing field or one with no values gives an empty cell, which keeps the
                        // columns aligned.
                        LS_pole pole = ls[p.kod, karton];
                        string s = "";
                        if (pole != null && pole.stoinosti != null && pole.stoinosti.Length > 0)
                            s = pole.stoinosti[pole.stoinosti.Length - 1];
                        red.SubItems.Add(s);
                    }
                    lvRezultat.Items.Add(red);
                }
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
            this.cbKarton = new System.Windows.Forms.ComboBox();
            this.clbPoleta = new System.Windows.Forms.CheckedListBox();
            this.lvRezultat = new System.Windows.Forms.ListView();
            this.bSpravka = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbKarton
            // 
            this.cbKarton.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKarton.Location = new System.Drawing.Point(12, 12);
            this.cbKarton.Name = "cbKarton";
            this.cbKarton.Size = new System.Drawing.Size(200, 21);
            this.cbKarton.TabIndex = 0;
            this.cbKarton.SelectedIndexChanged += new System.EventHandler(this.cbKarton_SelectedIndexChanged);
            // 
            // clbPoleta
            // 
            this.clbPoleta.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.clbPoleta.CheckOnClick = true;
            this.clbPoleta.Location = new System.Drawing.Point(12, 40);
            this.clbPoleta.Name = "clbPoleta";
            this.clbPoleta.Size = new System.Drawing.Size(200, 364);
            this.clbPoleta.TabIndex = 1;
            // 
            // lvRezultat
            // 
            this.lvRezultat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvRezultat.FullRowSelect = true;
            this.lvRezultat.GridLines = true;
            this.lvRezultat.Location = new System.Drawing.Point(220, 12);
            this.lvRezultat.Name = "lvRezultat";
            this.lvRezultat.Size = new System.Drawing.Size(560, 392);
            this.lvRezultat.TabIndex = 2;
            this.lvRezultat.View = System.Windows.Forms.View.Details;
            // 
            // bSpravka
            // 
            this.bSpravka.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSpravka.Location = new System.Drawing.Point(624, 412);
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
            this.bZatvori.Location = new System.Drawing.Point(705, 412);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // FrmLSSpravki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(792, 447);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bSpravka);
            this.Controls.Add(this.lvRezultat);
            this.Controls.Add(this.clbPoleta);
            this.Controls.Add(this.cbKarton);
            this.Name = "FrmLSSpravki";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Справки - личен състав";
            this.Load += new System.EventHandler(this.FrmLSSpravki_Load);
            this.ResumeLayout(false);
        }
    }
}
