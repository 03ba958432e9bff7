using System;
using System.Windows.Forms;

namespace DBZaplatiCreate
{
    static class Program
    {
        /// <summary>
        /// Chooses the server and the login, then adds a company (or, with the argument "attach",
        /// attaches company database files). The forms are dialogs: their buttons close them
        /// through DialogResult.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (FrmIzborServer frmIS = new FrmIzborServer(Application.StartupPath))
            {
                if (frmIS.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (args.Length > 0 && args[0] == "attach")
                {
                    using (FrmAttach frmA = new FrmAttach(frmIS.izbranServer, frmIS.user, frmIS.pass))
                        frmA.ShowDialog();
                }
                else
                {
                    using (FrmDobaviPredpr frmDP = new FrmDobaviPredpr(frmIS.izbranServer, frmIS.user, frmIS.pass))
                        frmDP.ShowDialog();
                }
            }
        }
    }
}
