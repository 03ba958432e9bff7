/*
 * A small modal picker that turns the chosen list row into a System.Text.Encoding and hands it to
 * the caller through enc; DialogResult tells whether Запази or Затвори closed it. fEnc is
 * overwritten on every selection change, so after a cancel enc still holds the last row clicked,
 * not the value from before the dialog opened.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Zaplati
{
    public partial class FrmEncodings : Form
    {
        /// <summary>
        /// Set to code page 1251 in the constructor, so enc is never null even before any row is
        /// selected.
        /// </summary>
        private Encoding fEnc;
        public Encoding enc { get { return fEnc; } }

        public FrmEncodings()
        {
            InitializeComponent();
            fEnc = System.Text.Encoding.GetEncoding(1251);
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void FrmEncodings_Load(object sender, EventArgs e)
        {
            // Selecting row 0 raises SelectedIndexChanged, which sets fEnc to code page 1251, the
            // same as the constructor default.
            this.lbEncodings.SelectedIndex = 0;
        }

        private void lbEncodings_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each case number is a row position in the designer's item list, so reordering those
            // items changes what a row returns; rows 0 and 1 both give code page 1251. An index of
            // -1 (no selection) matches no case and leaves fEnc as it was.
            switch (this.lbEncodings.SelectedIndex)
            {
                case 0 :
                    fEnc = System.Text.Encoding.GetEncoding(1251);
                    break;
                case 1 :
                    fEnc = System.Text.Encoding.GetEncoding(1251);
                    break;
                case 2 :
                    fEnc = System.Text.Encoding.GetEncoding(855);
                    break;
                case 3:
                    fEnc = System.Text.Encoding.GetEncoding(28595);
                    break;
                case 4:
                    fEnc = System.Text.Encoding.GetEncoding(20866);
                    break;
                case 5:
                    fEnc = System.Text.Encoding.GetEncoding(21866);
                    break;
                case 6:
                    fEnc = System.Text.Encoding.GetEncoding(10007);
                    break;
                case 7:
                    fEnc = System.Text.Encoding.GetEncoding(866);
                    break;
                case 8:
                    fEnc = System.Text.Encoding.UTF7;
                    break;
                case 9:
                    fEnc = System.Text.Encoding.UTF8;
                    break;
                case 10:
                    fEnc = System.Text.Encoding.Unicode;
                    break;
                case 11:
                    fEnc = System.Text.Encoding.UTF32;
                    break;
            }
        }
    }
}
