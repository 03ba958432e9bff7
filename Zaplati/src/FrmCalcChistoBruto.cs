/*
 * Computes the gross sum for a given net sum. bSmetni_Click parses and range-checks the four
 * boxes, turns the percentages into fractions and calls Bruto. Bruto returns the gross, and
 * through out parameters the contributions and the tax, each rounded to cents. The cap box starts
 * at maxOsd from Global.promBaziRMesec, or 0.00 when that is null.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    /// <summary>
    /// Калкулатор чисто -> бруто: брутната сума, от която след осигуровките за сметка на лицето
    /// (върху дохода до максималния осигурителен доход за работния месец) и данъка върху остатъка
    /// остава въведената чиста сума.
    /// </summary>
    public class FrmCalcChistoBruto : Form
    {
        private TextBox eChisto;
        private TextBox eProcOsig;
        private TextBox eProcDOD;
        private TextBox eMaxOsd;
        private Label lBruto;
        private Label lOsig;
        private Label lDOD;
        private Button bSmetni;
        private Button bZatvori;

        public FrmCalcChistoBruto()
        {
            InitializeComponent();
            decimal maxOsd = 0;
            if (Global.promBaziRMesec != null)
                maxOsd = Global.promBaziRMesec.maxOsd;
            eMaxOsd.Text = maxOsd.ToString("0.00");
        }

        /// <summary>
        /// Брутото g при процент осигуровки p и данък t (като дроби) и таван m на осигурителния
        /// доход (0 - без таван): до тавана чисто = g(1-p)(1-t), над него чисто = (g - mp)(1-t).
        /// </summary>
        public static decimal Bruto(decimal chisto, decimal p, decimal t, decimal m, out decimal osig, out decimal dod)
        {
            // The uncapped gross exceeds m exactly when the net is above m(1-p)(1-t), and then the
            // capped formula also gives a gross above m. Example: net 1000, p 0.1378, t 0.10, no
            // cap gives 1000/0.77598 = 1288.69, with contributions 177.58 and tax 111.11. With m
            // 1000 it gives 1111.11 + 137.80 = 1248.91, with contributions 137.80 and tax 111.11.
            decimal g = chisto / ((1 - p) * (1 - t));
            if (m > 0 && g > m)
                g = chisto / (1 - t) + m * p;
            // The gross is rounded before the contributions and tax are taken from it, so all
            // three shown amounts come from the shown gross.
            g = Math.Round(g, 2, MidpointRounding.AwayFromZero);
            osig = Math.Round(((m > 0 && g > m) ? m : g) * p, 2, MidpointRounding.AwayFromZero);
            dod = Math.Round((g - osig) * t, 2, MidpointRounding.AwayFromZero);
            return g;
        }

        private void bSmetni_Click(object sender, EventArgs e)
        {
            decimal chisto, p, t, m;
            // Keeping p and t in [0, 100) keeps 1 - p and 1 - t nonzero in Bruto; the cap is not
            // range-checked, and 0 or less means no cap.
            if (!decimal.TryParse(eChisto.Text, out chisto) || !decimal.TryParse(eProcOsig.Text, out p) ||
                !decimal.TryParse(eProcDOD.Text, out t) || !decimal.TryParse(eMaxOsd.Text, out m) ||
                p < 0 || p >= 100 || t < 0 || t >= 100)
            {
                MessageBox.Show(this, "Невалидни данни!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            decimal osig, dod;
            decimal g = Bruto(chisto, p / 100, t / 100, m, out osig, out dod);
            lBruto.Text = "Бруто: " + g.ToString("0.00");
            lOsig.Text = "Осигуровки: " + osig.ToString("0.00");
            lDOD.Text = "Данък: " + dod.ToString("0.00");
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        private Label Etiket(string text, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            // The +3 lines the label's text up with a box placed at the same y.
            l.Location = new System.Drawing.Point(12, y + 3);
            l.Text = text;
            Controls.Add(l);
            return l;
        }

        private TextBox Pole(string text, int y)
        {
            TextBox t = new TextBox();
            t.Location = new System.Drawing.Point(190, y);
            t.Size = new System.Drawing.Size(100, 20);
            t.TextAlign = HorizontalAlignment.Right;
            t.Text = text;
            Controls.Add(t);
            return t;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            Etiket("Чиста сума:", 12);
            this.eChisto = Pole("0.00", 12);
            Etiket("Осигуровки за сметка на лицето, %:", 38);
            this.eProcOsig = Pole("13.78", 38);
            Etiket("Данък върху доходите, %:", 64);
            this.eProcDOD = Pole("10.00", 64);
            Etiket("Максимален осигурителен доход:", 90);
            this.eMaxOsd = Pole("0.00", 90);
            this.lBruto = Etiket("Бруто:", 122);
            this.lOsig = Etiket("Осигуровки:", 142);
            this.lDOD = Etiket("Данък:", 162);
            this.bSmetni = new System.Windows.Forms.Button();
            this.bSmetni.Location = new System.Drawing.Point(134, 190);
            this.bSmetni.Size = new System.Drawing.Size(75, 23);
            this.bSmetni.Text = "Изчисли";
            this.bSmetni.UseVisualStyleBackColor = true;
            this.bSmetni.Click += new System.EventHandler(this.bSmetni_Click);
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZatvori.Location = new System.Drawing.Point(215, 190);
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            this.Controls.Add(this.bSmetni);
            this.Controls.Add(this.bZatvori);
            this.AcceptButton = this.bSmetni;
            this.CancelButton = this.bZatvori;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 225);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCalcChistoBruto";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Калкулатор чисто -> бруто";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
