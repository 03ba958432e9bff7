// Stands in for Microsoft.Reporting.WinForms.ReportViewer: a control that renders its LocalReport
// on RefreshReport, one page per bound item, each text box as a label (named after the text box)
// at its place on the page. The print and export buttons show as the code sets them: print sends
// the pages to a printer, scaled into the paper's margins, export saves them as PNG images; both
// draw the text boxes themselves (Mono's DrawToBitmap leaves a panel's labels out).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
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
        private readonly List<RdlcPage> rendered = new List<RdlcPage>();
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

        /// <summary>
        /// ShowBackButton, ShowFindControls, ShowStopButton and DocumentMapWidth only store their
        /// value here and change nothing on screen, unlike the real viewer, where they show or hide
        /// toolbar parts and size the document map.
        /// </summary>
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
            rendered.Clear();
            try
            {
                // The report is rendered on the calling thread and is finished before
                // RefreshReport returns, while the real viewer processes the report in the
                // background and signals the end with its RenderingComplete event.
                RdlcReport report = localReport.Render();
                int y = 10;
                foreach (RdlcPage page in report.Pages)
                {
                    Panel p = new Panel();
                    p.Name = "page" + (rendered.Count + 1);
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
                    rendered.Add(page);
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
            if (rendered.Count == 0) return;
            using (PrintDocument pd = new PrintDocument())
            using (PrintDialog dlg = new PrintDialog())
            {
                dlg.Document = pd;
                dlg.UseEXDialog = true;
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                printedPage = 0;
                pd.PrintPage += delegate (object s, PrintPageEventArgs e)
                {
                    // Drawn in points: Mono's PostScript graphics misplace and misscale text drawn in
                    // the default hundredths of an inch.
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    Rectangle m = e.MarginBounds;
                    DrawPage(e.Graphics, rendered[printedPage], new RectangleF(m.X * 0.72f, m.Y * 0.72f, m.Width * 0.72f, m.Height * 0.72f));
                    e.HasMorePages = ++printedPage < rendered.Count;
                };
                pd.Print();
            }
        }

        private void Export()
        {
            if (rendered.Count == 0) return;
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "PNG|*.png";
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // One PNG is written per rendered page: the first under the chosen name, later
                // ones with _2, _3 and so on added before the extension. The real viewer instead
                // exports the whole report to formats such as PDF, Excel or Word.
                for (int i = 0; i < rendered.Count; i++)
                {
                    string file = i == 0 ? dlg.FileName : Path.Combine(Path.GetDirectoryName(dlg.FileName),
                        Path.GetFileNameWithoutExtension(dlg.FileName) + "_" + (i + 1) + Path.GetExtension(dlg.FileName));
                    using (Bitmap bmp = PageImage(rendered[i]))
                        bmp.Save(file, ImageFormat.Png);
                }
            }
        }

        private static Bitmap PageImage(RdlcPage page)
        {
            Bitmap bmp = new Bitmap((int)Math.Ceiling(page.Size.Width), (int)Math.Ceiling(page.Size.Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                DrawPage(g, page, new RectangleF(0, 0, bmp.Width, bmp.Height));
            }
            return bmp;
        }

        /// <summary>Draws a page's text boxes as the labels show them, scaled to fit the area.</summary>
        private static void DrawPage(Graphics g, RdlcPage page, RectangleF area)
        {
            float scale = Math.Min(area.Width / page.Size.Width, area.Height / page.Size.Height);
            GraphicsState state = g.Save();
            g.TranslateTransform(area.X, area.Y);
            g.ScaleTransform(scale, scale);
            foreach (RdlcBox box in page.Boxes)
                using (Font font = new Font("Arial", box.FontSize * 96f / 72f, box.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.World))
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = box.Align == "Right" ? StringAlignment.Far
                        : box.Align == "Center" ? StringAlignment.Center : StringAlignment.Near;
                    RectangleF text = box.Bounds;
                    if (box.Border)
                    {
                        g.DrawRectangle(Pens.Black, text.X, text.Y, text.Width, text.Height);
                        text.Inflate(-2, -2);
                    }
                    g.DrawString(box.Text, font, Brushes.Black, text, format);
                }
            g.Restore(state);
        }
    }
}
