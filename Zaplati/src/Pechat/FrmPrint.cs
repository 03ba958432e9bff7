/*
 * A print-options dialog: the caller builds it with a page count, a caption and whether the
 * condensed option may be offered, shows it, and on OK reads the chosen range, header, footer
 * parts and numbering from the read-only properties. On load the form hides nothing but fills its
 * controls from the nested NastroikiPrint settings and limits the page spinners to 1..pages. The
 * checkbox handlers only switch dependent controls on and off. Pressing Print checks the range,
 * copies the controls into the result fields, writes a filtered copy of the choices back through
 * NastroikiPrint.Zapazvane and closes with OK.
 */
using System;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.Pechat
{
    public partial class FrmPrint : Form
    {
       

        /// <summary>
        /// Total page count from the caller; upper bound for the range and the value of ToPage when
        /// all pages are chosen.
        /// </summary>
        private int pages;

        /// <summary>
        /// Result fields behind the public properties; they hold the constructor defaults until
        /// bPrint_Click runs, so they are only meaningful after DialogResult.OK.
        /// </summary>
        private int iFromPage;
        private int iToPage;
        private string sHeader;
        private string sFooter;
        
        
        private bool bPageNumber;
        private bool bShowDate;
        private int iFirstPageNumber;


        
        public int FromPage
        {
            get
            {
                return iFromPage;
            }
        }
        public int ToPage
        {
            get
            {
                return iToPage;
            }
        }
       
        public string Header
        {
            get
            {
                return sHeader;
            }
        }
        public string Footer
        {
            get
            {
                return sFooter;
            }
        }
        
        public bool PageNumber
        {
            get
            {
                return bPageNumber;
            }
        }
        public int FirstPageNumber
        {
            get
            {
                return iFirstPageNumber;
            }
        }
        public bool ShowDate
        {
            get
            {
                return bShowDate;
            }
        }

        /// <summary>
        /// Reads the checkbox live rather than a cached field; when the constructor was told
        /// condensed is not allowed the box is hidden and unchecked, so this returns false.
        /// </summary>
        public bool kondenziran
        {
            get
            {
                return ckbKondenziran.Checked;
            }
        }



        private NastroikiPrint nastr;

        /// <summary>
        /// Defaults mirror "all pages, no header or footer": for aPages = 12 the range is 1..12
        /// until the user changes it.
        /// </summary>
        public FrmPrint(int aPages,string caption, bool mojeKondenziran)
        {
            InitializeComponent();

            nastr = new NastroikiPrint(); 

            pages = aPages;
            iFromPage = 1;
            iToPage = pages;
            sHeader = "";
            sFooter = "";
           
            bPageNumber = false;
            iFirstPageNumber = 1;

            ckbKondenziran.Visible = mojeKondenziran;
            if (!mojeKondenziran)
                ckbKondenziran.Checked = false;

            this.Text = caption;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void bPrint_Click(object sender, EventArgs e)
        {
            // A reversed range, e.g. from 5 to 3, shows a warning and returns, leaving the dialog
            // open and nothing saved.
            if (rbSelectedPages.Checked && eSelectedPagesFrom.Value > eSelectedPagesTo.Value)
            {
                MessageBox.Show("Началната страница не може да е с по-голям номер от крайната", "Принтиране", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (rbAllPages.Checked)
            {
                iFromPage = 1;
                iToPage = pages;
            }
            else
            {
                iFromPage = (int)eSelectedPagesFrom.Value;
                iToPage = (int)eSelectedPagesTo.Value;
            }

            if (ckbHeader.Checked)
                sHeader = eHeader.Text;
            else
                sHeader = "";

            // With the footer off, page numbering, date and text are cleared but iFirstPageNumber
            // keeps its previous value; with it on, the footer text is returned only when the
            // "other" box is ticked.
            if (ckbFooter.Checked)
            {
                bPageNumber = ckbPageNumber.Checked;
                iFirstPageNumber = (int)eFirstPageNumber.Value;
                bShowDate = ckbData.Checked;
                sFooter = ckbDrugo.Checked ? eFooter.Text : "";
            }
            else
            {
                bPageNumber = false;
                bShowDate = false;
                sFooter = "";
            }

            #region Zapazvane
            // The saved settings are stricter than the returned values: header text is stored only
            // when the header is on, and the footer counts as on only if at least one of
            // numbering, date or text is ticked.
            nastr.bHeader = ckbHeader.Checked;
            nastr.sHeader = nastr.bHeader ? eHeader.Text : "";
            // Example: footer ticked with all three sub-options clear saves bFooter = false, so
            // the next time the dialog opens the footer box starts unchecked.
            nastr.bFooter = ckbFooter.Checked && (ckbPageNumber.Checked || ckbData.Checked || ckbDrugo.Checked);
            nastr.bPageNumber = nastr.bFooter ? ckbPageNumber.Checked : false;
            nastr.iFirstPageNumber = nastr.bFooter ? (int)eFirstPageNumber.Value : 1;
            nastr.bShowDate = nastr.bFooter ? ckbData.Checked : false;
            nastr.bFooterTxt = nastr.bFooter ? ckbDrugo.Checked : false;
            // Footer text is stored even when the "other" box is off, so typed text survives and
            // reappears disabled on the next load.
            nastr.sFooterTxt = eFooter.Text;
            nastr.Zapazvane();
            #endregion

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Nastroiki za zapazvane na poslednia izbor pri pechat
        /// <summary>
        /// Holds the last print choices as plain fields and maps them to string entries in the
        /// "PrintDlgNastroiki" section via the Nastroiki hooks overridden below.
        /// </summary>
        private class NastroikiPrint : Nastroiki
        {
            public bool bHeader;
            public string sHeader;
            public bool bFooter;
            public bool bPageNumber;
            public int iFirstPageNumber;
            public bool bShowDate;
            public bool bFooterTxt;
            public string sFooterTxt;

            internal NastroikiPrint() { }

            /// <summary>
            /// Flags are stored as the strings "true" and "false"; a missing key or any other
            /// string reads as false, and missing text reads as empty.
            /// </summary>
            protected override void ZarediNastroiki()
            { 
                //ako nqma konfiguracionen fail ili nqma zapisani sestoiniq
                if (config == null)
                {
                    bHeader = false;
                    sHeader = "";
                    bFooter = false;
                    bPageNumber = false;
                    iFirstPageNumber = 1;
                    bShowDate = false;
                    bFooterTxt = false;
                    sFooterTxt = "";

                    return;
                }
                

                //bHeader
                if (config.Stoinosti["bHeader"] != null)
                    bHeader = config.Stoinosti["bHeader"].Value == "true" ? true : false;
                else
                    bHeader = false;

                //sHeader
                if (config.Stoinosti["sHeader"] != null)
                    sHeader = config.Stoinosti["sHeader"].Value;
                else
                    sHeader = "";

                //bFooter
                if (config.Stoinosti["bFooter"] != null)
                    bFooter = config.Stoinosti["bFooter"].Value == "true" ? true : false;
                else
                    bFooter = false;

                //bPageNumber
                if (config.Stoinosti["bPageNumber"] != null)
                    bPageNumber = config.Stoinosti["bPageNumber"].Value == "true" ? true : false;
                else
                    bPageNumber = false;

                //iFirstPageNumber
                if (config.Stoinosti["iFirstPageNumber"] == null || !int.TryParse(config.Stoinosti["iFirstPageNumber"].Value, out iFirstPageNumber))
                    iFirstPageNumber = 1;

                //bShowDate
                if (config.Stoinosti["bShowDate"] != null)
                    bShowDate = config.Stoinosti["bShowDate"].Value == "true" ? true : false;
                else
                    bShowDate = false;

                //bFooterTxt
                if (config.Stoinosti["bFooterTxt"] != null)
                    bFooterTxt = config.Stoinosti["bFooterTxt"].Value == "true" ? true : false;
                else
                    bFooterTxt = false;

                //sFooterTxt
                if (config.Stoinosti["sFooterTxt"] != null)
                    sFooterTxt = config.Stoinosti["sFooterTxt"].Value;
                else
                    sFooterTxt = "";
            }

            /// <summary>
            /// Each key is added on first save and updated in place afterwards, so the section
            /// never gets duplicate entries.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                //bHeader
                if (config.Stoinosti["bHeader"] == null)
                    config.Stoinosti.Add("bHeader", bHeader ? "true" : "false");
                else
                    config.Stoinosti["bHeader"].Value = bHeader ? "true" : "false";

                //sHeader
                if (config.Stoinosti["sHeader"] == null)
                    config.Stoinosti.Add("sHeader", sHeader);
                else
                    config.Stoinosti["sHeader"].Value = sHeader;

                //bFooter
                if (config.Stoinosti["bFooter"] == null)
                    config.Stoinosti.Add("bFooter", bFooter ? "true" : "false");
                else
                    config.Stoinosti["bFooter"].Value = bFooter ? "true" : "false";

                //bPageNumber
                if (config.Stoinosti["bPageNumber"] == null)
                    config.Stoinosti.Add("bPageNumber", bPageNumber ? "true" : "false");
                else
                    config.Stoinosti["bPageNumber"].Value = bPageNumber ? "true" : "false";

                //iFirstPageNumber
                if (config.Stoinosti["iFirstPageNumber"] == null)
                    config.Stoinosti.Add("iFirstPageNumber", iFirstPageNumber.ToString());
                else
                    config.Stoinosti["iFirstPageNumber"].Value = iFirstPageNumber.ToString();

                //bShowDate
                if (config.Stoinosti["bShowDate"] == null)
                    config.Stoinosti.Add("bShowDate", bShowDate ? "true" : "false");
                else
                    config.Stoinosti["bShowDate"].Value = bShowDate ? "true" : "false";

                //bFooterTxt
                if (config.Stoinosti["bFooterTxt"] == null)
                    config.Stoinosti.Add("bFooterTxt", bFooterTxt ? "true" : "false");
                else
                    config.Stoinosti["bFooterTxt"].Value = bFooterTxt ? "true" : "false";

                //sFooterTxt
                if (config.Stoinosti["sFooterTxt"] == null)
                    config.Stoinosti.Add("sFooterTxt", sFooterTxt);
                else
                    config.Stoinosti["sFooterTxt"].Value = sFooterTxt;
            }

            /// <summary>
            /// Supplies the section name the base class uses to locate these settings.
            /// </summary>
            protected override void SetSectionName()
            {
                sectionName = "PrintDlgNastroiki";
            }
        }
        #endregion

        private void FrmPrint_Load(object sender, EventArgs e)
        {
            // With no pages there is nothing to print, so the dialog cancels itself before any
            // control is filled.
            if (pages < 1)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }

            #region Zareditane
            // Setting this to true raises rbAllPages_CheckedChanged, which disables the range
            // spinners.
            rbAllPages.Checked = true;

            // Enabled states are assigned directly as well, because the CheckedChanged handlers
            // fire only when the value actually changes and a stored false leaves the boxes at
            // their default.
            ckbHeader.Checked = eHeader.Enabled = nastr.bHeader;
            eHeader.Text = nastr.bHeader ? nastr.sHeader : "";

            ckbFooter.Checked = nastr.bFooter;
            ckbPageNumber.Enabled = ckbData.Enabled = ckbDrugo.Enabled = ckbFooter.Checked;
            // Each sub-option is restored only when the footer was saved as on, matching the
            // filtering in bPrint_Click.
            ckbPageNumber.Checked = nastr.bPageNumber && nastr.bFooter;
            eFirstPageNumber.Enabled = sFirstPageNumber.Enabled = ckbPageNumber.Checked;
            // The stored first page number is used only when numbering is on; otherwise the
            // spinner goes back to 1.
            eFirstPageNumber.Value = ckbPageNumber.Checked ? nastr.iFirstPageNumber : 1;
            ckbData.Checked = nastr.bShowDate && nastr.bFooter;
            ckbDrugo.Checked = nastr.bFooterTxt && nastr.bFooter;
            eFooter.Enabled = ckbDrugo.Checked;
            eFooter.Text = nastr.sFooterTxt;
            #endregion


            // The designer leaves both maximums at 0, so the range must be widened to 1..pages
            // here before Value can be set without going out of range.
            eSelectedPagesFrom.Minimum = 1;
            eSelectedPagesFrom.Maximum = pages;
            eSelectedPagesFrom.Value = 1;
            eSelectedPagesTo.Minimum = 1;
            eSelectedPagesTo.Maximum = pages;
            eSelectedPagesTo.Value = pages;
        }

        /// <summary>
        /// The From/To spinners and their labels are usable only while "selected pages" is chosen.
        /// </summary>
        private void rbAllPages_CheckedChanged(object sender, EventArgs e)
        {
            eSelectedPagesFrom.Enabled = !rbAllPages.Checked;
            eSelectedPagesTo.Enabled = !rbAllPages.Checked;
            sSelectedPagesFrom.Enabled = !rbAllPages.Checked;
            sSelectedPagesTo.Enabled = !rbAllPages.Checked;
        }

        private void ckbHeader_CheckedChanged(object sender, EventArgs e)
        {
            eHeader.Enabled = ckbHeader.Checked;
        }

        /// <summary>
        /// Everything in the footer group is enabled first, then the text box and the first-number
        /// controls are switched off again unless their own box is ticked; the order matters, since
        /// reversing it would leave them enabled.
        /// </summary>
        private void ckbFooter_CheckedChanged(object sender, EventArgs e)
        {
            ckbPageNumber.Enabled = ckbFooter.Checked;
            ckbData.Enabled = ckbFooter.Checked;
            ckbDrugo.Enabled = ckbFooter.Checked;
            eFooter.Enabled = ckbFooter.Checked;
            eFirstPageNumber.Enabled = ckbFooter.Checked;
            sFirstPageNumber.Enabled = ckbFooter.Checked;
            if (!ckbDrugo.Checked)
                eFooter.Enabled = false;
            if (!ckbPageNumber.Checked)
            {
                eFirstPageNumber.Enabled = false;
                sFirstPageNumber.Enabled = false;
            }
        }

        /// <summary>
        /// Ticking numbering enables the first-number spinner and label; the page count itself is
        /// not checked against it.
        /// </summary>
        private void ckbPageNumber_CheckedChanged(object sender, EventArgs e)
        {
            eFirstPageNumber.Enabled = ckbPageNumber.Checked;
            sFirstPageNumber.Enabled = ckbPageNumber.Checked;
        }

        /// <summary>
        /// The free footer text box follows the "other" box only.
        /// </summary>
        private void ckbDrugo_CheckedChanged(object sender, EventArgs e)
        {
            eFooter.Enabled = ckbDrugo.Checked;
        }
    }
}
