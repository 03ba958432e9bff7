namespace Zaplati
{
	partial class FrmDataGridResultati
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dgvResultati = new System.Windows.Forms.DataGridView();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuSkriiCol = new System.Windows.Forms.ToolStripMenuItem();
			this.bPechat = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgvResultati)).BeginInit();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// dgvResultati
			// 
			this.dgvResultati.AllowUserToAddRows = false;
			this.dgvResultati.AllowUserToDeleteRows = false;
			this.dgvResultati.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dgvResultati.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvResultati.Location = new System.Drawing.Point(0, 0);
			this.dgvResultati.Name = "dgvResultati";
			this.dgvResultati.Size = new System.Drawing.Size(591, 360);
			this.dgvResultati.TabIndex = 0;
			this.dgvResultati.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvResultati_ColumnHeaderMouseClick);
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuSkriiCol});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(168, 26);
			// 
			// menuSkriiCol
			// 
			this.menuSkriiCol.Name = "menuSkriiCol";
			this.menuSkriiCol.Size = new System.Drawing.Size(167, 22);
			this.menuSkriiCol.Text = "Скрий колоната";
			this.menuSkriiCol.Click += new System.EventHandler(this.menuSkriiCol_Click);
			// 
			// bPechat
			// 
			this.bPechat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bPechat.Location = new System.Drawing.Point(504, 366);
			this.bPechat.Name = "bPechat";
			this.bPechat.Size = new System.Drawing.Size(75, 23);
			this.bPechat.TabIndex = 1;
			this.bPechat.Text = "Печат";
			this.bPechat.UseVisualStyleBackColor = true;
			this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
			// 
			// FrmDataGridResultati
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(591, 401);
			this.Controls.Add(this.bPechat);
			this.Controls.Add(this.dgvResultati);
			this.Name = "FrmDataGridResultati";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmDataGridResultati";
			((System.ComponentModel.ISupportInitialize)(this.dgvResultati)).EndInit();
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.DataGridView dgvResultati;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem menuSkriiCol;
		private System.Windows.Forms.Button bPechat;
	}
}
