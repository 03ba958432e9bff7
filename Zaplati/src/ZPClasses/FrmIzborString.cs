/*
 * Shows a list of strings and lets the user pick some of them, writing the picks back into a list
 * the caller passed in. The constructor fills the list box by calling a static `PopalniSpisak`
 * method, found by reflection on the given type. On load, entries already in the caller's list are
 * preselected. OK overwrites that same list.
 */
namespace Zaplati.ZPClasses {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Zaplati.ZPGlobal;
    
    
    public class FrmIzborString : System.Windows.Forms.Form {
        
        /// <summary>
        /// The caller's own list, not a copy. It is read on load to preselect items and cleared and
        /// refilled on OK.
        /// </summary>
        private System.Collections.Generic.List<string> elementi;
        
        ///<summary>
        ///Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Button bOK;
        
        private System.Windows.Forms.Button bZatvori;
        
        private System.Windows.Forms.ListBox lbElementi;
        
        public FrmIzborString(System.Type type, object[] param) {
            this.InitializeComponent();
            // Initializing the parameters
            this.elementi = ((System.Collections.Generic.List<string>)(param[0]));
            // Swaps the caller's list for the list box's item collection in the caller's array, so
            // the reflected method fills the list box instead.
            param[0] = this.lbElementi.Items;
            // Getting the method and especially the signature to be called 
            // by the Reflection mechanizm
            System.Collections.Generic.List<System.Type> types = new System.Collections.Generic.List<System.Type>();
            // No element of `param` may be null, since `GetType` is called on each one.
            foreach (System.Object o in param) {
                types.Add(o.GetType());
            }
            System.Reflection.MethodInfo method = type.GetMethod("PopalniSpisak", types.ToArray());
            // Invoked with a null target, so `PopalniSpisak` must be a static method on `type`
            // that accepts these argument types.
            method.Invoke(null, param);
        }
        
        private void bOK_Click(object sender, System.EventArgs e) {
            this.elementi.Clear();
            // With no selection, every item is returned: three items and nothing selected give all
            // three strings.
            if ((this.lbElementi.SelectedItems.Count == 0)) {
                for (int i = 0; (i < this.lbElementi.Items.Count); i++) {
                    this.elementi.Add(this.lbElementi.Items[i].ToString());
                }
                return;
            }
            for (int i = 0; (i < this.lbElementi.SelectedItems.Count); i++) {
                this.elementi.Add(this.lbElementi.SelectedItems[i].ToString());
            }
        }
        
        private void FrmIzborParag_Load(object sender, System.EventArgs e) {
            foreach (string s in this.elementi) {
                // Entries with no exact match in the list box are skipped silently.
                int index = this.lbElementi.FindStringExact(s);
                if ((index >= 0)) {
                    this.lbElementi.SelectedIndices.Add(index);
                }
            }
        }
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        ///<summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent() {
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.lbElementi = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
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
            this.bZatvori.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(116, 230);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 1;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // lbElementi
            // 
            this.lbElementi.FormattingEnabled = true;
            this.lbElementi.Location = new System.Drawing.Point(12, 12);
            this.lbElementi.Name = "lbElementi";
            this.lbElementi.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbElementi.Size = new System.Drawing.Size(179, 212);
            this.lbElementi.TabIndex = 2;
            // 
            // FrmIzborString
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(203, 265);
            this.Controls.Add(this.lbElementi);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmIzborString";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Избор на параграфи";
            this.Load += new System.EventHandler(this.FrmIzborParag_Load);
            this.ResumeLayout(false);

        }
    }
}
