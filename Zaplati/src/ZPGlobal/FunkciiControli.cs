/*
 * Static helpers for Windows Forms controls: a case-insensitive, wrap-around text search that
 * selects the first matching item in a ListView, ListBox or ComboBox; recursive check-state
 * propagation down and up a TreeView; ConvertEventArgs handlers suitable for Binding.Format and
 * Binding.Parse that turn decimals and ints into strings and back; and a writer that dumps a
 * DataGridView to a fixed-width text table in code page 1251. The grid writer pads every cell
 * through ObstiFunkcii.PodravnqvaneText. The methods keep no state of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;
namespace Zaplati.ZPGlobal
{
    public class FunkciiControli
    {
        /// <summary>
        /// Scans from nIx to the end, then wraps to the start and stops before nIx. It selects the
        /// first match and returns its index, or returns nIx unchanged when nothing matches or text
        /// is empty. The control type is compared exactly, so a subclass of these three controls
        /// falls through and gets nIx back. For a ListView, textIx is a sub-item index; for ListBox
        /// and ComboBox items it is a character offset into ToString().
        /// </summary>
        public static int TarsiTextSpisak(Control ctrl, string text, int nIx, int textIx)
        {
            if (text == "") return nIx;
            Type tip = ctrl.GetType();
            if (tip == typeof(System.Windows.Forms.ListView))
            {
                int count = ((ListView)ctrl).Items.Count;
                for (int i = nIx; i < count; i++)
                {
                    ListViewItem litem = ((ListView)ctrl).Items[i];
                    if (litem.SubItems[textIx].Text.ToLower().Contains(text.ToLower()))
                    {
                        
                        litem.Selected = true;
                        litem.EnsureVisible();

                        return i;
                    }
                    // Wrap-around: with 5 items and nIx 3, the scan checks 3 and 4, then i becomes
                    // -1. The loop increment makes it 0 and count drops to 3, so 0, 1 and 2 are
                    // checked next. With nIx 0 the first pass already covered every item.
                    if (i == ((ListView)ctrl).Items.Count - 1 && nIx != 0)
                    {
                        i = -1;
                        count = nIx;
                    }
                }
            }
            else if (tip == typeof(System.Windows.Forms.ListBox) || tip == typeof(System.Windows.Forms.ComboBox))
            {
                int count = tip == typeof(System.Windows.Forms.ListBox) ? ((ListBox)ctrl).Items.Count : ((ComboBox)ctrl).Items.Count;
                for (int i = nIx; i < count; i++)
                {
                    // Substring(textIx) drops the first textIx characters of the item text before
                    // matching; a textIx longer than the item text throws.
                    string litem = tip == typeof(System.Windows.Forms.ListBox) ? ((ListBox)ctrl).Items[i].ToString().Substring(textIx) : ((ComboBox)ctrl).Items[i].ToString().Substring(textIx);
                    if (litem.ToLower().Contains(text.ToLower()))
                    {
                        if (tip == typeof(System.Windows.Forms.ListBox))
                        {
                            ((ListBox)ctrl).SelectedItem = ((ListBox)ctrl).Items[i];
                        }
                        else
                        {
                            ((ComboBox)ctrl).SelectedIndex = i;
                        }
                        return i;
                    }
                    if (i == (tip == typeof(System.Windows.Forms.ListBox) ? ((ListBox)ctrl).Items.Count : ((ComboBox)ctrl).Items.Count) - 1 && nIx != 0)
                    {
                        i = -1;
                        count = nIx;
                    }
                }
            }

            return nIx;
        }
        /// <summary>
        /// Sets every descendant, depth first, to bCheck; each assignment to Checked raises the
        /// tree's check events.
        /// </summary>
        public static void TreeView_CheckChildren(TreeNode parent, bool bCheck)
        {
            if (parent == null)
                return;
            foreach (TreeNode child in parent.Nodes)
            {
                child.Checked = bCheck;
                TreeView_CheckChildren(child, bCheck);
            }
        }
        /// <summary>
        /// Checking marks every ancestor up to the root. Unchecking clears the parent only when
        /// none of its children is checked, and stops climbing at the first ancestor that still has
        /// a checked child. The sibling loop includes child itself, so child must already be
        /// unchecked.
        /// </summary>
        public static void TreeView_updateParentCheck(TreeNode child, bool bCheck)
        {
            if (child.Parent == null)
                return;
            if (bCheck)
            {
                child.Parent.Checked = true;
                TreeView_updateParentCheck(child.Parent, bCheck);
            }
            else
            {
                foreach (TreeNode sibling in child.Parent.Nodes)
                {
                    if (sibling.Checked)
                        return;
                }
                child.Parent.Checked = false;
                TreeView_updateParentCheck(child.Parent, bCheck);

            }

        }
        /// <summary>
        /// Format handler: null and DBNull show as empty; anything else must be a boxed decimal and
        /// is shown in the current culture's currency format.
        /// </summary>
        public static void SumaToString(Object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(System.String)) return;
            e.Value = (e.Value == null || e.Value == DBNull.Value) ? "" : ((decimal)e.Value).ToString("C");
        }
        public static void DecimalToString(Object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(System.String)) return;
            // "0.00###" keeps two to five decimals: 1.5 gives "1.50", 1.234567 gives "1.23457".
            e.Value = (e.Value == null || e.Value == DBNull.Value) ? "" : ((decimal)e.Value).ToString("0.00###");
        }
        public static void StringToDecimal(Object sender, ConvertEventArgs e)
        {
            decimal result;
            if (e.DesiredType != typeof(decimal)) return;
            // An unparsable string is left as it is in e.Value.
            if (!decimal.TryParse(e.Value.ToString(), out result)) return;

            e.Value = result;
        }
        public static void IntToString(Object sender, ConvertEventArgs e)
        {
            if (e.DesiredType != typeof(System.String)) return;
            e.Value = e.Value.ToString();
        }
        public static void StringToInt(Object sender, ConvertEventArgs e)
        {
            int result;
            if (e.DesiredType != typeof(int)) return;
            if (!int.TryParse(e.Value.ToString(), out result)) return;

            e.Value = result;
        }
        /// <summary>
        /// Writes, in order: parviRedove, a centred header row, a dash line and each grid row. When
        /// imaObstRed is set, an extra dash line goes before the last row. It ends with a closing
        /// dash line and posledniRedove. An existing file is overwritten.
        /// </summary>
        public static void PechatDataGridView(DataGridView dgvDanni, string spravkaFN,string parviRedove,string posledniRedove,bool imaObstRed)
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(spravkaFN, false, Encoding.GetEncoding(1251)))
            {
                sw.WriteLine(parviRedove);
                List<int> maxLen = new List<int>();
                // Column width is the longest of the header and every cell's text; e.g. header
                // "Сума" (4) with values "12.50" and "1234.00" gives 7.
                for (int j = 0; j < dgvDanni.Columns.Count; j++)
                {
                    maxLen.Add(dgvDanni.Columns[j].HeaderText.Length);
                }
                for (int i = 0; i < dgvDanni.Rows.Count; i++)
                {
                    for (int j = 0; j < dgvDanni.Columns.Count; j++)
                    {
                        if (dgvDanni[j, i].Value != null && dgvDanni[j, i].Value.ToString().Length > maxLen[j])
                        {
                            maxLen[j] = dgvDanni[j, i].Value.ToString().Length;
                        }
                    }
                }
                string zaglavenRed = "|";
                for (int j = 0; j < dgvDanni.Columns.Count; j++)
                {
                    zaglavenRed += ObstiFunkcii.PodravnqvaneText(dgvDanni.Columns[j].HeaderText, maxLen[j], HorizontalAlignment.Center) + "|";
                }
                string spLiniq = "";
                // The dash line is exactly as long as the header row, pipes included.
                for (int i = 0; i < zaglavenRed.Length; i++)
                {
                    spLiniq += "-";
                }
                sw.WriteLine(zaglavenRed);
                sw.WriteLine(spLiniq);
                for (int i = 0; i < dgvDanni.Rows.Count; i++)
                {
                    string red = "|";
                    string pechatenText;
                    for (int j = 0; j < dgvDanni.Columns.Count; j++)
                    {
                        if (dgvDanni[j, i].Value == null)
                        {
                            pechatenText = "";
                        }
                        else
                        {
                            pechatenText = dgvDanni[j, i].Value.ToString();
                        }
                        // Cell text follows the column's default alignment: any Center variant is
                        // centred, any Right variant right-aligned, everything else left-aligned.
                        switch (dgvDanni.Columns[j].DefaultCellStyle.Alignment)
                        {
                            case DataGridViewContentAlignment.BottomCenter: 
                            case DataGridViewContentAlignment.TopCenter: 
                            case DataGridViewContentAlignment.MiddleCenter:
                                {
                                    red += ObstiFunkcii.PodravnqvaneText(pechatenText, maxLen[j], HorizontalAlignment.Center) + "|";
                                    break;
                                }
                            case DataGridViewContentAlignment.BottomRight: 
                            case DataGridViewContentAlignment.TopRight: 
                            case DataGridViewContentAlignment.MiddleRight:
                                {
                                    red += ObstiFunkcii.PodravnqvaneText(pechatenText, maxLen[j], HorizontalAlignment.Right) + "|";
                                    break;
                                }
                            default:
                                {
                                    red += ObstiFunkcii.PodravnqvaneText(pechatenText, maxLen[j], HorizontalAlignment.Left) + "|";
                                    break;
                                }
                        }
                    }
                    if (imaObstRed && i == dgvDanni.Rows.Count - 1) sw.WriteLine(spLiniq);
                    sw.WriteLine(red);
                }
                sw.WriteLine(spLiniq);
                sw.WriteLine(posledniRedove);
            }
        }



    }
}
