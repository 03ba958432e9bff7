/*
 * Previews plain text lines, splits each into columns, and writes the result as an XML Spreadsheet
 * workbook. The constructor stores the lines and a copy, Load turns tabs into spaces and sizes the
 * ruler and scroll bars, and the panels repaint from that state. Columns are cut either at
 * separator characters (RazdeliPoSimvol) or at column positions the user clicks on the ruler
 * (RazdeliPoShirina, driven by splitChars). bExport_Click fills lstData with one string list per
 * line, then asks for a path and calls SaveFile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Zaplati.Pechat {
	public class FrmExpExcel : Form {
		private System.ComponentModel.IContainer components;
		private RadioButton rbSimvol;
		private RadioButton rbShirina;
		private CheckBox ckbSimvol;
		private CheckBox ckbTab;
		private TextBox eSimvol;
		private Button bExport;
		private Panel pText;
		private HScrollBar hScroll;
		private VScrollBar vScroll;
		private Panel pTrackBar;
		private SaveFileDialog sfdSaveFile;
		private Button bZatvori;
		private int trackTicks;
		private String[] lines;
		// The lines as given, with their tabs, which the load turns into spaces in lines.
		private String[] tabLines;
		private int maxWidth;
		/// <summary>
		/// Measured width of one monospace character, used to turn pixels into column numbers and
		/// back.
		/// </summary>
		private float charWidth;
		private float charHeight;
		/// <summary>
		/// One inner list per input line, one string per cell; rebuilt on every export.
		/// </summary>
		public List<List<String>> lstData;
		/// <summary>
		/// Column positions, in characters from line start, where width splitting cuts; holds no
		/// duplicates because clicks toggle them.
		/// </summary>
		public List<int> splitChars;

		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.eSimvol = new System.Windows.Forms.TextBox();
			this.ckbSimvol = new System.Windows.Forms.CheckBox();
			this.ckbTab = new System.Windows.Forms.CheckBox();
			this.rbShirina = new System.Windows.Forms.RadioButton();
			this.rbSimvol = new System.Windows.Forms.RadioButton();
			this.bExport = new System.Windows.Forms.Button();
			this.pText = new System.Windows.Forms.Panel();
			this.hScroll = new System.Windows.Forms.HScrollBar();
			this.vScroll = new System.Windows.Forms.VScrollBar();
			this.pTrackBar = new System.Windows.Forms.Panel();
			this.sfdSaveFile = new System.Windows.Forms.SaveFileDialog();
			this.bZatvori = new System.Windows.Forms.Button();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			groupBox1.Controls.Add( this.eSimvol );
			groupBox1.Controls.Add( this.ckbSimvol );
			groupBox1.Controls.Add( this.ckbTab );
			groupBox1.Controls.Add( this.rbShirina );
			groupBox1.Controls.Add( this.rbSimvol );
			groupBox1.Location = new System.Drawing.Point( 12, 12 );
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size( 393, 66 );
			groupBox1.TabIndex = 5;
			groupBox1.TabStop = false;
			groupBox1.Text = "Разделяне";
			// 
			// eSimvol
			// 
			this.eSimvol.Location = new System.Drawing.Point( 288, 19 );
			this.eSimvol.Name = "eSimvol";
			this.eSimvol.Size = new System.Drawing.Size( 23, 20 );
			this.eSimvol.TabIndex = 5;
			this.eSimvol.TextChanged += new System.EventHandler( this.eSimvol_TextChanged );
			// 
			// ckbSimvol
			// 
			this.ckbSimvol.AutoSize = true;
			this.ckbSimvol.Location = new System.Drawing.Point( 202, 21 );
			this.ckbSimvol.Name = "ckbSimvol";
			this.ckbSimvol.Size = new System.Drawing.Size( 80, 17 );
			this.ckbSimvol.TabIndex = 3;
			this.ckbSimvol.Text = "Символ(и):";
			this.ckbSimvol.UseVisualStyleBackColor = true;
			// 
			// ckbTab
			// 
			this.ckbTab.AutoSize = true;
			this.ckbTab.Location = new System.Drawing.Point( 116, 21 );
			this.ckbTab.Name = "ckbTab";
			this.ckbTab.Size = new System.Drawing.Size( 80, 17 );
			this.ckbTab.TabIndex = 4;
			this.ckbTab.Text = "Табулация";
			this.ckbTab.UseVisualStyleBackColor = true;
			// 
			// rbShirina
			// 
			this.rbShirina.AutoSize = true;
			this.rbShirina.Location = new System.Drawing.Point( 6, 43 );
			this.rbShirina.Name = "rbShirina";
			this.rbShirina.Size = new System.Drawing.Size( 80, 17 );
			this.rbShirina.TabIndex = 2;
			this.rbShirina.Text = "По ширина";
			this.rbShirina.UseVisualStyleBackColor = true;
			this.rbShirina.CheckedChanged += new System.EventHandler( this.rbShirina_CheckedChanged );
			// 
			// rbSimvol
			// 
			this.rbSimvol.AutoSize = true;
			this.rbSimvol.Checked = true;
			this.rbSimvol.Location = new System.Drawing.Point( 6, 20 );
			this.rbSimvol.Name = "rbSimvol";
			this.rbSimvol.Size = new System.Drawing.Size( 80, 17 );
			this.rbSimvol.TabIndex = 1;
			this.rbSimvol.TabStop = true;
			this.rbSimvol.Text = "По символ";
			this.rbSimvol.UseVisualStyleBackColor = true;
			// 
			// bExport
			// 
			this.bExport.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.bExport.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bExport.Location = new System.Drawing.Point( 232, 311 );
			this.bExport.Name = "bExport";
			this.bExport.Size = new System.Drawing.Size( 75, 23 );
			this.bExport.TabIndex = 7;
			this.bExport.Text = "Експорт";
			this.bExport.UseVisualStyleBackColor = true;
			this.bExport.Click += new System.EventHandler( this.bExport_Click );
			// 
			// pText
			// 
			this.pText.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
									| System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.pText.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.pText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pText.Font = new System.Drawing.Font( "Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 204 ) ) );
			this.pText.Location = new System.Drawing.Point( 12, 111 );
			this.pText.Name = "pText";
			this.pText.Size = new System.Drawing.Size( 376, 180 );
			this.pText.TabIndex = 9;
			this.pText.Paint += new System.Windows.Forms.PaintEventHandler( this.pText_Paint );
			// 
			// hScroll
			// 
			this.hScroll.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.hScroll.Location = new System.Drawing.Point( 12, 291 );
			this.hScroll.Name = "hScroll";
			this.hScroll.Size = new System.Drawing.Size( 376, 17 );
			this.hScroll.TabIndex = 10;
			this.hScroll.Scroll += new System.Windows.Forms.ScrollEventHandler( this.hScroll_Scroll );
			// 
			// vScroll
			// 
			this.vScroll.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.vScroll.Location = new System.Drawing.Point( 388, 111 );
			this.vScroll.Maximum = 21;
			this.vScroll.Name = "vScroll";
			this.vScroll.Size = new System.Drawing.Size( 17, 180 );
			this.vScroll.TabIndex = 11;
			this.vScroll.Scroll += new System.Windows.Forms.ScrollEventHandler( this.vScroll_Scroll );
			// 
			// pTrackBar
			// 
			this.pTrackBar.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.pTrackBar.Location = new System.Drawing.Point( 12, 84 );
			this.pTrackBar.Name = "pTrackBar";
			this.pTrackBar.Size = new System.Drawing.Size( 376, 21 );
			this.pTrackBar.TabIndex = 12;
			this.pTrackBar.Paint += new System.Windows.Forms.PaintEventHandler( this.pTrackBar_Paint );
			this.pTrackBar.MouseClick += new System.Windows.Forms.MouseEventHandler( this.pTrackBar_MouseClick );
			// 
			// sfdSaveFile
			// 
			this.sfdSaveFile.DefaultExt = "*.xls";
			this.sfdSaveFile.Filter = "Excel файлове|*.xls";
			this.sfdSaveFile.RestoreDirectory = true;
			this.sfdSaveFile.SupportMultiDottedExtensions = true;
			this.sfdSaveFile.Title = "Въведете път за запазване на файл";
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point( 313, 311 );
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size( 75, 23 );
			this.bZatvori.TabIndex = 13;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// FrmExpExcel
			// 
			this.AcceptButton = this.bExport;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size( 417, 346 );
			this.Controls.Add( this.bZatvori );
			this.Controls.Add( this.pTrackBar );
			this.Controls.Add( this.vScroll );
			this.Controls.Add( this.hScroll );
			this.Controls.Add( this.pText );
			this.Controls.Add( this.bExport );
			this.Controls.Add( groupBox1 );
			this.Name = "FrmExpExcel";
			this.Text = "Експорт към Excel";
			this.Load += new System.EventHandler( this.FrmExpFormat_Load );
			this.Resize += new System.EventHandler( this.FrmExpFormat_Resize );
			groupBox1.ResumeLayout( false );
			groupBox1.PerformLayout();
			this.ResumeLayout( false );

		}

		public FrmExpExcel( String[] inLines ) {
			InitializeComponent();
			lines = inLines;
			tabLines = ( String[] ) inLines.Clone();
			lstData = new List<List<String>>();
			splitChars = new List<int>();

			// Applies the initial radio-button state to the enabled flags of the related controls.
			rbShirina_CheckedChanged( this, new EventArgs() );
		}

		private void FrmExpFormat_Load( object sender, EventArgs e ) {
			maxWidth = 0;
			for ( int i = 0; i < lines.Length; i++ ) {
				if ( lines[i].Contains( "\t" ) ) {
					// One tab becomes eight spaces, so column positions in the preview match
					// character indexes in lines.
					lines[i] = lines[i].Replace( "\t", "        " );
				}
				if ( lines[i].Length > maxWidth ) {
					maxWidth = lines[i].Length;
				}
			}

			InitTrackBar();
			InitScrolls();

			pTrackBar.Refresh();
			pText.Refresh();
		}

		private void rbShirina_CheckedChanged( object sender, EventArgs e ) {
			// Wired only to rbShirina, but the two radio buttons share a group, so it fires
			// whenever either one changes.
			ckbSimvol.Enabled = ckbTab.Enabled = eSimvol.Enabled = rbSimvol.Checked;
			pTrackBar.Enabled = pText.Enabled = rbShirina.Checked;
		}

		private void InitTrackBar() {
			Graphics g = pText.CreateGraphics();
			charWidth = g.MeasureString( "a", pText.Font, 20, StringFormat.GenericTypographic ).Width;
			charHeight = pText.Font.GetHeight( g.DpiY );
			// Columns that fit in the panel; for example, a 376-pixel panel with 8-pixel
			// characters gives 47 ticks.
			trackTicks = ( int ) Math.Round( pText.Width / charWidth );

			pTrackBar.Refresh();
		}

		private void InitScrolls() {
			if ( lines == null || lines.Length == 0 ) {
				return;
			}

			int maxRows = ( int ) ( pText.Height / charHeight );

			// Vertical scroll steps by line and horizontal by character; each bar is enabled only
			// when the content exceeds what fits.
			vScroll.Maximum = lines.Length;
			vScroll.LargeChange = maxRows;
			vScroll.Enabled = maxRows < lines.Length;

			hScroll.Maximum = maxWidth;
			hScroll.LargeChange = trackTicks;
			hScroll.Enabled = maxWidth > trackTicks;
		}

		private void eSimvol_TextChanged( object sender, EventArgs e ) {
			if ( eSimvol.Text == "" ) {
				ckbSimvol.Checked = false;
				return;
			}
			// Keeps the separator checkbox in step with whether a separator is typed.
			ckbSimvol.Checked = true;
		}

		private void bExport_Click( object sender, EventArgs e ) {
			lstData.Clear();
			if ( lines == null || lines.Length == 0 ) {
				return;
			}

			if ( rbSimvol.Checked ) {
				RazdeliPoSimvol();
			}
			else {
				RazdeliPoShirina();
			}

			if ( sfdSaveFile.ShowDialog( this ) != DialogResult.OK ) {
				// bExport has DialogResult OK, so clearing it here keeps the form open when the
				// save is cancelled.
				this.DialogResult = DialogResult.None;
				return;
			}

			SaveFile( sfdSaveFile.FileName );
		}

		private void SaveFile( String fileName ) {
			try {
				using ( StreamWriter sw = new StreamWriter( fileName ) ) {
					int rows = 0;
					int worksheets = 1;

					sw.Write( "<?xml version=\"1.0\"?>\r\n" +
						"<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\"\r\n" +
						"xmlns:o=\"urn:schemas-microsoft-com:office:office\"\r\n" +
						"xmlns:x=\"urn:schemas-microsoft-com:office:excel\"\r\n" +
						"xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n" +
						"<Styles>\r\n" +
						"<Style ss:ID=\"Default\" ss:Name=\"Normal\">\r\n" +
						"<Alignment ss:Vertical=\"Bottom\"/>\r\n" +
						" <Borders/>\r\n" +
						" <Font/>\r\n" +
						" <Interior/>\r\n" +
						" <NumberFormat/>\r\n" +
						" <Protection/>\r\n" +
						" </Style>\r\n" +
						"<Style ss:ID=\"StringLiteral\">\r\n" +
						" <Font ss:FontName=\"Courier New\"/>\r\n" +
						" </Style>\r\n" +
						"</Styles>\r\n" );

					sw.Write( "<Worksheet ss:Name=\"Sheet" + worksheets.ToString() + "\">" );
					sw.Write( "<Table>" );

					for ( int i = 0; i < lstData.Count; i++ ) {
						rows++;
						// rows is incremented before the check, so Sheet1 holds 63,999 rows and
						// each later sheet holds 64,000.
						if ( rows == 64000 ) {
							rows = 0;
							worksheets++;
							sw.Write( "</Table>" );
							sw.Write( " </Worksheet>" );
							sw.Write( "<Worksheet ss:Name=\"Sheet" + worksheets + "\">" );
							sw.Write( "<Table>" );
						}

						sw.Write( "<Row>" );
						for ( int j = 0; j < lstData[i].Count; j++ ) {
							sw.Write( "<Cell ss:StyleID=\"StringLiteral\"><Data ss:Type=\"String\">" );
							// Cells are trimmed and XML-escaped, and every cell is written as a
							// string.
							sw.Write( System.Security.SecurityElement.Escape( lstData[i][j].Trim() ) );
							sw.Write( "</Data></Cell>" );
						}
						sw.Write( "</Row>" );
					}
					sw.Write( "</Table>" );
					sw.Write( " </Worksheet>" );
					sw.Write( "</Workbook>" );
				}
			}
			catch ( IOException ioEx ) {
				MessageBox.Show( this, ioEx.Message, "FrmExpExcel::SaveFile", MessageBoxButtons.OK, MessageBoxIcon.Error );
				// Keeps the form open after a failed write so the user can choose another path.
				this.DialogResult = DialogResult.None;
			}
		}

		private void RazdeliPoShirina() {
			// The cut logic below expects ascending positions.
			splitChars.Sort();

			for ( int i = 0; i < lines.Length; i++ ) {
				lstData.Add( new List<string>() );
				if ( splitChars.Count == 0 ) {
					lstData[i].Add( lines[i] );
					continue;
				}
				// Runs one step past the last position to take the tail; with splitChars [3,7],
				// "abcdefghij" gives "abc", "defg", "hij", and "ab" stays whole because 3 >= 2.
				for ( int j = 0; j <= splitChars.Count; j++ ) {
					if ( j == 0 ) {
						if ( splitChars[j] >= lines[i].Length ) {
							lstData[i].Add( lines[i] );
							break;
						}
						lstData[i].Add( lines[i].Substring( 0, splitChars[j] ) );
					}
					else {
						if ( j == splitChars.Count ) {
							lstData[i].Add( lines[i].Substring( splitChars[j - 1], lines[i].Length - splitChars[j - 1] ) );
						}
						else {
							if ( splitChars[j] >= lines[i].Length ) {
								lstData[i].Add( lines[i].Substring( splitChars[j - 1], lines[i].Length - splitChars[j - 1] ) );
								break;
							}
							lstData[i].Add( lines[i].Substring( splitChars[j - 1], splitChars[j] - splitChars[j - 1] ) );
						}
					}
				}
			}
		}

		private void RazdeliPoSimvol() {
			for ( int i = 0; i < lines.Length; i++ ) {
				int index = 0;
				// Tab splitting must see the original tabs, so it reads tabLines rather than the
				// space-expanded lines.
				String rest = ckbTab.Checked ? tabLines[i] : lines[i];
				lstData.Add( new List<string>() );
				while ( true ) {
					int iTab = -1;
					int iSim = -1;
					int sepLen = 1;

					if ( ckbTab.Checked && rest.Contains( "\t" ) ) {
						iTab = rest.IndexOf( "\t" );
					}
					if ( ckbSimvol.Checked && eSimvol.Text.Length > 0 ) {
						iSim = rest.IndexOf( eSimvol.Text );
						if ( iSim >= 0 ) {
							sepLen = eSimvol.Text.Length;
							// When both kinds of separator occur, the earlier one wins; for ";"
							// and tab, "a;b\tc" yields "a", then "b" (tab), then "c".
							if ( iSim > iTab && iTab > -1 ) {
								iSim = iTab;
								sepLen = 1;
							}
						}
					}

					if ( iSim == -1 && iTab > -1 ) {
						iSim = iTab;
					}

					if ( iSim == -1 ) {
						break;
					}

					if ( index >= lstData[i].Count ) {
						lstData[i].Add( "" );
					}

					String val = rest.Length > iSim ? rest.Remove( iSim ) : rest;
					lstData[i][index] = val;
					if ( rest.Length > iSim ) {
						rest = rest.Substring( iSim + sepLen );
					}
					else {
						rest = rest.Substring( iSim );
					}

					index++;
				}

				// Whatever follows the last separator becomes the final cell, and a line with no
				// separator becomes a single cell.
				if ( index >= lstData[i].Count ) {
					lstData[i].Add( "" );
				}

				lstData[i][index] = rest;
			}
		}

		private void FrmExpFormat_Resize( object sender, EventArgs e ) {
			InitTrackBar();
			InitScrolls();
		}

		private void tbSimvoli_MouseUp( object sender, MouseEventArgs e ) {
			if ( lines == null || lines.Length == 0 ) {
				return;
			}

			int pos = 0;
			if ( splitChars.Contains( pos ) ) {
				splitChars.Remove( pos );
			}
			else {
				splitChars.Add( pos );
			}

			pText.Refresh();
		}

		private void DrawSplitLines() {
			Graphics g = pText.CreateGraphics();

			// Only split positions inside the visible window, offset by the horizontal scroll, are
			// drawn.
			for ( int i = 0; i < trackTicks; i++ ) {
				if ( splitChars.Contains( i + hScroll.Value ) ) {
					float x = i * charWidth;
					g.DrawLine( Pens.Black, x, 0, x, pText.Height );
				}
			}
		}

		private void pText_Paint( object sender, PaintEventArgs e ) {
			if ( lines == null || lines.Length == 0 ) {
				return;
			}

			int visibleRows = ( int ) ( pText.Height / charHeight );

			for ( int i = 0; i < visibleRows; i++ ) {
				if ( vScroll.Value + i >= lines.Length ) {
					break;
				}
				// Lines shorter than the scroll offset are skipped; a line exactly as long yields
				// an empty string.
				if ( hScroll.Value > lines[vScroll.Value + i].Length ) {
					continue;
				}

				e.Graphics.DrawString( lines[vScroll.Value + i].Substring( hScroll.Value ), pText.Font, Brushes.Black, 0, charHeight * i, StringFormat.GenericTypographic );
			}

			// Split lines are drawn after the text so they appear on top of it.
			DrawSplitLines();
		}

		private void hScroll_Scroll( object sender, ScrollEventArgs e ) {
			pText.Refresh();
		}

		private void vScroll_Scroll( object sender, ScrollEventArgs e ) {
			pText.Refresh();
		}

		private void pTrackBar_Paint( object sender, PaintEventArgs e ) {
			Graphics g = pText.CreateGraphics();

			e.Graphics.DrawLine( Pens.Black, 0, pTrackBar.Height / 2, pTrackBar.Width, pTrackBar.Height / 2 );
			for ( int i = 0; i < trackTicks; i++ ) {
				// Long ticks mark every fifth column and short ticks the rest, one tick per
				// character width.
				if ( i % 5 == 0 ) {
					// Risuvai dalgi cherti na vseki 5 simvola
					e.Graphics.DrawLine( Pens.Black, charWidth * i, pTrackBar.Height / 2, charWidth * i, pTrackBar.Height );
				}
				else {
					// Kusi cherti
					e.Graphics.DrawLine( Pens.Black, charWidth * i, pTrackBar.Height / 2, charWidth * i, ( float ) ( pTrackBar.Height * 3 / 4 ) );
				}
			}
		}

		private void pTrackBar_MouseClick( object sender, MouseEventArgs e ) {
			if ( e.Button != MouseButtons.Left ) {
				return;
			}
			// Only clicks in the lower half, where the ticks are, toggle a split.
			if ( e.Y < pTrackBar.Height / 2 ) {
				return;
			}
			if ( lines == null || lines.Length == 0 ) {
				return;
			}

			// Converts pixels to the nearest column and adds the scroll offset; with 8-pixel
			// characters, X=21 and scroll 10 give column 13.
			int pos = ( int ) Math.Round( e.X / charWidth );
			pos += hScroll.Value;
			if ( splitChars.Contains( pos ) ) {
				splitChars.Remove( pos );
			}
			else if ( !splitChars.Contains( pos ) ) {
				splitChars.Add( pos );
			}

			pText.Refresh();
		}
	}
}
