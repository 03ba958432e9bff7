namespace Zaplati.NoiNap
{
	partial class FrmTipDokument
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pKv = new System.Windows.Forms.Panel();
			this.dgvDokumenti = new System.Windows.Forms.DataGridView();
			this.bIztrii = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.pKv.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.dgvDokumenti ) ).BeginInit();
			this.SuspendLayout();
			// 
			// pKv
			// 
			this.pKv.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.pKv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pKv.Controls.Add( this.dgvDokumenti );
			this.pKv.Controls.Add( this.bIztrii );
			this.pKv.Location = new System.Drawing.Point( 12, 12 );
			this.pKv.Name = "pKv";
			this.pKv.Size = new System.Drawing.Size( 237, 239 );
			this.pKv.TabIndex = 7;
			// 
			// dgvDokumenti
			// 
			this.dgvDokumenti.AllowUserToDeleteRows = false;
			this.dgvDokumenti.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.dgvDokumenti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvDokumenti.Location = new System.Drawing.Point( 3, 3 );
			this.dgvDokumenti.MultiSelect = false;
			this.dgvDokumenti.Name = "dgvDokumenti";
			this.dgvDokumenti.RowHeadersWidth = 10;
			this.dgvDokumenti.Size = new System.Drawing.Size( 227, 200 );
			this.dgvDokumenti.TabIndex = 6;
			this.dgvDokumenti.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler( this.dgvDokumenti_CellBeginEdit );
			this.dgvDokumenti.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler( this.dgvDokumenti_CellEndEdit );
			this.dgvDokumenti.KeyUp += new System.Windows.Forms.KeyEventHandler( this.dgvDokumenti_KeyUp );
			// 
			// bIztrii
			// 
			this.bIztrii.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.bIztrii.Location = new System.Drawing.Point( 155, 209 );
			this.bIztrii.Name = "bIztrii";
			this.bIztrii.Size = new System.Drawing.Size( 75, 23 );
			this.bIztrii.TabIndex = 5;
			this.bIztrii.Text = "Изтрий";
			this.bIztrii.UseVisualStyleBackColor = true;
			this.bIztrii.Click += new System.EventHandler( this.bIztrii_Click );
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point( 169, 257 );
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size( 75, 23 );
			this.bZatvori.TabIndex = 6;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// FrmTipDokument
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size( 261, 292 );
			this.Controls.Add( this.pKv );
			this.Controls.Add( this.bZatvori );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FrmTipDokument";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Типове документи";
			this.Load += new System.EventHandler( this.FrmTipDokument_Load );
			this.pKv.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.dgvDokumenti ) ).EndInit();
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.Panel pKv;
		private System.Windows.Forms.Button bIztrii;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.DataGridView dgvDokumenti;
		private System.Collections.Generic.List<ZPClasses.TipDokument> dokumenti;
		private int star_tip;
		private System.Windows.Forms.BindingSource bind;
	}
}
