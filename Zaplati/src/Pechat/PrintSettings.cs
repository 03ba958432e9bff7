using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace Zaplati.Pechat
{
    /// <summary>
    /// Класс описывает и отслеживает состояние принтера
    /// </summary>
    public class PrintSettings
    {
        // Имя принтера
        private string sPrinterName;
        /// <summary>
        /// The setter also stores the name in the application settings, so every assignment is kept
        /// for later sessions.
        /// </summary>
        public string printerName
        {
            set { sPrinterName = value; ZPGlobal.Global.appSettings.currentPrinter = value; }
            get { return sPrinterName; }
        }

        // Отступы
        private int iLeft;
        /// <summary>
        /// Margins are kept in millimetres. Each setter also writes the value to the user settings.
        /// </summary>
        public int left
        {
            set { iLeft = value; ZPGlobal.Global.usrSettings.pageLeftMargin = value; }
            get { return iLeft; }
        }
        /// <summary>
        /// 3.937 turns millimetres into hundredths of an inch, the unit of PageSettings.Bounds. For
        /// example, 20 mm gives (int)78.74 = 78.
        /// </summary>
        public int inLeft
        {
            get { return (int)(iLeft * 3.937); }
        }

        private int iRight;
        public int right
        {
            set { iRight = value; ZPGlobal.Global.usrSettings.pageRightMargin = value; }
            get { return iRight; }
        }
        public int inRight
        {
            get { return (int)(iRight * 3.937); }
        }

        private int iTop;
        public int top
        {
            set { iTop = value; ZPGlobal.Global.usrSettings.pageTopMargin = value; }
            get { return iTop; }
        }
        public int inTop
        {
            get { return (int)(iTop * 3.937); }
        }

        private int iBottom;
        public int bottom
        {
            set { iBottom = value; ZPGlobal.Global.usrSettings.pageBottomMargin = value; }
            get { return iBottom; }
        }
        public int inBottom
        {
            get { return (int)(iBottom * 3.937); }
        }

        private bool bLandscape;
        public bool landscape
        {
            set { bLandscape = value; ZPGlobal.Global.usrSettings.pageOrientation = value; }
            get { return bLandscape; }
        }

        private Rectangle rectPageBounds;
        public Rectangle PageBounds
        {
            get { return rectPageBounds; }
        }

        private Graphics graphics;
        public int LinesPerPage
        {
            get { return iLinesPerPage; }
        }
        /// <summary>
        /// Starts at 1 so that paging by lines gets a positive limit before CalcLinesPerPage is
        /// called.
        /// </summary>
        private int iLinesPerPage = 1;

        /// <summary>
        /// Holds the start of each page: a line index when paging plain lines, or a character
        /// position when paging rich text.
        /// </summary>
        private List<int> alPages;

        private object pagesLock;

        #region Constructors

        public PrintSettings()
        {
            // Заполняем значениями по умолчанию
            sPrinterName = ZPGlobal.Global.appSettings.currentPrinter;
            iLeft = ZPGlobal.Global.usrSettings.pageLeftMargin;
            iRight = ZPGlobal.Global.usrSettings.pageRightMargin;
            iTop = ZPGlobal.Global.usrSettings.pageTopMargin;
            iBottom = ZPGlobal.Global.usrSettings.pageBottomMargin;
            bLandscape = ZPGlobal.Global.usrSettings.pageOrientation;

            alPages = new List<int>();
            // A single page starting at 0, so CurrentPage answers 1 before any paging has been
            // done.
            alPages.Add(0);

            pagesLock = new object();

            // If the printer is not valid, graphics stays null and every measurement falls back to
            // screen font height.
            if (IsPrinterValid(sPrinterName))
            {
                PrinterSettings prs = new PrinterSettings();
                prs.PrinterName = sPrinterName;
                // The page is the chosen printer's paper; a PageSettings made without printer
                // settings has the default printer's.
                PageSettings ps = new PageSettings(prs);
                ps.Landscape = ZPGlobal.Global.usrSettings.pageOrientation;
                rectPageBounds = ps.Bounds;

                graphics = MeasurementGraphics(prs);
            }
            else
            {
                // Размер А4 по умолчанию
                rectPageBounds = new Rectangle(0, 0, 827, 1169);
            }
        }

        #endregion Constructors

        #region Static methods

        /// <summary>
        /// Проверяет валидность указанного принтера
        /// </summary>
        /// <param name="aPrinterName">Название принтера</param>
        /// <returns>Bool</returns>
        public static bool IsPrinterValid(string aPrinterName)
        {
            // A name that is not installed is not valid. It is not handed to PrinterSettings,
            // which under Mono throws NullReferenceException for a name CUPS does not list.
            bool installed = false;
            foreach (string name in PrinterSettings.InstalledPrinters)
                if (name == aPrinterName)
                    installed = true;
            if (!installed)
                return false;
            PrinterSettings ps = new PrinterSettings();
            ps.PrinterName = aPrinterName;
            if (ps.IsValid)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The printer's measurement graphics. Mono has no CreateMeasurementGraphics (it throws
        /// NotImplementedException); there the graphics is of the kind Mono prints on, libgdiplus'
        /// PostScript graphics (writing nowhere), measuring in hundredths of an inch as it prints.
        /// </summary>
        private static Graphics MeasurementGraphics(PrinterSettings prs)
        {
            try
            {
                return prs.CreateMeasurementGraphics();
            }
            catch (NotImplementedException)
            {
                PrinterResolution res = prs.DefaultPageSettings.PrinterResolution;
                int dpi = res != null && res.X > 0 ? res.X : 300;
                IntPtr g;
                GdipGetPostScriptGraphicsContext("/dev/null", 827, 1169, dpi, dpi, out g);
                return Graphics.FromHdc(g);
            }
        }

        [System.Runtime.InteropServices.DllImport("gdiplus", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern int GdipGetPostScriptGraphicsContext(string file, int width, int height, double dpiX, double dpiY, out IntPtr graphics);

        /// <summary>
        /// Рассчитывает требуемое количество строк на странице
        /// </summary>
        /// <param name="fnt">Шрифт текста</param>
        public void CalcLinesPerPage(Font fnt)
        {
            // Если принтер определен, считаем по нему
            if (graphics != null)
            {
                // Printable height in hundredths of an inch, divided by the line height measured
                // on the printer's graphics.
                iLinesPerPage = (int)((PageBounds.Height - this.inTop - this.inBottom) / fnt.GetHeight(graphics));
            }
            else // Иначе по настройкам страницы в конфигурации
            {
                iLinesPerPage = (int)((PageBounds.Height - this.inTop - this.inBottom) / fnt.GetHeight(100));
            }
        }

        /// <summary>
        /// Рассчитывает требуемое количество строк на странице по умолчанию
        /// </summary>
        public static int CalcDefLinesPerPage()
        {
            // Шрифт текста, с которым будет работать форма
            Font fnt = new Font(ZPGlobal.Global.usrSettings.docFont, ZPGlobal.Global.usrSettings.docFontSize);
            Rectangle r = new Rectangle(0, 0, 827, 1169); // размер А4 по умолчанию
            int pTop = (int)(ZPGlobal.Global.usrSettings.pageTopMargin * 3.937); // отступ сверху по умолчанию
            int pBottom = (int)(ZPGlobal.Global.usrSettings.pageBottomMargin * 3.937); // отступ снизу по умолчанию

            // Определяем возможности печати принтера
            string printer = ZPGlobal.Global.appSettings.currentPrinter;
            if (IsPrinterValid(printer))
            {
                PrinterSettings prs = new PrinterSettings();
                prs.PrinterName = printer;
                // The chosen printer's paper, as in the constructor.
                PageSettings ps = new PageSettings(prs);
                ps.Landscape = ZPGlobal.Global.usrSettings.pageOrientation;
                r = ps.Bounds;
                Graphics gr = MeasurementGraphics(prs);                
                return (int)((r.Height - pTop - pBottom) / fnt.GetHeight(gr));
            }
            else
            {
                r = new Rectangle(0, 0, 827, 1169);
                // In landscape the page height is the short A4 side (827), so the rectangle's
                // Width is taken here.
                int height = ZPGlobal.Global.usrSettings.pageOrientation ? r.Width : r.Height;
                return (int)((height - pTop - pBottom) / fnt.GetHeight(100));
            }
        }

        /// <summary>
        /// Рассчитывает ширину страницы в точках при указанном разрешении
        /// </summary>
        public static int CalcDefPageWidth(float dpi)
        {
            string printer = ZPGlobal.Global.appSettings.currentPrinter;
            if (IsPrinterValid(printer))
            {
                PrinterSettings prs = new PrinterSettings();
                prs.PrinterName = printer;
                // The chosen printer's paper, as in the constructor.
                PageSettings ps = new PageSettings(prs);
                ps.Landscape = ZPGlobal.Global.usrSettings.pageOrientation;
                // Bounds are in hundredths of an inch, so width / 100 * dpi gives dots. For
                // example, 827 at 600 dpi gives 4962.
                return (int)((float)ps.Bounds.Width / 100.0f * dpi);
            }
            else
            {
                Rectangle r = new Rectangle(0, 0, 827, 1169); // размер А4 по умолчанию
                int width = ZPGlobal.Global.usrSettings.pageOrientation ? r.Height : r.Width;
                return (int)((float)width / 100.0f * dpi);
            }
        }

        public static int CalcDefCharsPerLine()
        {
            string printer = ZPGlobal.Global.appSettings.currentPrinter;

            // With no valid printer, PrinterSettings keeps its default printer and measures on
            // that.
            PrinterSettings ps = new PrinterSettings();
            if (IsPrinterValid(printer))
                ps.PrinterName = printer;
            Graphics g = MeasurementGraphics(ps);
            g.PageUnit = GraphicsUnit.Pixel;
            float width = g.MeasureString("M", new Font(ZPGlobal.Global.usrSettings.docFont, ZPGlobal.Global.usrSettings.docFontSize, GraphicsUnit.Inch)).Width;
            // The glyph width is rounded up to whole hundreds of pixels, so the character count is
            // an estimate.
            width = (float)Math.Ceiling(width / 100.0f);
            int pageWidth = CalcDefPageWidth(g.DpiX);

            return (int)Math.Ceiling(pageWidth / width);
        }

        #endregion

        /// <summary>
        /// Заполняет список переносов страниц
        /// </summary>
        private void FillPagesArray(string[] lines)
        {
            alPages = new List<int>();
            alPages.Add(0);
            int currLine = 0;
            int iPerPage = 0;
            while (currLine < lines.Length)
            {
                // A line holding a form feed ends its page, and the next page starts on the
                // following line.
                if (lines[currLine].Contains("\f"))
                {
                    alPages.Add(currLine + 1);
                    // The increment below brings this to 0: no line of the new page is counted yet.
                    iPerPage = -1;
                }
                else if (iPerPage >= this.iLinesPerPage)
                {
                    alPages.Add(currLine);
                    iPerPage = 0;
                }
                currLine++;
                iPerPage++;
            }
            // A form feed on the last line adds a page start past the end. It is removed so that
            // no empty page is counted.
            if (alPages.Count > 1 && alPages[alPages.Count - 1] > (lines.Length - 1))
            {
                alPages.RemoveAt(alPages.Count - 1);
            }
        }

        /// <summary>
        /// Заполняет список переносов страниц
        /// </summary>
        private void FillPagesArray(IntPtr rtbHandle, string text)
        {
            // The lock keeps concurrent repaginations from swapping the list while it is being
            // rebuilt.
            lock (pagesLock)
            {
                alPages = new List<int>();
                int charsFormatted = 0;
                Rectangle pageBounds = new Rectangle(0, 0, 827, 1169);

                string printer = sPrinterName;
                if (IsPrinterValid(printer))
                {
                    PrinterSettings prset = new PrinterSettings();
                    prset.PrinterName = printer;
                    // .NET Framework makes a new copy on each read of DefaultPageSettings, so one
                    // copy is set and used.
                    PageSettings ps = prset.DefaultPageSettings;
                    ps.Landscape = this.bLandscape;
                    pageBounds = ps.Bounds;
                    // Right and Bottom are set as absolute coordinates, not margin widths. So
                    // prnBounds below is the printable area, for example 827 - 78 - 78 = 671 wide
                    // on portrait A4.
                    ps.Margins = new Margins(this.inLeft, pageBounds.Width - this.inRight,
                        this.inTop, pageBounds.Height - this.inBottom);
                    Rectangle prnBounds = new Rectangle(ps.Margins.Left,
                        ps.Margins.Top,
                        ps.Margins.Right - ps.Margins.Left,
                        ps.Margins.Bottom - ps.Margins.Top);
                    Graphics gr = MeasurementGraphics(prset);
                    // The device context must stay held until FormatRangeDone has run, and is
                    // released only after it.
                    IntPtr grDC = gr.GetHdc();

                    while (charsFormatted < text.Length)
                    {
                        // Each page start is recorded before formatting. FormatRange returns the
                        // position where the next page begins.
                        alPages.Add(charsFormatted);
                        charsFormatted = Win32GDI.FormatRange(rtbHandle, text, true,
                            grDC, ps.Bounds, prnBounds, charsFormatted, text.Length);
                        // When formatting makes no progress the loop stops, so it cannot spin
                        // forever on text that will not fit.
                        if (charsFormatted == alPages[alPages.Count - 1])
                            break;
                    }
                    // An empty text is one page, as without a printer.
                    if (alPages.Count == 0)
                        alPages.Add(0);
                    Win32GDI.FormatRangeDone(rtbHandle);
                    gr.ReleaseHdc(grDC);
                }
                else
                {
                    pageBounds = new Rectangle(0, 0, 827, 1169);
                    // Without a printer the text is one page, as before any paging.
                    alPages.Add(0);
                }
            } // lock
        }

        /// <summary>
        /// Определяет номер текущей страницы
        /// </summary>
        public int CurrentPage(int currentLine)
        {
            if (alPages == null)
                return 1;
            if (alPages.Count == 1)
                return 1;
            // Binary search over page start lines. currentLine is 1-based and the starts are
            // 0-based, hence currentLine - 1.
            int imin = 0, imax = alPages.Count, i = 0;
            i = (imax) / 2;
            while (i != imin)
            {
                if (currentLine - 1 > alPages[i])
                {
                    imin = i;
                    i = imin + (imax - imin) / 2;
                }
                else if (currentLine - 1 < alPages[i])
                {
                    imax = i;
                    i = imin + (imax - imin) / 2;
                }
                else
                {
                    break;
                }
            }
            // Page numbers returned are 1-based.
            return i + 1;
        }

        /// <summary>
        /// Определяет номер текущей страницы, зная начало выделяемого текста
        /// </summary>
        public int CurrentPageFromCharPos(int charPos)
        {
            if (charPos < 0)
                return 1;
            // Any position at or past the last page start belongs to the last page.
            if (charPos >= alPages[alPages.Count - 1])
                return alPages.Count;
            int idx = 0, step = alPages.Count / 2;
            while (true)
            {
                if (charPos >= alPages[idx])
                {
                    if (idx == alPages.Count - 1)
                        return idx + 1;
                    else if (charPos < alPages[idx + 1])
                        return idx + 1;
                }
                if (charPos >= alPages[idx + 1])
                    idx += step / 2;
                if (charPos < alPages[idx])
                    idx -= step / 2;
                // The step never drops below 2, so each move is at least one page and the search
                // keeps moving.
                if (step < 3)
                    step = 2;
                else
                    step /= 2;
            }
        }

        /// <summary>
        /// Определяет количество страниц
        /// </summary>
        public int PagesCount(string[] lines)
        {
            FillPagesArray(lines);
            return alPages.Count;
        }

        /// <summary>
        /// Определяет количество страниц
        /// </summary>
        public int PagesCount(IntPtr rtbHandle, string text)
        {
            FillPagesArray(rtbHandle, text);
            return alPages.Count;
        }

        /// <summary>
        /// The list is rebuilt by each PagesCount call, so a reference kept from an earlier call
        /// will not show later changes.
        /// </summary>
        public List<int> pages
        {
            get { return alPages; }
        }
    }
}
