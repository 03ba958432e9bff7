/*
 * A small dialog that lets the user pick a text encoding from a fixed list and hands the chosen
 * Encoding back through the enc property. Selecting a list row runs
 * lbEncodings_SelectedIndexChanged, which maps the row index to an Encoding. The caller reads enc
 * after ShowDialog returns OK.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Zaplati.Pechat {
	public class FrmEncodings : Form {
		private Encoding fEnc;
		private System.ComponentModel.IContainer components;
		private ListBox lbEncodings;
		private Button bSave;
		private Button bCancel;

		/// <summary>
		/// Read-only for callers; it only changes when the list selection changes.
		/// </summary>
		public Encoding enc { get { return fEnc; } }

		public FrmEncodings() {
			InitializeComponent();
			// Gives enc a value before any row is selected, so it is never null.
			this.fEnc = Encoding.GetEncoding( 1251 );
		}

		private void bCancel_Click( object sender, EventArgs e ) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void bSave_Click( object sender, EventArgs e ) {
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void FrmEncodings_Load( object sender, EventArgs e ) {
			// Setting the index raises SelectedIndexChanged, so row 0 ("Default") is applied when
			// the dialog opens.
			lbEncodings.SelectedIndex = 0;
		}

		private void lbEncodings_SelectedIndexChanged( object sender, EventArgs e ) {
			// Rows 0 and 1 map to the same code page; any index outside 0–9, such as -1 when
			// nothing is selected, leaves fEnc unchanged.
			switch ( lbEncodings.SelectedIndex ) {
				case 0:
					fEnc = Encoding.GetEncoding( 1251 );
					break;
				case 1:
					// Кирилица Windows
					fEnc = Encoding.GetEncoding( 1251 );
					break;
				case 2:
					// Кирилица DOS
					fEnc = Encoding.GetEncoding( 855 );
					break;
				case 3:
					// Кирилица ISO 8859-5
					fEnc = Encoding.GetEncoding( 28595 );
					break;
				case 4:
					// Кирилица KOI8-R
					fEnc = Encoding.GetEncoding( 20866 );
					break;
				case 5:
					// Кирилица KOI8-U
					fEnc = Encoding.GetEncoding( 21866 );
					break;
				case 6:
					// Кирилица Mac
					fEnc = Encoding.GetEncoding( 10007 );
					break;
				case 7:
					// Кирилица ASCII
					fEnc = Encoding.GetEncoding( 866 );
					break;
				case 8:
					// Кирилица Unicode  (UTF-7)
					fEnc = Encoding.UTF7;
					break;
				case 9:
					// Кирилица Unicode (UTF-8)
					fEnc = Encoding.UTF8;
					break;
			}
		}

		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.lbEncodings = new System.Windows.Forms.ListBox();
			this.bSave = new System.Windows.Forms.Button();
			this.bCancel = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point( 12, 9 );
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size( 56, 13 );
			label1.TabIndex = 4;
			label1.Text = "Кодиране";
			// 
			// lbEncodings
			// 
			this.lbEncodings.FormattingEnabled = true;
			this.lbEncodings.Items.AddRange( new object[] {
            "Default",
            "Cyrillic (Windows)",
            "Cyrillic (DOS)",
            "Cyrillic (ISO)",
            "Cyrillic (KOI8-R)",
            "Cyrillic (KOI8-U)",
            "Cyrillic (Mac)",
            "ASCII",
            "Unicode (UTF-7)",
            "Unicode (UTF-8)"} );
			this.lbEncodings.Location = new System.Drawing.Point( 15, 25 );
			this.lbEncodings.Name = "lbEncodings";
			this.lbEncodings.Size = new System.Drawing.Size( 156, 173 );
			this.lbEncodings.TabIndex = 0;
			this.lbEncodings.SelectedIndexChanged += new System.EventHandler( this.lbEncodings_SelectedIndexChanged );
			// 
			// bSave
			// 
			this.bSave.Location = new System.Drawing.Point( 15, 204 );
			this.bSave.Name = "bSave";
			this.bSave.Size = new System.Drawing.Size( 75, 23 );
			this.bSave.TabIndex = 1;
			this.bSave.Text = "Запази";
			this.bSave.UseVisualStyleBackColor = true;
			this.bSave.Click += new System.EventHandler( this.bSave_Click );
			// 
			// bCancel
			// 
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point( 96, 204 );
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size( 75, 23 );
			this.bCancel.TabIndex = 2;
			this.bCancel.Text = "Затвори";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler( this.bCancel_Click );
			// 
			// FrmEncodings
			// 
			this.AcceptButton = this.bSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size( 187, 244 );
			this.Controls.Add( this.bCancel );
			this.Controls.Add( this.bSave );
			this.Controls.Add( this.lbEncodings );
			this.Controls.Add( label1 );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmEncodings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Кодиране";
			this.Load += new System.EventHandler( this.FrmEncodings_Load );
			this.ResumeLayout( false );
			this.PerformLayout();

		}
	}
}
