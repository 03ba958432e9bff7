/*
 * Shows a read-only list of journal entries for the working month. The list reloads on form load,
 * on the Зареди button and on Refresh, each time through Zaredi. Zaredi builds a fresh
 * DnevnikZapisCollection from the filter text and Global.rabMesec and rebuilds every row.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Дневник на документите за НОИ за работния месец (DnevnikZapisCollection) на служителите от
    /// звеното (начало на служебния номер; празно - всички). Refresh при смяна на работния месец
    /// го зарежда наново.
    /// </summary>
    public class FrmDnevnik : Form
    {
        private TextBox eZveno;
        private Button bZaredi;
        private ListView lvDnevnik;

        public FrmDnevnik()
        {
            InitializeComponent();
        }

        private void FrmDnevnik_Load(object sender, EventArgs e)
        {
            Zaredi();
        }

        /// <summary>
        /// Reloading before base.Refresh makes the title and rows follow the current
        /// Global.rabMesec.
        /// </summary>
        public override void Refresh()
        {
            Zaredi();
            base.Refresh();
        }

        private void bZaredi_Click(object sender, EventArgs e)
        {
            Zaredi();
        }

        private void Zaredi()
        {
            Text = "Дневник - " + Global.rabMesec.ToString("MM-yyyy");
            DnevnikZapisCollection dnevnik = new DnevnikZapisCollection(eZveno.Text, Global.rabMesec);
            lvDnevnik.BeginUpdate();
            lvDnevnik.Items.Clear();
            for (int i = 0; i < dnevnik.Count; i++)
            {
                DnevnikZapis dz = dnevnik[i];
                string slNo = "", ime = "";
                // Employee number and name come from Global.kadList by kadID; when the list is
                // null or has no match, both columns stay empty.
                int ix = Global.kadList == null ? -1 : Global.kadList.IndexOf(dz.kadID);
                if (ix >= 0)
                {
                    slNo = Global.kadList[ix].kadSlNo;
                    ime = Global.kadList[ix].ime;
                }
                // The item text plus its seven sub-items must stay in the order of the eight
                // columns added in InitializeComponent; Tag keeps the DnevnikZapis on its row.
                ListViewItem red = new ListViewItem(dz.vhNomer.ToString());
                red.SubItems.Add(dz.dataZapis.ToString("dd.MM.yyyy"));
                red.SubItems.Add(slNo);
                red.SubItems.Add(ime);
                red.SubItems.Add(dz.tipDokument == null ? "" : dz.tipDokument.ime);
                red.SubItems.Add(dz.nachalo.ToString("dd.MM.yyyy"));
                red.SubItems.Add(dz.krai.ToString("dd.MM.yyyy"));
                red.SubItems.Add(dz.belejki);
                red.Tag = dz;
                lvDnevnik.Items.Add(red);
            }
            lvDnevnik.EndUpdate();
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.bZaredi = new System.Windows.Forms.Button();
            this.lvDnevnik = new System.Windows.Forms.ListView();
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
            // bZaredi
            // 
            this.bZaredi.Location = new System.Drawing.Point(166, 10);
            this.bZaredi.Name = "bZaredi";
            this.bZaredi.Size = new System.Drawing.Size(75, 23);
            this.bZaredi.TabIndex = 1;
            this.bZaredi.Text = "Зареди";
            this.bZaredi.UseVisualStyleBackColor = true;
            this.bZaredi.Click += new System.EventHandler(this.bZaredi_Click);
            // 
            // lvDnevnik
            // 
            this.lvDnevnik.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDnevnik.Columns.Add("Вх. №", 50);
            this.lvDnevnik.Columns.Add("Дата", 75);
            this.lvDnevnik.Columns.Add("Сл. №", 60);
            this.lvDnevnik.Columns.Add("Име", 170);
            this.lvDnevnik.Columns.Add("Документ", 150);
            this.lvDnevnik.Columns.Add("От", 75);
            this.lvDnevnik.Columns.Add("До", 75);
            this.lvDnevnik.Columns.Add("Бележки", 150);
            this.lvDnevnik.FullRowSelect = true;
            this.lvDnevnik.GridLines = true;
            this.lvDnevnik.Location = new System.Drawing.Point(12, 40);
            this.lvDnevnik.Name = "lvDnevnik";
            this.lvDnevnik.Size = new System.Drawing.Size(760, 380);
            this.lvDnevnik.TabIndex = 2;
            this.lvDnevnik.View = System.Windows.Forms.View.Details;
            // 
            // FrmDnevnik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 432);
            this.Controls.Add(this.lvDnevnik);
            this.Controls.Add(this.bZaredi);
            this.Controls.Add(this.eZveno);
            this.Controls.Add(label1);
            this.Name = "FrmDnevnik";
            this.Text = "Дневник";
            this.Load += new System.EventHandler(this.FrmDnevnik_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
