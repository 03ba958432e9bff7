using System;
using System.Windows.Forms;

namespace AppServiceUpdate {
    static class Program {
        /// <summary>
        /// Zaplati starts the updater as "AppServiceUpdate.exe Zaplati 14.0.0.4 Демо 2026": the
        /// program, its version, the label passed on as bulstat, and the year.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmAppUpdate(args[0], args[1], int.Parse(args[3]), args[2]));
        }
    }
}
