/*
 * Shows read-only text in a borderless popup anchored at a given screen point. When shown, it
 * grows upward in 5-pixel steps while its bottom edge stays put. When it loses focus or Escape is
 * pressed, it shrinks back down the same way and then closes. The x and y fields track the
 * top-left corner for both animations.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Zaplati
{
    public class FrmStBKadBelejkiToolTip : Form
    {
        private string txt;
        private int x;
        private int y;
        private IContainer components;
        private TextBox eKadBelejki;

        public FrmStBKadBelejkiToolTip(string aText, int X, int Y)
        {
            InitializeComponent();
            txt = aText;
            x = X;
            y = Y;
            Location = new Point(X, Y);
        }
        private void FrmStBKadBelejkiToolTip_Load(object sender, EventArgs e)
        {
            eKadBelejki.Text = txt;
            // Putting the caret at the end with no selection keeps the text from showing as
            // highlighted.
            eKadBelejki.SelectionStart = eKadBelejki.Text.Length;
            eKadBelejki.SelectionLength = 0;
        }
        private void FrmStBKadBelejkiToolTip_Shown(object sender, EventArgs e)
        {
            int visochina = Size.Height;
            // Example: at 15 pixels tall, each pass adds 5 and moves the top up 5, so 41 passes
            // reach 220.
            while (Size.Height < 220)
            {
                visochina += 5;
                y -= 5;
                Location = new Point(x, y);
                Size = new Size(Size.Width, visochina);
                Refresh();
                Thread.Sleep(2);
            }
        }
        private void FrmStBKadBelejkiToolTip_Leave(object sender, EventArgs e)
        {
            CloseForm();
        }
        private void FrmStBKadBelejkiToolTip_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                CloseForm();
            }
        }
        private void eKadBelejki_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                CloseForm();
            }
        }
        /// <summary>
        /// Clicking another window dismisses the popup.
        /// </summary>
        private void FrmStBKadBelejkiToolTip_Deactivate(object sender, EventArgs e)
        {
            CloseForm();
        }

        public void CloseForm()
        {
            int visochina = Size.Height;
            // The loop stops once the height drops to 5 or less. Sleep blocks the UI thread, so
            // Refresh is needed to paint each step.
            while (Size.Height > 5)
            {
                visochina -= 5;
                y += 5;
                Location = new Point(x, y);
                Size = new Size(Size.Width, visochina);
                Refresh();
                Thread.Sleep(1);
            }
            Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            eKadBelejki = new TextBox();
            SuspendLayout();
            eKadBelejki.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            eKadBelejki.BackColor = SystemColors.Info;
            eKadBelejki.Location = new Point(5, 5);
            eKadBelejki.Multiline = true;
            eKadBelejki.Name = "eKadBelejki";
            eKadBelejki.ReadOnly = true;
            eKadBelejki.Size = new Size(310, 5);
            eKadBelejki.TabIndex = 0;
            eKadBelejki.KeyDown += eKadBelejki_KeyDown;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ControlDark;
            ClientSize = new Size(320, 15);
            ControlBox = false;
            Controls.Add(eKadBelejki);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmStBKadBelejkiToolTip";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "FrmStBKadBelejkiToolTip";
            Deactivate += FrmStBKadBelejkiToolTip_Deactivate;
            Load += FrmStBKadBelejkiToolTip_Load;
            Shown += FrmStBKadBelejkiToolTip_Shown;
            KeyDown += FrmStBKadBelejkiToolTip_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
