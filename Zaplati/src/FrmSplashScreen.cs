using System;
using System.Windows.Forms;

namespace Zaplati
{
    /// <summary>
    /// Прозорец, който MainForm показва, докато зарежда данните на предприятието.
    /// </summary>
    public partial class FrmSplashScreen : Form
    {
        public FrmSplashScreen()
        {
            InitializeComponent();
        }
    }
}
