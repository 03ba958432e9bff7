using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zaplati.Pechat
{
    partial class FrmDocument
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripStatusLabel tslMarkerPos;
        private System.Windows.Forms.ToolStripMenuItem tsmCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmCut;
        private System.Windows.Forms.ToolStripMenuItem tsmPaste;
        private System.Windows.Forms.ToolStripMenuItem tsmIzborPole;
        private System.Windows.Forms.ToolStripMenuItem tsmUndo;
        private System.Windows.Forms.ToolStripMenuItem tsmDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmRedo;
        private System.Windows.Forms.ToolStripMenuItem tsmSelectAll;
        protected System.Windows.Forms.ContextMenuStrip menuPopUp;
        protected RichTextBox eDocument;
        protected ToolStrip DocToolStrip;
        protected ToolStripButton tsbSaveAs;
        protected ToolStripButton tsbPrint;
        protected ToolStripComboBox tscbShrift;
        protected ToolStripComboBox tscbShriftRazmer;
        protected ToolStripStatusLabel ssEncoding;
        protected ToolStripStatusLabel ssCaretPosition;
        protected ToolStripStatusLabel ssLinesCount;
        protected ToolStripButton tsbPrintPreview;
        protected ToolStripButton tsbPageSettings;
        protected ToolStripStatusLabel ssPagesCount;
        protected ToolStripStatusLabel ssCurrentPage;
        protected StatusStrip statusStrip;
        protected SaveFileDialog SaveFileDlg;
        private ToolStripButton tsbExpExcel;
        protected ToolStripMenuItem tsmDopPole;
        protected ToolStripMenuItem tsmPredpriqtie;
        protected ToolStripMenuItem tsmBulstat;
        protected ToolStripMenuItem tsmAdresReg;
        protected ToolStripMenuItem tsmDnes;
        private ToolStripMenuItem tsmDl;
        protected ToolStripMenuItem tsmDl1;
        protected ToolStripMenuItem tsmDl1Ime;
        protected ToolStripMenuItem tsmDl2;
        protected ToolStripMenuItem tsmDl2Ime;
        protected ToolStripMenuItem tsmDl3;
        protected ToolStripMenuItem tsmDl3Ime;
        protected ToolStripMenuItem tsmDl4;
        protected ToolStripMenuItem tsmDl4Ime;
        protected ToolStripButton tsbSave;
        private ToolStripTextBox tseFind;
        private ToolStripButton tsbFind;
        private ToolStripMenuItem tsmNovaStranica;
        private ToolStripMenuItem tsmZapOtp;
        protected ToolStripMenuItem tsmPeriodOt;
        protected ToolStripMenuItem tsmPeriodDo;
        protected ToolStripMenuItem tsmZamestvast;
        private ToolStripMenuItem tsmDni;
        protected ToolStripMenuItem tsmDniObsto;
        protected ToolStripMenuItem tsmDniTekG;
        protected ToolStripMenuItem tsmDniPOMG1;
        protected ToolStripMenuItem tsmDniPOMG2;
        protected ToolStripMenuItem tsmDniPOMG3;
        private ToolStripMenuItem tsmGodini;
        protected ToolStripMenuItem tsmTekG;
        protected ToolStripMenuItem tsmMG1;
        protected ToolStripMenuItem tsmMG2;
        protected ToolStripMenuItem tsmMG3;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem tsmObstaZapoved;
        private ToolStripMenuItem tsmPoKod;
        protected ToolStripComboBox tscbKodove;
        protected ToolStripMenuItem tsmKodDanni;
        private ToolStrip tsFormat;
        protected ToolStripButton tsbBold;
        protected ToolStripButton tsbItalic;
        private ToolStripButton tsbUnderline;
        private ToolStripButton tsbAlignLeft;
        private ToolStripButton tsbAlignCenter;
        private ToolStripButton tsbAlignRight;
        private ColorDialog dlgColor;
        private ToolStripButton tsbColor;
        protected ToolStripMenuItem tsmRabMesec;

        protected System.Drawing.Font fnt;
        protected System.Text.Encoding enc;
        protected bool docChanged;
        protected static System.Drawing.Text.InstalledFontCollection installedFonts = new System.Drawing.Text.InstalledFontCollection();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripLabel toolStripLabel1;
            System.Windows.Forms.ToolStripLabel toolStripLabel2;
            System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
            System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
            System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
            System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
            System.Windows.Forms.ToolStripLabel toolStripLabel3;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
            System.Windows.Forms.ToolStripSeparator tsmIPSeparator;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
            System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDocument));
            this.menuPopUp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNovaStranica = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmIzborPole = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDopPole = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPredpriqtie = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBulstat = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAdresReg = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDnes = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRabMesec = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl1Ime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl2Ime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl3Ime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl4 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDl4Ime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmZapOtp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPeriodOt = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPeriodDo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDni = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDniObsto = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDniTekG = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDniPOMG1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDniPOMG2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDniPOMG3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGodini = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTekG = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMG1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMG2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMG3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmZamestvast = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmObstaZapoved = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPoKod = new System.Windows.Forms.ToolStripMenuItem();
            this.tscbKodove = new System.Windows.Forms.ToolStripComboBox();
            this.tsmKodDanni = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tslMarkerPos = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssCaretPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssLinesCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssCurrentPage = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssPagesCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssEncoding = new System.Windows.Forms.ToolStripStatusLabel();
            this.DocToolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.tsbPageSettings = new System.Windows.Forms.ToolStripButton();
            this.tscbShrift = new System.Windows.Forms.ToolStripComboBox();
            this.tscbShriftRazmer = new System.Windows.Forms.ToolStripComboBox();
            this.tsbExpExcel = new System.Windows.Forms.ToolStripButton();
            this.tseFind = new System.Windows.Forms.ToolStripTextBox();
            this.tsbFind = new System.Windows.Forms.ToolStripButton();
            this.SaveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.eDocument = new System.Windows.Forms.RichTextBox();
            this.tsFormat = new System.Windows.Forms.ToolStrip();
            this.tsbBold = new System.Windows.Forms.ToolStripButton();
            this.tsbItalic = new System.Windows.Forms.ToolStripButton();
            this.tsbUnderline = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignCenter = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignRight = new System.Windows.Forms.ToolStripButton();
            this.tsbColor = new System.Windows.Forms.ToolStripButton();
            this.dlgColor = new System.Windows.Forms.ColorDialog();
            toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            tsmIPSeparator = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPopUp.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.DocToolStrip.SuspendLayout();
            this.tsFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripLabel1
            // 
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Size = new System.Drawing.Size(47, 33);
            toolStripLabel1.Text = "Размер";
            // 
            // toolStripLabel2
            // 
            toolStripLabel2.Name = "toolStripLabel2";
            toolStripLabel2.Size = new System.Drawing.Size(46, 33);
            toolStripLabel2.Text = "Шрифт";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(63, 17);
            toolStripStatusLabel1.Text = "Кодиране:";
            // 
            // toolStripStatusLabel2
            // 
            toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            toolStripStatusLabel2.Size = new System.Drawing.Size(79, 17);
            toolStripStatusLabel2.Text = "Брой редове:";
            // 
            // toolStripStatusLabel3
            // 
            toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            toolStripStatusLabel3.Size = new System.Drawing.Size(64, 17);
            toolStripStatusLabel3.Text = "Страници:";
            // 
            // toolStripStatusLabel4
            // 
            toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            toolStripStatusLabel4.Size = new System.Drawing.Size(12, 17);
            toolStripStatusLabel4.Text = "/";
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(6, 36);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 36);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new System.Drawing.Size(6, 36);
            // 
            // toolStripLabel3
            // 
            toolStripLabel3.Name = "toolStripLabel3";
            toolStripLabel3.Size = new System.Drawing.Size(51, 33);
            toolStripLabel3.Text = "Намери";
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new System.Drawing.Size(183, 6);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(183, 6);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(183, 6);
            // 
            // tsmIPSeparator
            // 
            tsmIPSeparator.Name = "tsmIPSeparator";
            tsmIPSeparator.Size = new System.Drawing.Size(183, 6);
            tsmIPSeparator.Visible = false;
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new System.Drawing.Size(6, 36);
            // 
            // toolStripSeparator9
            // 
            toolStripSeparator9.Name = "toolStripSeparator9";
            toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // menuPopUp
            // 
            this.menuPopUp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmUndo,
            this.tsmRedo,
            toolStripSeparator3,
            this.tsmCut,
            this.tsmCopy,
            this.tsmPaste,
            this.tsmDelete,
            toolStripSeparator4,
            this.tsmSelectAll,
            tsmIPSeparator,
            this.tsmNovaStranica,
            toolStripSeparator7,
            this.tsmIzborPole,
            this.tsmDopPole,
            this.tsmZapOtp});
            this.menuPopUp.Name = "menuPopUp";
            this.menuPopUp.Size = new System.Drawing.Size(187, 292);
            this.menuPopUp.Opening += new System.ComponentModel.CancelEventHandler(this.menuPopUp_Opening);
            // 
            // tsmUndo
            // 
            this.tsmUndo.Name = "tsmUndo";
            this.tsmUndo.Size = new System.Drawing.Size(186, 22);
            this.tsmUndo.Text = "Undo";
            this.tsmUndo.Click += new System.EventHandler(this.smUndo_Click);
            // 
            // tsmRedo
            // 
            this.tsmRedo.Name = "tsmRedo";
            this.tsmRedo.Size = new System.Drawing.Size(186, 22);
            this.tsmRedo.Text = "Redo";
            this.tsmRedo.Click += new System.EventHandler(this.tsmRedo_Click);
            // 
            // tsmCut
            // 
            this.tsmCut.Name = "tsmCut";
            this.tsmCut.Size = new System.Drawing.Size(186, 22);
            this.tsmCut.Text = "Cut";
            this.tsmCut.Click += new System.EventHandler(this.tsmCut_Click);
            // 
            // tsmCopy
            // 
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Size = new System.Drawing.Size(186, 22);
            this.tsmCopy.Text = "Copy";
            this.tsmCopy.Click += new System.EventHandler(this.tsmCopy_Click);
            // 
            // tsmPaste
            // 
            this.tsmPaste.Name = "tsmPaste";
            this.tsmPaste.Size = new System.Drawing.Size(186, 22);
            this.tsmPaste.Text = "Paste";
            this.tsmPaste.Click += new System.EventHandler(this.tsmPaste_Click);
            // 
            // tsmDelete
            // 
            this.tsmDelete.Name = "tsmDelete";
            this.tsmDelete.Size = new System.Drawing.Size(186, 22);
            this.tsmDelete.Text = "Delete";
            this.tsmDelete.Click += new System.EventHandler(this.tsmDelete_Click);
            // 
            // tsmSelectAll
            // 
            this.tsmSelectAll.Name = "tsmSelectAll";
            this.tsmSelectAll.Size = new System.Drawing.Size(186, 22);
            this.tsmSelectAll.Text = "Select All";
            this.tsmSelectAll.Click += new System.EventHandler(this.tsmSelectAll_Click);
            // 
            // tsmNovaStranica
            // 
            this.tsmNovaStranica.Name = "tsmNovaStranica";
            this.tsmNovaStranica.Size = new System.Drawing.Size(186, 22);
            this.tsmNovaStranica.Text = "Нова страница";
            this.tsmNovaStranica.Click += new System.EventHandler(this.tsmNovaStranica_Click);
            // 
            // tsmIzborPole
            // 
            this.tsmIzborPole.Name = "tsmIzborPole";
            this.tsmIzborPole.Size = new System.Drawing.Size(186, 22);
            this.tsmIzborPole.Text = "Избор на поле";
            this.tsmIzborPole.Visible = false;
            this.tsmIzborPole.Click += new System.EventHandler(this.tsmIzborPole_Click);
            // 
            // tsmDopPole
            // 
            this.tsmDopPole.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPredpriqtie,
            this.tsmBulstat,
            this.tsmAdresReg,
            this.tsmDnes,
            this.tsmRabMesec,
            this.tsmDl});
            this.tsmDopPole.Name = "tsmDopPole";
            this.tsmDopPole.Size = new System.Drawing.Size(186, 22);
            this.tsmDopPole.Text = "Допълнително поле";
            this.tsmDopPole.Visible = false;
            // 
            // tsmPredpriqtie
            // 
            this.tsmPredpriqtie.Name = "tsmPredpriqtie";
            this.tsmPredpriqtie.Size = new System.Drawing.Size(196, 22);
            this.tsmPredpriqtie.Text = "Предприятие";
            // 
            // tsmBulstat
            // 
            this.tsmBulstat.Name = "tsmBulstat";
            this.tsmBulstat.Size = new System.Drawing.Size(196, 22);
            this.tsmBulstat.Text = "Булстат";
            // 
            // tsmAdresReg
            // 
            this.tsmAdresReg.Name = "tsmAdresReg";
            this.tsmAdresReg.Size = new System.Drawing.Size(196, 22);
            this.tsmAdresReg.Text = "Адрес по регистрация";
            // 
            // tsmDnes
            // 
            this.tsmDnes.Name = "tsmDnes";
            this.tsmDnes.Size = new System.Drawing.Size(196, 22);
            this.tsmDnes.Text = "Днешна дата";
            // 
            // tsmRabMesec
            // 
            this.tsmRabMesec.Name = "tsmRabMesec";
            this.tsmRabMesec.Size = new System.Drawing.Size(196, 22);
            this.tsmRabMesec.Text = "Работен месец";
            // 
            // tsmDl
            // 
            this.tsmDl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDl1,
            this.tsmDl1Ime,
            this.tsmDl2,
            this.tsmDl2Ime,
            this.tsmDl3,
            this.tsmDl3Ime,
            this.tsmDl4,
            this.tsmDl4Ime});
            this.tsmDl.Name = "tsmDl";
            this.tsmDl.Size = new System.Drawing.Size(196, 22);
            this.tsmDl.Text = "Длъжностни лица";
            // 
            // tsmDl1
            // 
            this.tsmDl1.Name = "tsmDl1";
            this.tsmDl1.Size = new System.Drawing.Size(172, 22);
            this.tsmDl1.Text = "Длъжност 1";
            // 
            // tsmDl1Ime
            // 
            this.tsmDl1Ime.Name = "tsmDl1Ime";
            this.tsmDl1Ime.Size = new System.Drawing.Size(172, 22);
            this.tsmDl1Ime.Text = "Длъжност 1 - име";
            // 
            // tsmDl2
            // 
            this.tsmDl2.Name = "tsmDl2";
            this.tsmDl2.Size = new System.Drawing.Size(172, 22);
            this.tsmDl2.Text = "Длъжност 2";
            // 
            // tsmDl2Ime
            // 
            this.tsmDl2Ime.Name = "tsmDl2Ime";
            this.tsmDl2Ime.Size = new System.Drawing.Size(172, 22);
            this.tsmDl2Ime.Text = "Длъжност 2 - име";
            // 
            // tsmDl3
            // 
            this.tsmDl3.Name = "tsmDl3";
            this.tsmDl3.Size = new System.Drawing.Size(172, 22);
            this.tsmDl3.Text = "Длъжност 3";
            // 
            // tsmDl3Ime
            // 
            this.tsmDl3Ime.Name = "tsmDl3Ime";
            this.tsmDl3Ime.Size = new System.Drawing.Size(172, 22);
            this.tsmDl3Ime.Text = "Длъжност 3 - име";
            // 
            // tsmDl4
            // 
            this.tsmDl4.Name = "tsmDl4";
            this.tsmDl4.Size = new System.Drawing.Size(172, 22);
            this.tsmDl4.Text = "Длъжност 4";
            // 
            // tsmDl4Ime
            // 
            this.tsmDl4Ime.Name = "tsmDl4Ime";
            this.tsmDl4Ime.Size = new System.Drawing.Size(172, 22);
            this.tsmDl4Ime.Text = "Длъжност 4 - име";
            // 
            // tsmZapOtp
            // 
            this.tsmZapOtp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPeriodOt,
            this.tsmPeriodDo,
            this.tsmDni,
            this.tsmGodini,
            this.tsmZamestvast,
            this.toolStripSeparator8,
            this.tsmObstaZapoved});
            this.tsmZapOtp.Name = "tsmZapOtp";
            this.tsmZapOtp.Size = new System.Drawing.Size(186, 22);
            this.tsmZapOtp.Text = "Заповед отпуски";
            this.tsmZapOtp.Visible = false;
            // 
            // tsmPeriodOt
            // 
            this.tsmPeriodOt.Name = "tsmPeriodOt";
            this.tsmPeriodOt.Size = new System.Drawing.Size(167, 22);
            this.tsmPeriodOt.Text = "Период - от";
            // 
            // tsmPeriodDo
            // 
            this.tsmPeriodDo.Name = "tsmPeriodDo";
            this.tsmPeriodDo.Size = new System.Drawing.Size(167, 22);
            this.tsmPeriodDo.Text = "Период - до";
            // 
            // tsmDni
            // 
            this.tsmDni.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDniObsto,
            this.tsmDniTekG,
            this.tsmDniPOMG1,
            this.tsmDniPOMG2,
            this.tsmDniPOMG3});
            this.tsmDni.Name = "tsmDni";
            this.tsmDni.Size = new System.Drawing.Size(167, 22);
            this.tsmDni.Text = "Дни";
            // 
            // tsmDniObsto
            // 
            this.tsmDniObsto.Name = "tsmDniObsto";
            this.tsmDniObsto.Size = new System.Drawing.Size(168, 22);
            this.tsmDniObsto.Text = "Дни - общо";
            // 
            // tsmDniTekG
            // 
            this.tsmDniTekG.Name = "tsmDniTekG";
            this.tsmDniTekG.Size = new System.Drawing.Size(168, 22);
            this.tsmDniTekG.Text = "Дни - тек. година";
            // 
            // tsmDniPOMG1
            // 
            this.tsmDniPOMG1.Name = "tsmDniPOMG1";
            this.tsmDniPOMG1.Size = new System.Drawing.Size(168, 22);
            this.tsmDniPOMG1.Text = "Дни - ПОМГ1";
            // 
            // tsmDniPOMG2
            // 
            this.tsmDniPOMG2.Name = "tsmDniPOMG2";
            this.tsmDniPOMG2.Size = new System.Drawing.Size(168, 22);
            this.tsmDniPOMG2.Text = "Дни - ПОМГ2";
            // 
            // tsmDniPOMG3
            // 
            this.tsmDniPOMG3.Name = "tsmDniPOMG3";
            this.tsmDniPOMG3.Size = new System.Drawing.Size(168, 22);
            this.tsmDniPOMG3.Text = "Дни - ПОМГ3";
            // 
            // tsmGodini
            // 
            this.tsmGodini.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmTekG,
            this.tsmMG1,
            this.tsmMG2,
            this.tsmMG3});
            this.tsmGodini.Name = "tsmGodini";
            this.tsmGodini.Size = new System.Drawing.Size(167, 22);
            this.tsmGodini.Text = "Години";
            // 
            // tsmTekG
            // 
            this.tsmTekG.Name = "tsmTekG";
            this.tsmTekG.Size = new System.Drawing.Size(152, 22);
            this.tsmTekG.Text = "Тек. година";
            // 
            // tsmMG1
            // 
            this.tsmMG1.Name = "tsmMG1";
            this.tsmMG1.Size = new System.Drawing.Size(152, 22);
            this.tsmMG1.Text = "Мин. година 1";
            // 
            // tsmMG2
            // 
            this.tsmMG2.Name = "tsmMG2";
            this.tsmMG2.Size = new System.Drawing.Size(152, 22);
            this.tsmMG2.Text = "Мин. година 2";
            // 
            // tsmMG3
            // 
            this.tsmMG3.Name = "tsmMG3";
            this.tsmMG3.Size = new System.Drawing.Size(152, 22);
            this.tsmMG3.Text = "Мин. година 3";
            // 
            // tsmZamestvast
            // 
            this.tsmZamestvast.Name = "tsmZamestvast";
            this.tsmZamestvast.Size = new System.Drawing.Size(167, 22);
            this.tsmZamestvast.Text = "Заместващ";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(164, 6);
            // 
            // tsmObstaZapoved
            // 
            this.tsmObstaZapoved.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPoKod,
            this.tsmKodDanni});
            this.tsmObstaZapoved.Name = "tsmObstaZapoved";
            this.tsmObstaZapoved.Size = new System.Drawing.Size(167, 22);
            this.tsmObstaZapoved.Text = "За обща заповед";
            // 
            // tsmPoKod
            // 
            this.tsmPoKod.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscbKodove});
            this.tsmPoKod.Name = "tsmPoKod";
            this.tsmPoKod.Size = new System.Drawing.Size(145, 22);
            this.tsmPoKod.Text = "По код";
            // 
            // tscbKodove
            // 
            this.tscbKodove.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tscbKodove.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.tscbKodove.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbKodove.DropDownWidth = 200;
            this.tscbKodove.Name = "tscbKodove";
            this.tscbKodove.Size = new System.Drawing.Size(121, 23);
            // 
            // tsmKodDanni
            // 
            this.tsmKodDanni.Name = "tsmKodDanni";
            this.tsmKodDanni.Size = new System.Drawing.Size(145, 22);
            this.tsmKodDanni.Text = "Данни за код";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslMarkerPos,
            this.ssCaretPosition,
            toolStripStatusLabel2,
            this.ssLinesCount,
            toolStripStatusLabel3,
            this.ssCurrentPage,
            toolStripStatusLabel4,
            this.ssPagesCount,
            toolStripStatusLabel1,
            this.ssEncoding});
            this.statusStrip.Location = new System.Drawing.Point(0, 399);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(722, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            // 
            // tslMarkerPos
            // 
            this.tslMarkerPos.Name = "tslMarkerPos";
            this.tslMarkerPos.Size = new System.Drawing.Size(0, 17);
            // 
            // ssCaretPosition
            // 
            this.ssCaretPosition.AutoSize = false;
            this.ssCaretPosition.Name = "ssCaretPosition";
            this.ssCaretPosition.Size = new System.Drawing.Size(80, 17);
            this.ssCaretPosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ssLinesCount
            // 
            this.ssLinesCount.AutoSize = false;
            this.ssLinesCount.Name = "ssLinesCount";
            this.ssLinesCount.Size = new System.Drawing.Size(50, 17);
            this.ssLinesCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ssCurrentPage
            // 
            this.ssCurrentPage.AutoSize = false;
            this.ssCurrentPage.Name = "ssCurrentPage";
            this.ssCurrentPage.Size = new System.Drawing.Size(40, 17);
            this.ssCurrentPage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ssPagesCount
            // 
            this.ssPagesCount.AutoSize = false;
            this.ssPagesCount.Name = "ssPagesCount";
            this.ssPagesCount.Size = new System.Drawing.Size(70, 17);
            this.ssPagesCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ssEncoding
            // 
            this.ssEncoding.AutoSize = false;
            this.ssEncoding.Name = "ssEncoding";
            this.ssEncoding.Size = new System.Drawing.Size(100, 17);
            this.ssEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DocToolStrip
            // 
            this.DocToolStrip.CanOverflow = false;
            this.DocToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.DocToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbSave,
            this.tsbSaveAs,
            toolStripSeparator2,
            this.tsbPrint,
            this.tsbPrintPreview,
            this.tsbPageSettings,
            toolStripSeparator1,
            toolStripLabel2,
            this.tscbShrift,
            toolStripLabel1,
            this.tscbShriftRazmer,
            toolStripSeparator5,
            this.tsbExpExcel,
            toolStripSeparator6,
            toolStripLabel3,
            this.tseFind,
            this.tsbFind});
            this.DocToolStrip.Location = new System.Drawing.Point(0, 0);
            this.DocToolStrip.Name = "DocToolStrip";
            this.DocToolStrip.Size = new System.Drawing.Size(722, 36);
            this.DocToolStrip.Stretch = true;
            this.DocToolStrip.TabIndex = 2;
            // 
            // tsbSave
            // 
            this.tsbSave.AutoSize = false;
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = global::Pechat.Properties.Resources.saveHS;
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(33, 33);
            this.tsbSave.Text = "Запази";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbSaveAs
            // 
            this.tsbSaveAs.AutoSize = false;
            this.tsbSaveAs.Image = global::Pechat.Properties.Resources.SaveAllHS;
            this.tsbSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveAs.Name = "tsbSaveAs";
            this.tsbSaveAs.Size = new System.Drawing.Size(33, 33);
            this.tsbSaveAs.ToolTipText = "Запази като";
            this.tsbSaveAs.Click += new System.EventHandler(this.tsbSaveAs_Click);
            // 
            // tsbPrint
            // 
            this.tsbPrint.AutoSize = false;
            this.tsbPrint.Image = global::Pechat.Properties.Resources.PrintHS;
            this.tsbPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new System.Drawing.Size(33, 33);
            this.tsbPrint.ToolTipText = "Принтирай";
            this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // tsbPrintPreview
            // 
            this.tsbPrintPreview.AutoSize = false;
            this.tsbPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrintPreview.Image = global::Pechat.Properties.Resources.PrintPreviewHS;
            this.tsbPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrintPreview.Name = "tsbPrintPreview";
            this.tsbPrintPreview.Size = new System.Drawing.Size(33, 33);
            this.tsbPrintPreview.ToolTipText = "Преглед преди печат";
            this.tsbPrintPreview.Click += new System.EventHandler(this.tsbPrintPreview_Click);
            // 
            // tsbPageSettings
            // 
            this.tsbPageSettings.AutoSize = false;
            this.tsbPageSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPageSettings.Image = global::Pechat.Properties.Resources.PrintSetupHS;
            this.tsbPageSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPageSettings.Name = "tsbPageSettings";
            this.tsbPageSettings.Size = new System.Drawing.Size(33, 33);
            this.tsbPageSettings.ToolTipText = "Настройки принтиране";
            this.tsbPageSettings.Click += new System.EventHandler(this.tsbPrintSettings_Click);
            // 
            // tscbShrift
            // 
            this.tscbShrift.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.tscbShrift.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.tscbShrift.AutoSize = false;
            this.tscbShrift.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbShrift.DropDownWidth = 200;
            this.tscbShrift.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.tscbShrift.Name = "tscbShrift";
            this.tscbShrift.Size = new System.Drawing.Size(121, 23);
            this.tscbShrift.SelectedIndexChanged += new System.EventHandler(this.tscbShrift_SelectedIndexChanged);
            // 
            // tscbShriftRazmer
            // 
            this.tscbShriftRazmer.AutoSize = false;
            this.tscbShriftRazmer.DropDownWidth = 60;
            this.tscbShriftRazmer.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.tscbShriftRazmer.Items.AddRange(new object[] {
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "24",
            "26",
            "28",
            "30",
            "36",
            "42",
            "72"});
            this.tscbShriftRazmer.MaxLength = 2;
            this.tscbShriftRazmer.Name = "tscbShriftRazmer";
            this.tscbShriftRazmer.Size = new System.Drawing.Size(60, 23);
            this.tscbShriftRazmer.SelectedIndexChanged += new System.EventHandler(this.tscbShriftRazmer_SelectedIndexChanged);
            this.tscbShriftRazmer.TextChanged += new System.EventHandler(this.tscbShriftRazmer_SelectedIndexChanged);
            // 
            // tsbExpExcel
            // 
            this.tsbExpExcel.AutoSize = false;
            this.tsbExpExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExpExcel.Image = global::Pechat.Properties.Resources.TableHS;
            this.tsbExpExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExpExcel.Name = "tsbExpExcel";
            this.tsbExpExcel.Size = new System.Drawing.Size(33, 33);
            this.tsbExpExcel.ToolTipText = "Експорт към MS Excel";
            this.tsbExpExcel.Click += new System.EventHandler(this.tsbExpExcel_Click);
            // 
            // tseFind
            // 
            this.tseFind.Name = "tseFind";
            this.tseFind.Size = new System.Drawing.Size(100, 36);
            this.tseFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tseFind_KeyDown);
            // 
            // tsbFind
            // 
            this.tsbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFind.Image = global::Pechat.Properties.Resources.FindHS;
            this.tsbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFind.Name = "tsbFind";
            this.tsbFind.Size = new System.Drawing.Size(23, 33);
            this.tsbFind.Text = "Намери";
            this.tsbFind.Click += new System.EventHandler(this.tsbFind_Click);
            // 
            // SaveFileDlg
            // 
            this.SaveFileDlg.DefaultExt = "ref";
            this.SaveFileDlg.Filter = "Ref Files|*.ref|All Files|*.*";
            this.SaveFileDlg.RestoreDirectory = true;
            // 
            // eDocument
            // 
            this.eDocument.AcceptsTab = true;
            this.eDocument.ContextMenuStrip = this.menuPopUp;
            this.eDocument.DetectUrls = false;
            this.eDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eDocument.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.eDocument.HideSelection = false;
            this.eDocument.Location = new System.Drawing.Point(0, 36);
            this.eDocument.Name = "eDocument";
            this.eDocument.Size = new System.Drawing.Size(722, 363);
            this.eDocument.TabIndex = 3;
            this.eDocument.Text = "";
            this.eDocument.WordWrap = false;
            this.eDocument.SelectionChanged += new System.EventHandler(this.eDocument_SelectionChanged);
            this.eDocument.TextChanged += new System.EventHandler(this.eDocument_TextChanged);
            // 
            // tsFormat
            // 
            this.tsFormat.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsFormat.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbBold,
            this.tsbItalic,
            this.tsbUnderline,
            toolStripSeparator9,
            this.tsbAlignLeft,
            this.tsbAlignCenter,
            this.tsbAlignRight,
            toolStripSeparator10,
            this.tsbColor});
            this.tsFormat.Location = new System.Drawing.Point(0, 36);
            this.tsFormat.Name = "tsFormat";
            this.tsFormat.Size = new System.Drawing.Size(722, 25);
            this.tsFormat.TabIndex = 4;
            this.tsFormat.Text = "toolStrip1";
            // 
            // tsbBold
            // 
            this.tsbBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbBold.Image = ((System.Drawing.Image)(resources.GetObject("tsbBold.Image")));
            this.tsbBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBold.Name = "tsbBold";
            this.tsbBold.Size = new System.Drawing.Size(23, 22);
            this.tsbBold.ToolTipText = "Удебелен шрифт";
            this.tsbBold.Click += new System.EventHandler(this.tsbBold_Click);
            // 
            // tsbItalic
            // 
            this.tsbItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbItalic.Image = ((System.Drawing.Image)(resources.GetObject("tsbItalic.Image")));
            this.tsbItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbItalic.Name = "tsbItalic";
            this.tsbItalic.Size = new System.Drawing.Size(23, 22);
            this.tsbItalic.ToolTipText = "Наклонен шрифт";
            this.tsbItalic.Click += new System.EventHandler(this.tsbItalic_Click);
            // 
            // tsbUnderline
            // 
            this.tsbUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUnderline.Image = ((System.Drawing.Image)(resources.GetObject("tsbUnderline.Image")));
            this.tsbUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUnderline.Name = "tsbUnderline";
            this.tsbUnderline.Size = new System.Drawing.Size(23, 22);
            this.tsbUnderline.Text = "Подчертан шрифт";
            this.tsbUnderline.Click += new System.EventHandler(this.tsbUnderline_Click);
            // 
            // tsbAlignLeft
            // 
            this.tsbAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignLeft.Image = ((System.Drawing.Image)(resources.GetObject("tsbAlignLeft.Image")));
            this.tsbAlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignLeft.Name = "tsbAlignLeft";
            this.tsbAlignLeft.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignLeft.Text = "Ляво подравняване";
            this.tsbAlignLeft.Click += new System.EventHandler(this.tsbAlignLeft_Click);
            // 
            // tsbAlignCenter
            // 
            this.tsbAlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignCenter.Image = ((System.Drawing.Image)(resources.GetObject("tsbAlignCenter.Image")));
            this.tsbAlignCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignCenter.Name = "tsbAlignCenter";
            this.tsbAlignCenter.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignCenter.Text = "Подравняване по средата";
            this.tsbAlignCenter.Click += new System.EventHandler(this.tsbAlignCenter_Click);
            // 
            // tsbAlignRight
            // 
            this.tsbAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignRight.Image = ((System.Drawing.Image)(resources.GetObject("tsbAlignRight.Image")));
            this.tsbAlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignRight.Name = "tsbAlignRight";
            this.tsbAlignRight.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignRight.Text = "Дясно подравняване";
            this.tsbAlignRight.Click += new System.EventHandler(this.tsbAlignRight_Click);
            // 
            // tsbColor
            // 
            this.tsbColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbColor.Image = ((System.Drawing.Image)(resources.GetObject("tsbColor.Image")));
            this.tsbColor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbColor.Name = "tsbColor";
            this.tsbColor.Size = new System.Drawing.Size(23, 22);
            this.tsbColor.Text = "Оцветяване на текст";
            this.tsbColor.Click += new System.EventHandler(this.tsbColor_Click);
            // 
            // FrmDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 421);
            this.Controls.Add(this.tsFormat);
            this.Controls.Add(this.eDocument);
            this.Controls.Add(this.DocToolStrip);
            this.Controls.Add(this.statusStrip);
            this.KeyPreview = true;
            this.Name = "FrmDocument";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Нов Документ";
            this.Load += new System.EventHandler(this.FrmDocument_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDocument_FormClosing);
            this.LocationChanged += new System.EventHandler(this.FrmDocument_LocationChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmDocument_KeyDown);
            this.menuPopUp.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.DocToolStrip.ResumeLayout(false);
            this.DocToolStrip.PerformLayout();
            this.tsFormat.ResumeLayout(false);
            this.tsFormat.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
