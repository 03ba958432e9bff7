/*
 * Shows a result grid whose columns the user can hide, and prints its visible columns to a
 * fixed-width text table. A right-click on a column header opens the context menu beside that
 * header and records the column in colIx, and the menu item then hides that column. The print
 * button writes the title, a wrapped header block, one line per grid row and border lines to
 * sIzhFile in code page 1251, then opens that file in an FrmDocument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.Pechat;
using Zaplati.ZPGlobal;

namespace Zaplati
{
	public partial class FrmDataGridResultati : Form
	{
		/// <summary>
		/// Index of the column whose header was last right-clicked; the hide-column menu item reads
		/// it.
		/// </summary>
		int colIx;
		string sIzhFile;
		string sZaglavie;

		public FrmDataGridResultati(string izhFile, string zaglavie)
		{
			InitializeComponent();
			sIzhFile = izhFile;
			sZaglavie = zaglavie;
			Text = sZaglavie;
		}

        /// <summary>
        /// Exposes the grid so callers can fill it and put in its Tag the column-width list that
        /// the print handler reads.
        /// </summary>
        public DataGridView dataGrid
        {
            get { return this.dgvResultati; }
        }

        private void dgvResultati_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
				// e.X is relative to the clicked header cell, so the menu is shifted right by the
				// row header width plus the width of every visible column to its left.
				int w = this.dgvResultati.RowHeadersWidth;
				for(int i=0; i<e.ColumnIndex; i++)
				{
					if(this.dgvResultati.Columns[i].Visible)
					{
						w += this.dgvResultati.Columns[i].Width;
					}
				}
				contextMenu.Show(this.dgvResultati, new Point(e.X + w, e.Y));
				colIx = e.ColumnIndex;
			}
		}

		private void menuSkriiCol_Click(object sender, EventArgs e)
		{
			this.dgvResultati.Columns[colIx].Visible = false;
		}

		private void bPechat_Click(object sender, EventArgs e)
		{
			// Generate an output file.
			using (StreamWriter sw = new StreamWriter(sIzhFile, false, Encoding.GetEncoding(1251)))
			{
				sw.WriteLine(sZaglavie);
				sw.WriteLine("\r\n");
				int tabLen = 0;
				List<string> lstred = new List<string>();
				// One width per column, indexed by grid column index; hidden columns keep their
				// entries.
				List<int> width = (List<int>)this.dgvResultati.Tag;
				List<HorizontalAlignment> align = new List<HorizontalAlignment>();
				// Vertical position is ignored: each DataGridView alignment maps to its horizontal
				// part, and any other value falls back to Left.
				for (int i = 0; i < width.Count; i++)
				{
					switch (this.dgvResultati.Columns[i].DefaultCellStyle.Alignment)
					{
						case DataGridViewContentAlignment.MiddleCenter:
						case DataGridViewContentAlignment.TopCenter:
						case DataGridViewContentAlignment.BottomCenter: align.Add(HorizontalAlignment.Center); break;

						case DataGridViewContentAlignment.MiddleLeft:
						case DataGridViewContentAlignment.TopLeft:
						case DataGridViewContentAlignment.BottomLeft: align.Add(HorizontalAlignment.Left); break;

						case DataGridViewContentAlignment.MiddleRight:
						case DataGridViewContentAlignment.TopRight:
						case DataGridViewContentAlignment.BottomRight: align.Add(HorizontalAlignment.Right); break;

						default: align.Add(HorizontalAlignment.Left);break;
					}
				}

				//Заглавия
				List<int> visibleCols = new List<int>();
				for (int i = 0; i < this.dgvResultati.Columns.Count; i++)
				{
					if (dgvResultati.Columns[i].Visible)
					{
						visibleCols.Add(i);
					}
				}
				string[] textzaglavie = new string[visibleCols.Count];
				for (int i = 0; i < visibleCols.Count; i++)
				{
					textzaglavie[i] = dgvResultati.Columns[visibleCols[i]].HeaderText;
				}
				
				// Each pass emits one header line, and passes repeat until every header has been
				// consumed. Example with width 5: 'Net pay total' gives 'Net', then 'pay', then
				// 'total'.
				bool četi = false;
				while (!četi)
				{
					četi = true;
					lstred.Add("|");
					for (int i = 0; i < visibleCols.Count; i++)
					{
						string text = "";
						//текст за записване на клетката
						if (textzaglavie[i].Length > width[visibleCols[i]])
						{
							int wordBreak = 0;
							// Break at the first space inside the width when it is past position
							// 0; otherwise cut hard at the width.
							if (textzaglavie[i].IndexOf(' ', 0, width[visibleCols[i]]) > 0)
							{
								wordBreak = textzaglavie[i].IndexOf(' ', 0, width[visibleCols[i]]);
							}
							else
							{
								wordBreak = width[visibleCols[i]];
							}
							text = textzaglavie[i].Remove(wordBreak);
							textzaglavie[i] = textzaglavie[i].Substring(wordBreak + 1);
							četi = false;
						}
						else
						{
							text = textzaglavie[i];
							textzaglavie[i] = "";
						}
						//извиква функцията за подравняване на текста
						text = ObstiFunkcii.PodravnqvaneText(text, width[visibleCols[i]], align[visibleCols[i]]);
						lstred[lstred.Count - 1] += text + "|";
					}
					// tabLen ends as the length of the longest header line, so the border rows
					// built below match it.
					if (lstred[lstred.Count - 1].Length > tabLen)
					{
						tabLen = lstred[lstred.Count - 1].Length;
					}
				}
				//линия горе
				string prazna = "|";					
				for(int i=0;i<tabLen-2;i++)
				{
					prazna += "-";
				}
				prazna += "|";
				sw.WriteLine(prazna);
				for (int i = 0; i < lstred.Count; i++)
				{
					sw.WriteLine(lstred[i]);
				}
				sw.WriteLine(prazna);

				//Данни
				for (int i = 0; i < this.dgvResultati.Rows.Count; i++)
				{
					lstred.Clear();
					lstred.Add("|");
						for (int j = 0; j < visibleCols.Count; j++)
						{
							// Null cells are padded as empty text so the columns stay aligned.
							if (dgvResultati[visibleCols[j], i].Value == null)
							{
								lstred[0] += ObstiFunkcii.PodravnqvaneText("", width[visibleCols[j]], align[visibleCols[j]]) + "|";	
							}
							else
							{
								lstred[0] += ObstiFunkcii.PodravnqvaneText(dgvResultati[visibleCols[j], i].Value.ToString(), width[visibleCols[j]], align[visibleCols[j]]) + "|";	
							}
						}
					for (int j = 0; j < lstred.Count; j++)
					{
						sw.WriteLine(lstred[j]);
					}
					
					// Rows tagged 'razdelitel' get a border line after them.
					if ((string)dgvResultati.Rows[i].Tag == "razdelitel")
					{
						sw.WriteLine(prazna);
					}					
				}
				sw.WriteLine(prazna);

			}//край на using за отпечатване

			// Show the file in a new window.
			FrmDocument frmd = new FrmDocument(sIzhFile, Encoding.GetEncoding(1251));
			// The viewer joins the same MDI parent as this form.
			frmd.MdiParent = this.MdiParent;
			frmd.Text = sIzhFile;
			frmd.Show();
			return;
		}
    }
}
