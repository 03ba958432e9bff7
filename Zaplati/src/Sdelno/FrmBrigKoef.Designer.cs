namespace Sdelno
{
    partial class FrmBrigKoef
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.cbBrigadi = new System.Windows.Forms.ComboBox();
            this.cbPorachki = new System.Windows.Forms.ComboBox();
            this.lbPorachki = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.eObstaSuma = new System.Windows.Forms.TextBox();
            this.bIztrii = new System.Windows.Forms.Button();
            this.dgvKoef = new System.Windows.Forms.DataGridView();
            this.ColumnKad = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnKoef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSuma = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bZatvori = new System.Windows.Forms.Button();
            this.eDopSuma = new System.Windows.Forms.TextBox();
            this.ckbObstaSuma = new System.Windows.Forms.CheckBox();
            this.bZapazi = new System.Windows.Forms.Button();
            this.eSumaZar = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKoef)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 43);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(54, 13);
            label2.TabIndex = 3;
            label2.Text = "Поръчки:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(166, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(48, 13);
            label1.TabIndex = 7;
            label1.Text = "бригада";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(268, 43);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(62, 13);
            label3.TabIndex = 10;
            label3.Text = "Доп. сума:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(332, 15);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(67, 13);
            label4.TabIndex = 16;
            label4.Text = "Обща сума:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(166, 43);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(79, 13);
            label5.TabIndex = 17;
            label5.Text = "От заработки:";
            // 
            // cbBrigadi
            // 
            this.cbBrigadi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBrigadi.FormattingEnabled = true;
            this.cbBrigadi.Location = new System.Drawing.Point(12, 12);
            this.cbBrigadi.Name = "cbBrigadi";
            this.cbBrigadi.Size = new System.Drawing.Size(148, 21);
            this.cbBrigadi.Sorted = true;
            this.cbBrigadi.TabIndex = 1;
            this.cbBrigadi.SelectedIndexChanged += new System.EventHandler(this.cbBrigadi_SelectedIndexChanged);
            // 
            // cbPorachki
            // 
            this.cbPorachki.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPorachki.FormattingEnabled = true;
            this.cbPorachki.Location = new System.Drawing.Point(12, 59);
            this.cbPorachki.Name = "cbPorachki";
            this.cbPorachki.Size = new System.Drawing.Size(148, 21);
            this.cbPorachki.Sorted = true;
            this.cbPorachki.TabIndex = 4;
            this.cbPorachki.SelectedIndexChanged += new System.EventHandler(this.cbPorachki_SelectedIndexChanged);
            // 
            // lbPorachki
            // 
            this.lbPorachki.FormattingEnabled = true;
            this.lbPorachki.IntegralHeight = false;
            this.lbPorachki.Location = new System.Drawing.Point(12, 86);
            this.lbPorachki.Name = "lbPorachki";
            this.lbPorachki.Size = new System.Drawing.Size(148, 208);
            this.lbPorachki.Sorted = true;
            this.lbPorachki.TabIndex = 5;
            this.lbPorachki.SelectedIndexChanged += new System.EventHandler(this.lbPorachki_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(0, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(505, 1);
            this.panel1.TabIndex = 6;
            // 
            // eObstaSuma
            // 
            this.eObstaSuma.Location = new System.Drawing.Point(405, 12);
            this.eObstaSuma.Name = "eObstaSuma";
            this.eObstaSuma.ReadOnly = true;
            this.eObstaSuma.Size = new System.Drawing.Size(87, 20);
            this.eObstaSuma.TabIndex = 8;
            this.eObstaSuma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bIztrii.Location = new System.Drawing.Point(85, 300);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 9;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // dgvKoef
            // 
            this.dgvKoef.AllowUserToAddRows = false;
            this.dgvKoef.AllowUserToDeleteRows = false;
            this.dgvKoef.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvKoef.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKoef.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnKad,
            this.ColumnKoef,
            this.ColumnSuma});
            this.dgvKoef.Location = new System.Drawing.Point(166, 86);
            this.dgvKoef.Name = "dgvKoef";
            this.dgvKoef.RowHeadersVisible = false;
            this.dgvKoef.ShowEditingIcon = false;
            this.dgvKoef.Size = new System.Drawing.Size(326, 208);
            this.dgvKoef.TabIndex = 11;
            this.dgvKoef.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvKoef_CellValidating);
            // 
            // ColumnKad
            // 
            this.ColumnKad.HeaderText = "Кадър";
            this.ColumnKad.Name = "ColumnKad";
            this.ColumnKad.ReadOnly = true;
            this.ColumnKad.Width = 120;
            // 
            // ColumnKoef
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColumnKoef.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnKoef.HeaderText = "Коефициент";
            this.ColumnKoef.Name = "ColumnKoef";
            this.ColumnKoef.Width = 80;
            // 
            // ColumnSuma
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColumnSuma.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnSuma.HeaderText = "Сума";
            this.ColumnSuma.Name = "ColumnSuma";
            this.ColumnSuma.ReadOnly = true;
            this.ColumnSuma.Width = 80;
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(417, 300);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 17;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // eDopSuma
            // 
            this.eDopSuma.Location = new System.Drawing.Point(268, 59);
            this.eDopSuma.Name = "eDopSuma";
            this.eDopSuma.Size = new System.Drawing.Size(96, 20);
            this.eDopSuma.TabIndex = 13;
            this.eDopSuma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ckbObstaSuma
            // 
            this.ckbObstaSuma.AutoSize = true;
            this.ckbObstaSuma.Location = new System.Drawing.Point(384, 61);
            this.ckbObstaSuma.Name = "ckbObstaSuma";
            this.ckbObstaSuma.Size = new System.Drawing.Size(108, 17);
            this.ckbObstaSuma.TabIndex = 14;
            this.ckbObstaSuma.Text = "Обща за всички";
            this.ckbObstaSuma.UseVisualStyleBackColor = true;
            this.ckbObstaSuma.Visible = false;
            this.ckbObstaSuma.CheckedChanged += new System.EventHandler(this.ckbObstaSuma_CheckedChanged);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bZapazi.Location = new System.Drawing.Point(166, 300);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 15;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // eSumaZar
            // 
            this.eSumaZar.Location = new System.Drawing.Point(166, 59);
            this.eSumaZar.Name = "eSumaZar";
            this.eSumaZar.ReadOnly = true;
            this.eSumaZar.Size = new System.Drawing.Size(96, 20);
            this.eSumaZar.TabIndex = 12;
            this.eSumaZar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // FrmBrigKoef
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(504, 335);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.ckbObstaSuma);
            this.Controls.Add(this.eSumaZar);
            this.Controls.Add(this.eDopSuma);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.dgvKoef);
            this.Controls.Add(label3);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.eObstaSuma);
            this.Controls.Add(label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lbPorachki);
            this.Controls.Add(this.cbPorachki);
            this.Controls.Add(label2);
            this.Controls.Add(this.cbBrigadi);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBrigKoef";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Бригадни коефициенти";
            this.Load += new System.EventHandler(this.FrmBrigKoef_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvKoef)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cbBrigadi;
        private System.Windows.Forms.ComboBox cbPorachki;
        private System.Windows.Forms.ListBox lbPorachki;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox eObstaSuma;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.DataGridView dgvKoef;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.TextBox eDopSuma;
        private System.Windows.Forms.CheckBox ckbObstaSuma;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnKad;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnKoef;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSuma;
        private System.Windows.Forms.TextBox eSumaZar;
    }
}
