namespace Zaplati.Spravki
{
   partial class FrmAvtSpisaci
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
          System.Windows.Forms.Panel panel1;
          System.Windows.Forms.GroupBox groupBox2;
          System.Windows.Forms.GroupBox groupBox1;
          System.Windows.Forms.Label label3;
          System.Windows.Forms.Label label4;
          System.Windows.Forms.Label label2;
          System.Windows.Forms.Panel panel2;
          System.Windows.Forms.Label label9;
          System.Windows.Forms.Label label8;
          System.Windows.Forms.Label label7;
          System.Windows.Forms.Label label6;
          System.Windows.Forms.Label label5;
          this.rbPodOtdelni = new System.Windows.Forms.RadioButton();
          this.bIzberiPod = new System.Windows.Forms.Button();
          this.rbPodObsta = new System.Windows.Forms.RadioButton();
          this.eZveno = new System.Windows.Forms.TextBox();
          this.eDo = new System.Windows.Forms.TextBox();
          this.eOt = new System.Windows.Forms.TextBox();
          this.ckbDogRZ = new System.Windows.Forms.CheckBox();
          this.ckbPalenMesec = new System.Windows.Forms.CheckBox();
          this.lbPera = new System.Windows.Forms.ListBox();
          this.cbUdr = new System.Windows.Forms.ComboBox();
          this.cbNach = new System.Windows.Forms.ComboBox();
          this.bOK = new System.Windows.Forms.Button();
          this.bZatvori = new System.Windows.Forms.Button();
          this.bHelp = new System.Windows.Forms.Button();
          this.hlpAvtSpisak = new System.Windows.Forms.HelpProvider();
          panel1 = new System.Windows.Forms.Panel();
          groupBox2 = new System.Windows.Forms.GroupBox();
          groupBox1 = new System.Windows.Forms.GroupBox();
          label3 = new System.Windows.Forms.Label();
          label4 = new System.Windows.Forms.Label();
          label2 = new System.Windows.Forms.Label();
          panel2 = new System.Windows.Forms.Panel();
          label9 = new System.Windows.Forms.Label();
          label8 = new System.Windows.Forms.Label();
          label7 = new System.Windows.Forms.Label();
          label6 = new System.Windows.Forms.Label();
          label5 = new System.Windows.Forms.Label();
          panel1.SuspendLayout();
          groupBox2.SuspendLayout();
          groupBox1.SuspendLayout();
          panel2.SuspendLayout();
          this.SuspendLayout();
          // 
          // panel1
          // 
          panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                      | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          panel1.Controls.Add(groupBox2);
          panel1.Controls.Add(groupBox1);
          panel1.Controls.Add(this.ckbDogRZ);
          panel1.Controls.Add(this.ckbPalenMesec);
          panel1.Location = new System.Drawing.Point(12, 12);
          panel1.Name = "panel1";
          panel1.Size = new System.Drawing.Size(268, 127);
          panel1.TabIndex = 0;
          // 
          // groupBox2
          // 
          groupBox2.Controls.Add(this.rbPodOtdelni);
          groupBox2.Controls.Add(this.bIzberiPod);
          groupBox2.Controls.Add(this.rbPodObsta);
          groupBox2.Controls.Add(this.eZveno);
          groupBox2.Location = new System.Drawing.Point(3, 3);
          groupBox2.Name = "groupBox2";
          groupBox2.Size = new System.Drawing.Size(158, 65);
          groupBox2.TabIndex = 0;
          groupBox2.TabStop = false;
          groupBox2.Text = "Звено";
          // 
          // rbPodOtdelni
          // 
          this.rbPodOtdelni.AutoSize = true;
          this.rbPodOtdelni.Checked = true;
          this.rbPodOtdelni.Location = new System.Drawing.Point(84, 42);
          this.rbPodOtdelni.Name = "rbPodOtdelni";
          this.rbPodOtdelni.Size = new System.Drawing.Size(68, 17);
          this.rbPodOtdelni.TabIndex = 3;
          this.rbPodOtdelni.TabStop = true;
          this.rbPodOtdelni.Text = "Отделни";
          this.rbPodOtdelni.UseVisualStyleBackColor = true;
          // 
          // bIzberiPod
          // 
          this.bIzberiPod.Location = new System.Drawing.Point(126, 18);
          this.bIzberiPod.Name = "bIzberiPod";
          this.bIzberiPod.Size = new System.Drawing.Size(26, 22);
          this.bIzberiPod.TabIndex = 1;
          this.bIzberiPod.Text = "...";
          this.bIzberiPod.UseVisualStyleBackColor = true;
          this.bIzberiPod.Click += new System.EventHandler(this.bIzberiPod_Click);
          // 
          // rbPodObsta
          // 
          this.rbPodObsta.AutoSize = true;
          this.rbPodObsta.Location = new System.Drawing.Point(6, 42);
          this.rbPodObsta.Name = "rbPodObsta";
          this.rbPodObsta.Size = new System.Drawing.Size(54, 17);
          this.rbPodObsta.TabIndex = 2;
          this.rbPodObsta.Text = "Обща";
          this.rbPodObsta.UseVisualStyleBackColor = true;
          // 
          // eZveno
          // 
          this.eZveno.Location = new System.Drawing.Point(6, 19);
          this.eZveno.Name = "eZveno";
          this.eZveno.Size = new System.Drawing.Size(120, 20);
          this.eZveno.TabIndex = 0;
          // 
          // groupBox1
          // 
          groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          groupBox1.Controls.Add(this.eDo);
          groupBox1.Controls.Add(this.eOt);
          groupBox1.Controls.Add(label3);
          groupBox1.Controls.Add(label4);
          groupBox1.Controls.Add(label2);
          groupBox1.Location = new System.Drawing.Point(3, 70);
          groupBox1.Name = "groupBox1";
          groupBox1.Size = new System.Drawing.Size(258, 50);
          groupBox1.TabIndex = 4;
          groupBox1.TabStop = false;
          groupBox1.Text = "Период";
          // 
          // eDo
          // 
          this.eDo.Location = new System.Drawing.Point(137, 19);
          this.eDo.Name = "eDo";
          this.eDo.Size = new System.Drawing.Size(65, 20);
          this.eDo.TabIndex = 2;
          // 
          // eOt
          // 
          this.eOt.Location = new System.Drawing.Point(35, 19);
          this.eOt.Name = "eOt";
          this.eOt.Size = new System.Drawing.Size(65, 20);
          this.eOt.TabIndex = 1;
          // 
          // label3
          // 
          label3.AutoSize = true;
          label3.Location = new System.Drawing.Point(210, 22);
          label3.Name = "label3";
          label3.Size = new System.Drawing.Size(42, 13);
          label3.TabIndex = 0;
          label3.Text = "[мм-гг]";
          // 
          // label4
          // 
          label4.AutoSize = true;
          label4.Location = new System.Drawing.Point(106, 22);
          label4.Name = "label4";
          label4.Size = new System.Drawing.Size(25, 13);
          label4.TabIndex = 0;
          label4.Text = "До:";
          // 
          // label2
          // 
          label2.AutoSize = true;
          label2.Location = new System.Drawing.Point(6, 22);
          label2.Name = "label2";
          label2.Size = new System.Drawing.Size(23, 13);
          label2.TabIndex = 0;
          label2.Text = "От:";
          // 
          // ckbDogRZ
          // 
          this.ckbDogRZ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.ckbDogRZ.Location = new System.Drawing.Point(167, 33);
          this.ckbDogRZ.Name = "ckbDogRZ";
          this.ckbDogRZ.Size = new System.Drawing.Size(94, 32);
          this.ckbDogRZ.TabIndex = 3;
          this.ckbDogRZ.Text = "Договорена заплата";
          this.ckbDogRZ.UseVisualStyleBackColor = true;
          this.ckbDogRZ.CheckedChanged += new System.EventHandler(this.ckbDogRZ_CheckedChanged);
          // 
          // ckbPalenMesec
          // 
          this.ckbPalenMesec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
          this.ckbPalenMesec.AutoSize = true;
          this.ckbPalenMesec.Location = new System.Drawing.Point(167, 15);
          this.ckbPalenMesec.Name = "ckbPalenMesec";
          this.ckbPalenMesec.Size = new System.Drawing.Size(94, 17);
          this.ckbPalenMesec.TabIndex = 2;
          this.ckbPalenMesec.Text = "Пълен месец";
          this.ckbPalenMesec.UseVisualStyleBackColor = true;
          this.ckbPalenMesec.CheckedChanged += new System.EventHandler(this.ckbPalenMesec_CheckedChanged);
          // 
          // panel2
          // 
          panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
          panel2.Controls.Add(this.lbPera);
          panel2.Controls.Add(this.cbUdr);
          panel2.Controls.Add(this.cbNach);
          panel2.Controls.Add(label9);
          panel2.Controls.Add(label8);
          panel2.Controls.Add(label7);
          panel2.Controls.Add(label6);
          panel2.Controls.Add(label5);
          panel2.Location = new System.Drawing.Point(12, 140);
          panel2.Name = "panel2";
          panel2.Size = new System.Drawing.Size(268, 198);
          panel2.TabIndex = 1;
          // 
          // lbPera
          // 
          this.lbPera.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.lbPera.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          this.lbPera.FormattingEnabled = true;
          this.lbPera.ItemHeight = 15;
          this.lbPera.Location = new System.Drawing.Point(3, 96);
          this.lbPera.Name = "lbPera";
          this.lbPera.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
          this.lbPera.Size = new System.Drawing.Size(258, 94);
          this.lbPera.TabIndex = 3;
          this.lbPera.DoubleClick += new System.EventHandler(this.lbPera_DoubleClick);
          // 
          // cbUdr
          // 
          this.cbUdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.cbUdr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.cbUdr.FormattingEnabled = true;
          this.cbUdr.Location = new System.Drawing.Point(3, 56);
          this.cbUdr.Name = "cbUdr";
          this.cbUdr.Size = new System.Drawing.Size(258, 21);
          this.cbUdr.TabIndex = 2;
          this.cbUdr.SelectedIndexChanged += new System.EventHandler(this.cbUdr_SelectedIndexChanged);
          // 
          // cbNach
          // 
          this.cbNach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          this.cbNach.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.cbNach.FormattingEnabled = true;
          this.cbNach.Location = new System.Drawing.Point(3, 16);
          this.cbNach.Name = "cbNach";
          this.cbNach.Size = new System.Drawing.Size(258, 21);
          this.cbNach.TabIndex = 1;
          this.cbNach.SelectedIndexChanged += new System.EventHandler(this.cbNach_SelectedIndexChanged);
          // 
          // label9
          // 
          label9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          label9.AutoSize = true;
          label9.Location = new System.Drawing.Point(70, 80);
          label9.Name = "label9";
          label9.Size = new System.Drawing.Size(83, 13);
          label9.TabIndex = 0;
          label9.Text = "Наименование";
          // 
          // label8
          // 
          label8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          label8.AutoSize = true;
          label8.Location = new System.Drawing.Point(35, 80);
          label8.Name = "label8";
          label8.Size = new System.Drawing.Size(29, 13);
          label8.TabIndex = 0;
          label8.Text = "Тип.";
          // 
          // label7
          // 
          label7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          label7.AutoSize = true;
          label7.Location = new System.Drawing.Point(3, 80);
          label7.Name = "label7";
          label7.Size = new System.Drawing.Size(29, 13);
          label7.TabIndex = 0;
          label7.Text = "Код.";
          // 
          // label6
          // 
          label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          label6.AutoSize = true;
          label6.Location = new System.Drawing.Point(100, 40);
          label6.Name = "label6";
          label6.Size = new System.Drawing.Size(65, 13);
          label6.TabIndex = 0;
          label6.Text = "УДРЪЖКИ";
          // 
          // label5
          // 
          label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                      | System.Windows.Forms.AnchorStyles.Right)));
          label5.AutoSize = true;
          label5.Location = new System.Drawing.Point(90, 0);
          label5.Name = "label5";
          label5.Size = new System.Drawing.Size(84, 13);
          label5.TabIndex = 0;
          label5.Text = "НАЧИСЛЕНИЯ";
          // 
          // bOK
          // 
          this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
          this.bOK.Location = new System.Drawing.Point(124, 344);
          this.bOK.Name = "bOK";
          this.bOK.Size = new System.Drawing.Size(75, 23);
          this.bOK.TabIndex = 2;
          this.bOK.Text = "OK";
          this.bOK.UseVisualStyleBackColor = true;
          this.bOK.Click += new System.EventHandler(this.bOK_Click);
          // 
          // bZatvori
          // 
          this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.bZatvori.Location = new System.Drawing.Point(205, 344);
          this.bZatvori.Name = "bZatvori";
          this.bZatvori.Size = new System.Drawing.Size(75, 23);
          this.bZatvori.TabIndex = 3;
          this.bZatvori.Text = "Затвори";
          this.bZatvori.UseVisualStyleBackColor = true;
          // 
          // bHelp
          // 
          this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          this.bHelp.Location = new System.Drawing.Point(12, 344);
          this.bHelp.Name = "bHelp";
          this.bHelp.Size = new System.Drawing.Size(23, 23);
          this.bHelp.TabIndex = 4;
          this.bHelp.Text = "?";
          this.bHelp.UseVisualStyleBackColor = true;
          this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
          // 
          // hlpAvtSpisak
          // 
          this.hlpAvtSpisak.HelpNamespace = "Zaplati.chm";
          // 
          // FrmAvtSpisaci
          // 
          this.AcceptButton = this.bOK;
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.CancelButton = this.bZatvori;
          this.ClientSize = new System.Drawing.Size(292, 379);
          this.Controls.Add(this.bHelp);
          this.Controls.Add(this.bZatvori);
          this.Controls.Add(this.bOK);
          this.Controls.Add(panel2);
          this.Controls.Add(panel1);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
          this.hlpAvtSpisak.SetHelpKeyword(this, "103");
          this.hlpAvtSpisak.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
          this.MaximizeBox = false;
          this.Name = "FrmAvtSpisaci";
          this.hlpAvtSpisak.SetShowHelp(this, true);
          this.ShowIcon = false;
          this.ShowInTaskbar = false;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Text = "Автоматични списъци";
          this.Load += new System.EventHandler(this.AvtSpisaci_Load);
          panel1.ResumeLayout(false);
          panel1.PerformLayout();
          groupBox2.ResumeLayout(false);
          groupBox2.PerformLayout();
          groupBox1.ResumeLayout(false);
          groupBox1.PerformLayout();
          panel2.ResumeLayout(false);
          panel2.PerformLayout();
          this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.CheckBox ckbDogRZ;
      private System.Windows.Forms.CheckBox ckbPalenMesec;
      private System.Windows.Forms.TextBox eZveno;
      private System.Windows.Forms.TextBox eOt;
      private System.Windows.Forms.TextBox eDo;
      private System.Windows.Forms.ListBox lbPera;
      private System.Windows.Forms.ComboBox cbUdr;
      private System.Windows.Forms.ComboBox cbNach;
      private System.Windows.Forms.Button bOK;
      private System.Windows.Forms.Button bZatvori;
      private System.Windows.Forms.Button bHelp;
      private System.Windows.Forms.HelpProvider hlpAvtSpisak;
      private System.Windows.Forms.Button bIzberiPod;
      private System.Windows.Forms.RadioButton rbPodOtdelni;
      private System.Windows.Forms.RadioButton rbPodObsta;
   }
}
