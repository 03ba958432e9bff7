/*
 * Dialog with no code of its own; its layout comes from InitializeComponent.
 */
using System.Windows.Forms;

namespace Zaplati
{
    public partial class FrmOsigNastr : Form
    {
        public FrmOsigNastr()
        {
            InitializeComponent();
        }
    }
}
