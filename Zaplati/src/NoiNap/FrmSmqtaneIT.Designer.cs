namespace Zaplati.NoiNap
{
	partial class FrmSmqtaneIT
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label label5;
			this.eZveno = new System.Windows.Forms.TextBox();
			this.cbPeriod = new System.Windows.Forms.ComboBox();
			this.cbPero = new System.Windows.Forms.ComboBox();
			this.cbVariant = new System.Windows.Forms.ComboBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.hlpIT = new System.Windows.Forms.HelpProvider();
			this.bHelp = new System.Windows.Forms.Button();
			this.rbRecalcObsto = new System.Windows.Forms.RadioButton();
			this.rbRecalcNosti = new System.Windows.Forms.RadioButton();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 15);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(41, 13);
			label1.TabIndex = 2;
			label1.Text = "Звено:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(174, 15);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(95, 13);
			label2.TabIndex = 4;
			label2.Text = "Период (месеци):";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(12, 42);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(36, 13);
			label3.TabIndex = 0;
			label3.Text = "Перо:";
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(174, 42);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(52, 13);
			label4.TabIndex = 2;
			label4.Text = "Вариант:";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(12, 76);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(171, 13);
			label5.TabIndex = 11;
			label5.Text = "Преизчисляване на нощен труд:";
			// 
			// eZveno
			// 
			this.eZveno.Location = new System.Drawing.Point(59, 12);
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(109, 20);
			this.eZveno.TabIndex = 0;
			// 
			// cbPeriod
			// 
			this.cbPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPeriod.FormattingEnabled = true;
			this.cbPeriod.Items.AddRange(new object[] {
			"1",
			"2",
			"3",
			"4",
			"5",
			"6"});
			this.cbPeriod.Location = new System.Drawing.Point(275, 12);
			this.cbPeriod.Name = "cbPeriod";
			this.cbPeriod.Size = new System.Drawing.Size(42, 21);
			this.cbPeriod.TabIndex = 1;
			// 
			// cbPero
			// 
			this.cbPero.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPero.FormattingEnabled = true;
			this.cbPero.Location = new System.Drawing.Point(59, 39);
			this.cbPero.Name = "cbPero";
			this.cbPero.Size = new System.Drawing.Size(109, 21);
			this.cbPero.TabIndex = 2;
			// 
			// cbVariant
			// 
			this.cbVariant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVariant.FormattingEnabled = true;
			this.cbVariant.Items.AddRange(new object[] {
			"Осн. заплата",
			"БПО пълен месец",
			"База извънреден труд"});
			this.cbVariant.Location = new System.Drawing.Point(232, 39);
			this.cbVariant.Name = "cbVariant";
			this.cbVariant.Size = new System.Drawing.Size(85, 21);
			this.cbVariant.TabIndex = 3;
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(161, 97);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 6;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(242, 97);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 7;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// hlpIT
			// 
			this.hlpIT.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.hlpIT.SetHelpKeyword(this.bHelp, "910");
			this.hlpIT.SetHelpNavigator(this.bHelp, System.Windows.Forms.HelpNavigator.TopicId);
			this.hlpIT.SetHelpString(this.bHelp, "");
			this.bHelp.Location = new System.Drawing.Point(12, 97);
			this.bHelp.Name = "bHelp";
			this.hlpIT.SetShowHelp(this.bHelp, true);
			this.bHelp.Size = new System.Drawing.Size(23, 23);
			this.bHelp.TabIndex = 10;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// rbRecalcObsto
			// 
			this.rbRecalcObsto.AutoSize = true;
			this.rbRecalcObsto.Location = new System.Drawing.Point(260, 74);
			this.rbRecalcObsto.Name = "rbRecalcObsto";
			this.rbRecalcObsto.Size = new System.Drawing.Size(57, 17);
			this.rbRecalcObsto.TabIndex = 12;
			this.rbRecalcObsto.TabStop = true;
			this.rbRecalcObsto.Text = "x1.143";
			this.rbRecalcObsto.UseVisualStyleBackColor = true;
			// 
			// rbRecalcNosti
			// 
			this.rbRecalcNosti.AutoSize = true;
			this.rbRecalcNosti.Location = new System.Drawing.Point(189, 74);
			this.rbRecalcNosti.Name = "rbRecalcNosti";
			this.rbRecalcNosti.Size = new System.Drawing.Size(57, 17);
			this.rbRecalcNosti.TabIndex = 12;
			this.rbRecalcNosti.TabStop = true;
			this.rbRecalcNosti.Text = "x0.143";
			this.rbRecalcNosti.UseVisualStyleBackColor = true;
			// 
			// FrmSmqtaneIT
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(329, 132);
			this.Controls.Add(this.rbRecalcNosti);
			this.Controls.Add(this.rbRecalcObsto);
			this.Controls.Add(label5);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.cbVariant);
			this.Controls.Add(label4);
			this.Controls.Add(this.cbPeriod);
			this.Controls.Add(this.cbPero);
			this.Controls.Add(label3);
			this.Controls.Add(label2);
			this.Controls.Add(this.eZveno);
			this.Controls.Add(label1);
			this.hlpIT.SetHelpKeyword(this, "910");
			this.hlpIT.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmSmqtaneIT";
			this.hlpIT.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Изчисляване на изв. труд";
			this.Load += new System.EventHandler(this.FrmSmqtaneIT_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TextBox eZveno;
		private System.Windows.Forms.ComboBox cbPeriod;
		private System.Windows.Forms.ComboBox cbPero;
		private System.Windows.Forms.ComboBox cbVariant;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.HelpProvider hlpIT;
		private System.Windows.Forms.Button bHelp;
		private System.Windows.Forms.RadioButton rbRecalcObsto;
		private System.Windows.Forms.RadioButton rbRecalcNosti;
	}
}
