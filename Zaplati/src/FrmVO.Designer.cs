namespace Zaplati
{
    partial class FrmVO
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
            this.lstVo = new System.Windows.Forms.ListBox();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuIztrii = new System.Windows.Forms.ToolStripMenuItem();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.pVO = new System.Windows.Forms.Panel();
            this.bIztrii = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.popMenu.SuspendLayout();
            this.pVO.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(35, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(86, 13);
            label2.TabIndex = 2;
            label2.Text = "Наименование:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(29, 13);
            label1.TabIndex = 1;
            label1.Text = "Код:";
            // 
            // lstVo
            // 
            this.lstVo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstVo.ContextMenuStrip = this.popMenu;
            this.lstVo.FormattingEnabled = true;
            this.lstVo.Location = new System.Drawing.Point(3, 49);
            this.lstVo.Name = "lstVo";
            this.lstVo.Size = new System.Drawing.Size(200, 173);
            this.lstVo.Sorted = true;
            this.lstVo.TabIndex = 0;
            this.lstVo.SelectedIndexChanged += new System.EventHandler(this.lstVo_SelectedIndexChanged);
            this.lstVo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstVo_MouseDown);
            this.lstVo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstVo_KeyUp);
            // 
            // popMenu
            // 
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIztrii});
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(140, 26);
            // 
            // menuIztrii
            // 
            this.menuIztrii.Name = "menuIztrii";
            this.menuIztrii.Size = new System.Drawing.Size(139, 22);
            this.menuIztrii.Text = "Изтриване";
            this.menuIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(142, 276);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 3;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(128, 228);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 4;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // pVO
            // 
            this.pVO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pVO.Controls.Add(this.bIztrii);
            this.pVO.Controls.Add(label2);
            this.pVO.Controls.Add(label1);
            this.pVO.Controls.Add(this.bZapazi);
            this.pVO.Controls.Add(this.lstVo);
            this.pVO.Location = new System.Drawing.Point(12, 12);
            this.pVO.Name = "pVO";
            this.pVO.Size = new System.Drawing.Size(210, 258);
            this.pVO.TabIndex = 5;
            // 
            // bIztrii
            // 
            this.bIztrii.Location = new System.Drawing.Point(47, 228);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 5;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
            // 
            // FrmVO
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(234, 311);
            this.Controls.Add(this.pVO);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmVO";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Вид осигурен";
            this.Load += new System.EventHandler(this.FrmVO_Load);
            this.popMenu.ResumeLayout(false);
            this.pVO.ResumeLayout(false);
            this.pVO.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox lstVo;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.ContextMenuStrip popMenu;
        private System.Windows.Forms.ToolStripMenuItem menuIztrii;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.Panel pVO;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.TextBox eIme;
        private System.Windows.Forms.TextBox eKod;
    }
}
