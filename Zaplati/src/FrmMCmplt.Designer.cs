using Zaplati.ZPClasses;
namespace Zaplati
{
    partial class FrmMCmplt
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
            this.bCancel = new System.Windows.Forms.Button();
            this.bOk = new System.Windows.Forms.Button();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.ckbSamoSS = new System.Windows.Forms.CheckBox();
            this.ckbImaVed = new System.Windows.Forms.CheckBox();
            this.hlpMcmplt = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 167);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(41, 13);
            label1.TabIndex = 2;
            label1.Text = "Звено:";
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(205, 238);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Затвори";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Location = new System.Drawing.Point(124, 238);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "Приключи";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(53, 164);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(100, 20);
            this.eZveno.TabIndex = 0;
            // 
            // ckbSamoSS
            // 
            this.ckbSamoSS.AutoSize = true;
            this.ckbSamoSS.Location = new System.Drawing.Point(159, 166);
            this.ckbSamoSS.Name = "ckbSamoSS";
            this.ckbSamoSS.Size = new System.Drawing.Size(113, 17);
            this.ckbSamoSS.TabIndex = 3;
            this.ckbSamoSS.Text = "Само стари суми";
            this.ckbSamoSS.UseVisualStyleBackColor = true;
            // 
            // ckbImaVed
            // 
            this.ckbImaVed.AutoSize = true;
            this.ckbImaVed.Location = new System.Drawing.Point(53, 190);
            this.ckbImaVed.Name = "ckbImaVed";
            this.ckbImaVed.Size = new System.Drawing.Size(201, 17);
            this.ckbImaVed.TabIndex = 4;
            this.ckbImaVed.Text = "Направена ведомост \'Доплащане\'";
            this.ckbImaVed.UseVisualStyleBackColor = true;
            // 
            // hlpMcmplt
            // 
            this.hlpMcmplt.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpMcmplt.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 238);
            this.bHelp.Name = "bHelp";
            this.hlpMcmplt.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 57;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmMCmplt
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.ckbImaVed);
            this.Controls.Add(this.ckbSamoSS);
            this.Controls.Add(this.eZveno);
            this.Controls.Add(label1);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpMcmplt.SetHelpKeyword(this, "40");
            this.hlpMcmplt.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMCmplt";
            this.hlpMcmplt.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Приключване на месец";
            this.Load += new System.EventHandler(this.FrmMCmplt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.CheckBox ckbSamoSS;
        private System.Windows.Forms.CheckBox ckbImaVed;
        private System.Windows.Forms.HelpProvider hlpMcmplt;
        private System.Windows.Forms.Button bHelp;
    }
}
