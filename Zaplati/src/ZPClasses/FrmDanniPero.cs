/*
 * Lays out a fixed grid of hidden controls and exposes them as internal fields, so other code can
 * show, label and read the ones it needs. The form itself holds no data and no logic. bOK and
 * bZatvori are the only controls that start out visible, and they close the dialog with OK or
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Общ диалог за данните на перо. Всички полета са скрити; всеки тип перо в InitDialog показва
    /// и надписва тези, които му трябват (Pero.label1, Pero.textBox1, ...), и ги чете в
    /// ObrabotiDanni.
    /// </summary>
    public class FrmDanniPero : Form
    {
        internal TextBox textBox1, textBox2, textBox3, textBox4, textBox5, textBox6;
        internal Button bOK, bZatvori, button1, button2;
        internal Label label1, label2, label3, label4, label5, label6, label7, label8, label9, label10, label11, label12;
        internal ComboBox comboBox1, comboBox2;
        internal CheckBox checkBox1, checkBox2, ckbDeklNoi;
        internal RadioButton radioButton1, radioButton2;
        internal Label lBIC, lIBAN;
        internal TextBox eBIC, eIBAN;

        public FrmDanniPero()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Places, sizes and hides a control, then returns the same instance, so each field is
        /// created in a single assignment.
        /// </summary>
        private static T Skrit<T>(T c, int x, int y, int w) where T : Control
        {
            c.Location = new Point(x, y);
            c.Width = w;
            c.Visible = false;
            return c;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // Редове по 28 точки: надпис вляво, поле за въвеждане вдясно.
            label1 = Skrit(new Label(), 12, 15, 250);
            textBox1 = Skrit(new TextBox(), 270, 12, 150);
            label2 = Skrit(new Label(), 12, 43, 250);
            textBox2 = Skrit(new TextBox(), 270, 40, 150);
            label3 = Skrit(new Label(), 12, 71, 250);
            textBox3 = Skrit(new TextBox(), 270, 68, 150);
            label4 = Skrit(new Label(), 12, 99, 250);
            textBox4 = Skrit(new TextBox(), 270, 96, 150);
            label5 = Skrit(new Label(), 12, 127, 250);
            textBox5 = Skrit(new TextBox(), 270, 124, 150);
            label6 = Skrit(new Label(), 12, 155, 250);
            textBox6 = Skrit(new TextBox(), 270, 152, 150);
            label7 = Skrit(new Label(), 12, 183, 250);
            comboBox1 = Skrit(new ComboBox(), 270, 180, 150);
            label8 = Skrit(new Label(), 12, 211, 250);
            comboBox2 = Skrit(new ComboBox(), 270, 208, 150);
            checkBox1 = Skrit(new CheckBox(), 12, 236, 200);
            checkBox2 = Skrit(new CheckBox(), 220, 236, 200);
            radioButton1 = Skrit(new RadioButton(), 12, 262, 200);
            radioButton2 = Skrit(new RadioButton(), 220, 262, 200);
            label9 = Skrit(new Label(), 12, 291, 250);
            label10 = Skrit(new Label(), 270, 291, 150);
            label11 = Skrit(new Label(), 12, 315, 250);
            label12 = Skrit(new Label(), 270, 315, 150);
            lIBAN = Skrit(new Label(), 12, 343, 80);
            eIBAN = Skrit(new TextBox(), 100, 340, 220);
            lBIC = Skrit(new Label(), 12, 371, 80);
            eBIC = Skrit(new TextBox(), 100, 368, 120);
            ckbDeklNoi = Skrit(new CheckBox(), 230, 368, 190);
            button1 = Skrit(new Button(), 12, 400, 100);
            button2 = Skrit(new Button(), 120, 400, 100);

            bOK = new Button();
            bOK.Text = "OK";
            bOK.DialogResult = DialogResult.OK;
            bOK.Location = new Point(264, 432);
            bZatvori = new Button();
            bZatvori.Text = "Затвори";
            bZatvori.DialogResult = DialogResult.Cancel;
            bZatvori.Location = new Point(345, 432);

            this.Controls.AddRange(new Control[] {
                label1, textBox1, label2, textBox2, label3, textBox3, label4, textBox4, label5, textBox5,
                label6, textBox6, label7, comboBox1, label8, comboBox2, checkBox1, checkBox2,
                radioButton1, radioButton2, label9, label10, label11, label12, lIBAN, eIBAN, lBIC, eBIC,
                ckbDeklNoi, button1, button2, bOK, bZatvori });
            this.AcceptButton = bOK;
            this.CancelButton = bZatvori;
            this.ClientSize = new Size(432, 467);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Name = "FrmDanniPero";
            this.ResumeLayout(false);
        }
    }
}
