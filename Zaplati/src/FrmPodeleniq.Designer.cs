using System.Drawing;
using System.Windows.Forms;

namespace Zaplati
{
	partial class FrmPodeleniq
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Auto getted method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}


		#region InitializeComponent

		/// <summary>
		/// Auto getted method.
		/// </summary>
		private void InitializeComponent()
		{
		    this.components = new System.ComponentModel.Container();
		    this.lstPod = new System.Windows.Forms.ListBox();
		    this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		    this.menuIztrii = new System.Windows.Forms.ToolStripMenuItem();
		    this.bZatvori = new System.Windows.Forms.Button();
		    this.bZapazi = new System.Windows.Forms.Button();
		    this.pPod = new System.Windows.Forms.Panel();
		    this.bStat = new System.Windows.Forms.Button();
		    this.bIztrii = new System.Windows.Forms.Button();
		    System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
		    System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
		    this.hlpPodeleniq = new System.Windows.Forms.HelpProvider();
		    this.bHelp = new System.Windows.Forms.Button();
		    this.popMenu.SuspendLayout();
		    this.pPod.SuspendLayout();
		    this.SuspendLayout();

		    this.lstPod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Left)|System.Windows.Forms.AnchorStyles.Right)));
		    this.lstPod.ContextMenuStrip = this.popMenu;
		    this.lstPod.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
		    this.lstPod.FormattingEnabled = true;
		    this.lstPod.ItemHeight = 15;
		    this.lstPod.Location = new System.Drawing.Point(3, 49);
		    this.lstPod.Name = "lstPod";
		    this.lstPod.Size = new System.Drawing.Size(290, 274);
		    this.lstPod.Sorted = true;
		    this.lstPod.TabIndex = 0;
		    this.lstPod.SelectedIndexChanged += new System.EventHandler(this.lstPod_SelectedIndexChanged);
		    this.lstPod.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstPod_MouseDown);
		    this.lstPod.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstPod_KeyUp);
		    
		    this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.menuIztrii });
		    this.popMenu.Name = "popMenu";
		    this.popMenu.Size = new System.Drawing.Size(140, 26);
		    
		    this.menuIztrii.Name = "menuIztrii";
		    this.menuIztrii.Size = new System.Drawing.Size(139, 22);
		    this.menuIztrii.Text = "Изтриване";
		    this.menuIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
		    
		    this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this.bZatvori.Location = new System.Drawing.Point(232, 377);
		    this.bZatvori.Name = "bZatvori";
		    this.bZatvori.Size = new System.Drawing.Size(75, 23);
		    this.bZatvori.TabIndex = 3;
		    this.bZatvori.Text = "Затвори";
		    this.bZatvori.UseVisualStyleBackColor = true;
		    this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
		    
		    this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this.bZapazi.Location = new System.Drawing.Point(218, 329);
		    this.bZapazi.Name = "bZapazi";
		    this.bZapazi.Size = new System.Drawing.Size(75, 23);
		    this.bZapazi.TabIndex = 4;
		    this.bZapazi.Text = "Запази";
		    this.bZapazi.UseVisualStyleBackColor = true;
		    this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
		    
		    this.pPod.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		    this.pPod.Controls.Add(this.bStat);
		    this.pPod.Controls.Add(this.bIztrii);
		    this.pPod.Controls.Add(label1);
		    this.pPod.Controls.Add(this.lstPod);
		    this.pPod.Controls.Add(this.bZapazi);
		    this.pPod.Controls.Add(label2);
		    this.pPod.Location = new System.Drawing.Point(12, 12);
		    this.pPod.Name = "pPod";
		    this.pPod.Size = new System.Drawing.Size(300, 359);
		    this.pPod.TabIndex = 5;
		    
		    this.bStat.Location = new System.Drawing.Point(3, 329);
		    this.bStat.Name = "bStat";
		    this.bStat.Size = new System.Drawing.Size(75, 23);
		    this.bStat.TabIndex = 6;
		    this.bStat.Text = "Щат";
		    this.bStat.UseVisualStyleBackColor = true;
		    this.bStat.Click += new System.EventHandler(this.bStat_Click);
		    
		    this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		    this.bIztrii.Location = new System.Drawing.Point(137, 329);
		    this.bIztrii.Name = "bIztrii";
		    this.bIztrii.Size = new System.Drawing.Size(75, 23);
		    this.bIztrii.TabIndex = 5;
		    this.bIztrii.Text = "Изтрий";
		    this.bIztrii.UseVisualStyleBackColor = true;
		    this.bIztrii.Click += new System.EventHandler(this.menuIztrii_Click);
		    
		    label1.AutoSize = true;
		    label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
		    label1.Location = new System.Drawing.Point(6, 6);
		    label1.Name = "label1";
		    label1.Size = new System.Drawing.Size(49, 13);
		    label1.TabIndex = 1;
		    label1.Text = "Шифър: ";
		    
		    label2.AutoSize = true;
		    label2.Location = new System.Drawing.Point(106, 6);
		    label2.Name = "label2";
		    label2.Size = new System.Drawing.Size(86, 13);
		    label2.TabIndex = 2;
		    label2.Text = "Наименование:";
		    
		    this.hlpPodeleniq.HelpNamespace = "Zaplati.chm";
		    
		    this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		    this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
		    this.hlpPodeleniq.SetHelpKeyword(this.bHelp, "805");
		    this.hlpPodeleniq.SetHelpNavigator(this.bHelp, System.Windows.Forms.HelpNavigator.TopicId);
		    this.hlpPodeleniq.SetHelpString(this.bHelp, "");
		    this.bHelp.Location = new System.Drawing.Point(12, 377);
		    this.bHelp.Name = "bHelp";
		    this.hlpPodeleniq.SetShowHelp(this.bHelp, true);
		    this.bHelp.Size = new System.Drawing.Size(23, 23);
		    this.bHelp.TabIndex = 52;
		    this.bHelp.Text = "?";
		    this.bHelp.UseVisualStyleBackColor = true;
		    this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
		    
		    this.AcceptButton = this.bZapazi;
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.CancelButton = this.bZatvori;
		    this.ClientSize = new System.Drawing.Size(324, 412);
		    this.ContextMenuStrip = this.popMenu;
		    this.Controls.Add(this.bHelp);
		    this.Controls.Add(this.pPod);
		    this.Controls.Add(this.bZatvori);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
		    this.hlpPodeleniq.SetHelpKeyword(this, "805");
		    this.hlpPodeleniq.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
		    this.MaximizeBox = false;
		    this.Name = "FrmPodeleniq";
		    this.hlpPodeleniq.SetShowHelp(this, true);
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		    this.Text = "Наименования на поделенията";
		    this.Load += new System.EventHandler(this.FrmPodeleniq_Load);
		    this.popMenu.ResumeLayout(false);
		    this.pPod.ResumeLayout(false);
		    this.pPod.PerformLayout();
		    this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
