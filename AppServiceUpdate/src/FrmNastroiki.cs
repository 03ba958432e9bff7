/*
 * Edits the proxy settings in a dialog. On load it fills the boxes from Settings.Default, decoding
 * the stored password with the stored address. On OK it checks the address, encodes the password
 * with the trimmed address, and saves all four values through Settings.Default.Save.
 */
using System;
using System.Windows.Forms;
using SecurityLib;
using AppServiceUpdate.Properties;

namespace AppServiceUpdate {
    /// <summary>
    /// Proxy settings of the updater: on/off, address, user and password. The password is saved
    /// encoded with the key and IV that ProverkaNovaVersiq decodes it with.
    /// </summary>
    public class FrmNastroiki : Form {
        CheckBox chkProxy;
        TextBox eAdres;
        TextBox ePotrebitel;
        TextBox eParola;
        Button bOK;
        Button bOtkaz;

        private void InitializeComponent() {
            Label label1 = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            this.chkProxy = new CheckBox();
            this.eAdres = new TextBox();
            this.ePotrebitel = new TextBox();
            this.eParola = new TextBox();
            this.bOK = new Button();
            this.bOtkaz = new Button();
            this.SuspendLayout();
            // 
            // chkProxy
            // 
            this.chkProxy.AutoSize = true;
            this.chkProxy.Location = new System.Drawing.Point(12, 12);
            this.chkProxy.Name = "chkProxy";
            this.chkProxy.TabIndex = 0;
            this.chkProxy.Text = "Използване на proxy сървър";
            this.chkProxy.CheckedChanged += new EventHandler(this.chkProxy_CheckedChanged);
            // 
            // labels
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 44);
            label1.Text = "Адрес:";
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 72);
            label2.Text = "Потребител:";
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 100);
            label3.Text = "Парола:";
            // 
            // eAdres, ePotrebitel, eParola
            // 
            this.eAdres.Location = new System.Drawing.Point(90, 41);
            this.eAdres.Name = "eAdres";
            this.eAdres.Size = new System.Drawing.Size(190, 20);
            this.eAdres.TabIndex = 1;
            this.ePotrebitel.Location = new System.Drawing.Point(90, 69);
            this.ePotrebitel.Name = "ePotrebitel";
            this.ePotrebitel.Size = new System.Drawing.Size(190, 20);
            this.ePotrebitel.TabIndex = 2;
            this.eParola.Location = new System.Drawing.Point(90, 97);
            this.eParola.Name = "eParola";
            this.eParola.PasswordChar = '*';
            this.eParola.Size = new System.Drawing.Size(190, 20);
            this.eParola.TabIndex = 3;
            // 
            // bOK, bOtkaz
            // 
            this.bOK.Location = new System.Drawing.Point(124, 132);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 4;
            this.bOK.Text = "OK";
            this.bOK.Click += new EventHandler(this.bOK_Click);
            this.bOtkaz.DialogResult = DialogResult.Cancel;
            this.bOtkaz.Location = new System.Drawing.Point(205, 132);
            this.bOtkaz.Name = "bOtkaz";
            this.bOtkaz.Size = new System.Drawing.Size(75, 23);
            this.bOtkaz.TabIndex = 5;
            this.bOtkaz.Text = "Отказ";
            // 
            // FrmNastroiki
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bOtkaz;
            this.ClientSize = new System.Drawing.Size(292, 167);
            this.Controls.Add(this.chkProxy);
            this.Controls.Add(label1);
            this.Controls.Add(label2);
            this.Controls.Add(label3);
            this.Controls.Add(this.eAdres);
            this.Controls.Add(this.ePotrebitel);
            this.Controls.Add(this.eParola);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bOtkaz);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmNastroiki";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Настройки";
            this.Load += new EventHandler(this.FrmNastroiki_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FrmNastroiki() {
            InitializeComponent();
        }

        void FrmNastroiki_Load(object sender, EventArgs e) {
            chkProxy.Checked = Settings.Default.izpolzvaProxy;
            eAdres.Text = Settings.Default.proxyAddress;
            ePotrebitel.Text = Settings.Default.proxyUser;
            string passw = "";
            // Decoding needs both the password and the address; otherwise the box stays empty.
            if (Settings.Default.proxyPass != "" && Settings.Default.proxyAddress != "") {
                passw = Encrypt.DecodeTripleDES(Settings.Default.proxyPass, "PROXY_PASSWORD_KEY", Settings.Default.proxyAddress);
                // Text from the first NUL character on is dropped.
                if (passw.IndexOf('\0') >= 0)
                    passw = passw.Remove(passw.IndexOf('\0'));
            }
            eParola.Text = passw;
            // Setting Checked to its current value raises no CheckedChanged, so the handler is
            // called by hand to set the boxes' Enabled state.
            chkProxy_CheckedChanged(this, EventArgs.Empty);
        }

        void chkProxy_CheckedChanged(object sender, EventArgs e) {
            eAdres.Enabled = ePotrebitel.Enabled = eParola.Enabled = chkProxy.Checked;
        }

        void bOK_Click(object sender, EventArgs e) {
            // The address is the IV the password is encoded with, so a proxy needs one; it is
            // read as the host name of an HTTP address, so it holds no scheme or port.
            if (chkProxy.Checked && Uri.CheckHostName(eAdres.Text.Trim()) == UriHostNameType.Unknown) {
                MessageBox.Show(this, "Въведете име или IP адрес на proxy сървъра!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eAdres.Focus();
                return;
            }
            Settings.Default.izpolzvaProxy = chkProxy.Checked;
            Settings.Default.proxyAddress = eAdres.Text.Trim();
            Settings.Default.proxyUser = ePotrebitel.Text;
            // The password is encoded whenever there is an address, even with the proxy off; with
            // no address it is stored empty.
            Settings.Default.proxyPass = Settings.Default.proxyAddress == "" ? ""
                : Encrypt.EncodeTripleDES(eParola.Text, "PROXY_PASSWORD_KEY", Settings.Default.proxyAddress);
            Settings.Default.Save();
            // Setting DialogResult closes the modal dialog; a failed address check returns before
            // this and keeps the dialog open.
            this.DialogResult = DialogResult.OK;
        }
    }
}
