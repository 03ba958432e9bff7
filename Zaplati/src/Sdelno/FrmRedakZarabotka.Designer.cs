namespace Sdelno
{
    partial class FrmRedakZarabotka
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.TextBox eGotovaSuma;
        private System.Windows.Forms.CheckBox ckbGotovaSuma;
        private System.Windows.Forms.TextBox eBroi;
        private System.Windows.Forms.ComboBox cbPorachki;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.TextBox eSuma;
        private System.Windows.Forms.TextBox eOtDen;
        private System.Windows.Forms.ErrorProvider errProv;
        private System.Windows.Forms.ComboBox cbOperaciq;
        private System.Windows.Forms.ComboBox cbVidOperaciq;
        private System.Windows.Forms.TextBox eSlujitel;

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
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label10;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label labelSl;
            this.components = new System.ComponentModel.Container();
            this.cbOperaciq = new System.Windows.Forms.ComboBox();
            this.eOtDen = new System.Windows.Forms.TextBox();
            this.cbPorachki = new System.Windows.Forms.ComboBox();
            this.eSuma = new System.Windows.Forms.TextBox();
            this.eGotovaSuma = new System.Windows.Forms.TextBox();
            this.ckbGotovaSuma = new System.Windows.Forms.CheckBox();
            this.eBroi = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
            this.cbVidOperaciq = new System.Windows.Forms.ComboBox();
            this.eSlujitel = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            labelSl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 119);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(69, 13);
            label1.TabIndex = 0;
            label1.Text = "Количество:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(140, 91);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(54, 13);
            label2.TabIndex = 3;
            label2.Text = "Поръчка:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(12, 92);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(44, 13);
            label10.TabIndex = 17;
            label10.Text = "От ден:";
            // 
            // cbOperaciq
            // 
            this.cbOperaciq.FormattingEnabled = true;
            this.cbOperaciq.Location = new System.Drawing.Point(98, 62);
            this.cbOperaciq.Name = "cbOperaciq";
            this.cbOperaciq.Size = new System.Drawing.Size(250, 21);
            this.cbOperaciq.TabIndex = 1;
            this.cbOperaciq.Validating += new System.ComponentModel.CancelEventHandler(this.cbOperaciq_Validating);
            this.cbOperaciq.SelectedIndexChanged += new System.EventHandler(this.cbOperaciq_SelectedIndexChanged);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(12, 65);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(60, 13);
            label8.TabIndex = 55;
            label8.Text = "Операция:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(12, 38);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(80, 13);
            label7.TabIndex = 53;
            label7.Text = "Вид операция:";
            // 
            // eOtDen
            // 
            this.eOtDen.Location = new System.Drawing.Point(98, 88);
            this.eOtDen.Name = "eOtDen";
            this.eOtDen.Size = new System.Drawing.Size(36, 20);
            this.eOtDen.TabIndex = 2;
            this.eOtDen.Validating += new System.ComponentModel.CancelEventHandler(this.eOtDen_Validating);
            // 
            // cbPorachki
            // 
            this.cbPorachki.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbPorachki.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPorachki.FormattingEnabled = true;
            this.cbPorachki.Location = new System.Drawing.Point(200, 89);
            this.cbPorachki.Name = "cbPorachki";
            this.cbPorachki.Size = new System.Drawing.Size(148, 21);
            this.cbPorachki.TabIndex = 3;
            // 
            // eSuma
            // 
            this.eSuma.Location = new System.Drawing.Point(291, 116);
            this.eSuma.Name = "eSuma";
            this.eSuma.ReadOnly = true;
            this.eSuma.Size = new System.Drawing.Size(57, 20);
            this.eSuma.TabIndex = 7;
            this.eSuma.TabStop = false;
            this.eSuma.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // eGotovaSuma
            // 
            this.eGotovaSuma.Enabled = false;
            this.eGotovaSuma.Location = new System.Drawing.Point(235, 116);
            this.eGotovaSuma.Name = "eGotovaSuma";
            this.eGotovaSuma.Size = new System.Drawing.Size(50, 20);
            this.eGotovaSuma.TabIndex = 6;
            this.eGotovaSuma.Validated += new System.EventHandler(this.eGotovaSuma_Validated);
            this.eGotovaSuma.Validating += new System.ComponentModel.CancelEventHandler(this.eDecimal_Validating);
            // 
            // ckbGotovaSuma
            // 
            this.ckbGotovaSuma.AutoSize = true;
            this.ckbGotovaSuma.Location = new System.Drawing.Point(140, 118);
            this.ckbGotovaSuma.Name = "ckbGotovaSuma";
            this.ckbGotovaSuma.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ckbGotovaSuma.Size = new System.Drawing.Size(89, 17);
            this.ckbGotovaSuma.TabIndex = 5;
            this.ckbGotovaSuma.Text = "Готова сума";
            this.ckbGotovaSuma.UseVisualStyleBackColor = true;
            this.ckbGotovaSuma.CheckedChanged += new System.EventHandler(this.ckbGotovaSuma_CheckedChanged);
            // 
            // eBroi
            // 
            this.eBroi.Location = new System.Drawing.Point(98, 116);
            this.eBroi.Name = "eBroi";
            this.eBroi.Size = new System.Drawing.Size(36, 20);
            this.eBroi.TabIndex = 4;
            this.eBroi.Validated += new System.EventHandler(this.eBroi_Validated);
            this.eBroi.Enter += new System.EventHandler(this.eEdit_Enter);
            this.eBroi.Validating += new System.ComponentModel.CancelEventHandler(this.eDecimal_Validating);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bZatvori.Location = new System.Drawing.Point(268, 142);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(80, 23);
            this.bZatvori.TabIndex = 11;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bZapazi.Location = new System.Drawing.Point(188, 142);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(74, 23);
            this.bZapazi.TabIndex = 10;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // errProv
            // 
            this.errProv.ContainerControl = this;
            // 
            // cbVidOperaciq
            // 
            this.cbVidOperaciq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVidOperaciq.FormattingEnabled = true;
            this.cbVidOperaciq.Location = new System.Drawing.Point(98, 35);
            this.cbVidOperaciq.Name = "cbVidOperaciq";
            this.cbVidOperaciq.Size = new System.Drawing.Size(250, 21);
            this.cbVidOperaciq.TabIndex = 0;
            this.cbVidOperaciq.SelectedIndexChanged += new System.EventHandler(this.cbVidOperaciq_SelectedIndexChanged);
            // 
            // labelSl
            // 
            labelSl.AutoSize = true;
            labelSl.Location = new System.Drawing.Point(12, 12);
            labelSl.Name = "label3";
            labelSl.Size = new System.Drawing.Size(59, 13);
            labelSl.TabIndex = 56;
            labelSl.Text = "Служител:";
            // 
            // eSlujitel
            // 
            this.eSlujitel.Location = new System.Drawing.Point(98, 9);
            this.eSlujitel.Name = "eSlujitel";
            this.eSlujitel.ReadOnly = true;
            this.eSlujitel.Size = new System.Drawing.Size(250, 20);
            this.eSlujitel.TabIndex = 57;
            // 
            // FrmRedakZarabotka
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(360, 177);
            this.Controls.Add(this.eSlujitel);
            this.Controls.Add(labelSl);
            this.Controls.Add(this.eSuma);
            this.Controls.Add(this.eGotovaSuma);
            this.Controls.Add(label10);
            this.Controls.Add(this.ckbGotovaSuma);
            this.Controls.Add(this.eOtDen);
            this.Controls.Add(this.eBroi);
            this.Controls.Add(this.cbOperaciq);
            this.Controls.Add(label1);
            this.Controls.Add(label2);
            this.Controls.Add(this.cbPorachki);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(label8);
            this.Controls.Add(this.cbVidOperaciq);
            this.Controls.Add(label7);
            this.Controls.Add(this.bZatvori);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmRedakZarabotka";
            this.ShowInTaskbar = false;
            this.Text = "Редактиране на заработка";
            this.Load += new System.EventHandler(this.FrmRedakZarabotka_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
