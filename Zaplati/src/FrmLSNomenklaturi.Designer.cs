namespace Zaplati
{
    partial class FrmLSNomenklaturi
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
            this.bIztriiNom = new System.Windows.Forms.Button();
            this.dgvNom = new System.Windows.Forms.DataGridView();
            this.bIztriiDanni = new System.Windows.Forms.Button();
            this.dgvNomDanni = new System.Windows.Forms.DataGridView();
            this.lNom = new System.Windows.Forms.Label();
            this.bZatvori = new System.Windows.Forms.Button();
            this.hlpLSNom = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Panel panel2;
            panel1 = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNom)).BeginInit();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNomDanni)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.bIztriiNom);
            panel1.Controls.Add(this.dgvNom);
            panel1.Location = new System.Drawing.Point(12, 25);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(228, 272);
            panel1.TabIndex = 1;
            // 
            // bIztriiNom
            // 
            this.bIztriiNom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztriiNom.Location = new System.Drawing.Point(146, 242);
            this.bIztriiNom.Name = "bIztriiNom";
            this.bIztriiNom.Size = new System.Drawing.Size(75, 23);
            this.bIztriiNom.TabIndex = 1;
            this.bIztriiNom.Text = "Изтрий";
            this.bIztriiNom.UseVisualStyleBackColor = true;
            this.bIztriiNom.Click += new System.EventHandler(this.bIztriiNom_Click);
            // 
            // dgvNom
            // 
            this.dgvNom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvNom.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvNom.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNom.ColumnHeadersVisible = false;
            this.dgvNom.Location = new System.Drawing.Point(3, 3);
            this.dgvNom.Name = "dgvNom";
            this.dgvNom.RowHeadersVisible = false;
            this.dgvNom.Size = new System.Drawing.Size(218, 233);
            this.dgvNom.TabIndex = 0;
            this.dgvNom.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNom_CellValueChanged);
            this.dgvNom.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNom_RowEnter);
            this.dgvNom.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvNom_CellValidating);
            this.dgvNom.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvNom_ColumnWidthChanged);
            this.dgvNom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvNom_KeyUp);
            this.dgvNom.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNom_CellContentClick);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(9, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(81, 13);
            label1.TabIndex = 2;
            label1.Text = "Номенклатури";
            // 
            // panel2
            // 
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.bIztriiDanni);
            panel2.Controls.Add(this.dgvNomDanni);
            panel2.Location = new System.Drawing.Point(246, 25);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(221, 272);
            panel2.TabIndex = 1;
            // 
            // bIztriiDanni
            // 
            this.bIztriiDanni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztriiDanni.Location = new System.Drawing.Point(139, 242);
            this.bIztriiDanni.Name = "bIztriiDanni";
            this.bIztriiDanni.Size = new System.Drawing.Size(75, 23);
            this.bIztriiDanni.TabIndex = 1;
            this.bIztriiDanni.Text = "Изтрий";
            this.bIztriiDanni.UseVisualStyleBackColor = true;
            this.bIztriiDanni.Click += new System.EventHandler(this.bIztriiDanni_Click);
            // 
            // dgvNomDanni
            // 
            this.dgvNomDanni.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvNomDanni.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNomDanni.ColumnHeadersVisible = false;
            this.dgvNomDanni.Enabled = false;
            this.dgvNomDanni.Location = new System.Drawing.Point(3, 3);
            this.dgvNomDanni.Name = "dgvNomDanni";
            this.dgvNomDanni.RowHeadersVisible = false;
            this.dgvNomDanni.Size = new System.Drawing.Size(211, 233);
            this.dgvNomDanni.TabIndex = 0;
            this.dgvNomDanni.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNomDanni_CellValueChanged);
            this.dgvNomDanni.EnabledChanged += new System.EventHandler(this.dgvNomDanni_EnabledChanged);
            this.dgvNomDanni.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvNomDanni_CellValidating);
            this.dgvNomDanni.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvNomDanni_KeyUp);
            // 
            // lNom
            // 
            this.lNom.AutoSize = true;
            this.lNom.Location = new System.Drawing.Point(243, 9);
            this.lNom.Name = "lNom";
            this.lNom.Size = new System.Drawing.Size(55, 13);
            this.lNom.TabIndex = 3;
            this.lNom.Text = "Данни за";
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(387, 303);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // hlpLSNom
            // 
            this.hlpLSNom.HelpNamespace = "Zaplati.chm";
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpLSNom.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 303);
            this.bHelp.Name = "bHelp";
            this.hlpLSNom.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 58;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmLSNomenklaturi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(479, 338);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.lNom);
            this.Controls.Add(label1);
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpLSNom.SetHelpKeyword(this, "1030");
            this.hlpLSNom.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmLSNomenklaturi";
            this.hlpLSNom.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Номенклатури";
            this.Load += new System.EventHandler(this.FrmLSNomenklaturi_Load);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvNom)).EndInit();
            panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvNomDanni)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvNom;
        private System.Windows.Forms.DataGridView dgvNomDanni;
        private System.Windows.Forms.Label lNom;
        private System.Windows.Forms.Button bIztriiNom;
        private System.Windows.Forms.Button bIztriiDanni;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.HelpProvider hlpLSNom;
        private System.Windows.Forms.Button bHelp;
    }
}
