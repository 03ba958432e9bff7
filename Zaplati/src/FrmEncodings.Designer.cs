namespace Zaplati
{
    partial class FrmEncodings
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
            System.Windows.Forms.Label label1;
            this.lbEncodings = new System.Windows.Forms.ListBox();
            this.bSave = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(56, 13);
            label1.TabIndex = 4;
            label1.Text = "Кодиране";
            // 
            // lbEncodings
            // 
            this.lbEncodings.FormattingEnabled = true;
            this.lbEncodings.Items.AddRange(new object[] {
                "Default",
                "Cyrillic (Windows)",
                "Cyrillic (DOS)",
                "Cyrillic (ISO)",
                "Cyrillic (KOI8-R)",
                "Cyrillic (KOI8-U)",
                "Cyrillic (Mac)",
                "ASCII",
                "Unicode (UTF-7)",
                "Unicode (UTF-8)",
                "Unicode (UTF-16)",
                "Unicode (UTF-32)"});
            this.lbEncodings.Location = new System.Drawing.Point(15, 25);
            this.lbEncodings.Name = "lbEncodings";
            this.lbEncodings.Size = new System.Drawing.Size(156, 173);
            this.lbEncodings.TabIndex = 0;
            this.lbEncodings.SelectedIndexChanged += new System.EventHandler(this.lbEncodings_SelectedIndexChanged);
            // 
            // bSave
            // 
            this.bSave.Location = new System.Drawing.Point(15, 204);
            this.bSave.Name = "bSave";
            this.bSave.Size = new System.Drawing.Size(75, 23);
            this.bSave.TabIndex = 1;
            this.bSave.Text = "Запази";
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(96, 204);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Затвори";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // FrmEncodings
            // 
            this.AcceptButton = this.bSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(187, 244);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bSave);
            this.Controls.Add(this.lbEncodings);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEncodings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Кодиране";
            this.Load += new System.EventHandler(this.FrmEncodings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lbEncodings;
        private System.Windows.Forms.Button bSave;
        private System.Windows.Forms.Button bCancel;
    }
}
