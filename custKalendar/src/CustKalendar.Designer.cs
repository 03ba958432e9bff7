namespace custKalendar
{
    partial class CustKalendar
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pDni = new System.Windows.Forms.Panel();
            this.lNed = new System.Windows.Forms.Label();
            this.lSab = new System.Windows.Forms.Label();
            this.lPet = new System.Windows.Forms.Label();
            this.lChet = new System.Windows.Forms.Label();
            this.lSr = new System.Windows.Forms.Label();
            this.lVt = new System.Windows.Forms.Label();
            this.lPon = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lMesec = new System.Windows.Forms.Label();
            this.pDni.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pDni
            // 
            this.pDni.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pDni.Controls.Add(this.lNed);
            this.pDni.Controls.Add(this.lSab);
            this.pDni.Controls.Add(this.lPet);
            this.pDni.Controls.Add(this.lChet);
            this.pDni.Controls.Add(this.lSr);
            this.pDni.Controls.Add(this.lVt);
            this.pDni.Controls.Add(this.lPon);
            this.pDni.Location = new System.Drawing.Point(3, 71);
            this.pDni.Name = "pDni";
            this.pDni.Size = new System.Drawing.Size(270, 118);
            this.pDni.TabIndex = 0;
            // 
            // lNed
            // 
            this.lNed.AutoSize = true;
            this.lNed.Location = new System.Drawing.Point(3, 96);
            this.lNed.Name = "lNed";
            this.lNed.Size = new System.Drawing.Size(15, 13);
            this.lNed.TabIndex = 0;
            this.lNed.Text = "Н";
            // 
            // lSab
            // 
            this.lSab.AutoSize = true;
            this.lSab.Location = new System.Drawing.Point(3, 80);
            this.lSab.Name = "lSab";
            this.lSab.Size = new System.Drawing.Size(14, 13);
            this.lSab.TabIndex = 0;
            this.lSab.Text = "С";
            // 
            // lPet
            // 
            this.lPet.AutoSize = true;
            this.lPet.Location = new System.Drawing.Point(3, 64);
            this.lPet.Name = "lPet";
            this.lPet.Size = new System.Drawing.Size(15, 13);
            this.lPet.TabIndex = 0;
            this.lPet.Text = "П";
            // 
            // lChet
            // 
            this.lChet.AutoSize = true;
            this.lChet.Location = new System.Drawing.Point(3, 48);
            this.lChet.Name = "lChet";
            this.lChet.Size = new System.Drawing.Size(15, 13);
            this.lChet.TabIndex = 0;
            this.lChet.Text = "Ч";
            // 
            // lSr
            // 
            this.lSr.AutoSize = true;
            this.lSr.Location = new System.Drawing.Point(3, 32);
            this.lSr.Name = "lSr";
            this.lSr.Size = new System.Drawing.Size(14, 13);
            this.lSr.TabIndex = 0;
            this.lSr.Text = "С";
            // 
            // lVt
            // 
            this.lVt.AutoSize = true;
            this.lVt.Location = new System.Drawing.Point(3, 16);
            this.lVt.Name = "lVt";
            this.lVt.Size = new System.Drawing.Size(14, 13);
            this.lVt.TabIndex = 0;
            this.lVt.Text = "В";
            // 
            // lPon
            // 
            this.lPon.AutoSize = true;
            this.lPon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lPon.Location = new System.Drawing.Point(3, 0);
            this.lPon.Name = "lPon";
            this.lPon.Size = new System.Drawing.Size(15, 13);
            this.lPon.TabIndex = 0;
            this.lPon.Text = "П";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.lMesec);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(270, 62);
            this.panel2.TabIndex = 1;
            // 
            // lMesec
            // 
            this.lMesec.AutoSize = true;
            this.lMesec.Location = new System.Drawing.Point(118, 26);
            this.lMesec.Name = "lMesec";
            this.lMesec.Size = new System.Drawing.Size(0, 13);
            this.lMesec.TabIndex = 0;
            // 
            // CustKalendar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pDni);
            this.Name = "CustKalendar";
            this.Size = new System.Drawing.Size(278, 195);
            this.pDni.ResumeLayout(false);
            this.pDni.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lNed;
        private System.Windows.Forms.Label lSab;
        private System.Windows.Forms.Label lPet;
        private System.Windows.Forms.Label lChet;
        private System.Windows.Forms.Label lSr;
        private System.Windows.Forms.Label lVt;
        private System.Windows.Forms.Label lPon;
        private System.Windows.Forms.Panel pDni;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lMesec;
    }
}
