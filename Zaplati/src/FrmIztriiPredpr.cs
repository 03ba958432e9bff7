/*
 * Lists enterprise names from a main-database table and, on confirmation, drops the selected
 * enterprise's SQL Server database through SMO, then deletes its rows from the enterprise and
 * access tables. The Load handler fills the drop-down list, and the delete button's Click handler
 * runs the checks and the deletion. SMO logs in with the global server and login plus the password
 * typed into this form. After a successful delete, the name is exposed through iztritoPredpr, and
 * if it was the enterprise currently open the application exits.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace Zaplati
{
    public class FrmIztriiPredpr : Form
    {
        /// <summary>
        /// Name of the deleted enterprise; it stays null until a delete completes without an
        /// exception.
        /// </summary>
        private string sIztritoPredpr;
        private System.ComponentModel.IContainer components;

        public FrmIztriiPredpr()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();											
        }

        public string iztritoPredpr
        {
            get { return sIztritoPredpr; }
        }

        /// <summary>
        /// Adds every value of the name column to the drop-down in reader order; on an error the
        /// message is shown and the list keeps whatever was already added.
        /// </summary>
        private void FrmIztriiPredpr_Load(object sender, System.EventArgs e)
        {
            SqlConnection oConn = new SqlConnection(ZPGlobal.Global.strMainConn);
            SqlCommand oCmd = new SqlCommand("select predpriqtie from predpriqtiq",oConn);
            try
            {
                oConn.Open();
                SqlDataReader oDr = oCmd.ExecuteReader();
                while (oDr.Read())
                {
                    cbPredpriqtiq.Items.Add(oDr[0].ToString());
                }
                oDr.Close();
            }
            catch (Exception oE)
            {
                 MessageBox.Show(this, oE.Message, "FrmIztriiPredpr_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                oConn.Close();
            }
        }

        private void bIztrii_Click(object sender, System.EventArgs e)
        {
            // The delete button carries DialogResult.OK, so resetting the form's result to None
            // here and on a No answer keeps the dialog open.
            if (cbPredpriqtiq.SelectedIndex == -1)
            {
                DialogResult =  System.Windows.Forms.DialogResult.None;
                return;
            }
            if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете предприятие '" + cbPredpriqtiq.Text + "'?",  this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                DialogResult =  System.Windows.Forms.DialogResult.None;
                return;
            }
            // Изтриване на БД
            Server oServer = new Server(new ServerConnection(ZPGlobal.Global.dbServer, ZPGlobal.Global.userLogin, this.eParola.Text));
            try
            {
                oServer.ConnectionContext.Connect();
                Database oDbMain = oServer.Databases["ZWinMainDB"];
                DataSet oDs = oDbMain.ExecuteWithResults("select imeDB from predpriqtiq where predpriqtie = '" + cbPredpriqtiq.Text.Replace("'", "''") + "'"); 
                // Takes the first matching row; if the enterprise has no row, the index throws and
                // the catch reports it.
                string sDbName = oDs.Tables[0].Rows[0][0].ToString();
                // Проверка дали БД за предприятието не се използва
                int nCnt = (int)oDbMain.ExecuteWithResults("select count(dbid) from sys.sysprocesses where dbid = db_id('" + sDbName.Replace("'", "''") + "')").Tables[0].Rows[0][0];
                // nCnt is the number of server processes attached to the enterprise's database;
                // any count above zero asks for confirmation, and on Cancel the finally block
                // still disconnects.
                if ( nCnt > 0 )
                { 
                    if (MessageBox.Show(this, "Има вероятност друг потребител да използва данните за предприятието!\nАко сте сигурни, че това не е така, натиснете 'ОК' и предприятието ще бъде изтрито.",
                        this.Text,MessageBoxButtons.OKCancel,MessageBoxIcon.Exclamation) == DialogResult.Cancel ) 
                        return;
                }
                // Изтриване на бд 
                oDbMain.ExecuteNonQuery("alter database [" + sDbName.Replace("]", "]]") + "] set single_user with rollback immediate");
                // The preceding single-user switch with rollback immediate ends other sessions'
                // transactions so this drop is not blocked; doubling ']' keeps the name one
                // bracketed identifier.
                oDbMain.ExecuteNonQuery("drop database [" + sDbName.Replace("]", "]]") + "]");
                // The catalog and access rows are deleted only after the drop succeeds, so a
                // failed drop leaves the enterprise listed.
                oDbMain.ExecuteNonQuery("delete from predpriqtiq where predpriqtie = '" + cbPredpriqtiq.Text.Replace("'", "''") + "'");
                oDbMain.ExecuteNonQuery("delete from dostap where predpriqtie = '" + cbPredpriqtiq.Text.Replace("'", "''") + "'");
            } 
            catch (Exception oExc)
            {
                MessageBox.Show(this, oExc.Message + "\n\nПредприятието не може да бъде изтрито!\nПроверете дали няма друг потребител, който да използва данните за предприятието!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally 
            {
                oServer.ConnectionContext.Disconnect();
            }
            // Reached only when every SQL step succeeded.
            sIztritoPredpr = cbPredpriqtiq.Text;
            // The program cannot keep working on an enterprise whose database is gone, so the user
            // is told to restart and the application exits.
            if (cbPredpriqtiq.Text == ZPGlobal.Global.predpriqtie)
            {
                MessageBox.Show(this, "Предприятието '" + cbPredpriqtiq.Text + "' беше изтрито!\n Трябва да стартирате програмата наново!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Application.Exit();
            }
            else
                MessageBox.Show(this, "Предприятието '" + cbPredpriqtiq.Text + "' беше изтрито!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }






        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.cbPredpriqtiq = new System.Windows.Forms.ComboBox();
            this.bIztrii = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.eParola = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(77, 13);
            label1.TabIndex = 1;
            label1.Text = "Предприятие:";
            // 
            // cbPredpriqtiq
            // 
            this.cbPredpriqtiq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPredpriqtiq.FormattingEnabled = true;
            this.cbPredpriqtiq.Location = new System.Drawing.Point(12, 25);
            this.cbPredpriqtiq.Name = "cbPredpriqtiq";
            this.cbPredpriqtiq.Size = new System.Drawing.Size(234, 21);
            this.cbPredpriqtiq.TabIndex = 0;
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bIztrii.Location = new System.Drawing.Point(90, 82);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(75, 23);
            this.bIztrii.TabIndex = 2;
            this.bIztrii.Text = "Изтрий";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(171, 82);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 3;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 55);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(48, 13);
            label2.TabIndex = 4;
            label2.Text = "Парола:";
            // 
            // eParola
            // 
            this.eParola.Location = new System.Drawing.Point(90, 52);
            this.eParola.Name = "eParola";
            this.eParola.PasswordChar = '*';
            this.eParola.Size = new System.Drawing.Size(156, 20);
            this.eParola.TabIndex = 5;
            // 
            // FrmIztriiPredpr
            // 
            this.AcceptButton = this.bIztrii;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(258, 117);
            this.Controls.Add(this.eParola);
            this.Controls.Add(label2);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(label1);
            this.Controls.Add(this.cbPredpriqtiq);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmIztriiPredpr";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Изтриване на предприятие";
            this.Load += new System.EventHandler(this.FrmIztriiPredpr_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ComboBox cbPredpriqtiq;
        private System.Windows.Forms.Button bIztrii;
        private System.Windows.Forms.Button bZatvori;
        /// <summary>
        /// Its text is the password for the SMO login used by the delete.
        /// </summary>
        private System.Windows.Forms.TextBox eParola;

    }
}
