namespace Zaplati.ZPClasses
{
	partial class FrmTyrsene
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Panel panel2;
            this.cbProekt = new System.Windows.Forms.ComboBox();
            this.cbProektBS = new System.Windows.Forms.BindingSource(this.components);
            this.eFind = new System.Windows.Forms.TextBox();
            this.lbNames = new System.Windows.Forms.ListBox();
            this.lbNamesBS = new System.Windows.Forms.BindingSource(this.components);
            this.cbEgn = new System.Windows.Forms.ComboBox();
            this.cbEgnBS = new System.Windows.Forms.BindingSource(this.components);
            this.cbSlNo = new System.Windows.Forms.ComboBox();
            this.cbSlNoBS = new System.Windows.Forms.BindingSource(this.components);
            this.rbFamilyname = new System.Windows.Forms.RadioButton();
            this.rbSurname = new System.Windows.Forms.RadioButton();
            this.rbName = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.bFind = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            label4 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbProektBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbNamesBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEgnBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSlNoBS)).BeginInit();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(159, 161);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(31, 13);
            label1.TabIndex = 5;
            label1.Text = "ЕГН:";
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(96, 188);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(95, 13);
            label2.TabIndex = 6;
            label2.Text = "Служебен номер:";
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(label4);
            panel1.Controls.Add(this.cbProekt);
            panel1.Controls.Add(this.eFind);
            panel1.Controls.Add(this.lbNames);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.cbEgn);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(this.cbSlNo);
            panel1.Location = new System.Drawing.Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(325, 244);
            panel1.TabIndex = 0;
            // 
            // label4
            // 
            label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(143, 215);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(47, 13);
            label4.TabIndex = 8;
            label4.Text = "Проект:";
            // 
            // cbProekt
            // 
            this.cbProekt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbProekt.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbProekt.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbProekt.DataSource = this.cbProektBS;
            this.cbProekt.DisplayMember = "proekt";
            this.cbProekt.FormattingEnabled = true;
            this.cbProekt.Location = new System.Drawing.Point(197, 212);
            this.cbProekt.MaxLength = 12;
            this.cbProekt.Name = "cbProekt";
            this.cbProekt.Size = new System.Drawing.Size(121, 21);
            this.cbProekt.TabIndex = 5;
            this.cbProekt.TextChanged += new System.EventHandler(this.cbProekt_TextChanged);
            // 
            // cbProektBS
            // 
            this.cbProektBS.DataSource = typeof(Zaplati.ZPClasses.kadriTyrseneCollection);
            // 
            // eFind
            // 
            this.eFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.eFind.Location = new System.Drawing.Point(3, 5);
            this.eFind.Name = "eFind";
            this.eFind.Size = new System.Drawing.Size(315, 20);
            this.eFind.TabIndex = 1;
            this.eFind.TextChanged += new System.EventHandler(this.eFind_TextChanged);
            this.eFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.eFind_KeyDown);
            // 
            // lbNames
            // 
            this.lbNames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.lbNames.DataSource = this.lbNamesBS;
            this.lbNames.FormattingEnabled = true;
            this.lbNames.Location = new System.Drawing.Point(3, 31);
            this.lbNames.Name = "lbNames";
            this.lbNames.Size = new System.Drawing.Size(315, 121);
            this.lbNames.TabIndex = 2;
            this.lbNames.TabStop = false;
            this.lbNames.SelectedIndexChanged += new System.EventHandler(this.lbNames_SelectedIndexChanged);
            this.lbNames.DoubleClick += new System.EventHandler(this.lbNames_DoubleClick);
            // 
            // lbNamesBS
            // 
            this.lbNamesBS.AllowNew = false;
            this.lbNamesBS.DataSource = typeof(Zaplati.ZPClasses.kadriTyrseneCollection);
            // 
            // cbEgn
            // 
            this.cbEgn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbEgn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbEgn.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbEgn.DataSource = this.cbEgnBS;
            this.cbEgn.DisplayMember = "EGN";
            this.cbEgn.FormattingEnabled = true;
            this.cbEgn.Location = new System.Drawing.Point(197, 158);
            this.cbEgn.MaxLength = 10;
            this.cbEgn.Name = "cbEgn";
            this.cbEgn.Size = new System.Drawing.Size(121, 21);
            this.cbEgn.TabIndex = 3;
            this.cbEgn.TextChanged += new System.EventHandler(this.cbEgn_TextChanged);
            // 
            // cbEgnBS
            // 
            this.cbEgnBS.AllowNew = false;
            this.cbEgnBS.DataSource = typeof(Zaplati.ZPClasses.kadriTyrseneCollection);
            this.cbEgnBS.Sort = "";
            this.cbEgnBS.PositionChanged += new System.EventHandler(this.cbEgnBS_PositionChanged);
            // 
            // cbSlNo
            // 
            this.cbSlNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbSlNo.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbSlNo.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbSlNo.DataSource = this.cbSlNoBS;
            this.cbSlNo.DisplayMember = "slNo";
            this.cbSlNo.FormattingEnabled = true;
            this.cbSlNo.Location = new System.Drawing.Point(197, 185);
            this.cbSlNo.MaxLength = 12;
            this.cbSlNo.Name = "cbSlNo";
            this.cbSlNo.Size = new System.Drawing.Size(121, 21);
            this.cbSlNo.TabIndex = 4;
            this.cbSlNo.TextChanged += new System.EventHandler(this.cbSlNo_TextChanged);
            // 
            // cbSlNoBS
            // 
            this.cbSlNoBS.AllowNew = false;
            this.cbSlNoBS.DataSource = typeof(Zaplati.ZPClasses.kadriTyrseneCollection);
            this.cbSlNoBS.Sort = "";
            this.cbSlNoBS.PositionChanged += new System.EventHandler(this.cbSlNoBS_PositionChanged);
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.rbFamilyname);
            panel2.Controls.Add(this.rbSurname);
            panel2.Controls.Add(this.rbName);
            panel2.Controls.Add(this.label3);
            panel2.Location = new System.Drawing.Point(12, 262);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(326, 41);
            panel2.TabIndex = 1;
            // 
            // rbFamilyname
            // 
            this.rbFamilyname.AutoSize = true;
            this.rbFamilyname.Location = new System.Drawing.Point(218, 16);
            this.rbFamilyname.Name = "rbFamilyname";
            this.rbFamilyname.Size = new System.Drawing.Size(74, 17);
            this.rbFamilyname.TabIndex = 8;
            this.rbFamilyname.TabStop = true;
            this.rbFamilyname.Text = "Фамилия";
            this.rbFamilyname.UseVisualStyleBackColor = true;
            this.rbFamilyname.CheckedChanged += new System.EventHandler(this.rbFamilyname_CheckedChanged);
            // 
            // rbSurname
            // 
            this.rbSurname.AutoSize = true;
            this.rbSurname.Location = new System.Drawing.Point(119, 16);
            this.rbSurname.Name = "rbSurname";
            this.rbSurname.Size = new System.Drawing.Size(71, 17);
            this.rbSurname.TabIndex = 7;
            this.rbSurname.TabStop = true;
            this.rbSurname.Text = "Презиме";
            this.rbSurname.UseVisualStyleBackColor = true;
            this.rbSurname.CheckedChanged += new System.EventHandler(this.rbSurname_CheckedChanged);
            // 
            // rbName
            // 
            this.rbName.AutoSize = true;
            this.rbName.Location = new System.Drawing.Point(20, 16);
            this.rbName.Name = "rbName";
            this.rbName.Size = new System.Drawing.Size(47, 17);
            this.rbName.TabIndex = 6;
            this.rbName.TabStop = true;
            this.rbName.Text = "Име";
            this.rbName.UseVisualStyleBackColor = true;
            this.rbName.CheckedChanged += new System.EventHandler(this.rbName_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Подреждане по:";
            // 
            // bFind
            // 
            this.bFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bFind.Location = new System.Drawing.Point(181, 309);
            this.bFind.Name = "bFind";
            this.bFind.Size = new System.Drawing.Size(75, 23);
            this.bFind.TabIndex = 9;
            this.bFind.Text = "Намери";
            this.bFind.UseVisualStyleBackColor = true;
            this.bFind.Click += new System.EventHandler(this.bFind_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(262, 309);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 10;
            this.bCancel.Text = "Откажи";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // FrmTyrsene
            // 
            this.AcceptButton = this.bFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(350, 344);
            this.ControlBox = false;
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bFind);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTyrsene";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Търсене...";
            this.Load += new System.EventHandler(this.FrmTyrsene_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbProektBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbNamesBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbEgnBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSlNoBS)).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
        }

		#endregion
	}
}
