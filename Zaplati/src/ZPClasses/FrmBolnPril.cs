/*
 * Modal dialog that shows a document's attachment codes as editable text; OK and Затвори only set
 * DialogResult, so the caller reads the normalized codes from kodove after ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Кодовете на приложенията към документ от дневника (болничен лист, декларация и др.):
    /// въвеждат се като текст, разделени със запетая.
    /// </summary>
    public class FrmBolnPril : Form
    {
        private Label lDokument;
        private TextBox eKodove;
        private Button bOK;
        private Button bZatvori;

        public FrmBolnPril(string kodove, TipDokument tipDok)
        {
            InitializeComponent();
            // A null document type, or a negative tip, shows the generic word instead of a name.
            lDokument.Text = "Приложения към: " + (tipDok == null || tipDok.tip < 0 ? "документ" : tipDok.ime);
            eKodove.Text = kodove ?? "";
        }

        /// <summary>
        /// Въведените кодове без интервалите около тях.
        /// </summary>
        public string kodove
        {
            get
            {
                // Commas, semicolons and spaces all count as separators, and empty pieces are
                // dropped: " 12, 3;;4 " becomes "12,3,4".
                string[] k = eKodove.Text.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                return String.Join(",", k);
            }
        }

        private void InitializeComponent()
        {
            this.lDokument = new Label();
            this.eKodove = new TextBox();
            this.bOK = new Button();
            this.bZatvori = new Button();
            this.SuspendLayout();
            this.lDokument.Location = new Point(12, 12);
            this.lDokument.Size = new Size(360, 20);
            this.eKodove.Location = new Point(12, 38);
            this.eKodove.Size = new Size(360, 20);
            this.bOK.Text = "OK";
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(216, 70);
            this.bZatvori.Text = "Затвори";
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new Point(297, 70);
            this.Controls.AddRange(new Control[] { lDokument, eKodove, bOK, bZatvori });
            this.AcceptButton = bOK;
            this.CancelButton = bZatvori;
            this.ClientSize = new Size(384, 105);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Кодове на приложенията";
            this.Name = "FrmBolnPril";
            this.ResumeLayout(false);
        }
    }
}
