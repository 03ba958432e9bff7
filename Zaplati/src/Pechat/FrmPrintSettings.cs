/*
 * Edits page margins in millimetres, sheet orientation and the target printer, held in a
 * PrintSettings instance created with the form. Load copies the stored values into the controls,
 * lists the installed printers and shows whether the selected one is valid. Edits to the margins,
 * orientation or printer enable the save button, and saving, or confirming the prompt on close,
 * copies the control values back through ApplyChanges. The page-setup dialog can also overwrite
 * orientation, margins and printer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zaplati.Pechat
{
	public partial class FrmPrintSettings : Form
	{
		private PrintSettings prSettings;

		public FrmPrintSettings()
		{
			InitializeComponent();
			prSettings = new PrintSettings();
		}

		private void FrmPrintSettings_Load(object sender, EventArgs e)
		{
			// A stored margin below its box's minimum is shown as that minimum (a left margin of 3
			// shows as 5), because setting Value below Minimum throws.
			if (prSettings.left < (int)eLeft.Minimum)
			{
				eLeft.Value = (int)eLeft.Minimum;
			}
			else
			{
				eLeft.Value = prSettings.left;
			}
			if (prSettings.right < (int)eRight.Minimum)
			{
				eRight.Value = (int)eRight.Minimum;
			}
			else
			{
				eRight.Value = prSettings.right;
			}
			if (prSettings.top < (int)eTop.Minimum)
			{
				eTop.Value = (int)eTop.Minimum;
			}
			else
			{
				eTop.Value = prSettings.top;
			}
			if (prSettings.bottom < (int)eBottom.Minimum)
			{
				eBottom.Value = (int)eBottom.Minimum;
			}
			else
			{
				eBottom.Value = prSettings.bottom;
			}
			if (prSettings.landscape)
			{
				rbHorizontal.Checked = true;
				rbVertical.Checked = false;
			}
			else
			{
				rbHorizontal.Checked = false;
				rbVertical.Checked = true;
			}
			// Stays -1 when the stored printer is not installed, which leaves the list with no
			// selection and an empty Text.
			int currentPrinter = -1;
			foreach (string name in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
			{
				cbPrinters.Items.Add(name);
				if (prSettings.printerName == name)
					currentPrinter = cbPrinters.Items.IndexOf(name);
			}
			cbPrinters.SelectedIndex = currentPrinter;
			if (cbPrinters.Items.Count > 0)
			{
				System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();
				ps.PrinterName = cbPrinters.Text;
				if (ps.IsValid)
					sStatus.Text = "Готов";
				else
					sStatus.Text = "Грешка";
			}
			else
			{
				bPrinterSettings.Enabled = false;
				sStatus.Text = "Няма инсталирани принтери";
			}
			// The setters above fire the change handlers, which enable saving, so disabling it
			// last marks the freshly loaded form as unchanged.
			bApply.Enabled = false;
		}

		/// <summary>
		/// Copies every control back into prSettings, taking the printer from the combo's displayed
		/// text.
		/// </summary>
		private void ApplyChanges()
		{
			prSettings.landscape = rbHorizontal.Checked;
			prSettings.left = (int)eLeft.Value;
			prSettings.right = (int)eRight.Value;
			prSettings.top = (int)eTop.Value;
			prSettings.bottom = (int)eBottom.Value;
			prSettings.printerName = cbPrinters.Text;
		}

		private void bApply_Click(object sender, EventArgs e)
		{
			bApply.Enabled = false;
			ApplyChanges();
		}

		private void bClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void FrmPrintSettings_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Prompts on unsaved edits, and also whenever the listed printer differs from the
			// application's current printer, even right after saving.
			if ((bApply.Enabled) || (Zaplati.ZPGlobal.Global.appSettings.currentPrinter != cbPrinters.Text))
			{
				if (MessageBox.Show("Въведени са нови стойности, без да бъдат запазени.\nЖелаете ли да запазите промените?", "Настройки на страница", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					ApplyChanges();
				}
			}
		}

		private void rbVertical_CheckedChanged(object sender, EventArgs e)
		{
			if (rbVertical.Checked)
			{
				pPreview.Image = global::Pechat.Properties.Resources.Vertical_sheet;
				bApply.Enabled = true;
			}
		}

		private void rbHorizontal_CheckedChanged(object sender, EventArgs e)
		{
			if (rbHorizontal.Checked)
			{
				pPreview.Image = global::Pechat.Properties.Resources.Horizontal_sheet;
				bApply.Enabled = true;
			}
		}

		private void cbPrinters_SelectedIndexChanged(object sender, EventArgs e)
		{
			bApply.Enabled = true;
			System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();
			ps.PrinterName = cbPrinters.Text;
			if (ps.IsValid)
				sStatus.Text = "Готов";
			else
				sStatus.Text = "Грешка";
		}

		private void bPrinterSettings_Click(object sender, EventArgs e)
		{
			pageSetupDialog1.PageSettings = new System.Drawing.Printing.PageSettings();
			// The dialog starts from the user's stored orientation, not from the radio buttons on
			// this form.
			pageSetupDialog1.PageSettings.Landscape = Zaplati.ZPGlobal.Global.usrSettings.pageOrientation;
			if (pageSetupDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				System.Drawing.Printing.PageSettings chosen = pageSetupDialog1.PageSettings;
				rbHorizontal.Checked = chosen.Landscape;
				rbVertical.Checked = !chosen.Landscape;
				// Page setup margins come back in hundredths of an inch and are converted to
				// millimetres for the boxes.
				eLeft.Value = HundredthsInchToMm(chosen.Margins.Left, eLeft);
				eRight.Value = HundredthsInchToMm(chosen.Margins.Right, eRight);
				eTop.Value = HundredthsInchToMm(chosen.Margins.Top, eTop);
				eBottom.Value = HundredthsInchToMm(chosen.Margins.Bottom, eBottom);
				// A printer the list does not contain leaves the current selection as it is.
				int chosenPrinter = cbPrinters.Items.IndexOf(chosen.PrinterSettings.PrinterName);
				if (chosenPrinter >= 0)
					cbPrinters.SelectedIndex = chosenPrinter;
			}
		}

		private static decimal HundredthsInchToMm(int value, NumericUpDown box)
		{
			// One hundredth of an inch is 0.254 mm, so 100 gives 25.4, rounded to 25; the result
			// is then clamped to the box's range, so 20 gives 5.08, rounded to 5, which becomes 10
			// in eTop.
			decimal mm = Math.Round(value * 0.254m);
			return Math.Min(box.Maximum, Math.Max(box.Minimum, mm));
		}

		private void eLeft_ValueChanged(object sender, EventArgs e)
		{
			bApply.Enabled = true;
		}

		private void eRight_ValueChanged(object sender, EventArgs e)
		{
			bApply.Enabled = true;
		}

		private void eTop_ValueChanged(object sender, EventArgs e)
		{
			bApply.Enabled = true;
		}

		private void eBottom_ValueChanged(object sender, EventArgs e)
		{
			bApply.Enabled = true;
		}
	}
}
