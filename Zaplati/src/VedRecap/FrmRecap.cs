/*
 * Drives a form for choosing recapitulation options. On load it copies saved settings from a
 * NastroikiRecap into the checkboxes and the month fields, and it fills the paragraph-name list
 * for the working month. The checkbox and radio handlers keep the options consistent. Choosing
 * advances, the next month or payment data switches paragraph mode on. Paragraph or per-pero mode
 * disables the correction and differential modes and forces either month or period mode. The
 * buttons open selection dialogs that fill lstPodeleniq, lstParImena and peraRecap in place, and
 * the form keeps these lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati.VedRecap
{
/// <summary>
/// Форма за рекапитулация.
/// </summary>
	public partial class FrmRecap : System.Windows.Forms.Form
	{
/// <summary>
/// Данни за рекапитулацията
/// </summary>
        List<NadvzetiSumi> nadvzeti = new List<NadvzetiSumi>();
		Rekapt globalRekap; 
        Rekapt obsta;
		List<string> lstParImena = new List<string>();
		List<Paragraf> obstiParag = new List<Paragraf>();
		NastroikiRecap nstr = new NastroikiRecap();
		PeroCollection peraRecap = new PeroCollection();
		List<string> lstPodeleniq = new List<string>();
		Dictionary<string, Rekapt> dicPodRekapt = new Dictionary<string, Rekapt>();
		Dictionary<string, List<Paragraf>> dicPodParag = new Dictionary<string, List<Paragraf>>();
        DateTime otd, dod, korMesec;

		public FrmRecap()
		{
			InitializeComponent();
		}

		private void FrmRecap_Load(object sender, System.EventArgs e)
		{
			ckbKor.Checked = nstr.bKorekcii;
			ckbKatPers.Checked = nstr.bKatPersonal;
			ckbNuleviRedove.Checked = nstr.bNulevi;
			ckbOsd.Checked = nstr.bOsigDohodi;
            ckbNCC19.Checked = nstr.bOsigNSS19;
			eRazredka.Text = nstr.iRazredka.ToString();
			ckbParag.Checked = nstr.bParag;
			ckbParAvans.Checked = nstr.bParAvans;
			ckbSledvastMes.Checked = nstr.bParAvSlMesec;
            ckbRezervaPO.Checked = nstr.bRezervaPO;

			// Both month fields start at the working month, so the default period is that single
			// month.
			this.eOtMes.Text = this.eDoMes.Text = Global.rabMesec.ToString("MM-yy");
			// When KodPolagaemPO returns 0 for the working year, the reserve option is cleared and
			// disabled, so the saved setting cannot be used.
			if (LS_pole.KodPolagaemPO(Global.rabMesec.Year) == 0)
            {
                ckbRezervaPO.Checked = ckbRezervaPO.Enabled = false;
            }
            // bIzberiParag_Click later passes this same list to the selection dialog, which edits
            // it in place.
            Paragraf.PopalniSpisak(lstParImena, Global.rabMesec);
            
		}

		private void ckbParag_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ckbParag.Checked)
			{
				// Paragraph mode needs month or period mode. If neither is selected, month mode is
				// chosen, which also fires rbMesec_CheckedChanged.
				if(!this.rbMesec.Checked && !this.rbPeriod.Checked)
				{
					this.rbMesec.Checked = true;
				}
				this.rbKor.Enabled = this.rbDif.Enabled = 
					this.ckbKatPers.Enabled = this.bDobavi.Enabled = false;
				this.bIzberiParag.Enabled  = true;
			}
			else
			{
				this.rbKor.Enabled = this.rbDif.Enabled = 
					this.ckbKatPers.Enabled = this.bDobavi.Enabled = true;
				// The chained assignment clears next month, then advances, then disables the
				// button. Clearing these boxes also runs their own handlers.
				this.bIzberiParag.Enabled  = ckbParAvans.Checked = ckbSledvastMes.Checked = false;
                this.ckbPlatejni.Checked = false;
			}
		}

		private void ckbParAvans_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.ckbParAvans.Checked)
			{
				// Advances need paragraph mode. Checking ckbParag fires its handler, which
				// disables the correction and differential modes.
				this.ckbParag.Checked = this.ckbParAvans.Checked;
			}
			else
			{this.ckbSledvastMes.Checked = false;}
		}

        private void ckbPlatejni_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.ckbPlatejni.Checked)
            {
                this.ckbParag.Checked = true;
                bDanniPlatejno.Enabled = true;
            }
            else
            {bDanniPlatejno.Enabled = false;}
        }

		private void ckbSledvastMes_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.ckbSledvastMes.Checked)
			{
				// Next month implies advances and paragraphs. Each assignment fires the matching
				// handler in turn.
				this.ckbParAvans.Checked = this.ckbParag.Checked = this.ckbSledvastMes.Checked;
			}
		}

		private void ckbPoPodeleniq_CheckedChanged(object sender, System.EventArgs e)
		{
			// Every subdivision control is enabled only while splitting by subdivision is checked.
			bIzberiPod.Enabled = ePodeleniq.Enabled = 
				rbPodObsta.Enabled = rbPodOtdelni.Enabled =
					ckbPoPodeleniq.Checked;			

		}

		private void bIzberiPod_Click(object sender, System.EventArgs e)
		{
			FrmIzborString frmIzbString = new 
				FrmIzborString(typeof(Podelenie), new object[]{lstPodeleniq, true});
			frmIzbString.ShowDialog(this);
			// The text is rebuilt from the list whatever the dialog returns. Each name is followed
			// by ";", so names A and B give "A;B;".
			this.ePodeleniq.Text = "";
			foreach (string str in lstPodeleniq)
			{
				ePodeleniq.Text += str + ";";
			}
		}

		private void bIzberiParag_Click(object sender, System.EventArgs e)
		{
			FrmIzborString frmIzbString = new 
				FrmIzborString(typeof(Paragraf), new object[]{lstParImena, Global.rabMesec});
			frmIzbString.ShowDialog(this);
		}

		private void bIzberiPera_Click(object sender, System.EventArgs e)
		{
			FrmIzborPera frmIzbPera = new FrmIzborPera(peraRecap);
			frmIzbPera.ShowDialog(this);
		}

		private void ckbPoPera_CheckedChanged(object sender, System.EventArgs e)
		{
			if(ckbPoPera.Checked)
			{
				if(!this.rbMesec.Checked && !this.rbPeriod.Checked)
				{
					this.rbMesec.Checked = true;
				}
				this.rbKor.Enabled = this.rbDif.Enabled = this.bDobavi.Enabled = false;
				this.bIzberiPera.Enabled = this.ckbIzvPoPera.Enabled = true;
				// If no pera is selected yet, the dialog opens at once. If it is not confirmed
				// with OK, unchecking re-enters this handler through the else branch and restores
				// the other modes.
				if(peraRecap.Count == 0)
				{
					FrmIzborPera frmIzbPera = new FrmIzborPera(peraRecap);
					if(frmIzbPera.ShowDialog(this) != DialogResult.OK)
					{
						ckbPoPera.Checked = false;
					}
				}
			}
			else
			{
				this.rbKor.Enabled = this.rbDif.Enabled = this.bDobavi.Enabled = true;
				this.bIzberiPera.Enabled = this.ckbIzvPoPera.Enabled = false;
			}
		}

		private void rbMesec_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbMesec.Checked)
			{
				// The title uses the working month. Only month mode keeps bDobavi enabled.
				this.Text = "Рекапитулация за м. " + Global.rabMesec.ToString("MMM, yyyyг.");
				this.bDobavi.Enabled = true;
			}
			else
			{
				this.bDobavi.Enabled = false;
			}
		}

		private void rbDif_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbDif.Checked)
			{
				this.Text = "Дифер. рекапитулация за м. " + Global.rabMesec.ToString("MMM, yyyyг.");
			}
		}

		private void rbKor_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbKor.Checked)
			{
				this.Text = "Рекапитулация за корекции";
				this.eZaMes.Enabled = true;
			}
			else
			{
				eZaMes.Enabled = false;
			}
		}

		private void rbPeriod_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rbPeriod.Checked)
			{
				this.Text = "Рекапитулация за период";
				this.eOtMes.Enabled = this.eDoMes.Enabled = true;
				// Period mode combined with paragraphs disables corrections. Leaving period mode
				// always re-enables that checkbox.
				if(ckbParag.Checked)
				{
					ckbKor.Enabled = false;
				}
			}
			else
			{
				eOtMes.Enabled = eDoMes.Enabled = false;
				ckbKor.Enabled = true;
			}
		}

		private void bHelp_Click(object sender, System.EventArgs e)
		{
			// Opens help topic "101" from the help namespace set on hlpRecap.
			Help.ShowHelp(this, hlpRecap.HelpNamespace, HelpNavigator.TopicId, "101");
		}

		private void bDanniPlatejno_Click(object sender, System.EventArgs e)
		{
			FrmZaPlatejno frmZaPlatejno = new FrmZaPlatejno();
			frmZaPlatejno.ShowDialog(this);
		}
	}
}
