namespace Zaplati {
    using System;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;
    using Zaplati.ZPGlobal;

    public class FrmImportNOMG : Form {
        private IContainer components;
        private Button bZatvori;
        private Button bOK;
        private Button bIzberi;
        private TextBox eFile;
        private Label lSlNo;
        private RadioButton rbEgn;
        private TextBox eGodina;
        private string sIzbranFile;

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.rbEgn = new RadioButton();
            this.lSlNo = new Label();
            this.bIzberi = new Button();
            this.eFile = new TextBox();
            this.bZatvori = new Button();
            this.bOK = new Button();
            this.eGodina = new TextBox();
            Label label = new Label();
            Label label3 = new Label();
            Panel panel = new Panel();
            panel.SuspendLayout();
            base.SuspendLayout();
            panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel.BorderStyle = BorderStyle.Fixed3D;
            panel.Controls.Add(this.eGodina);
            panel.Controls.Add(label3);
            panel.Controls.Add(this.rbEgn);
            panel.Controls.Add(this.lSlNo);
            panel.Controls.Add(this.bIzberi);
            panel.Controls.Add(this.eFile);
            panel.Controls.Add(label);
            panel.Location = new System.Drawing.Point(12, 12);
            panel.Name = "panel1";
            panel.Size = new Size(0x10c, 0x5e);
            panel.TabIndex = 0;
            this.rbEgn.AutoSize = true;
            this.rbEgn.Checked = true;
            this.rbEgn.Location = new System.Drawing.Point(0xbb, 0x2b);
            this.rbEgn.Name = "rbEgn";
            this.rbEgn.Size = new Size(0x2b, 0x11);
            this.rbEgn.TabIndex = 7;
            this.rbEgn.TabStop = true;
            this.rbEgn.Text = "Егн";
            this.rbEgn.UseVisualStyleBackColor = true;
            this.lSlNo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lSlNo.AutoSize = true;
            this.lSlNo.Location = new System.Drawing.Point(3, 0x44);
            this.lSlNo.Name = "lSlNo";
            this.lSlNo.Size = new Size(0, 13);
            this.lSlNo.TabIndex = 5;
            this.bIzberi.Location = new System.Drawing.Point(0xec, 14);
            this.bIzberi.Name = "bIzberi";
            this.bIzberi.Size = new Size(0x19, 0x17);
            this.bIzberi.TabIndex = 2;
            this.bIzberi.Text = "...";
            this.bIzberi.UseVisualStyleBackColor = true;
            this.bIzberi.Click += new EventHandler(this.bIzberi_Click);
            this.eFile.Location = new System.Drawing.Point(3, 0x10);
            this.eFile.Name = "eFile";
            this.eFile.Size = new Size(0xe3, 20);
            this.eFile.TabIndex = 1;
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(3, 0);
            label.Name = "label1";
            label.Size = new Size(0x77, 13);
            label.TabIndex = 0;
            label.Text = "Файл с входни данни:";
            this.bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(0xcd, 0x70);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new Size(0x4b, 0x17);
            this.bZatvori.TabIndex = 2;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(0x7c, 0x70);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(0x4b, 0x17);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 0x2d);
            label3.Name = "label2";
            label3.Size = new Size(0x3d, 13);
            label3.TabIndex = 8;
            label3.Text = "От година:";
            this.eGodina.Location = new System.Drawing.Point(70, 0x2a);
            this.eGodina.MaxLength = 4;
            this.eGodina.Name = "eGodina";
            this.eGodina.Size = new Size(0x34, 20);
            this.eGodina.TabIndex = 9;
            base.AcceptButton = this.bOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.bZatvori;
            base.ClientSize = new Size(0x124, 0x93);
            base.Controls.Add(panel);
            base.Controls.Add(this.bOK);
            base.Controls.Add(this.bZatvori);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.MaximizeBox = false;
            base.Name = "FrmImportNOMG";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Външни данни";
            base.Load += new EventHandler(this.FrmImportNOMG_Load);
            panel.ResumeLayout(false);
            panel.PerformLayout();
            base.ResumeLayout(false);
        }

        public FrmImportNOMG() {
            this.InitializeComponent();
        }

        private void FrmImportNOMG_Load(object sender, EventArgs e) {
            this.eGodina.Text = (Global.rabMesec.Year - 1).ToString();
        }

        private void bIzberi_Click(object sender, EventArgs e) {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = "txt";
            dialog.Filter = "Текстови файлове|*.txt|Всички файлове|*.*";
            dialog.Title = "Файл с външни данни";
            dialog.InitialDirectory = Environment.CurrentDirectory;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK) {
                this.sIzbranFile = dialog.FileName;
                this.eFile.Text = this.sIzbranFile;
            }
        }

        private void bOK_Click(object sender, EventArgs e) {
            int year;
            if ((this.eFile.Text == "") || ((this.eGodina.Text == "") || !int.TryParse(this.eGodina.Text, out year))) {
                base.DialogResult = DialogResult.None;
            } else {
                if (string.IsNullOrEmpty(this.sIzbranFile) || (this.sIzbranFile != this.eFile.Text)) {
                    this.sIzbranFile = this.eFile.Text;
                }
                if (!System.IO.File.Exists(this.sIzbranFile)) {
                    MessageBox.Show(this, "Файлът " + this.sIzbranFile + " не съществува!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.eFile.Focus();
                    base.DialogResult = DialogResult.None;
                } else {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(this.sIzbranFile))
                    using (SqlConnection connection = new SqlConnection(Global.strPredprConn)) {
                        try {
                            connection.Open();
                        } catch (Exception exception) {
                            MessageBox.Show(this, exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        SqlTransaction transaction = connection.BeginTransaction("nomgTrans");
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.Transaction = transaction;
                        command.CommandText = "select ls_pole_id from ls_poleta where pi_id in (select pi_id from pole_iztochnik where pi_pogodina = " + year.ToString() + " and pi_index = 1)";
                        object poleObj = command.ExecuteScalar();
                        int poleId = (poleObj == null) ? 0 : int.Parse(poleObj.ToString());
                        while (reader.Peek() != -1) {
                            string line = reader.ReadLine();
                            string text = line;
                            char[] separator = new char[] { ',' };
                            string[] strArray = text.Split(separator);
                            if (strArray.Length < 3) {
                                if (MessageBox.Show(this, line + "\n\nИскате ли да продължите?", "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) {
                                    return;
                                }
                            } else {
                                this.lSlNo.Text = "Егн: " + strArray[0];
                                Application.DoEvents();
                                command.CommandText = "select kad_id from kadri where k_egn = @egn and k_data_promqna = '" + Global.rabMesec.ToString("MM-dd-yyyy") + "'";
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue("@egn", strArray[0]);
                                object kadObj = command.ExecuteScalar();
                                command.Parameters.Clear();
                                if (kadObj == null) {
                                    if (MessageBox.Show(this, "Не е намерен служител  с егн " + strArray[0] + ".\n\nИскате ли да продължите?", "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) {
                                        return;
                                    }
                                } else {
                                    int otpDniTekushta;
                                    int otpDni;
                                    int id = Convert.ToInt32(kadObj.ToString());
                                    if (!int.TryParse(strArray[1], out otpDni)) {
                                        if (MessageBox.Show(this, line + "\n\nИскате ли да продължите?", "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) {
                                            return;
                                        }
                                    } else {
                                        if (year == Global.tekMesec.Year) {
                                            if (!int.TryParse(strArray[2], out otpDniTekushta)) {
                                                if (MessageBox.Show(this, line + "\n\nИскате ли да продължите?", "Невалиден формат", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No) {
                                                    continue;
                                                }
                                                return;
                                            }
                                            command.CommandText = string.Format("update stari_sumi set ss_pl_otp_dni = {0} where kad_id = {1} and mesec = 1 and godina = {2}", otpDniTekushta, id, year);
                                            command.ExecuteNonQuery();
                                        } else {
                                            command.CommandText = string.Format("update stari_sumi set ss_pl_otp_dni = {0} where kad_id = {1} and mesec = 13 and godina = {2}", otpDni, id, year);
                                            command.ExecuteNonQuery();
                                        }
                                        if (poleId > 0) {
                                            command.CommandText = string.Format("select ls_danni from lichen_systav where  kad_id = {1} and ls_data_promqna = '{2}' and ls_pole_id = {3}", new object[] { otpDni, id, Global.rabMesec.ToString("MM-dd-yyyy"), poleId });
                                            if (command.ExecuteScalar() == null) {
                                                command.CommandText = string.Format("insert into lichen_systav (kad_id, ls_pole_id, ls_data_promqna, ls_danni) values({0}, {1}, '{2}', '{3}')", new object[] { id, poleId, Global.rabMesec.ToString("MM-dd-yyyy"), otpDni });
                                                command.ExecuteNonQuery();
                                            } else {
                                                command.CommandText = string.Format("update lichen_systav set ls_danni = '{0}' where kad_id = {1} and ls_data_promqna = '{2}' and ls_pole_id = {3}", new object[] { otpDni, id, Global.rabMesec.ToString("MM-dd-yyyy"), poleId });
                                                command.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        transaction.Commit();
                        connection.Close();
                    }
                }
            }
        }
    }
}
