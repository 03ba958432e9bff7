namespace Zaplati.Pechat
{
    partial class FrmPrint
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
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.GroupBox groupBox2;
            this.eSelectedPagesTo = new System.Windows.Forms.NumericUpDown();
            this.eSelectedPagesFrom = new System.Windows.Forms.NumericUpDown();
            this.sSelectedPagesTo = new System.Windows.Forms.Label();
            this.sSelectedPagesFrom = new System.Windows.Forms.Label();
            this.rbSelectedPages = new System.Windows.Forms.RadioButton();
            this.rbAllPages = new System.Windows.Forms.RadioButton();
            this.ckbDrugo = new System.Windows.Forms.CheckBox();
            this.ckbData = new System.Windows.Forms.CheckBox();
            this.ckbPageNumber = new System.Windows.Forms.CheckBox();
            this.eFirstPageNumber = new System.Windows.Forms.NumericUpDown();
            this.sFirstPageNumber = new System.Windows.Forms.Label();
            this.eFooter = new System.Windows.Forms.TextBox();
            this.ckbFooter = new System.Windows.Forms.CheckBox();
            this.eHeader = new System.Windows.Forms.TextBox();
            this.ckbHeader = new System.Windows.Forms.CheckBox();
            this.bPrint = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.ckbKondenziran = new System.Windows.Forms.CheckBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eSelectedPagesTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eSelectedPagesFrom)).BeginInit();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eFirstPageNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.eSelectedPagesTo);
            groupBox1.Controls.Add(this.eSelectedPagesFrom);
            groupBox1.Controls.Add(this.sSelectedPagesTo);
            groupBox1.Controls.Add(this.sSelectedPagesFrom);
            groupBox1.Controls.Add(this.rbSelectedPages);
            groupBox1.Controls.Add(this.rbAllPages);
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(270, 100);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Страници за печат";
            // 
            // eSelectedPagesTo
            // 
            this.eSelectedPagesTo.Location = new System.Drawing.Point(159, 66);
            this.eSelectedPagesTo.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.eSelectedPagesTo.Name = "eSelectedPagesTo";
            this.eSelectedPagesTo.Size = new System.Drawing.Size(63, 20);
            this.eSelectedPagesTo.TabIndex = 3;
            // 
            // eSelectedPagesFrom
            // 
            this.eSelectedPagesFrom.Location = new System.Drawing.Point(48, 66);
            this.eSelectedPagesFrom.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.eSelectedPagesFrom.Name = "eSelectedPagesFrom";
            this.eSelectedPagesFrom.Size = new System.Drawing.Size(63, 20);
            this.eSelectedPagesFrom.TabIndex = 2;
            // 
            // sSelectedPagesTo
            // 
            this.sSelectedPagesTo.AutoSize = true;
            this.sSelectedPagesTo.Location = new System.Drawing.Point(131, 68);
            this.sSelectedPagesTo.Name = "sSelectedPagesTo";
            this.sSelectedPagesTo.Size = new System.Drawing.Size(22, 13);
            this.sSelectedPagesTo.TabIndex = 14;
            this.sSelectedPagesTo.Text = "До";
            // 
            // sSelectedPagesFrom
            // 
            this.sSelectedPagesFrom.AutoSize = true;
            this.sSelectedPagesFrom.Location = new System.Drawing.Point(22, 68);
            this.sSelectedPagesFrom.Name = "sSelectedPagesFrom";
            this.sSelectedPagesFrom.Size = new System.Drawing.Size(20, 13);
            this.sSelectedPagesFrom.TabIndex = 13;
            this.sSelectedPagesFrom.Text = "От";
            // 
            // rbSelectedPages
            // 
            this.rbSelectedPages.AutoSize = true;
            this.rbSelectedPages.Location = new System.Drawing.Point(6, 42);
            this.rbSelectedPages.Name = "rbSelectedPages";
            this.rbSelectedPages.Size = new System.Drawing.Size(73, 17);
            this.rbSelectedPages.TabIndex = 1;
            this.rbSelectedPages.TabStop = true;
            this.rbSelectedPages.Text = "Страници";
            this.rbSelectedPages.UseVisualStyleBackColor = true;
            // 
            // rbAllPages
            // 
            this.rbAllPages.AutoSize = true;
            this.rbAllPages.Location = new System.Drawing.Point(6, 19);
            this.rbAllPages.Name = "rbAllPages";
            this.rbAllPages.Size = new System.Drawing.Size(61, 17);
            this.rbAllPages.TabIndex = 0;
            this.rbAllPages.TabStop = true;
            this.rbAllPages.Text = "Всички";
            this.rbAllPages.UseVisualStyleBackColor = true;
            this.rbAllPages.CheckedChanged += new System.EventHandler(this.rbAllPages_CheckedChanged);
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBox2.Controls.Add(this.ckbDrugo);
            groupBox2.Controls.Add(this.ckbData);
            groupBox2.Controls.Add(this.ckbPageNumber);
            groupBox2.Controls.Add(this.eFirstPageNumber);
            groupBox2.Controls.Add(this.sFirstPageNumber);
            groupBox2.Controls.Add(this.eFooter);
            groupBox2.Controls.Add(this.ckbFooter);
            groupBox2.Controls.Add(this.eHeader);
            groupBox2.Controls.Add(this.ckbHeader);
            groupBox2.Location = new System.Drawing.Point(12, 118);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(270, 221);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            // 
            // ckbDrugo
            // 
            this.ckbDrugo.AutoSize = true;
            this.ckbDrugo.Location = new System.Drawing.Point(25, 163);
            this.ckbDrugo.Name = "ckbDrugo";
            this.ckbDrugo.Size = new System.Drawing.Size(57, 17);
            this.ckbDrugo.TabIndex = 19;
            this.ckbDrugo.Text = "Друго";
            this.ckbDrugo.UseVisualStyleBackColor = true;
            this.ckbDrugo.CheckedChanged += new System.EventHandler(this.ckbDrugo_CheckedChanged);
            // 
            // ckbData
            // 
            this.ckbData.AutoSize = true;
            this.ckbData.Location = new System.Drawing.Point(25, 140);
            this.ckbData.Name = "ckbData";
            this.ckbData.Size = new System.Drawing.Size(52, 17);
            this.ckbData.TabIndex = 18;
            this.ckbData.Text = "Дата";
            this.ckbData.UseVisualStyleBackColor = true;
            // 
            // ckbPageNumber
            // 
            this.ckbPageNumber.AutoSize = true;
            this.ckbPageNumber.Location = new System.Drawing.Point(25, 91);
            this.ckbPageNumber.Name = "ckbPageNumber";
            this.ckbPageNumber.Size = new System.Drawing.Size(160, 17);
            this.ckbPageNumber.TabIndex = 17;
            this.ckbPageNumber.Text = "Номерация на страниците";
            this.ckbPageNumber.UseVisualStyleBackColor = true;
            this.ckbPageNumber.CheckedChanged += new System.EventHandler(this.ckbPageNumber_CheckedChanged);
            // 
            // eFirstPageNumber
            // 
            this.eFirstPageNumber.Location = new System.Drawing.Point(48, 114);
            this.eFirstPageNumber.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.eFirstPageNumber.Name = "eFirstPageNumber";
            this.eFirstPageNumber.Size = new System.Drawing.Size(63, 20);
            this.eFirstPageNumber.TabIndex = 16;
            this.eFirstPageNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // sFirstPageNumber
            // 
            this.sFirstPageNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sFirstPageNumber.Location = new System.Drawing.Point(117, 111);
            this.sFirstPageNumber.Name = "sFirstPageNumber";
            this.sFirstPageNumber.Size = new System.Drawing.Size(105, 32);
            this.sFirstPageNumber.TabIndex = 15;
            this.sFirstPageNumber.Text = "Номер на първата страница";
            // 
            // eFooter
            // 
            this.eFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eFooter.Location = new System.Drawing.Point(48, 186);
            this.eFooter.MaxLength = 60;
            this.eFooter.Name = "eFooter";
            this.eFooter.Size = new System.Drawing.Size(197, 20);
            this.eFooter.TabIndex = 10;
            // 
            // ckbFooter
            // 
            this.ckbFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbFooter.AutoSize = true;
            this.ckbFooter.Location = new System.Drawing.Point(6, 68);
            this.ckbFooter.Name = "ckbFooter";
            this.ckbFooter.Size = new System.Drawing.Size(119, 17);
            this.ckbFooter.TabIndex = 6;
            this.ckbFooter.Text = "Долен колонтитул";
            this.ckbFooter.UseVisualStyleBackColor = true;
            this.ckbFooter.CheckedChanged += new System.EventHandler(this.ckbFooter_CheckedChanged);
            // 
            // eHeader
            // 
            this.eHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eHeader.Location = new System.Drawing.Point(25, 42);
            this.eHeader.MaxLength = 20;
            this.eHeader.Name = "eHeader";
            this.eHeader.Size = new System.Drawing.Size(220, 20);
            this.eHeader.TabIndex = 5;
            // 
            // ckbHeader
            // 
            this.ckbHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbHeader.AutoSize = true;
            this.ckbHeader.Location = new System.Drawing.Point(6, 19);
            this.ckbHeader.Name = "ckbHeader";
            this.ckbHeader.Size = new System.Drawing.Size(116, 17);
            this.ckbHeader.TabIndex = 4;
            this.ckbHeader.Text = "Горен колонтитул";
            this.ckbHeader.UseVisualStyleBackColor = true;
            this.ckbHeader.CheckedChanged += new System.EventHandler(this.ckbHeader_CheckedChanged);
            // 
            // bPrint
            // 
            this.bPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bPrint.Location = new System.Drawing.Point(126, 345);
            this.bPrint.Name = "bPrint";
            this.bPrint.Size = new System.Drawing.Size(75, 23);
            this.bPrint.TabIndex = 11;
            this.bPrint.Text = "Печат";
            this.bPrint.UseVisualStyleBackColor = true;
            this.bPrint.Click += new System.EventHandler(this.bPrint_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.Location = new System.Drawing.Point(207, 345);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 12;
            this.bCancel.Text = "Прекрати";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // ckbKondenziran
            // 
            this.ckbKondenziran.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ckbKondenziran.AutoSize = true;
            this.ckbKondenziran.Location = new System.Drawing.Point(12, 349);
            this.ckbKondenziran.Name = "ckbKondenziran";
            this.ckbKondenziran.Size = new System.Drawing.Size(93, 17);
            this.ckbKondenziran.TabIndex = 13;
            this.ckbKondenziran.Text = "Кондензиран";
            this.ckbKondenziran.UseVisualStyleBackColor = true;
            // 
            // FrmPrint
            // 
            this.AcceptButton = this.bPrint;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 380);
            this.Controls.Add(this.ckbKondenziran);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bPrint);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPrint";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmPrint";
            this.Load += new System.EventHandler(this.FrmPrint_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eSelectedPagesTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eSelectedPagesFrom)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eFirstPageNumber)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bPrint;
        private System.Windows.Forms.Button bCancel;
        private System.Windows.Forms.RadioButton rbSelectedPages;
        private System.Windows.Forms.RadioButton rbAllPages;
        private System.Windows.Forms.CheckBox ckbHeader;
        private System.Windows.Forms.TextBox eFooter;
        private System.Windows.Forms.CheckBox ckbFooter;
        private System.Windows.Forms.TextBox eHeader;
        private System.Windows.Forms.Label sSelectedPagesTo;
        private System.Windows.Forms.Label sSelectedPagesFrom;
        private System.Windows.Forms.NumericUpDown eSelectedPagesFrom;
        private System.Windows.Forms.NumericUpDown eSelectedPagesTo;
        private System.Windows.Forms.Label sFirstPageNumber;
        private System.Windows.Forms.NumericUpDown eFirstPageNumber;
        private System.Windows.Forms.CheckBox ckbKondenziran;
        private System.Windows.Forms.CheckBox ckbPageNumber;
        private System.Windows.Forms.CheckBox ckbData;
        private System.Windows.Forms.CheckBox ckbDrugo;
    }
}
