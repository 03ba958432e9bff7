using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Zaplati.Pechat
{
	public partial class FrmDocPreview : Form
	{
		/// <summary>
		/// This field will contain the encoding determined by the user
		/// </summary>
		private Encoding fEnc;
		/// <summary>
		/// Set once the first line starts with an RTF header, even when that line carries no code
		/// page.
		/// </summary>
		private bool bRtf;
		public Encoding enc
		{
			get { return fEnc; }
		}

		public bool RTF {
			get
			{
				return bRtf;
			}
		}

		private string fileName = "";

		//-------------
		// Constructor - takes a filename
		//-------------
		public FrmDocPreview(string aFileName)
		{
			InitializeComponent();
			fileName = aFileName;
			bRtf = false;
		}

		// Detects an RTF file and takes its code page from the header
		private void FrmDocPreview_Load(object sender, System.EventArgs e)
		{
			this.Text = fileName;
			//Load the file as a stream
			using (StreamReader sr = new StreamReader(fileName))
			{
				//Read the first line
				string str = sr.ReadLine();
				if ((str != null) && str.StartsWith("{\\rtf"))
				{
					bRtf = true;
					if (str.Contains("\\ansicpg"))
					{
						// Skip the 8 characters of "\ansicpg"; the code page runs to the next
						// backslash, space, brace or line end, so "\ansicpg1251\deff0" gives 1251.
						int i = str.IndexOf("\\ansicpg") + 8;
						int end = str.IndexOfAny(new char[] { '\\', ' ', '{', '}' }, i);
						string val = str.Substring(i, (end < 0 ? str.Length : end) - i);
						fEnc = Encoding.GetEncoding(Int32.Parse(val));
						// A code page taken from the header needs no user choice, so the dialog
						// closes as accepted.
						this.DialogResult = System.Windows.Forms.DialogResult.OK;
						this.Close();
						return;
					}
				}
			}
			//Select the first value in the encoding-listbox
			lbEncodings.SelectedIndex = 0;
		}

		// Updates 'fEnc' based on the selected encoding and displays the file's text
		private void lbEncodings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (lbEncodings.SelectedIndex)
			{
				// Default and Windows both use code page 1251.
				case 0: // Default
					fEnc = Encoding.GetEncoding(1251);
					break;
				case 1: // Windows (ANSI)
					fEnc = Encoding.GetEncoding(1251);
					break;
				case 2: // DOS (OEM)
					fEnc = Encoding.GetEncoding(855);
					break;
				case 3: // ISO
					fEnc = Encoding.GetEncoding(28595);
					break;
				case 4: // KOI8-R
					fEnc = Encoding.GetEncoding(20866);
					break;
				case 5: // KOI8-U
					fEnc = Encoding.GetEncoding(21866);
					break;
				case 6: // Mac
					fEnc = Encoding.GetEncoding(10007);
					break;
				case 7: // IBM "OEM" (866)
					fEnc = Encoding.GetEncoding(866);
					break;
				case 8: // Unicode UTF7
					fEnc = Encoding.UTF7;
					break;
				case 9: // Unicode UTF8
					fEnc = Encoding.UTF8;
					break;
			}

			eDocument.Text = "";
			// Reopened on every selection so the preview is decoded from the start with the new
			// encoding.
			StreamReader sr = new StreamReader(fileName, this.enc);
			// Shows at most the first 25 lines; a shorter file stops at end of stream.
			for (int i = 0; i < 25; i++)
			{
				if (sr.EndOfStream) break;
				eDocument.Text += sr.ReadLine();
				eDocument.Text += Environment.NewLine;
			}
			sr.Close();
		}



		//-------------------
		// Close form
		//-------------------
		private void bCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		private void bOpen_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

	}
}
