/*
 * Lists the .klg log files in Global.logDir and shows the chosen one read-only, creating the
 * folder first if it is absent.
 */
using System;
using System.Windows.Forms;


namespace Zaplati
{
	public partial class FrmLog : Form
	{
		string[] files;

		public FrmLog()
		{
			InitializeComponent();
		}

		private void FrmLog_Load(object sender, EventArgs e)
		{
			
			if(!System.IO.Directory.Exists(ZPGlobal.Global.logDir))
			{
				System.IO.Directory.CreateDirectory(ZPGlobal.Global.logDir);
			}
			files = System.IO.Directory.GetFiles(ZPGlobal.Global.logDir,"????????.klg",System.IO.SearchOption.TopDirectoryOnly);
			Array.Sort(files);
			// The ascending sort plus a reverse walk gives descending name order; an
			// eight-character name ABCDEFGH is shown as ABCD-EF-GH.
			for(int i = files.Length - 1; i >= 0; i--)
			{
				string fn = files[i].Substring(files[i].LastIndexOf("\\")+1,8);
				fn = fn.Insert(4,"-");
				fn = fn.Insert(7,"-");
				lbLogDay.Items.Add(fn);
			}			
		}

		private void lbLogDay_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lbLogDay.SelectedIndex == -1)
			{
				eLog.Clear();
				return;
			}

			string fn = lbLogDay.SelectedItem.ToString();
			// Remove the later dash first so that its index is not shifted by removing the earlier
			// one.
			fn = fn.Remove(7,1);
			fn = fn.Remove(4,1);
			fn = ZPGlobal.Global.logDir + "\\" + fn + ".klg";
			eLog.LoadFile(fn, RichTextBoxStreamType.UnicodePlainText);
			if(eLog.Text.Length > 1)
			{
				eLog.Text = eLog.Text.Remove(0,1);
			}
		}
	}
}
