/*
 * Manages server logins for names kept in the potrebitel table: it lists them, changes the
 * password of an existing name, creates a new one with server and database roles, and deletes one
 * together with its users in the databases listed for it. bPromqna tracks unsaved edits and is
 * mirrored by a trailing "~" in the title. potrebitel holds the name last loaded or saved, so that
 * switching the combo can still save the previous entry. Saving chooses between changing a
 * password and creating a login by whether the typed name is one of the combo's items. Each
 * command uses Global.strMainConn and passes the name and password as parameters, which the
 * scripts quote with quotename.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public class FrmPotrebitel : Form
    {
        private System.ComponentModel.IContainer components;
        private ComboBox cbPotrebitel;
        private TextBox eParola;
        private TextBox eParola2;
        private Button bZatvori;
        private Button bZapazi;
        private Button bIztrii;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Set by edits to either password box and cleared on load, on selection and after save or
        /// delete.
        /// </summary>
        private bool bPromqna;
        /// <summary>
        /// The name the password boxes belong to; a save started from the combo uses it.
        /// </summary>
        private string potrebitel;

        private void InitializeComponent()
        {
            this.cbPotrebitel = new System.Windows.Forms.ComboBox();
            this.eParola = new System.Windows.Forms.TextBox();
            this.eParola2 = new System.Windows.Forms.TextBox();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(70, 13);
            label1.TabIndex = 1;
            label1.Text = "Потребител:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 49);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(48, 13);
            label2.TabIndex = 2;
            label2.Text = "Парола:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(133, 49);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(71, 13);
            label3.TabIndex = 5;
            label3.Text = "Потвърдете:";
            // 
            // cbPotrebitel
            // 
            this.cbPotrebitel.FormattingEnabled = true;
            this.cbPotrebitel.Location = new System.Drawing.Point(12, 25);
            this.cbPotrebitel.MaxLength = 20;
            this.cbPotrebitel.Name = "cbPotrebitel";
            this.cbPotrebitel.Size = new System.Drawing.Size(237, 21);
            this.cbPotrebitel.TabIndex = 0;
            this.cbPotrebitel.SelectedIndexChanged += new System.EventHandler(this.cbPotrebitel_SelectedIndexChanged);
            // 
            // eParola
            // 
            this.eParola.Location = new System.Drawing.Point(12, 65);
            this.eParola.MaxLength = 15;
            this.eParola.Name = "eParola";
            this.eParola.PasswordChar = '*';
            this.eParola.Size = new System.Drawing.Size(115, 20);
            this.eParola.TabIndex = 3;
            this.eParola.TextChanged += new System.EventHandler(this.eParola_TextChanged);
            // 
            // eParola2
            // 
            this.eParola2.Location = new System.Drawing.Point(133, 65);
            this.eParola2.MaxLength = 15;
            this.eParola2.Name = "eParola2";
            this.eParola2.PasswordChar = '*';
            this.eParola2.Size = new System.Drawing.Size(116, 20);
            this.eParola2.TabIndex = 4;
            this.eParola2.TextChanged += new System.EventHandler(this.eParola2_TextChanged);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(174, 96);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 6;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(93, 96);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 7;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Location = new System.Drawing.Point(12, 96);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 8;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // FrmPotrebitel
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(261, 131);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(label3);
            this.Controls.Add(this.eParola2);
            this.Controls.Add(this.eParola);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.cbPotrebitel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmPotrebitel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Потребители";
            this.Load += new System.EventHandler(this.FrmPotrebitel_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public FrmPotrebitel()
        {
            InitializeComponent();
        }

        private void FrmPotrebitel_Load(object sender, EventArgs e)
        {
            // Combo items are the names in the order the query returns them. After a read error
            // the list stays partial and the form still opens.
            SqlConnection sqlConn = new SqlConnection(Global.strMainConn);
            SqlCommand sqlComm = new SqlCommand("select p_ime from potrebitel", sqlConn);
            try
            {
                sqlConn.Open();
                SqlDataReader reader = sqlComm.ExecuteReader();
                while (reader.Read()) cbPotrebitel.Items.Add(reader[0].ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "FrmPotrebitel_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { sqlConn.Close(); }
            Promqna(false);
        }

        private void cbPotrebitel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When this handler runs, the selection has already moved, so the save receives the
            // combo as sender and uses the previous name held in potrebitel. Answering No drops
            // the edits.
            if (bPromqna &&
                MessageBox.Show(this,"Данните за '" + potrebitel + "' са променени!\nИскате ли да ги запазите?",
                    this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bZapazi_Click(sender, e);
            }
            // Index -1 follows a delete; the boxes are then left as they are.
            if (cbPotrebitel.SelectedIndex == -1) return;
            // eParola is assigned first. Its TextChanged empties eParola2 only when the text
            // actually changes, so eParola2 is then emptied here and the confirmation always ends
            // blank. The asterisks stand in for the password, which is never read back.
            eParola.Text = "********";
            eParola2.Text = "";
            potrebitel = cbPotrebitel.Text;
            Promqna(false);
        }

        /// <summary>
        /// Sets the flag and keeps exactly one "~" at the end of the title: the first edit turns
        /// "X" into "X~", later edits leave it, and false strips it.
        /// </summary>
        private void Promqna(bool promqna)
        {
            bPromqna = promqna;
            if (bPromqna)
            {
                if (Text[Text.Length - 1] != '~')
                {
                    Text += "~"; return;
                }
            }
            else
            {
                if (Text[Text.Length - 1] == '~')
                    Text = Text.Remove(Text.Length - 1);
            }
        }

        private void eParola_TextChanged(object sender, EventArgs e)
        {
            // Changing the password empties the confirmation, so both boxes must be typed again.
            eParola2.Text = "";
            Promqna(true);
        }

        private void eParola2_TextChanged(object sender, EventArgs e)
        {
            Promqna(true);
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
            // Checks run in order: a name, a non-empty password, then matching boxes. Right after
            // a selection the boxes hold the asterisks and an empty confirmation, so a save needs
            // a retyped password.
            if (cbPotrebitel.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели/избрали потребител!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (eParola.Text.Length == 0)
            {
                MessageBox.Show(this, "Не сте въвели парола!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (eParola.Text != eParola2.Text)
            {
                MessageBox.Show(this, "Паролите в двете полета не съвпадат!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string pass = eParola.Text;
            SqlConnection sqlConn = new SqlConnection(Global.strMainConn);
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConn;
            bool bNew;
            // FindStringExact matches a whole item text without regard to case; a match means the
            // login already exists.
            if (cbPotrebitel.FindStringExact(cbPotrebitel.Text) >= 0)
            {
                // quotename brackets the login name and wraps the password in single quotes,
                // doubling any quote inside it, before the dynamic alter login runs.
                sqlComm.CommandText =
                    "declare @login nvarchar(30)\r\n" +
                    "declare @cmd nvarchar(255)\r\n" +
                    "declare @pass nvarchar(20)\r\n" +
                    "set @login = @potrebitel\r\n" +
                    "set @pass = @parola\r\n" +
                    "set @cmd = 'alter login ' + quotename(@login) + ' with password = ' + quotename(@pass, '''')\r\n" +
                    "execute sp_executesql @cmd\r\n";
                // From the save prompt the combo already shows the next entry, so the previous
                // name held in potrebitel is used; otherwise the name shown in the combo.
                sqlComm.Parameters.AddWithValue("@potrebitel", sender == cbPotrebitel ? potrebitel : cbPotrebitel.Text);
                sqlComm.Parameters.AddWithValue("@parola", pass);
                bNew = false;
            }
            else
            {   // New potrebitel
                bNew = true;
                // Inserts the name into potrebitel, creates the server login only if syslogins has
                // none of that name, gives it server roles, then creates a user in ZWinMainDB and
                // adds database roles. check_policy = off turns off password policy checks for the
                // new login.
                sqlComm.CommandText =
                    "declare @id int\r\n" +
                    "declare @login as nvarchar(30)\r\n" +
                    "declare @pass as nvarchar(20)\r\n" +
                    "set @pass = @parola\r\n" +
                    "use zwinmaindb\r\n" +
                    "insert into potrebitel values(@potrebitel)\r\n" +
                    "set @id = scope_identity()\r\n" +
                    "set @login = @potrebitel\r\n" +
                    "use master\r\n" +
                    "declare @cmd nvarchar (255)\r\n" +
                    "set @cmd = 'create login ' + quotename(@login) + ' with password = ' + quotename(@pass, '''') + ', check_policy = off'\r\n" +
                    "if not exists (select * from dbo.syslogins where loginname = @login)\r\n" +
                        "execute sp_executesql @cmd\r\n" +
                    "exec sp_addsrvrolemember @login, 'sysadmin'\r\n" +
                    "exec sp_addsrvrolemember @login, 'securityadmin'\r\n" +
                    "exec sp_addsrvrolemember @login, 'dbcreator'\r\n" +
                    "exec sp_addsrvrolemember @login, 'serveradmin'\r\n" +
                    "use ZWinMainDB\r\n" +
                    "set @cmd = 'create user ' + quotename(@login) + ' for login ' + quotename(@login)\r\n" +
                    "execute sp_executesql @cmd\r\n" +
                    "execute sp_addrolemember 'db_datareader', @login\r\n" +
                    "execute sp_addrolemember 'db_datawriter', @login\r\n" +
                    "execute sp_addrolemember 'db_ddladmin', @login\r\n" +
                    "execute sp_addrolemember 'db_accessadmin', @login\r\n" +
                    "execute sp_addrolemember 'db_owner', @login\r\n" +
                    "execute sp_addrolemember 'db_securityadmin', @login\r\n";
                sqlComm.Parameters.AddWithValue("@potrebitel", cbPotrebitel.Text);
                sqlComm.Parameters.AddWithValue("@parola", pass);
            }
            try
            {
                sqlConn.Open();
                sqlComm.ExecuteNonQuery();
                // After success the new name is added to the combo, so the next save for it
                // changes the password instead of creating a login.
                potrebitel = cbPotrebitel.Text;
                if (bNew)
                    cbPotrebitel.Items.Add(cbPotrebitel.Text);
            }
            catch (Exception ex)
            {
                // The unsaved mark is still cleared below after a failed save.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sqlConn.Close();
            }
            Promqna(false);
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            // Only a selected existing name can be deleted; a name that is only typed is ignored.
            if (cbPotrebitel.SelectedIndex == -1) return;
            if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете потребител '" + cbPotrebitel.Text + "'?",
                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            SqlConnection sqlConn = new SqlConnection(Global.strMainConn);
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConn;
            // Drops the user from every database named in predpriqtiq for the companies the name
            // has in dostap, removes the potrebitel row, drops the user in the main database and
            // last drops the login, so users go before their login.
            sqlComm.CommandText =
                "declare @login nvarchar(30)\r\n" +
                "declare @imeDB nvarchar(10)\r\n" +
                "declare @cmd nvarchar(255)\r\n" +
                "use ZWinMainDB \r\n" +
                "set @login = @potrebitel\r\n" +
                "declare dbCursor cursor for\r\n" +
                "select imeDB from predpriqtiq where predpriqtie in\r\n" +
                "(select predpriqtie from dostap where p_ime = @login)\r\n" +
                "open dbCursor\r\n" +
                "fetch next from dbCursor into @imeDB\r\n" +
                "while @@fetch_status = 0\r\n" +
                "begin\r\n" +
                "set @cmd = 'use ' + quotename(@imeDB) + ' drop user ' + quotename(@login)\r\n" +
                "execute sp_executesql @cmd\r\n" +
                "fetch next from dbcursor into @imeDB\r\n" +
                "end\r\n" +
                "close dbCursor\r\n" +
                "deallocate dbCursor\r\n" +
                "delete from potrebitel where p_ime = @potrebitel\r\n" +
                "set @cmd = 'drop user ' + quotename(@login)\r\n" +
                "execute sp_executesql @cmd\r\n"+
                "set @cmd = 'drop login ' + quotename(@login)\r\n" +
                "execute sp_executesql @cmd\r\n";
            sqlComm.Parameters.AddWithValue("@potrebitel", cbPotrebitel.Text);
            try
            {
                sqlConn.Open();
                sqlComm.ExecuteNonQuery();
                cbPotrebitel.Items.Remove(cbPotrebitel.Text);
                // Emptying the boxes raises their TextChanged handlers, which set the unsaved
                // flag.
                eParola2.Text = eParola.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { sqlConn.Close(); }
            // The flag is cleared directly, so the selection change below does not offer to save;
            // that handler then returns at index -1.
            bPromqna = false;
            cbPotrebitel.SelectedIndex = -1;
        }
    }
}
