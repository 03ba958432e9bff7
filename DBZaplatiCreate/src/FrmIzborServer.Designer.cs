using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;
using SqlServerLib;

namespace DBZaplatiCreate
{
	public class FrmIzborServer : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.ComboBox cbServers;
		private System.Windows.Forms.Label sWarn;
        private System.Windows.Forms.Button bInstalirane;
        private TextBox eUser;
        private ErrorProvider errProv;
        private TextBox eConfirm;
        private TextBox ePass;
        private string sInstDir;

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
            this.components = new System.ComponentModel.Container();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.cbServers = new System.Windows.Forms.ComboBox();
            this.sWarn = new System.Windows.Forms.Label();
            this.bInstalirane = new System.Windows.Forms.Button();
            this.eUser = new System.Windows.Forms.TextBox();
            this.errProv = new System.Windows.Forms.ErrorProvider(this.components);
            this.eConfirm = new System.Windows.Forms.TextBox();
            this.ePass = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(234, 31);
            label1.TabIndex = 0;
            label1.Text = "Изберете сървър, на който ще се намира базата данни.";
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 203);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(105, 13);
            label2.TabIndex = 8;
            label2.Text = "Потрбителско име:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(12, 46);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(49, 13);
            label6.TabIndex = 14;
            label6.Text = "Сървър:";
            // 
            // label5
            // 
            label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(12, 255);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(71, 13);
            label5.TabIndex = 13;
            label5.Text = "Потвърдете:";
            // 
            // label4
            // 
            label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label4.Location = new System.Drawing.Point(12, 148);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(234, 45);
            label4.TabIndex = 8;
            label4.Text = "Въведете потребителско име и парола на административния потребител на програмата.";
            // 
            // label3
            // 
            label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 229);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(48, 13);
            label3.TabIndex = 10;
            label3.Text = "Парола:";
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bOK.Location = new System.Drawing.Point(89, 277);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 12;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(170, 277);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 13;
            this.bCancel.Text = "Cancel";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // cbServers
            // 
            this.cbServers.FormattingEnabled = true;
            this.cbServers.Location = new System.Drawing.Point(74, 43);
            this.cbServers.Name = "cbServers";
            this.cbServers.Size = new System.Drawing.Size(172, 21);
            this.cbServers.TabIndex = 5;
            this.cbServers.TextChanged += new System.EventHandler(this.cbServers_TextChanged);
            // 
            // sWarn
            // 
            this.sWarn.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sWarn.Location = new System.Drawing.Point(12, 67);
            this.sWarn.Name = "sWarn";
            this.sWarn.Size = new System.Drawing.Size(234, 49);
            this.sWarn.TabIndex = 6;
            this.sWarn.Text = "Инсталиране на Sql Server 2005 Express Edition (Само ако няма локлано инсталиран и" +
                " искате да инсталирате!)";
            // 
            // bInstalirane
            // 
            this.bInstalirane.Location = new System.Drawing.Point(164, 119);
            this.bInstalirane.Name = "bInstalirane";
            this.bInstalirane.Size = new System.Drawing.Size(82, 23);
            this.bInstalirane.TabIndex = 7;
            this.bInstalirane.Text = "Инсталиране";
            this.bInstalirane.UseVisualStyleBackColor = true;
            this.bInstalirane.Click += new System.EventHandler(this.bInstalirane_Click);
            // 
            // eUser
            // 
            this.eUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.eUser.Location = new System.Drawing.Point(126, 199);
            this.eUser.Name = "eUser";
            this.eUser.Size = new System.Drawing.Size(120, 20);
            this.eUser.TabIndex = 9;
            // 
            // errProv
            // 
            this.errProv.ContainerControl = this;
            // 
            // eConfirm
            // 
            this.eConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.eConfirm.Location = new System.Drawing.Point(126, 251);
            this.eConfirm.Name = "eConfirm";
            this.eConfirm.PasswordChar = '*';
            this.eConfirm.Size = new System.Drawing.Size(120, 20);
            this.eConfirm.TabIndex = 11;
            // 
            // ePass
            // 
            this.ePass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ePass.Location = new System.Drawing.Point(126, 225);
            this.ePass.Name = "ePass";
            this.ePass.PasswordChar = '*';
            this.ePass.Size = new System.Drawing.Size(120, 20);
            this.ePass.TabIndex = 10;
            // 
            // FrmIzborServer
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            // Before ClientSize: Mono fits the caption that Text brings into the size, not around the client area.
            this.Text = "Избор на Sql Server";
            this.ClientSize = new System.Drawing.Size(258, 309);
            this.ControlBox = false;
            this.Controls.Add(label6);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(this.eConfirm);
            this.Controls.Add(this.ePass);
            this.Controls.Add(label3);
            this.Controls.Add(this.eUser);
            this.Controls.Add(label2);
            this.Controls.Add(this.bInstalirane);
            this.Controls.Add(this.sWarn);
            this.Controls.Add(this.cbServers);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmIzborServer";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FrmIzborServer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errProv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        public FrmIzborServer(string path)
		{
			InitializeComponent();
            sInstDir = path;
		}
        public string izbranServer
        {
            get { return cbServers.Text; }
        }
        public string user
        {
            get { return eUser.Text; }
        }
        public string pass
        {
            get { return ePass.Text; }
        }
		private void FrmIzborServer_Load(object sender, System.EventArgs e)
		{
            SqlServerServiz.BrowseForServers(this.cbServers.Items, false, false);
            this.cbServers.SelectedIndex = -1;
            this.bOK.Enabled = false;
            this.bInstalirane.Visible = false;
            this.sWarn.Visible = false;
            this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - (bInstalirane.Height + sWarn.Height));
		}

        private void bInstalirane_Click(object sender, EventArgs e)
        {
            Process proc = new Process();
            proc.StartInfo.FileName = sInstDir + "\\sqlexpr32.exe";
            proc.Start();
            proc.WaitForExit();
            FrmIzborServer_Load(sender, e);
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            errProv.Clear();
            DialogResult = DialogResult.None;
            if (eUser.Text == "")
            {
                errProv.SetError(eUser, "Не сте въвели потребителско име!");
                return;
            }
            if (eUser.Text.IndexOfAny(new char[] { ' ', '<', '>', '|', '/', '\'', '?', ':', '*', '"' }) >= 0)
            {
                errProv.SetError(eUser, "Потребителското име не може да съдържа интервали и символите < > | / \\ ? ' : * \"!");
                return;
            }
            if (ePass.Text != eConfirm.Text)
            {
                errProv.SetError(ePass, "Непотвърдена парола!");
                return;
            }
            if (ePass.Text == "")
            {
                MessageBox.Show(this, "Трябва да въведете парола!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //------------------------------- zapisvane v fail
            string fileName = sInstDir;
            if (sInstDir.EndsWith("\\"))
            {
                fileName += "conn.ini";
            }
            else
            {
                fileName += "\\conn.ini";
            }
            using (StreamWriter sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding(1251)))
            {
                sw.WriteLine(cbServers.Text);
                sw.Close();
            }
            DialogResult = DialogResult.OK;
        }

        private void cbServers_TextChanged(object sender, EventArgs e)
        {
            bOK.Enabled = (cbServers.Text != "");
        }
	}
}
