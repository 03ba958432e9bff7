using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    partial class FrmKlasoveGen : Form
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
            this.eDo = new TextBox();
            this.eOt = new TextBox();
            this.eKoef = new TextBox();
            this.eOtProcent = new TextBox();
            this.ePrez = new TextBox();
            this.bOK = new Button();
            this.bZatvori = new Button();
            this.eKat = new TextBox();
            Label label2 = new Label();
            Label label3 = new Label();
            GroupBox groupBox1 = new GroupBox();
            GroupBox groupBox2 = new GroupBox();
            Label label4 = new Label();
            Label label5 = new Label();
            Label label1 = new Label();
            Label label6 = new Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(6, 22);
            label2.Name = "label2";
            label2.Size = new Size(23, 13);
            label2.TabIndex = 0;
            label2.Text = "От:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(6, 48);
            label3.Name = "label3";
            label3.Size = new Size(25, 13);
            label3.TabIndex = 0;
            label3.Text = "До:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.eDo);
            groupBox1.Controls.Add(this.eOt);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            groupBox1.Location = new Point(12, 37);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(90, 71);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Стаж";
            // 
            // eDo
            // 
            this.eDo.Location = new Point(37, 45);
            this.eDo.Name = "eDo";
            this.eDo.Size = new Size(47, 20);
            this.eDo.TabIndex = 2;
            // 
            // eOt
            // 
            this.eOt.Location = new Point(37, 19);
            this.eOt.Name = "eOt";
            this.eOt.Size = new Size(47, 20);
            this.eOt.TabIndex = 1;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(this.eKoef);
            groupBox2.Controls.Add(this.eOtProcent);
            groupBox2.Controls.Add(label5);
            groupBox2.Controls.Add(this.ePrez);
            groupBox2.Controls.Add(label1);
            groupBox2.Location = new Point(108, 12);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(111, 96);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            groupBox2.Text = "Увеличение";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(12, 74);
            label4.Name = "label4";
            label4.Size = new Size(40, 13);
            label4.TabIndex = 0;
            label4.Text = "Коеф.:";
            // 
            // eKoef
            // 
            this.eKoef.Location = new Point(58, 71);
            this.eKoef.Name = "eKoef";
            this.eKoef.Size = new Size(47, 20);
            this.eKoef.TabIndex = 2;
            // 
            // eOtProcent
            // 
            this.eOtProcent.Location = new Point(58, 19);
            this.eOtProcent.Name = "eOtProcent";
            this.eOtProcent.Size = new Size(47, 20);
            this.eOtProcent.TabIndex = 0;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(12, 22);
            label5.Name = "label5";
            label5.Size = new Size(23, 13);
            label5.TabIndex = 0;
            label5.Text = "От:";
            // 
            // ePrez
            // 
            this.ePrez.Location = new Point(58, 45);
            this.ePrez.Name = "ePrez";
            this.ePrez.Size = new Size(47, 20);
            this.ePrez.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 48);
            label1.Name = "label1";
            label1.Size = new Size(36, 13);
            label1.TabIndex = 0;
            label1.Text = "През:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(12, 15);
            label6.Name = "label6";
            label6.Size = new Size(63, 13);
            label6.TabIndex = 5;
            label6.Text = "Категория:";
            // 
            // bOK
            // 
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(37, 114);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new Point(118, 114);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // eKat
            // 
            this.eKat.Location = new Point(81, 12);
            this.eKat.Name = "eKat";
            this.eKat.Size = new Size(21, 20);
            this.eKat.TabIndex = 0;
            // 
            // FrmKlasoveGen
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new Size(231, 149);
            this.Controls.Add(this.eKat);
            this.Controls.Add(label6);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmKlasoveGen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Генериране на класове";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox eDo;
        private TextBox eOt;
        private TextBox eKoef;
        private TextBox ePrez;
        private Button bOK;
        private Button bZatvori;
        private TextBox eOtProcent;
        private TextBox eKat;
    }
}
