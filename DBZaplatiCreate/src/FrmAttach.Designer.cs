using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace DBZaplatiCreate
{
    public partial class FrmAttach : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TextBox eFile;
        private System.Windows.Forms.ListBox lbFailove;
        private System.Windows.Forms.Button bDobavi;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.Label label2;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bZatvori = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.eFile = new System.Windows.Forms.TextBox();
            this.lbFailove = new System.Windows.Forms.ListBox();
            this.bDobavi = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(244, 13);
            label1.TabIndex = 7;
            label1.Text = "Път до .mdf файл с данните на предприятието:";
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(181, 236);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 6;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.Location = new System.Drawing.Point(100, 236);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 5;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // eFile
            // 
            this.eFile.Location = new System.Drawing.Point(12, 25);
            this.eFile.Name = "eFile";
            this.eFile.Size = new System.Drawing.Size(244, 20);
            this.eFile.TabIndex = 8;
            // 
            // lbFailove
            // 
            this.lbFailove.FormattingEnabled = true;
            this.lbFailove.IntegralHeight = false;
            this.lbFailove.Location = new System.Drawing.Point(12, 80);
            this.lbFailove.Name = "lbFailove";
            this.lbFailove.Size = new System.Drawing.Size(244, 118);
            this.lbFailove.TabIndex = 9;
            // 
            // bDobavi
            // 
            this.bDobavi.Location = new System.Drawing.Point(12, 51);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 10;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Location = new System.Drawing.Point(181, 51);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 11;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 201);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(244, 32);
            this.label2.TabIndex = 12;
            this.label2.Text = "Забележка: За всеки .mdf файл в същата папка трябва да има и съответен .ldf файл!";
            // 
            // FrmAttach
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(268, 271);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bDobavi);
            this.Controls.Add(this.lbFailove);
            this.Controls.Add(this.eFile);
            this.Controls.Add(label1);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmAttach";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Добавяне на предприятия";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
