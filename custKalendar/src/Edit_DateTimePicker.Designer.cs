namespace custKalendar
{
    partial class Edit_DateTimePicker
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            this.dtpData = new System.Windows.Forms.DateTimePicker();
            this.eData = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // dtpData
            // 
            this.dtpData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpData.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpData.Location = new System.Drawing.Point(69, 0);
            this.dtpData.Name = "dtpData";
            this.dtpData.Size = new System.Drawing.Size(20, 20);
            this.dtpData.TabIndex = 37;
            this.dtpData.ValueChanged += new System.EventHandler(this.dtpData_ValueChanged);
            this.dtpData.DropDown += new System.EventHandler(this.dtpData_DropDown);
            // 
            // eData
            // 
            this.eData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eData.Location = new System.Drawing.Point(0, 0);
            this.eData.Name = "eData";
            this.eData.Size = new System.Drawing.Size(70, 20);
            this.eData.TabIndex = 36;
            this.eData.TextChanged += new System.EventHandler(this.eData_TextChanged);
            // 
            // Edit_DateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtpData);
            this.Controls.Add(this.eData);
            this.Name = "Edit_DateTimePicker";
            this.Size = new System.Drawing.Size(89, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.DateTimePicker dtpData;
        private System.Windows.Forms.TextBox eData;

        #endregion
    }
}
