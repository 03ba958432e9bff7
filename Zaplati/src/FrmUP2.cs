/*
 * Lists, for the current employee, the insurable income and insured days for each month of a
 * chosen period, taken from the archive of old sums, followed by a total row. The constructor
 * presets the period, and the report button checks the employee and the period before rebuilding
 * the list.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Удостоверение образец УП-2 за текущия служител: осигурителният доход и осигурителните дни
    /// по месеци от архива със старите суми (StariSumiCollection) за избрания период, с общ ред.
    /// </summary>
    public class FrmUP2 : Form
    {
        private DateTimePicker dtpOt;
        private DateTimePicker dtpDo;
        private Button bSpravka;
        private Button bZatvori;
        private ListView lvRezultat;

        public FrmUP2()
        {
            InitializeComponent();
            // A working month M gives From = M−12 and To = M−1, so the default is the twelve
            // months ending just before the working month.
            DateTime mes = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, 1);
            dtpDo.Value = mes.AddMonths(-1);
            dtpOt.Value = mes.AddMonths(-12);
        }

        private void bSpravka_Click(object sender, EventArgs e)
        {
            if (Global.kad == null || Global.kad.kadID < 0)
            {
                MessageBox.Show(this, "Няма избран служител!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Both ends are cut to the 1st so the loop compares month starts, and the last month
            // is included whatever day the pickers hold.
            DateTime ot = new DateTime(dtpOt.Value.Year, dtpOt.Value.Month, 1);
            DateTime kraj = new DateTime(dtpDo.Value.Year, dtpDo.Value.Month, 1);
            if (ot > kraj)
            {
                MessageBox.Show(this, "Некоректно зададен период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Text = "Удостоверение образец УП2 - " + Global.kad[Global.kad.Count - 1].ime;
            StariSumiCollection ss = new StariSumiCollection((int)Global.kad.kadID);
            decimal obstoOsd = 0, obstoDni = 0;
            // The list is cleared so repeated reports replace rows instead of appending, and
            // redraw is held off until all rows are added.
            lvRezultat.BeginUpdate();
            lvRezultat.Items.Clear();
            for (DateTime mes = ot; mes <= kraj; mes = mes.AddMonths(1))
            {
                decimal osd = 0, dni = 0;
                StariSumiGodina g = ss[mes.Year];
                // A month with no archive year, or beyond that year's month entries, shows 0 and
                // adds nothing to the totals. The month index is zero-based, so March reads g[2].
                if (g != null && mes.Month - 1 < g.Count)
                {
                    osd = g[mes.Month - 1][StariSumiPole.osiguritelenDohod];
                    dni = g[mes.Month - 1][StariSumiPole.osigStajDni];
                }
                ListViewItem red = new ListViewItem(mes.ToString("MM-yyyy"));
                red.SubItems.Add(osd.ToString("0.00"));
                red.SubItems.Add(dni.ToString("0"));
                lvRezultat.Items.Add(red);
                obstoOsd += osd;
                obstoDni += dni;
            }
            ListViewItem obsto = new ListViewItem("Общо");
            obsto.SubItems.Add(obstoOsd.ToString("0.00"));
            obsto.SubItems.Add(obstoDni.ToString("0"));
            lvRezultat.Items.Add(obsto);
            lvRezultat.EndUpdate();
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            this.dtpOt = new System.Windows.Forms.DateTimePicker();
            this.dtpDo = new System.Windows.Forms.DateTimePicker();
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
            label1.Text = "От месец:";
            // 
            // dtpOt
            // 
            this.dtpOt.CustomFormat = "MM-yyyy";
            this.dtpOt.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpOt.Location = new System.Drawing.Point(75, 12);
            this.dtpOt.Name = "dtpOt";
            this.dtpOt.Size = new System.Drawing.Size(80, 20);
            this.dtpOt.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(170, 15);
            label2.Name = "label2";
            label2.Text = "До месец:";
            // 
            // dtpDo
            // 
            this.dtpDo.CustomFormat = "MM-yyyy";
            this.dtpDo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDo.Location = new System.Drawing.Point(235, 12);
            this.dtpDo.Name = "dtpDo";
            this.dtpDo.Size = new System.Drawing.Size(80, 20);
            this.dtpDo.TabIndex = 1;
            // 
            // lvRezultat
            // 
            this.lvRezultat.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lvRezultat.Columns.Add("Месец", 80);
            this.lvRezultat.Columns.Add("Осигурителен доход", 130, HorizontalAlignment.Right);
            this.lvRezultat.Columns.Add("Осигурителни дни", 120, HorizontalAlignment.Right);
            this.lvRezultat.FullRowSelect = true;
            this.lvRezultat.GridLines = true;
            this.lvRezultat.Location = new System.Drawing.Point(12, 40);
            this.lvRezultat.Name = "lvRezultat";
            this.lvRezultat.Size = new System.Drawing.Size(360, 330);
            this.lvRezultat.TabIndex = 2;
            this.lvRezultat.View = System.Windows.Forms.View.Details;
            // 
            // bSpravka
            // 
            this.bSpravka.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSpravka.Location = new System.Drawing.Point(216, 378);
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
            this.bZatvori.Location = new System.Drawing.Point(297, 378);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // FrmUP2
            // 
            this.AcceptButton = this.bSpravka;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 413);
            this.Controls.Add(this.lvRezultat);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bSpravka);
            this.Controls.Add(this.dtpDo);
            this.Controls.Add(label2);
            this.Controls.Add(this.dtpOt);
            this.Controls.Add(label1);
            this.Name = "FrmUP2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Удостоверение образец УП2";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
