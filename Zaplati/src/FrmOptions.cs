/*
 * Settings dialog that shows the dismissed-employees flag and one check box per AppOpcii value,
 * each checked when its appSettings key holds "True". OK writes back only the options whose state
 * changed and saves the configuration once if any did. It then updates pokajiUvolneni and sets
 * restart before closing with OK. A configuration error shows its message and leaves the dialog
 * open.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    /// <summary>
    /// Настройки на програмата (Global.appSettings): показване на уволнените и опциите
    /// ZPAppSettings.AppOpcii. restart е true, когато е запазена промяна; тя влиза в сила след
    /// рестартиране на програмата.
    /// </summary>
    public class FrmOptions : Form
    {
        private TabControl tcOpcii;
        private TabPage tpObshti;
        private CheckBox ckbUvolneni;
        private CheckedListBox clbOpcii;
        private Button bOK;
        private Button bOtkaz;
        private bool bRestart = false;

        public FrmOptions(int tab)
        {
            InitializeComponent();
            // An out-of-range tab index is ignored, and the first tab stays selected.
            if (tab >= 0 && tab < tcOpcii.TabCount)
                tcOpcii.SelectedIndex = tab;
        }

        /// <summary>
        /// Има запазени промени, които изискват рестартиране.
        /// </summary>
        public bool restart
        {
            get { return bRestart; }
        }

        private void FrmOptions_Load(object sender, EventArgs e)
        {
            ckbUvolneni.Checked = Global.appSettings.pokajiUvolneni > 0;
            clbOpcii.Items.Clear();
            foreach (ZPAppSettings.AppOpcii o in Enum.GetValues(typeof(ZPAppSettings.AppOpcii)))
                clbOpcii.Items.Add(o.ToString().Replace('_', ' '), Opciq(o));
        }

        // Опцията е включена, когато ключът й в appSettings е "True".
        private static bool Opciq(ZPAppSettings.AppOpcii o)
        {
            KeyValueConfigurationElement el = Global.appSettings.configuration.AppSettings.Settings[o.ToString()];
            // The comparison is with true.ToString(), which is "True", and it is case-sensitive,
            // so a missing key or any other text reads as off.
            return el != null && el.Value == true.ToString();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            KeyValueConfigurationCollection s = Global.appSettings.configuration.AppSettings.Settings;
            bool promqna = false;
            int i = 0;
            foreach (ZPAppSettings.AppOpcii o in Enum.GetValues(typeof(ZPAppSettings.AppOpcii)))
            {
                // i advances once per enum value, so it stays equal to the item index added in
                // FrmOptions_Load.
                bool nov = clbOpcii.GetItemChecked(i++);
                if (nov == Opciq(o))
                    continue;
                // A key that is not yet in the configuration is added; an existing key is
                // overwritten.
                if (s[o.ToString()] == null)
                    s.Add(o.ToString(), nov.ToString());
                else
                    s[o.ToString()].Value = nov.ToString();
                promqna = true;
            }
            try
            {
                if (promqna)
                    Global.appSettings.configuration.Save(ConfigurationSaveMode.Modified);
                // Any positive stored value counts as shown, and the flag is written back as 1 or
                // 0.
                if (ckbUvolneni.Checked != (Global.appSettings.pokajiUvolneni > 0))
                {
                    Global.appSettings.pokajiUvolneni = ckbUvolneni.Checked ? 1 : 0;
                    promqna = true;
                }
            }
            catch (ConfigurationErrorsException ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // restart is true if either the options or the flag changed. Cancel never reaches this
            // line, so it leaves restart false.
            bRestart = promqna;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.tcOpcii = new System.Windows.Forms.TabControl();
            this.tpObshti = new System.Windows.Forms.TabPage();
            this.ckbUvolneni = new System.Windows.Forms.CheckBox();
            this.clbOpcii = new System.Windows.Forms.CheckedListBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bOtkaz = new System.Windows.Forms.Button();
            this.tcOpcii.SuspendLayout();
            this.tpObshti.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcOpcii
            // 
            this.tcOpcii.Controls.Add(this.tpObshti);
            this.tcOpcii.Location = new System.Drawing.Point(12, 12);
            this.tcOpcii.Name = "tcOpcii";
            this.tcOpcii.SelectedIndex = 0;
            this.tcOpcii.Size = new System.Drawing.Size(410, 230);
            this.tcOpcii.TabIndex = 0;
            // 
            // tpObshti
            // 
            this.tpObshti.Controls.Add(this.clbOpcii);
            this.tpObshti.Controls.Add(this.ckbUvolneni);
            this.tpObshti.Location = new System.Drawing.Point(4, 22);
            this.tpObshti.Name = "tpObshti";
            this.tpObshti.Size = new System.Drawing.Size(402, 204);
            this.tpObshti.TabIndex = 0;
            this.tpObshti.Text = "Общи";
            this.tpObshti.UseVisualStyleBackColor = true;
            // 
            // ckbUvolneni
            // 
            this.ckbUvolneni.AutoSize = true;
            this.ckbUvolneni.Location = new System.Drawing.Point(8, 10);
            this.ckbUvolneni.Name = "ckbUvolneni";
            this.ckbUvolneni.Size = new System.Drawing.Size(180, 17);
            this.ckbUvolneni.TabIndex = 0;
            this.ckbUvolneni.Text = "Показване на уволнените";
            this.ckbUvolneni.UseVisualStyleBackColor = true;
            // 
            // clbOpcii
            // 
            this.clbOpcii.CheckOnClick = true;
            this.clbOpcii.FormattingEnabled = true;
            this.clbOpcii.Location = new System.Drawing.Point(8, 36);
            this.clbOpcii.Name = "clbOpcii";
            this.clbOpcii.Size = new System.Drawing.Size(386, 154);
            this.clbOpcii.TabIndex = 1;
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(266, 250);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bOtkaz
            // 
            this.bOtkaz.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bOtkaz.Location = new System.Drawing.Point(347, 250);
            this.bOtkaz.Name = "bOtkaz";
            this.bOtkaz.Size = new System.Drawing.Size(75, 23);
            this.bOtkaz.TabIndex = 2;
            this.bOtkaz.Text = "Отказ";
            this.bOtkaz.UseVisualStyleBackColor = true;
            // 
            // FrmOptions
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bOtkaz;
            this.ClientSize = new System.Drawing.Size(434, 285);
            this.Controls.Add(this.bOtkaz);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.tcOpcii);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройки";
            this.Load += new System.EventHandler(this.FrmOptions_Load);
            this.tpObshti.ResumeLayout(false);
            this.tpObshti.PerformLayout();
            this.tcOpcii.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
