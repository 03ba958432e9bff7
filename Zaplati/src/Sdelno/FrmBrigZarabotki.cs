/*
 * Shows and edits the work entries of one team: picking a team in cbBrigadi loads its
 * BrigZarabotka records into lbZarabotki and totals their smetnataSuma into eObstaSuma. Picking an
 * operation in cbOperacii, by list or by typed code, creates and stores a new entry for that team.
 * Selecting an entry binds its quantity, sum and order to the edit controls through tekZarabotka,
 * so Validating and binding write straight into that object. Add, delete and save each recompute
 * the total and then run BrigadaKoef.RazpredeliSumi followed by ZapaziSumiDB for the selected
 * team.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Sdelno
{
    public class FrmBrigZarabotki : Form
    {
        private System.ComponentModel.IContainer components;
        private Button bIztrii;
        private Button bZatvori;
        private HelpProvider hlpBrigZarabotki;
        private Button bHelp;
        private ListBox lbZarabotki;
        private ComboBox cbOperacii;
        private GroupBox grpDanni;
        private TextBox eBroi;
        private GroupBox groupBox1;
        private ComboBox cbPorachki;
        private TextBox eNorma;
        private TextBox eRazcenka;
        private TextBox eMqrka;
        private Button bZapazi;
        private TextBox eSuma;
        /// <summary>
        /// Shows the quantity messages set by eBroi_Validating; the selection handler clears it
        /// whenever another entry is picked.
        /// </summary>
        private ErrorProvider errProv;
        private TextBox eOperaciq;
        private TextBox eObstaSuma;
        private ComboBox cbBrigadi;

        // текущ избран запис
        BrigZarabotka tekZarabotka;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.eObstaSuma = new System.Windows.Forms.TextBox();
            this.cbBrigadi = new System.Windows.Forms.ComboBox();
            this.bIztrii = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.hlpBrigZarabotki = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            this.lbZarabotki = new System.Windows.Forms.ListBox();
            this.cbOperacii = new System.Windows.Forms.ComboBox();
            this.grpDanni = new System.Windows.Forms.GroupBox();
            this.eSuma = new System.Windows.Forms.TextBox();
            this.cbPorachki = new System.Windows.Forms.ComboBox();
            this.eBroi = new System.Windows.Forms.TextBox();
            this.bZapazi = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.eRazcenka = new System.Windows.Forms.TextBox();
            this.eMqrka = new System.Windows.Forms.TextBox();
            this.eNorma = new System.Windows.Forms.TextBox();
            this.eOperaciq = new System.Windows.Forms.TextBox();
            this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label lblBriga = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label8 = new System.Windows.Forms.Label();
            groupBox2.SuspendLayout();
            panel1.SuspendLayout();
            this.grpDanni.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 22);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(69, 13);
            label1.TabIndex = 0;
            label1.Text = "Количество:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 48);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(54, 13);
            label2.TabIndex = 3;
            label2.Text = "Поръчка:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(126, 22);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(36, 13);
            label3.TabIndex = 7;
            label3.Text = "Сума:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(6, 48);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(44, 13);
            label4.TabIndex = 1;
            label4.Text = "Норма:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 74);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(59, 13);
            label5.TabIndex = 3;
            label5.Text = "Разценка:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(100, 48);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(43, 13);
            label6.TabIndex = 4;
            label6.Text = "Мярка:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(6, 22);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(149, 13);
            label7.TabIndex = 53;
            label7.Text = "Обща сума на заработките:";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.eObstaSuma);
            groupBox2.Controls.Add(label7);
            groupBox2.Location = new System.Drawing.Point(180, 233);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(239, 53);
            groupBox2.TabIndex = 55;
            groupBox2.TabStop = false;
            // 
            // eObstaSuma
            // 
            this.eObstaSuma.Location = new System.Drawing.Point(164, 19);
            this.eObstaSuma.Name = "eObstaSuma";
            this.eObstaSuma.ReadOnly = true;
            this.eObstaSuma.Size = new System.Drawing.Size(69, 20);
            this.eObstaSuma.TabIndex = 54;
            this.eObstaSuma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(lblBriga);
            panel1.Controls.Add(this.cbBrigadi);
            panel1.Location = new System.Drawing.Point(-2, -2);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(434, 48);
            panel1.TabIndex = 56;
            // 
            // lblBriga
            // 
            lblBriga.AutoSize = true;
            lblBriga.Location = new System.Drawing.Point(12, 15);
            lblBriga.Name = "label8";
            lblBriga.Size = new System.Drawing.Size(101, 13);
            lblBriga.TabIndex = 1;
            lblBriga.Text = "Избор на бригада:";
            // 
            // cbBrigadi
            // 
            this.cbBrigadi.FormattingEnabled = true;
            this.cbBrigadi.Location = new System.Drawing.Point(180, 12);
            this.cbBrigadi.Name = "cbBrigadi";
            this.cbBrigadi.Size = new System.Drawing.Size(239, 21);
            this.cbBrigadi.TabIndex = 0;
            this.cbBrigadi.SelectedIndexChanged += new System.EventHandler(this.cbBrigadi_SelectedIndexChanged);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(12, 52);
            label8.Name = "label9";
            label8.Size = new System.Drawing.Size(60, 13);
            label8.TabIndex = 57;
            label8.Text = "Операции:";
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Location = new System.Drawing.Point(99, 292);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 21;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bZatvori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bZatvori.Location = new System.Drawing.Point(344, 292);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 15;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // hlpBrigZarabotki
            // 
            this.hlpBrigZarabotki.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 292);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 50;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // lbZarabotki
            // 
            this.lbZarabotki.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbZarabotki.FormattingEnabled = true;
            this.lbZarabotki.HorizontalScrollbar = true;
            this.lbZarabotki.IntegralHeight = false;
            this.lbZarabotki.ItemHeight = 14;
            this.lbZarabotki.Location = new System.Drawing.Point(12, 99);
            this.lbZarabotki.Name = "lbZarabotki";
            this.lbZarabotki.Size = new System.Drawing.Size(162, 187);
            this.lbZarabotki.TabIndex = 26;
            this.lbZarabotki.SelectedIndexChanged += new System.EventHandler(this.lbZarabotki_SelectedIndexChanged);
            this.lbZarabotki.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lb_KeyUp);
            // 
            // cbOperacii
            // 
            this.cbOperacii.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbOperacii.FormattingEnabled = true;
            this.cbOperacii.Location = new System.Drawing.Point(12, 71);
            this.cbOperacii.Name = "cbOperacii";
            this.cbOperacii.Size = new System.Drawing.Size(162, 22);
            this.cbOperacii.TabIndex = 51;
            this.cbOperacii.SelectedIndexChanged += new System.EventHandler(this.cbOperacii_SelectedIndexChanged);
            this.cbOperacii.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbOperacii_KeyDown);
            // 
            // grpDanni
            // 
            this.grpDanni.Controls.Add(this.eSuma);
            this.grpDanni.Controls.Add(label3);
            this.grpDanni.Controls.Add(this.cbPorachki);
            this.grpDanni.Controls.Add(label2);
            this.grpDanni.Controls.Add(this.eBroi);
            this.grpDanni.Controls.Add(label1);
            this.grpDanni.Location = new System.Drawing.Point(180, 155);
            this.grpDanni.Name = "grpDanni";
            this.grpDanni.Size = new System.Drawing.Size(239, 72);
            this.grpDanni.TabIndex = 52;
            this.grpDanni.TabStop = false;
            // 
            // eSuma
            // 
            this.eSuma.Location = new System.Drawing.Point(168, 19);
            this.eSuma.Name = "eSuma";
            this.eSuma.ReadOnly = true;
            this.eSuma.Size = new System.Drawing.Size(65, 20);
            this.eSuma.TabIndex = 14;
            this.eSuma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cbPorachki
            // 
            this.cbPorachki.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbPorachki.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPorachki.FormattingEnabled = true;
            this.cbPorachki.Location = new System.Drawing.Point(81, 45);
            this.cbPorachki.Name = "cbPorachki";
            this.cbPorachki.Size = new System.Drawing.Size(152, 21);
            this.cbPorachki.TabIndex = 6;
            // 
            // eBroi
            // 
            this.eBroi.Location = new System.Drawing.Point(81, 19);
            this.eBroi.Name = "eBroi";
            this.eBroi.Size = new System.Drawing.Size(39, 20);
            this.eBroi.TabIndex = 2;
            this.eBroi.Validating += new System.ComponentModel.CancelEventHandler(this.eBroi_Validating);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(263, 292);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 53;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(label6);
            this.groupBox1.Controls.Add(label5);
            this.groupBox1.Controls.Add(this.eRazcenka);
            this.groupBox1.Controls.Add(this.eMqrka);
            this.groupBox1.Controls.Add(this.eNorma);
            this.groupBox1.Controls.Add(label4);
            this.groupBox1.Controls.Add(this.eOperaciq);
            this.groupBox1.Location = new System.Drawing.Point(180, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(239, 97);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Данни за операция";
            // 
            // eRazcenka
            // 
            this.eRazcenka.Location = new System.Drawing.Point(149, 71);
            this.eRazcenka.Name = "eRazcenka";
            this.eRazcenka.ReadOnly = true;
            this.eRazcenka.Size = new System.Drawing.Size(84, 20);
            this.eRazcenka.TabIndex = 2;
            this.eRazcenka.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // eMqrka
            // 
            this.eMqrka.Location = new System.Drawing.Point(149, 45);
            this.eMqrka.Name = "eMqrka";
            this.eMqrka.ReadOnly = true;
            this.eMqrka.Size = new System.Drawing.Size(84, 20);
            this.eMqrka.TabIndex = 2;
            // 
            // eNorma
            // 
            this.eNorma.Location = new System.Drawing.Point(55, 45);
            this.eNorma.Name = "eNorma";
            this.eNorma.ReadOnly = true;
            this.eNorma.Size = new System.Drawing.Size(39, 20);
            this.eNorma.TabIndex = 2;
            this.eNorma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // eOperaciq
            // 
            this.eOperaciq.Location = new System.Drawing.Point(6, 19);
            this.eOperaciq.Name = "eOperaciq";
            this.eOperaciq.ReadOnly = true;
            this.eOperaciq.Size = new System.Drawing.Size(227, 20);
            this.eOperaciq.TabIndex = 0;
            // 
            // errProv
            // 
            this.errProv.ContainerControl = this;
            // 
            // FrmBrigZarabotki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(431, 327);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(label8);
            this.Controls.Add(panel1);
            this.Controls.Add(groupBox2);
            this.Controls.Add(this.grpDanni);
            this.Controls.Add(this.cbOperacii);
            this.Controls.Add(this.lbZarabotki);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.bZatvori);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpBrigZarabotki.SetHelpKeyword(this, "0");
            this.hlpBrigZarabotki.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmBrigZarabotki";
            this.hlpBrigZarabotki.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "Бригадни заработки";
            this.Load += new System.EventHandler(this.FrmBrigZarabotki_Load);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.grpDanni.ResumeLayout(false);
            this.grpDanni.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Only builds the controls; every list is filled later in the Load handler.
        /// </summary>
        public FrmBrigZarabotki()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Escape also ends up here, because bZatvori is the form's CancelButton.
        /// </summary>
        private void bZatvori_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmBrigZarabotki_Load(object sender, EventArgs e)
        {
            // The operation items are Operaciq objects, and cbOperacii_KeyDown finds them again by
            // their ToString text.
            Operaciq.PopalniSpisak(cbOperacii.Items);
            // попълва се combo порачки
            Porachka.PopalniSpisak(cbPorachki.Items, true);
            // Puts a default-constructed Porachka first, so the order list always offers an entry
            // that is not one of the loaded orders.
            cbPorachki.Items.Insert(0, new Porachka());
            // попълва се combo бригади
            Brigada.PopalniSpisak(cbBrigadi.Items, Global.rabMesec);
            // Setting the index raises cbBrigadi_SelectedIndexChanged, which loads the team's
            // entries. With no teams nothing is selected and the list stays empty.
            if (cbBrigadi.Items.Count > 0)
                cbBrigadi.SelectedIndex = 0;
        }

        /// <summary>
        /// With no team selected, -1 is passed on as the team id instead of returning early.
        /// </summary>
        private void cbBrigadi_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbBrigadi.SelectedIndex == -1)
                ZarediDanni(-1);
            else
                ZarediDanni(((Brigada)cbBrigadi.SelectedItem).ID);
        }

        /// <summary>
        /// Rebuilds the list and total from the stored entries of one team. For example, entries
        /// with sums 10.00 and 2.50 give a total of 12.50, shown as currency. tekZarabotka and the
        /// edit bindings are left as they were.
        /// </summary>
        private void ZarediDanni(int brig_id)
        {
            lbZarabotki.Items.Clear();
            List<BrigZarabotka> zara = BrigZarabotka.ZarabotkiZaBrigada(brig_id);
            // изчислена се обща заработка
            decimal obsta_suma = 0;
            for (int i = 0; i < zara.Count; i++)
            {
                obsta_suma += zara[i].smetnataSuma;
            }
            // пълни се списъка със заработки
            lbZarabotki.Items.AddRange(zara.ToArray());
            // "C" formats with the current culture's currency.
            eObstaSuma.Text = obsta_suma.ToString("C");
        }

        /// <summary>
        /// Also runs when Delete is released in the list (lb_KeyUp). It does nothing unless an
        /// entry is selected.
        /// </summary>
        private void bIztrii_Click(object sender, EventArgs e)
        {
            if (lbZarabotki.SelectedItem == null)
                return;
            // The row leaves the list only if the database delete succeeded. The total and the
            // redistribution are still recomputed either way.
            if (((BrigZarabotka)lbZarabotki.SelectedItem).IztriiDB())
                lbZarabotki.Items.RemoveAt(lbZarabotki.SelectedIndex);
            // изчислява се обща сума
            decimal obsta_suma = 0;
            foreach (BrigZarabotka br in lbZarabotki.Items)
            {
                obsta_suma += br.smetnataSuma;
            }
            // преизчисляване сумите за всеки член на бригадата
            eObstaSuma.Text = obsta_suma.ToString("C");
            // Redistribution runs after the list change, so it is based on the team's stored
            // entries once the delete has been attempted.
            BrigadaKoef bk = new BrigadaKoef((Brigada)cbBrigadi.SelectedItem);
            bk.RazpredeliSumi();
            bk.ZapaziSumiDB();
        }

        /// <summary>
        /// Each real selection adds a new entry. The team must be chosen first, otherwise the guard
        /// returns without storing anything.
        /// </summary>
        private void cbOperacii_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting SelectedIndex to -1 at the end of this handler raises it again. This guard
            // makes that second call do nothing.
            if (cbOperacii.SelectedIndex == -1 || cbBrigadi.SelectedIndex < 0)
                return;
            Operaciq op = (Operaciq)cbOperacii.SelectedItem;
            // създава се и се записва елемент в БД
            BrigZarabotka zar = new BrigZarabotka();
            zar.operaciq = op;
            // The quantity starts at the operation's norm, so a new entry does not trigger the
            // below-norm warning in eBroi_Validating.
            zar.broi = op.norma;
            // The entry is tied to the team chosen at this moment, not to the team whose list was
            // loaded before.
            zar.brigID = ((Brigada)cbBrigadi.SelectedItem).ID;
            // добавя се елемент в switchlist-а
            if (zar.DobaviDB())
                lbZarabotki.SelectedIndex = lbZarabotki.Items.Add(zar);
            // преизчисляване сумите за всеки член на бригадата
            BrigadaKoef bk = new BrigadaKoef((Brigada)cbBrigadi.SelectedItem);
            // The redistribution runs even when DobaviDB fails and the list is left unchanged.
            bk.RazpredeliSumi();
            bk.ZapaziSumiDB();
            // изчислява се обща сума
            decimal obsta_suma = 0;
            foreach (BrigZarabotka br in lbZarabotki.Items)
            {
                obsta_suma += br.smetnataSuma;
            }
            eObstaSuma.Text = obsta_suma.ToString("C");
            // The combo is cleared so that picking the same operation again still counts as a
            // change.
            cbOperacii.SelectedIndex = -1;
        }

        /// <summary>
        /// Enter, Up or Down turns a typed code into a selection. Setting SelectedIndex then raises
        /// cbOperacii_SelectedIndexChanged, which adds the entry.
        /// </summary>
        private void cbOperacii_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                // Marking the key handled stops Up and Down from moving the combo's selection,
                // which would add an entry on its own.
                e.Handled = true;
                if (cbOperacii.Text == "")
                    return;
                int kod;
                string okod;
                // Only the text before the first dot is read as the code. Both "17" and "17.abc"
                // give 17.
                if (cbOperacii.Text.Contains("."))
                    okod = cbOperacii.Text.Remove(cbOperacii.Text.IndexOf('.'));
                else
                    okod = cbOperacii.Text;
                // Text such as "abc" or ".5" leaves an empty or non-numeric part before the dot,
                // so it ends here.
                if (!int.TryParse(okod, out kod))
                {
                    MessageBox.Show(this, "Невалиден код на операция!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // The second argument selects lookup by code rather than by ID, as the ID
                    // check below treats it.
                    Operaciq op = new Operaciq(kod, true);
                    // An ID below 1 means no operation has that code.
                    if (op.ID < 1)
                        MessageBox.Show(this, "Несъществуващ код на operaciq!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else
                        cbOperacii.SelectedIndex = cbOperacii.FindStringExact(op.ToString());
                }
            }
        }

        /// <summary>
        /// Points the edit controls at the chosen entry. Quantity, sum and order are bound to it,
        /// and the operation fields are plain text copies.
        /// </summary>
        private void lbZarabotki_SelectedIndexChanged(object sender, EventArgs e)
        {
            errProv.Clear();
            if (lbZarabotki.SelectedIndex == -1)
                return;
            tekZarabotka = (BrigZarabotka)lbZarabotki.SelectedItem;
            grpDanni.Text = tekZarabotka.ToString();
            // Under Mono DataBindings.Clear leaves the cleared binding on the control's Validating,
            // where it would go on writing into the entry chosen before, so it is stopped first.
            foreach (Control c in new Control[] { eBroi, eSuma, cbPorachki })
                foreach (Binding b in c.DataBindings)
                    b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            // установяват се стойностите на контролите
            Binding bind = new Binding("Text", tekZarabotka, "broi");
            // The Format handler turns the stored decimal into text, and Parse turns the edited
            // text back before it is written into broi.
            bind.Format += FunkciiControli.DecimalToString;
            bind.Parse += FunkciiControli.StringToDecimal;
            // Old bindings are cleared first, because adding a second binding to the same property
            // throws.
            eBroi.DataBindings.Clear();
            eBroi.DataBindings.Add(bind);
            // The sum has no Parse handler, so it is display-only.
            bind = new Binding("Text", tekZarabotka, "smetnataSuma");
            bind.Format += FunkciiControli.SumaToString;
            eSuma.DataBindings.Clear();
            eSuma.DataBindings.Add(bind);
            // The combo's SelectedItem is bound to the entry's porachka, so picking an order
            // writes that Porachka object into the entry.
            bind = new Binding("SelectedItem", tekZarabotka, "porachka");
            cbPorachki.DataBindings.Clear();
            cbPorachki.DataBindings.Add(bind);
            // These read-only fields are not bound and are refreshed only when the selection
            // changes.
            eOperaciq.Text = tekZarabotka.operaciq.operaciq;
            eNorma.Text = tekZarabotka.operaciq.norma.ToString();
            // Shows at least two and at most five decimals: 1.5 gives "1.50", 0.123456 gives
            // "0.12346".
            eRazcenka.Text = tekZarabotka.operaciq.razcenka.ToString("0.00###");
            eMqrka.Text = tekZarabotka.operaciq.mqrka;
        }

        /// <summary>
        /// Only Delete is handled; it runs the same code as the delete button, with the key's
        /// arguments passed through.
        /// </summary>
        private void lb_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    this.bIztrii_Click(sender, e);
                    break;
            }
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ObnoviDB runs only for an entry that is selected and already has a database ID. The
        /// &amp;&amp; order keeps it from running on null, and a failed update only shows a
        /// message. The total and redistribution are recomputed in every case.
        /// </summary>
        private void bZapazi_Click(object sender, EventArgs e)
        {
            // записват се данните
            if (tekZarabotka != null && tekZarabotka.ID > 0 && !tekZarabotka.ObnoviDB())
                MessageBox.Show(this, "Данните не бяха запазени!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // преизчислява се обща сума
            decimal obsta_suma = 0;
            foreach (BrigZarabotka br in lbZarabotki.Items)
            {
                obsta_suma += br.smetnataSuma;
            }
            eObstaSuma.Text = obsta_suma.ToString("C");
            // преизчисляване сумите за всеки член на бригадата
            BrigadaKoef bk = new BrigadaKoef((Brigada)cbBrigadi.SelectedItem);
            bk.RazpredeliSumi();
            bk.ZapaziSumiDB();
        }

        private void eBroi_Validating(object sender, CancelEventArgs e)
        {
            decimal dec;
            // Parsing follows the current culture, so the decimal separator the user types must
            // match it.
            if (!decimal.TryParse(eBroi.Text, out dec))
            {
                errProv.SetError(eBroi, "Невалидна стойност!");
                // Cancelling keeps focus in the field until the text parses as a number.
                e.Cancel = true;
            }
            else if (tekZarabotka != null && dec < tekZarabotka.operaciq.norma)
            {
                // A quantity below the norm only warns and does not block leaving the field.
                errProv.SetError(eBroi, "Количеството е по-малко от зададената норма!");
            }
            else
                errProv.SetError(eBroi, "");
        }
    }
}
