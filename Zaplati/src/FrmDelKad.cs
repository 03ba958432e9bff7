/*
 * Dialog that picks the span of the working month to erase and hands it back through from and to
 * when it closes with OK. The choices are built from the dates in Global.kad, and a partial range
 * is offered only when that list holds more than one entry; otherwise the whole month is taken.
 */
using System;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using SqlServerLib;

namespace Zaplati
{
	public partial class FrmDelKad : Form
	{
		bool enableDelFromTo;
		DateTime dtFrom;
		DateTime dtTo;
		DateTime initDate;

		public FrmDelKad(DateTime aInitDate)
		{
			InitializeComponent();
			enableDelFromTo = (Global.kad.Count > 1);
			initDate = aInitDate;
		}

        public DateTime from
        {
          get { return dtFrom; }
        }

        public DateTime to
        {
          get { return dtTo; }
        }

       
        private void FrmDelKad_Load(object sender, EventArgs e)
		{
			rbDel.Checked = enableDelFromTo;
			rbDel.Enabled = enableDelFromTo;
			rbDelAll.Checked = !enableDelFromTo;

			cbFrom.Enabled = rbDel.Checked;
			sFrom.Enabled = rbDel.Checked;
			cbTo.Enabled = rbDel.Checked;
			sTo.Enabled = rbDel.Checked;
			
			// From offers each entry's change date except the last entry's, then the month start;
			// To lists the day before each of those dates in reverse order, then the month end.
			// Example with change dates on the 10th and 20th: From is 10, 20, start; To is 19, 9,
			// end.
			for(int i=0; i<Global.kad.Count-1; i++)
			{
				cbFrom.Items.Add(Global.kad[i].dataPromqna.ToShortDateString());
			}
			cbFrom.Items.Add("началото на месеца");
			// Preselects initDate if it is one of the offered dates, otherwise the month start.
			cbFrom.SelectedIndex = cbFrom.Items.IndexOf(initDate.ToShortDateString());
			if(cbFrom.SelectedIndex < 0)
			{
				cbFrom.SelectedIndex = cbFrom.Items.IndexOf("началото на месеца");
			}
			
			cbTo.Items.Add("края на месеца");
			for(int i=0; i<Global.kad.Count-1; i++)
			{
				cbTo.Items.Insert(0, Global.kad[i].dataPromqna.AddDays(-1).ToShortDateString());
			}
			cbTo.SelectedIndex = cbTo.Items.IndexOf("края на месеца");
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void bErase_Click(object sender, EventArgs e)
		{
			if(rbDel.Checked)
			{
				if(cbFrom.SelectedIndex == cbFrom.Items.IndexOf("началото на месеца"))
				{
					dtFrom = new DateTime(Global.rabMesec.Year,Global.rabMesec.Month,1);
				}
				else
				{
					// The item was made by ToShortDateString, so parsing relies on the same
					// current culture.
					dtFrom = DateTime.Parse(cbFrom.SelectedItem.ToString());
				}
				if(cbTo.SelectedIndex == cbTo.Items.IndexOf("края на месеца"))
				{
					dtTo = new DateTime(Global.rabMesec.Year,Global.rabMesec.Month,DateTime.DaysInMonth(Global.rabMesec.Year,Global.rabMesec.Month));
				}
				else
				{
					dtTo = DateTime.Parse(cbTo.SelectedItem.ToString());
				}
				// A range that ends before it starts keeps the dialog open with focus on From.
				if(dtTo < dtFrom)
				{
					MessageBox.Show("Некоректно зададен период!","Изтриване на кадър",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					cbFrom.Focus();
					return;
				}
			}
			else
			{
				dtFrom = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, 1);
				dtTo = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));			
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void rbDel_CheckedChanged(object sender, EventArgs e)
		{
			cbFrom.Enabled = rbDel.Checked;
			sFrom.Enabled = rbDel.Checked;
			cbTo.Enabled = rbDel.Checked;
			sTo.Enabled = rbDel.Checked;
		}
	}
}
