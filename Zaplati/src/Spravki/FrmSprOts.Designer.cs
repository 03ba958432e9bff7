namespace Zaplati.Spravki
{
    partial class FrmSprOts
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
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSprOts));
            this.dtpOt = new System.Windows.Forms.DateTimePicker();
            this.dtpDo = new System.Windows.Forms.DateTimePicker();
            this.bPokaji = new System.Windows.Forms.Button();
            this.clbOts = new System.Windows.Forms.CheckedListBox();
            this.bPechat = new System.Windows.Forms.Button();
            this.dgvOts = new System.Windows.Forms.DataGridView();
            this.col_slNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_ime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_Ots = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_ot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_do = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_rabDni = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_calDni = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.bSlNoEGN = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOts)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(785, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(20, 13);
            label1.TabIndex = 2;
            label1.Text = "От";
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(785, 41);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(22, 13);
            label2.TabIndex = 3;
            label2.Text = "До";
            // 
            // dtpOt
            // 
            this.dtpOt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpOt.CustomFormat = "";
            this.dtpOt.Location = new System.Drawing.Point(813, 11);
            this.dtpOt.Name = "dtpOt";
            this.dtpOt.Size = new System.Drawing.Size(167, 20);
            this.dtpOt.TabIndex = 1;
            this.dtpOt.Value = new System.DateTime(2014, 2, 16, 18, 2, 0, 0);
            // 
            // dtpDo
            // 
            this.dtpDo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpDo.CustomFormat = "";
            this.dtpDo.Location = new System.Drawing.Point(813, 37);
            this.dtpDo.Name = "dtpDo";
            this.dtpDo.Size = new System.Drawing.Size(167, 20);
            this.dtpDo.TabIndex = 2;
            this.dtpDo.Value = new System.DateTime(2014, 2, 16, 18, 2, 0, 0);
            // 
            // bPokaji
            // 
            this.bPokaji.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPokaji.Location = new System.Drawing.Point(841, 386);
            this.bPokaji.Name = "bPokaji";
            this.bPokaji.Size = new System.Drawing.Size(139, 23);
            this.bPokaji.TabIndex = 5;
            this.bPokaji.Text = "Покажи";
            this.bPokaji.UseVisualStyleBackColor = true;
            this.bPokaji.Click += new System.EventHandler(this.bPokaji_Click);
            // 
            // clbOts
            // 
            this.clbOts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbOts.CheckOnClick = true;
            this.clbOts.Location = new System.Drawing.Point(788, 64);
            this.clbOts.Name = "clbOts";
            this.clbOts.Size = new System.Drawing.Size(192, 289);
            this.clbOts.TabIndex = 3;
            // 
            // bPechat
            // 
            this.bPechat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPechat.Image = ((System.Drawing.Image)(resources.GetObject("bPechat.Image")));
            this.bPechat.Location = new System.Drawing.Point(788, 386);
            this.bPechat.Name = "bPechat";
            this.bPechat.Size = new System.Drawing.Size(47, 23);
            this.bPechat.TabIndex = 6;
            this.bPechat.UseVisualStyleBackColor = true;
            this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
            // 
            // dgvOts
            // 
            this.dgvOts.AllowUserToAddRows = false;
            this.dgvOts.AllowUserToDeleteRows = false;
            this.dgvOts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvOts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_slNo,
            this.col_ime,
            this.col_Ots,
            this.col_ot,
            this.col_do,
            this.col_rabDni,
            this.col_calDni});
            this.dgvOts.Location = new System.Drawing.Point(12, 11);
            this.dgvOts.Name = "dgvOts";
            this.dgvOts.ReadOnly = true;
            this.dgvOts.RowHeadersVisible = false;
            this.dgvOts.Size = new System.Drawing.Size(770, 398);
            this.dgvOts.TabIndex = 0;
            // 
            // col_slNo
            // 
            this.col_slNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.col_slNo.HeaderText = "Сл.номер";
            this.col_slNo.MaxInputLength = 12;
            this.col_slNo.MinimumWidth = 83;
            this.col_slNo.Name = "col_slNo";
            this.col_slNo.ReadOnly = true;
            this.col_slNo.Width = 83;
            // 
            // col_ime
            // 
            this.col_ime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.col_ime.HeaderText = "Име";
            this.col_ime.MaxInputLength = 50;
            this.col_ime.Name = "col_ime";
            this.col_ime.ReadOnly = true;
            this.col_ime.Width = 54;
            // 
            // col_Ots
            // 
            this.col_Ots.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.col_Ots.HeaderText = "Отсъствие";
            this.col_Ots.MaxInputLength = 50;
            this.col_Ots.Name = "col_Ots";
            this.col_Ots.ReadOnly = true;
            this.col_Ots.Width = 87;
            // 
            // col_ot
            // 
            this.col_ot.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.col_ot.HeaderText = "От";
            this.col_ot.MaxInputLength = 10;
            this.col_ot.Name = "col_ot";
            this.col_ot.ReadOnly = true;
            this.col_ot.Width = 45;
            // 
            // col_do
            // 
            this.col_do.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.col_do.HeaderText = "До";
            this.col_do.MaxInputLength = 10;
            this.col_do.Name = "col_do";
            this.col_do.ReadOnly = true;
            this.col_do.Width = 47;
            // 
            // col_rabDni
            // 
            this.col_rabDni.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.col_rabDni.HeaderText = "Р.дни";
            this.col_rabDni.MaxInputLength = 4;
            this.col_rabDni.MinimumWidth = 50;
            this.col_rabDni.Name = "col_rabDni";
            this.col_rabDni.ReadOnly = true;
            this.col_rabDni.Width = 50;
            // 
            // col_calDni
            // 
            this.col_calDni.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.col_calDni.HeaderText = "К.дни";
            this.col_calDni.MaxInputLength = 4;
            this.col_calDni.MinimumWidth = 50;
            this.col_calDni.Name = "col_calDni";
            this.col_calDni.ReadOnly = true;
            // 
            // eZveno
            // 
            this.eZveno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.eZveno.Location = new System.Drawing.Point(841, 360);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(139, 20);
            this.eZveno.TabIndex = 4;
            // 
            // bSlNoEGN
            // 
            this.bSlNoEGN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSlNoEGN.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlDark;
            this.bSlNoEGN.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            this.bSlNoEGN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bSlNoEGN.Location = new System.Drawing.Point(788, 358);
            this.bSlNoEGN.Name = "bSlNoEGN";
            this.bSlNoEGN.Size = new System.Drawing.Size(47, 23);
            this.bSlNoEGN.TabIndex = 7;
            this.bSlNoEGN.Text = "Сл. №";
            this.bSlNoEGN.UseVisualStyleBackColor = true;
            this.bSlNoEGN.Click += new System.EventHandler(this.bSlNoEGN_Click);
            // 
            // FrmSprOts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 421);
            this.Controls.Add(this.bSlNoEGN);
            this.Controls.Add(this.eZveno);
            this.Controls.Add(this.dgvOts);
            this.Controls.Add(this.bPechat);
            this.Controls.Add(this.clbOts);
            this.Controls.Add(this.bPokaji);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.dtpDo);
            this.Controls.Add(this.dtpOt);
            this.Name = "FrmSprOts";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Справка Отсъствия";
            this.Load += new System.EventHandler(this.FrmSprOts_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.DateTimePicker dtpOt;
        private System.Windows.Forms.DateTimePicker dtpDo;
        private System.Windows.Forms.Button bPokaji;
        private System.Windows.Forms.CheckedListBox clbOts;
        private System.Windows.Forms.Button bPechat;
        private System.Windows.Forms.DataGridView dgvOts;
        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.Button bSlNoEGN;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_slNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_ime;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_Ots;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_ot;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_do;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_rabDni;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_calDni;
    }
}
