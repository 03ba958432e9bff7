namespace Zaplati
{
    partial class FrmLSDanniPeriod
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.lstDanni = new System.Windows.Forms.ListView();
            this.colData = new System.Windows.Forms.ColumnHeader();
            this.colStoinost = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lstDanni
            // 
            this.lstDanni.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colData,
            this.colStoinost});
            this.lstDanni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstDanni.FullRowSelect = true;
            this.lstDanni.GridLines = true;
            this.lstDanni.Location = new System.Drawing.Point(0, 0);
            this.lstDanni.Name = "lstDanni";
            this.lstDanni.Size = new System.Drawing.Size(254, 193);
            this.lstDanni.TabIndex = 0;
            this.lstDanni.UseCompatibleStateImageBehavior = false;
            this.lstDanni.View = System.Windows.Forms.View.Details;
            // 
            // colData
            // 
            this.colData.Text = "От дата";
            this.colData.Width = 100;
            // 
            // colStoinost
            // 
            this.colStoinost.Text = "Стойност";
            this.colStoinost.Width = 150;
            // 
            // FrmLSDanniPeriod
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 193);
            this.Controls.Add(this.lstDanni);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "FrmLSDanniPeriod";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmLSDanniPeriod";
            this.Load += new System.EventHandler(this.FrmLSDanniPeriod_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView lstDanni;
        private System.Windows.Forms.ColumnHeader colData;
        private System.Windows.Forms.ColumnHeader colStoinost;
    }
}
