namespace Zaplati.VedRecap
{
    partial class FrmVedLS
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmVedLS));
            this.dgvPoleta = new System.Windows.Forms.DataGridView();
            this.colNomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPole = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bDobavi = new System.Windows.Forms.Button();
            this.bNagore = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bNadolu = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoleta)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPoleta
            // 
            this.dgvPoleta.AllowUserToAddRows = false;
            this.dgvPoleta.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPoleta.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPoleta.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNomer,
            this.colPole});
            this.dgvPoleta.Location = new System.Drawing.Point(12, 12);
            this.dgvPoleta.MultiSelect = false;
            this.dgvPoleta.Name = "dgvPoleta";
            this.dgvPoleta.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPoleta.Size = new System.Drawing.Size(223, 150);
            this.dgvPoleta.TabIndex = 0;
            // 
            // colNomer
            // 
            this.colNomer.HeaderText = "№";
            this.colNomer.Name = "colNomer";
            this.colNomer.ReadOnly = true;
            this.colNomer.Width = 30;
            // 
            // colPole
            // 
            this.colPole.HeaderText = "Поле";
            this.colPole.Name = "colPole";
            this.colPole.Width = 150;
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bDobavi.Location = new System.Drawing.Point(12, 168);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 1;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // bNagore
            // 
            this.bNagore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bNagore.ImageIndex = 1;
            this.bNagore.ImageList = this.imageList1;
            this.bNagore.Location = new System.Drawing.Point(183, 168);
            this.bNagore.Name = "bNagore";
            this.bNagore.Size = new System.Drawing.Size(23, 23);
            this.bNagore.TabIndex = 3;
            this.bNagore.UseVisualStyleBackColor = true;
            this.bNagore.Click += new System.EventHandler(this.bNagore_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "BuilderDialog_movedown.bmp");
            this.imageList1.Images.SetKeyName(1, "BuilderDialog_moveup.bmp");
            // 
            // bNadolu
            // 
            this.bNadolu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bNadolu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bNadolu.ImageIndex = 0;
            this.bNadolu.ImageList = this.imageList1;
            this.bNadolu.Location = new System.Drawing.Point(212, 168);
            this.bNadolu.Name = "bNadolu";
            this.bNadolu.Size = new System.Drawing.Size(23, 23);
            this.bNadolu.TabIndex = 4;
            this.bNadolu.UseVisualStyleBackColor = true;
            this.bNadolu.Click += new System.EventHandler(this.bNadolu_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bIztrii.Location = new System.Drawing.Point(93, 168);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 2;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // FrmVedLS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(247, 203);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bNadolu);
            this.Controls.Add(this.bNagore);
            this.Controls.Add(this.bDobavi);
            this.Controls.Add(this.dgvPoleta);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVedLS";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Доп. полета за Ведомост";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmVedLS_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPoleta)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvPoleta;
        private System.Windows.Forms.Button bDobavi;
        private System.Windows.Forms.Button bNagore;
        private System.Windows.Forms.Button bNadolu;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPole;
    }
}
