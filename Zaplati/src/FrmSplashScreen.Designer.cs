namespace Zaplati
{
    partial class FrmSplashScreen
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
            this.lZaglavie = new System.Windows.Forms.Label();
            this.lZarejdane = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lZaglavie
            // 
            this.lZaglavie.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lZaglavie.Location = new System.Drawing.Point(12, 30);
            this.lZaglavie.Name = "lZaglavie";
            this.lZaglavie.Size = new System.Drawing.Size(336, 30);
            this.lZaglavie.TabIndex = 0;
            this.lZaglavie.Text = "Работна заплата";
            this.lZaglavie.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lZarejdane
            // 
            this.lZarejdane.Location = new System.Drawing.Point(12, 80);
            this.lZarejdane.Name = "lZarejdane";
            this.lZarejdane.Size = new System.Drawing.Size(336, 20);
            this.lZarejdane.TabIndex = 1;
            this.lZarejdane.Text = "Зареждане на данните...";
            this.lZarejdane.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmSplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(360, 130);
            this.ControlBox = false;
            this.Controls.Add(this.lZarejdane);
            this.Controls.Add(this.lZaglavie);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmSplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lZaglavie;
        private System.Windows.Forms.Label lZarejdane;
    }
}
