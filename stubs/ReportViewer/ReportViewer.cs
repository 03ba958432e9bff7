// Stands in for Microsoft.Reporting.WinForms.ReportViewer: a control that renders its LocalReport
// on RefreshReport, one page per bound item, each text box as a label (named after the text box)
// at its place on the page. The print and export buttons show as the code sets them: print sends
// the pages to a printer, export saves them as PNG images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripButton bPrint = new ToolStripButton("Print");
        private readonly ToolStripButton bExport = new ToolStripButton("Export");
        private readonly ToolStripButton bRefresh = new ToolStripButton("Refresh");
        private readonly Panel pages = new Panel();
        private readonly List<Panel> pagePanels = new List<Panel>();
        private int printedPage;

        public ReportViewer()
        {
            pages.Dock = DockStyle.Fill;
            pages.AutoScroll = true;
            pages.BackColor = SystemColors.AppWorkspace;
            pages.Name = "pages";
            toolStrip.Dock = DockStyle.Top;
            toolStrip.Items.AddRange(new ToolStripItem[] { bRefresh, bPrint, bExport });
            bPrint.Click += delegate { Print(); };
            bExport.Click += delegate { Export(); };
            bRefresh.Click += delegate { RefreshReport(); };
            Controls.Add(pages);
            Controls.Add(toolStrip);
        }

        public LocalReport LocalReport { get { return localReport; } }

        public bool ShowPrintButton { get { return bPrint.Visible; } set { bPrint.Visible = value; } }

        public bool ShowExportButton { get { return bExport.Visible; } set { bExport.Visible = value; } }

        public bool ShowRefreshButton { get { return bRefresh.Visible; } set { bRefresh.Visible = value; } }

        public bool ShowBackButton { get; set; }

        public bool ShowFindControls { get; set; }

        public bool ShowStopButton { get; set; }

        public int DocumentMapWidth { get; set; }

        /// <summary>Renders the report again from its definition and data sources.</summary>
        public void RefreshReport()
        {
            pages.SuspendLayout();
            foreach (Control c in pages.Controls) c.Dispose();
            pages.Controls.Clear();
            pagePanels.Clear();
            try
            {
                RdlcReport report = localReport.Render();
                int y = 10;
                foreach (RdlcPage page in report.Pages)
                {
                    Panel p = new Panel();
                    p.Name = "page" + (pagePanels.Count + 1);
                    p.BackColor = Color.White;
                    p.BorderStyle = BorderStyle.FixedSingle;
                    p.Location = new Point(10, y);
                    p.Size = Size.Ceiling(page.Size);
                    foreach (RdlcBox box in page.Boxes)
                    {
                        Label l = new Label();
                        l.Name = box.Name;
                        l.AutoSize = false;
                        l.UseMnemonic = false;
                        l.Bounds = Rectangle.Round(box.Bounds);
                        l.Text = box.Text;
                        l.Font = new Font("Arial", box.FontSize, box.Bold ? FontStyle.Bold : FontStyle.Regular);
                        if (box.Border) l.BorderStyle = BorderStyle.FixedSingle;
                        l.TextAlign = box.Align == "Right" ? ContentAlignment.TopRight
                            : box.Align == "Center" ? ContentAlignment.TopCenter : ContentAlignment.TopLeft;
                        p.Controls.Add(l);
                    }
                    pages.Controls.Add(p);
                    pagePanels.Add(p);
                    y += p.Height + 10;
                }
            }
            catch (Exception ex)
            {
                Label err = new Label();
                err.Name = "error";
                err.AutoSize = true;
                err.Location = new Point(10, 10);
                err.Text = "An error occurred during local report processing.\n" + ex.Message;
                pages.Controls.Add(err);
            }
            pages.ResumeLayout();
        }

        private void Print()
        {
            if (pagePanels.Count == 0) return;
            using (PrintDocument pd = new PrintDocument())
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = pd;
                dlg.UseEXDialog = true;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                printedPage = 0;
                pd.PrintPage += delegate (object s, PrintPageEventArgs e)
                {
                    using (Bitmap bmp = PageImage(pagePanels[printedPage]))
                        e.Graphics.DrawImage(bmp, e.MarginBounds.Location);
                    e.HasMorePages = ++printedPage < pagePanels.Count;
                };
                pd.Print();
            }
        }

        private void Export()
        {
            if (pagePanels.Count == 0) return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "PNG|*.png";
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                for (int i = 0; i < pagePanels.Count; i++)
                {
                    string file = i == 0 ? dlg.FileName : Path.Combine(Path.GetDirectoryName(dlg.FileName),
                        Path.GetFileNameWithoutExtension(dlg.FileName) + "_" + (i + 1) + Path.GetExtension(dlg.FileName));
                    using (Bitmap bmp = PageImage(pagePanels[i]))
                        bmp.Save(file, ImageFormat.Png);
                }
            }
        }

        private static Bitmap PageImage(Panel page)
        {
            Bitmap bmp = new Bitmap(page.Width, page.Height);
            page.DrawToBitmap(bmp, new Rectangle(0, 0, page.Width, page.Height));
            return bmp;
        }
    }
}
