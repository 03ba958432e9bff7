/*
 * Lets the user choose payroll items from the full list, leaving out three types, with the items
 * the caller already holds preselected. OK with at least one item chosen replaces the caller's
 * collection with the choice. OK with nothing chosen warns and keeps the dialog open. Затвори
 * leaves the collection unchanged.
 */
namespace Zaplati.VedRecap
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Zaplati.ZPClasses;

    /// <summary>
    /// Edits the caller's PeroCollection in place. It changes only when OK is pressed with a
    /// selection.
    /// </summary>
    public class FrmIzborPera : Form
    {
        private IContainer components;

        private Button bOK;
        private Button bZatvori;
        private ListBox lbPera;

        /// <summary>
        /// The collection given by the caller, read in FrmIzborPera_Load and rewritten in
        /// bOK_Click.
        /// </summary>
        private PeroCollection pera;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.lbPera = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(35, 230);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(116, 230);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 1;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // lbPera
            // 
            this.lbPera.FormattingEnabled = true;
            this.lbPera.HorizontalScrollbar = true;
            this.lbPera.Location = new System.Drawing.Point(12, 12);
            this.lbPera.Name = "lbPera";
            this.lbPera.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbPera.Size = new System.Drawing.Size(179, 212);
            this.lbPera.TabIndex = 2;
            // 
            // FrmIzborPera
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(203, 265);
            this.Controls.Add(this.lbPera);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmIzborPera";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Избор на пера";
            this.Load += new System.EventHandler(this.FrmIzborPera_Load);
            this.ResumeLayout(false);

        }

        public FrmIzborPera(PeroCollection colPera)
        {
            InitializeComponent();
            pera = colPera;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            if (lbPera.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Не сте избрали пера!", 
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // bOK closes with OK by default. Resetting the result keeps the dialog open so a
                // selection can be made.
                this.DialogResult = DialogResult.None;
                return;
            }
            // The collection is replaced by the selection, not merged with it.
            pera.Clear();
            // The ListBox's selected objects go straight to Dobavi.
            pera.Dobavi(lbPera.SelectedItems);
        }

        private void FrmIzborPera_Load(object sender, EventArgs e)
        {
            PeroCollection peraISD = new PeroCollection(TipPeroCollection.vsichki);
            // Every item is offered except those of these three types.
            peraISD.IztriiPoTipPero(TIP_PERO.Bolnichen, TIP_PERO.ReversivnoBezNPR, TIP_PERO.ReversivnoSNPR);

            // The list must be filled before the caller's items can be marked as selected below.
            peraISD.PopalniSpisak(lbPera.Items);
            // The items the caller already holds start out selected.
            foreach (Pero p in pera)
            {
                lbPera.SelectedItems.Add(p);
            }
        }
    }
}
