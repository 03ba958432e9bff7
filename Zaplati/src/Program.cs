using System;
using System.Windows.Forms;

namespace Zaplati
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
		[STAThread] 
		static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Styles must be set before any window exists; Run returns when FrmVhod closes.
            Application.Run(new FrmVhod());
        }
    }
}
