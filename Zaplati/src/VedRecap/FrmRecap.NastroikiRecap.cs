/*
 * Holds the recap form's options as public fields and moves them to and from string entries
 * through the three overrides of ZPGlobal.Nastroiki. Loading turns "1" into true and any other
 * text into false, and reads iRazredka as an integer. Saving writes the same keys back as "1"/"0"
 * or as a number. The keys live under the section name "Recap".
 */
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Excel=Microsoft.Office.Interop.Excel;

namespace Zaplati.VedRecap
{
	public partial class FrmRecap : System.Windows.Forms.Form
	{
		private class NastroikiRecap:ZPGlobal.Nastroiki
		{			
			public bool bKorekcii;
			public bool bKatPersonal;
			public bool bNulevi;
			public bool bOsigDohodi;
			public bool bOsigNSS19;
			/// <summary>
			/// Integer option kept as its decimal text. Loading falls back to 0 when the key is
			/// missing or its text does not parse as an int.
			/// </summary>
			public int iRazredka;
			public bool bParag;
			public bool bParAvans;
			public bool bParAvSlMesec;
			public bool bRezervaPO;

			internal NastroikiRecap()
			{
			}
		
			protected override void ZarediNastroiki()
			{
				// With no config object there is nothing to read, so each field takes a built-in
				// default instead.
				if (config == null) 
				{
					bKorekcii = true;
					bKatPersonal = true;
					bNulevi = false;
					bOsigDohodi = true;
					bOsigNSS19 = true;
					iRazredka = 0;
					bParag = false;
					bParAvans = false;
					bParAvSlMesec = false;
					bRezervaPO = false;
				}
				else
				{
					bKorekcii = (config.Stoinosti["bKorekcii"].Value == "1");
					bKatPersonal = (config.Stoinosti["bKatPersonal"].Value == "1");
					bNulevi = (config.Stoinosti["bNulevi"].Value == "1");
					bOsigDohodi = (config.Stoinosti["bOsigDohodi"].Value == "1");
					bOsigNSS19 = (config.Stoinosti["bOsigNSS19"].Value == "1");
					// Only iRazredka and bRezervaPO are checked for a missing key; for them an
					// absent entry gives 0 or false. int.TryParse also writes 0 into the field
					// when the text does not parse, so "abc" gives 0.
					if (config.Stoinosti["iRazredka"] != null)
						int.TryParse(config.Stoinosti["iRazredka"].Value, out iRazredka);					
					else
						iRazredka = 0;
					bParag = (config.Stoinosti["bParag"].Value == "1");
					bParAvans = (config.Stoinosti["bParAvans"].Value == "1");
					bParAvSlMesec = (config.Stoinosti["bParAvSlMesec"].Value == "1");
					if (config.Stoinosti["bRezervaPO"] != null)
						bRezervaPO = (config.Stoinosti["bRezervaPO"].Value == "1");
					else
						bRezervaPO = false;
				}
			}

			/// <summary>
			/// Each key is added when absent and overwritten otherwise, so a section saved before a
			/// key existed gains that key on the next save. Booleans become "1" or "0", so bNulevi
			/// set to true is stored as "1" and reads back as true.
			/// </summary>
			protected override void ZapazvaneNastroiki()
			{
				if (config.Stoinosti["bKorekcii"] == null)
					config.Stoinosti.Add("bKorekcii",(bKorekcii?"1":"0"));
				else
					config.Stoinosti["bKorekcii"].Value = (bKorekcii?"1":"0");
				if (config.Stoinosti["bKatPersonal"] == null)
					config.Stoinosti.Add("bKatPersonal", (bKatPersonal?"1":"0"));
				else
					config.Stoinosti["bKatPersonal"].Value = (bKatPersonal?"1":"0");
				if (config.Stoinosti["bNulevi"] == null)
					config.Stoinosti.Add("bNulevi",(bNulevi?"1":"0"));
				else
					config.Stoinosti["bNulevi"].Value = (bNulevi?"1":"0");
				if (config.Stoinosti["bOsigDohodi"] == null)
					config.Stoinosti.Add("bOsigDohodi",(bOsigDohodi?"1":"0"));
				else
					config.Stoinosti["bOsigDohodi"].Value = (bOsigDohodi?"1":"0");
				if (config.Stoinosti["bOsigNSS19"] == null)
					config.Stoinosti.Add("bOsigNSS19",(bOsigNSS19?"1":"0"));
				else
					config.Stoinosti["bOsigNSS19"].Value = (bOsigNSS19?"1":"0");
				// ToString writes the same plain integer form that int.TryParse reads back on
				// load, so 2 becomes "2".
				if (config.Stoinosti["iRazredka"] == null)
					config.Stoinosti.Add("iRazredka",iRazredka.ToString());
				else
					config.Stoinosti["iRazredka"].Value = iRazredka.ToString();
				if (config.Stoinosti["bParag"] == null)
					config.Stoinosti.Add("bParag",(bParag?"1":"0"));
				else
					config.Stoinosti["bParag"].Value = (bParag?"1":"0");
				if (config.Stoinosti["bParAvans"] == null)
					config.Stoinosti.Add("bParAvans",(bParAvans?"1":"0"));
				else
					config.Stoinosti["bParAvans"].Value = (bParAvans?"1":"0");
				if (config.Stoinosti["bParAvSlMesec"] == null)
					config.Stoinosti.Add("bParAvSlMesec",(bParAvSlMesec?"1":"0"));
				else
					config.Stoinosti["bParAvSlMesec"].Value = (bParAvSlMesec?"1":"0");
				if (config.Stoinosti["bRezervaPO"] == null)
					config.Stoinosti.Add("bRezervaPO", (bRezervaPO ? "1" : "0"));
				else
					config.Stoinosti["bRezervaPO"].Value = (bRezervaPO ? "1" : "0");
			}

			/// <summary>
			/// The keys read and written above are kept under this section name.
			/// </summary>
			protected override void SetSectionName()
			{
				sectionName = "Recap";
			}
		}
	}
}
