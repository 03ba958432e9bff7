namespace Zaplati.NoiNap
{
    partial class FrmIzprateniDekl6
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
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cbDoMesec = new System.Windows.Forms.ComboBox();
            this.cbOtMesec = new System.Windows.Forms.ComboBox();
            this.bDisketa = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.dgvDanni = new System.Windows.Forms.DataGridView();
            this.bsPoleta = new System.Windows.Forms.BindingSource(this.components);
            this.bZatvori = new System.Windows.Forms.Button();
            this.hlpD6Izprateni = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDanni)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsPoleta)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.cbDoMesec);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.cbOtMesec);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(this.bDisketa);
            panel1.Controls.Add(this.bIztrii);
            panel1.Controls.Add(this.dgvDanni);
            panel1.Location = new System.Drawing.Point(11, 11);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(728, 305);
            panel1.TabIndex = 2;
            // 
            // cbDoMesec
            // 
            this.cbDoMesec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDoMesec.FormattingEnabled = true;
            this.cbDoMesec.Location = new System.Drawing.Point(143, 3);
            this.cbDoMesec.Name = "cbDoMesec";
            this.cbDoMesec.Size = new System.Drawing.Size(64, 21);
            this.cbDoMesec.TabIndex = 11;
            this.cbDoMesec.SelectedIndexChanged += new System.EventHandler(this.cbMesec_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(127, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(10, 13);
            label2.TabIndex = 9;
            label2.Text = "-";
            // 
            // cbOtMesec
            // 
            this.cbOtMesec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOtMesec.FormattingEnabled = true;
            this.cbOtMesec.Location = new System.Drawing.Point(57, 3);
            this.cbOtMesec.Name = "cbOtMesec";
            this.cbOtMesec.Size = new System.Drawing.Size(64, 21);
            this.cbOtMesec.TabIndex = 10;
            this.cbOtMesec.SelectedIndexChanged += new System.EventHandler(this.cbMesec_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(48, 13);
            label1.TabIndex = 9;
            label1.Text = "Период:";
            // 
            // bDisketa
            // 
            this.bDisketa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDisketa.Location = new System.Drawing.Point(565, 275);
            this.bDisketa.Name = "bDisketa";
            this.bDisketa.Size = new System.Drawing.Size(75, 23);
            this.bDisketa.TabIndex = 6;
            this.bDisketa.Text = "Дискета";
            this.bDisketa.UseVisualStyleBackColor = true;
            this.bDisketa.Click += new System.EventHandler(this.bDisketa_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Location = new System.Drawing.Point(646, 275);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 8;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // dgvDanni
            // 
            this.dgvDanni.AllowUserToDeleteRows = false;
            this.dgvDanni.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDanni.AutoGenerateColumns = false;
            this.dgvDanni.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDanni.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDanni.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDanni.DataSource = this.bsPoleta;
            this.dgvDanni.Location = new System.Drawing.Point(3, 30);
            this.dgvDanni.Name = "dgvDanni";
            this.dgvDanni.RowHeadersVisible = false;
            this.dgvDanni.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDanni.Size = new System.Drawing.Size(718, 239);
            this.dgvDanni.TabIndex = 0;
            this.dgvDanni.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvDanni_CellBeginEdit);
            this.dgvDanni.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvDanni_KeyDown);
            this.dgvDanni.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvDanni_RowValidating);
            this.dgvDanni.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvDanni_CellFormatting);
            this.dgvDanni.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgvDanni_CellParsing);
            this.dgvDanni.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDanni_RowLeave);
            this.dgvDanni.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvDanni_CellValidating);
            this.dgvDanni.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDanni_CellEndEdit);
            this.dgvDanni.SelectionChanged += new System.EventHandler(this.dgvDanni_SelectionChanged);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(659, 322);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 3;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // hlpD6Izprateni
            // 
            this.hlpD6Izprateni.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 322);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 5;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmIzprateniDekl6
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(751, 357);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpD6Izprateni.SetHelpKeyword(this, "304");
            this.hlpD6Izprateni.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmIzprateniDekl6";
            this.hlpD6Izprateni.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Изпратени данни за декларация №6";
            this.Load += new System.EventHandler(this.FrmIzprateniDekl6_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDanni)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsPoleta)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.Button bDisketa;
        private System.Windows.Forms.DataGridView dgvDanni;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.ComboBox cbOtMesec;
        private System.Windows.Forms.ComboBox cbDoMesec;
        private System.Windows.Forms.BindingSource bsPoleta;
        private System.Windows.Forms.HelpProvider hlpD6Izprateni;
        private System.Windows.Forms.Button bHelp;
    }
}
