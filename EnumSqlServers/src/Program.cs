using System;
using System.Windows.Forms;

namespace EnumSqlServers
{
	static class Program
	{
		/// <summary>
		/// The program's own start: frmSqlServer without an owner is the main window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmSqlServer());
		}
	}
}
