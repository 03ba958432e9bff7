/*
 * An editor form for rich-text files in which the user places markers of the form <-NAME-> at the
 * caret of the inherited editor eDocument. The constructors make the field menus visible and route
 * their clicks to two handlers that tell items apart by sender. They also fill a combo box with
 * Pero entries, set enTipDok, and store the file name that the Load handler later opens. Loading
 * tries RTF first, then falls back to plain text and rewrites Cyrillic marker names into their
 * Latin form. Saving always asks for a name and writes through ZapisRtf. The field-selection
 * dialog inserts numeric <-karton,kod-> markers.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Zaplati.Pechat;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Every control and state field used here is inherited from FrmDocument, because the class
    /// declares only the designer container. That includes eDocument, menuPopUp, the tsm* items,
    /// tscbKodove, SaveFileDlg, fileName, docChanged and enTipDok.
    /// </summary>
    public class FrmLSMaket:FrmDocument
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The components container is released only when disposing is true, meaning on an explicit
        /// Dispose rather than during finalization.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // This runs on both paths so that the base form releases its own resources whatever
            // the disposing flag is.
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // eDocument 
            // 
            this.eDocument.Location = new System.Drawing.Point(0, 36);
            this.eDocument.Size = new System.Drawing.Size(713, 363);
            // 
            // FrmLSMaket
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(713, 421);
            this.Name = "FrmLSMaket";
            this.Text = "FrmLSMaket";
            this.Load += new System.EventHandler(this.FrmLSMaket_Load);
            this.Controls.SetChildIndex(this.eDocument, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        /// <summary>
        /// Builds the form in TD_LSMAKET mode with every field-insertion menu enabled. fn is only
        /// stored here and is opened later by FrmLSMaket_Load.
        /// </summary>
        public FrmLSMaket(string fn)
        {
            // InitializeComponent subscribes the Load handler. The Load event fires after the
            // constructor has finished, so the fileName assignment at the end is already in place
            // when the file is read.
            InitializeComponent();

            // Инициализации на входно изходните полета
            menuPopUp.Items["tsmIzborPole"].Visible = true;
            // Items are looked up by name. If a name does not match, the string indexer returns
            // null and setting Visible throws.
            menuPopUp.Items["tsmIPSeparator"].Visible = true;
            menuPopUp.Items["tsmDopPole"].Visible = true;
            menuPopUp.Items["tsmZapOtp"].Visible = true;

            // These thirteen items share one handler, which compares the sender against each item
            // and inserts the matching marker.
            tsmAdresReg.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmBulstat.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmPredpriqtie.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDnes.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDl1.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDl1Ime.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDl2.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDl2Ime.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDl3.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDl3Ime.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDl4.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmDl4Ime.Click += new System.EventHandler(this.tsmDopPole_Click);
            tsmRabMesec.Click += new System.EventHandler(this.tsmDopPole_Click);

            // These twelve items, plus tsmKodDanni wired below, share tsmZapOtp_Click.
            tsmPeriodOt.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmPeriodDo.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmDniObsto.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmDniTekG.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmDniPOMG1.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmDniPOMG2.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmDniPOMG3.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmMG1.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmMG2.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmMG3.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmTekG.Click += new System.EventHandler(this.tsmZapOtp_Click);
            tsmZamestvast.Click += new System.EventHandler(this.tsmZapOtp_Click);

            // кодове за изплатени суми/удръжки
            foreach (KeyValuePair<int, Pero> pr in Pero.nachisleniq)
            {
                // Only Pero entries whose tipPero is one of these five types are offered as codes.
                // Any other type falls through the switch and is skipped. Entries appear in the
                // order the dictionary enumerates them.
                switch (pr.Value.tipPero)
                {
                    case TIP_PERO.t06_TIP6_TYPE:
                    case TIP_PERO.t71_TIP71_TYPE:            
                    case TIP_PERO.t90_VAUCHER_TYPE:
                    case TIP_PERO.t70_NOFOOD_TYPE:
                    case TIP_PERO.t72_CBKO_TYPE:
                        tscbKodove.Items.Add(pr.Value);
                        break;
                }
            }
            // Picking an entry inserts that entry's <-KOD-n-> marker at the caret.
            tscbKodove.SelectedIndexChanged += new System.EventHandler(this.tscbKodove_SelectedIndexChanged);
            tsmKodDanni.Click += new System.EventHandler(this.tsmZapOtp_Click);

            // Marks the form as editing the LS file type rather than the document type set by the
            // other constructor.
            this.enTipDok = TipDokument.TD_LSMAKET;
            this.fileName = fn;
        }

        /// <summary>
        /// When dokument is true, all menu wiring and the code list are skipped, so the insert
        /// handlers never run, and the type becomes TD_LSDOKUMENT. When it is false, the setup
        /// matches the one-argument constructor, except that tsmRabMesec is not wired.
        /// </summary>
        public FrmLSMaket(string fn, bool dokument)
        {
            InitializeComponent();

            if (!dokument)
            {
                // Инициализации на входно изходните полета
                menuPopUp.Items["tsmIzborPole"].Visible = true;
                menuPopUp.Items["tsmIPSeparator"].Visible = true;
                menuPopUp.Items["tsmDopPole"].Visible = true;
                menuPopUp.Items["tsmZapOtp"].Visible = true;

                tsmAdresReg.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmBulstat.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmPredpriqtie.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDnes.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDl1.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDl1Ime.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDl2.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDl2Ime.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDl3.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDl3Ime.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDl4.Click += new System.EventHandler(this.tsmDopPole_Click);
                tsmDl4Ime.Click += new System.EventHandler(this.tsmDopPole_Click);

                tsmPeriodOt.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmPeriodDo.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmDniObsto.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmDniTekG.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmDniPOMG1.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmDniPOMG2.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmDniPOMG3.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmMG1.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmMG2.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmMG3.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmTekG.Click += new System.EventHandler(this.tsmZapOtp_Click);
                tsmZamestvast.Click += new System.EventHandler(this.tsmZapOtp_Click);

                // кодове за изплатени суми/удръжки
                foreach (KeyValuePair<int, Pero> pr in Pero.nachisleniq)
                {
                    switch (pr.Value.tipPero)
                    {
                        case TIP_PERO.t06_TIP6_TYPE:
                        case TIP_PERO.t71_TIP71_TYPE:
                        case TIP_PERO.t90_VAUCHER_TYPE:
                        case TIP_PERO.t70_NOFOOD_TYPE:
                        case TIP_PERO.t72_CBKO_TYPE:
                            tscbKodove.Items.Add(pr.Value);
                            break;
                    }
                }
                tscbKodove.SelectedIndexChanged += new System.EventHandler(this.tscbKodove_SelectedIndexChanged);
                tsmKodDanni.Click += new System.EventHandler(this.tsmZapOtp_Click);
            }

            if (dokument)
                this.enTipDok = TipDokument.TD_LSDOKUMENT;
            else
                this.enTipDok = TipDokument.TD_LSMAKET;
            
            this.fileName = fn;
        }

        private void FrmLSMaket_Load(object sender, System.EventArgs e)
        {
            this.Text = fileName;
            // An empty name opens a blank editor, and the caption is then empty too.
            if (fileName != "")
            {
                try
                {
                    // RichTextBox.LoadFile throws ArgumentException when the content is not valid
                    // RTF. That exception is what selects the plain-text path below.
                    eDocument.LoadFile(fileName, RichTextBoxStreamType.RichText);
                }
                catch (System.ArgumentException)
                {
                    // In plain text, twelve Cyrillic marker names are rewritten to the Latin
                    // spelling the insert handlers produce. For example, "<-ДНЕС->" becomes
                    // "<-DNES->", the same text tsmDnes inserts. Markers not listed stay
                    // unchanged. Other load failures, such as a missing file, are not caught here.
                    eDocument.LoadFile(fileName, RichTextBoxStreamType.PlainText);
                    eDocument.Text = eDocument.Text.Replace("<-ПРЕДПРИЯТИЕ->", "<-PREDPRIQTIE->");
                    eDocument.Text = eDocument.Text.Replace("<-БУЛСТАТ->", "<-BULSTAT->");
                    eDocument.Text = eDocument.Text.Replace("<-ДНЕС->", "<-DNES->");
                    eDocument.Text = eDocument.Text.Replace("<-ДЛ1->", "<-DL1->");
                    eDocument.Text = eDocument.Text.Replace("<-ДЛ2->", "<-DL2->");
                    eDocument.Text = eDocument.Text.Replace("<-ДЛ3->", "<-DL3->");
                    eDocument.Text = eDocument.Text.Replace("<-ДЛ4->", "<-DL4->");
                    eDocument.Text = eDocument.Text.Replace("<-ИМЕДЛ1->", "<-IMEDL1->");
                    eDocument.Text = eDocument.Text.Replace("<-ИМЕДЛ2->", "<-IMEDL2->");
                    eDocument.Text = eDocument.Text.Replace("<-ИМЕДЛ3->", "<-IMEDL3->");
                    eDocument.Text = eDocument.Text.Replace("<-ИМЕДЛ4->", "<-IMEDL4->");
                    eDocument.Text = eDocument.Text.Replace("<-АДРЕСРЕГ->", "<-ADRESREG->");
                }
            }
            // Cleared after the load and replacements so the form starts out unmodified.
            docChanged = false;
            // Runs the selection handler once so that whatever it updates matches the initial
            // caret.
            eDocument_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Returns true both on success and when the dialog is cancelled. It returns false only
        /// when ZapisRtf throws. Each call shows the dialog, even if a name is already known.
        /// </summary>
        protected override bool SaveAsFile()
        {
            // Отваряне на диалогов бокс - локалния метод наследява тази и добавя код!
            SaveFileDlg.DefaultExt = "mak";
            SaveFileDlg.Filter = "Макети|*.mak|Всички файлове|*.*";
            if (SaveFileDlg.ShowDialog() != DialogResult.OK)
            {
                // Cancelling counts as success here, and fileName and docChanged stay as they
                // were.
                return true;
            }
            try
            {
                ZapisRtf(SaveFileDlg.FileName);
            }
            catch (Exception ex)
            {
                // The caption shows the previous fileName, not the name just chosen in the dialog.
                MessageBox.Show(ex.Message,
                   "Файлът '" + fileName + "' не може да бъде запазен.",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The new name and the cleared docChanged flag are committed only after the write
            // succeeded. A failed save therefore keeps the old name and the unsaved state.
            fileName = SaveFileDlg.FileName;
            this.Text = fileName;
            docChanged = false;
            return true;
        }

        /// <summary>
        /// Assigning SelectedText replaces the current selection, or inserts at the caret when
        /// nothing is selected. Checks run in order, and the first item equal to sender returns. A
        /// sender that matches no item leaves the text untouched.
        /// </summary>
        private void tsmDopPole_Click(object sender, System.EventArgs e)
        {
            if (tsmAdresReg.Equals(sender))
            {
                eDocument.SelectedText = "<-ADRESREG->";
                return;
            }
            if (tsmPredpriqtie.Equals(sender))
            {
                eDocument.SelectedText = "<-PREDPRIQTIE->";
                return;
            }
            if (tsmBulstat.Equals(sender))
            {
                eDocument.SelectedText = "<-BULSTAT->";
                return;
            }
            if (tsmDnes.Equals(sender))
            {
                eDocument.SelectedText = "<-DNES->";
                return;
            }
            if (tsmDl1.Equals(sender))
            {
                eDocument.SelectedText = "<-DL1->";
                return;
            }
            if (tsmDl1Ime.Equals(sender))
            {
                eDocument.SelectedText = "<-IMEDL1->";
                return;
            }
            if (tsmDl2.Equals(sender))
            {
                eDocument.SelectedText = "<-DL2->";
                return;
            }
            if (tsmDl2Ime.Equals(sender))
            {
                eDocument.SelectedText = "<-IMEDL2->";
                return;
            }
            if (tsmDl3.Equals(sender))
            {
                eDocument.SelectedText = "<-DL3->";
                return;
            }
            if (tsmDl3Ime.Equals(sender))
            {
                eDocument.SelectedText = "<-IMEDL3->";
                return;
            }
            if (tsmDl4.Equals(sender))
            {
                eDocument.SelectedText = "<-DL4->";
                return;
            }
            if (tsmDl4Ime.Equals(sender))
            {
                eDocument.SelectedText = "<-IMEDL4->";
                return;
            }
            if (tsmRabMesec.Equals(sender))
            {
                eDocument.SelectedText = "<-MESEC->";
                return;
            }
        }

        /// <summary>
        /// Works the same way as tsmDopPole_Click for the period, day-count and code-data items.
        /// Some markers differ from the item names, for example tsmDniPOMG1 inserts
        /// "&lt;-POMG1-&gt;" and tsmKodDanni inserts "&lt;-DANNIKOD-&gt;".
        /// </summary>
        private void tsmZapOtp_Click(object sender, System.EventArgs e)
        {
            if (tsmPeriodOt.Equals(sender))
            {
                eDocument.SelectedText = "<-PERIODOT->";
                return;
            }
            if (tsmPeriodDo.Equals(sender))
            {
                eDocument.SelectedText = "<-PERIODDO->";
                return;
            }
            if (tsmDniObsto.Equals(sender))
            {
                eDocument.SelectedText = "<-DNIOBSTO->";
                return;
            }
            if (sender.Equals(tsmDniTekG))
            {
                eDocument.SelectedText = "<-DNITEKG->";
                return;
            }
            if (sender.Equals(tsmDniPOMG1))
            {
                eDocument.SelectedText = "<-POMG1->";
                return;
            }
            if (sender.Equals(tsmDniPOMG2))
            {
                eDocument.SelectedText = "<-POMG2->";
                return;
            }
            if (sender.Equals(tsmDniPOMG3))
            {
                eDocument.SelectedText = "<-POMG3->";
                return;
            }
            if (sender.Equals(tsmTekG))
            {
                eDocument.SelectedText = "<-TEKG->";
                return;
            }
            if (sender.Equals(tsmMG1))
            {
                eDocument.SelectedText = "<-MG1->";
                return;
            }
            if (sender.Equals(tsmMG2))
            {
                eDocument.SelectedText = "<-MG2->";
                return;
            }
            if (sender.Equals(tsmMG3))
            {
                eDocument.SelectedText = "<-MG3->";
                return;
            }
            if (sender.Equals(tsmZamestvast))
            {
                eDocument.SelectedText = "<-ZAMESTVAST->";
                return;
            }
            if (sender.Equals(tsmKodDanni))
            {
                eDocument.SelectedText = "<-DANNIKOD->";
                return;
            }
        }

        /// <summary>
        /// SelectedIndexChanged also fires when the selection is cleared to -1, which is why the
        /// null check exists. Picking the same entry again does not refire the event, so its marker
        /// cannot be inserted twice in a row this way.
        /// </summary>
        private void tscbKodove_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (tscbKodove.SelectedItem != null)
            {
                // The marker embeds the numeric code. For example, a Pero with kodPero 123 inserts
                // "<-KOD-123->".
                eDocument.SelectedText = "<-KOD-" + ((Pero)tscbKodove.SelectedItem).kodPero.ToString() + "->";
            }
        }

        //Добавяне на поле за разпечатване от диалогов бокс
        protected override void tsmIzborPole_Click(object sender, System.EventArgs e)
        {
            // Overrides the base menu handler: it shows FrmLSConfig and inserts one marker for
            // every field the user picked.
            LS_pole[] poleta;

            FrmLSConfig frmLSKonfig = new FrmLSConfig(true);
            // Изпълнение на диалога                
            if (frmLSKonfig.ShowDialog() != DialogResult.OK)
            {
                // Cancel or any non-OK result inserts nothing.
                return;
            }

            // An empty array inserts nothing, and a null array would throw in the loop below.
            poleta = frmLSKonfig.izbraniPoleta;
            
            foreach(LS_pole pole in poleta) {
                // karton is cast to its integer value and joined with kod. For example, karton 2
                // and kod 15 give "<-2,15->". After the first assignment the selection is empty
                // and the caret sits after the inserted text, so later markers follow it in array
                // order.
                eDocument.SelectedText = "<-" + (int)pole.karton + "," + pole.kod + "->";
            }
        }

    }
}
