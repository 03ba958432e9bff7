using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

namespace EnumSqlServers
{
	partial class frmExecSql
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
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			eSqlScript = new RichTextBox();
			bIzhod = new Button();
			bIzpalni = new Button();
			bOtvori = new Button();
			cbServeri = new ComboBox();
			bGenerirane = new Button();
			Label label2 = new Label();
			SuspendLayout();
			//
			// label2
			//
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(11, 15);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(49, 13);
			label2.TabIndex = 6;
			label2.Text = "Сървър:";
			//
			// eSqlScript
			//
			eSqlScript.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			eSqlScript.Location = new System.Drawing.Point(12, 39);
			eSqlScript.Name = "eSqlScript";
			eSqlScript.Size = new System.Drawing.Size(398, 343);
			eSqlScript.TabIndex = 0;
			eSqlScript.Text = "";
			eSqlScript.WordWrap = false;
			//
			// bIzhod
			//
			bIzhod.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			bIzhod.DialogResult = DialogResult.Cancel;
			bIzhod.Location = new System.Drawing.Point(335, 388);
			bIzhod.Name = "bIzhod";
			bIzhod.Size = new System.Drawing.Size(75, 23);
			bIzhod.TabIndex = 2;
			bIzhod.Text = "Изход";
			bIzhod.UseVisualStyleBackColor = true;
			bIzhod.Click += new System.EventHandler(this.bIzhod_Click);
			//
			// bIzpalni
			//
			bIzpalni.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			bIzpalni.Location = new System.Drawing.Point(254, 388);
			bIzpalni.Name = "bIzpalni";
			bIzpalni.Size = new System.Drawing.Size(75, 23);
			bIzpalni.TabIndex = 3;
			bIzpalni.Text = "Изпълни";
			bIzpalni.UseVisualStyleBackColor = true;
			bIzpalni.Click += new System.EventHandler(this.bIzpalni_Click);
			//
			// bOtvori
			//
			bOtvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			bOtvori.Location = new System.Drawing.Point(173, 388);
			bOtvori.Name = "bOtvori";
			bOtvori.Size = new System.Drawing.Size(75, 23);
			bOtvori.TabIndex = 4;
			bOtvori.Text = "Отвори";
			bOtvori.UseVisualStyleBackColor = true;
			bOtvori.Click += new System.EventHandler(this.bOtvori_Click);
			//
			// cbServeri
			//
			cbServeri.DropDownStyle = ComboBoxStyle.DropDownList;
			cbServeri.FormattingEnabled = true;
			cbServeri.Location = new System.Drawing.Point(66, 12);
			cbServeri.Name = "cbServeri";
			cbServeri.Size = new System.Drawing.Size(345, 21);
			cbServeri.TabIndex = 5;
			//
			// bGenerirane
			//
			bGenerirane.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			bGenerirane.Location = new System.Drawing.Point(12, 388);
			bGenerirane.Name = "bGenerirane";
			bGenerirane.Size = new System.Drawing.Size(76, 23);
			bGenerirane.TabIndex = 7;
			bGenerirane.Text = "Генериране";
			bGenerirane.UseVisualStyleBackColor = true;
			bGenerirane.Click += new System.EventHandler(this.bGenerirane_Click);
			//
			// frmExecSql
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = bIzhod;
			ClientSize = new System.Drawing.Size(422, 423);
			Controls.Add(bGenerirane);
			Controls.Add(label2);
			Controls.Add(cbServeri);
			Controls.Add(bOtvori);
			Controls.Add(bIzpalni);
			Controls.Add(bIzhod);
			Controls.Add(eSqlScript);
			MinimumSize = new System.Drawing.Size(430, 457);
			Name = "frmExecSql";
			Text = "Изпълнение на SQL скрипт";
			Load += new System.EventHandler(this.frmExecSql_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private RichTextBox eSqlScript;
		private Button bIzhod;
		private Button bIzpalni;
		private Button bOtvori;
		private ComboBox cbServeri;
		private Button bGenerirane;
	}

	/// <summary>
	/// Main class
	/// </summary>
	public partial class frmExecSql : Form
	{
		public frmExecSql()
		{
			InitializeComponent();
		}

		private void frmExecSql_Load(object sender, EventArgs e)
		{
			if (this.Owner != null)
				bGenerirane.Enabled = false;
			frmSqlServer.GetServers(ref this.cbServeri);
		}

		private void bOtvori_Click(object sender, EventArgs e)
		{
			// Show open sql dialog
			OpenFileDialog fileDlg = new OpenFileDialog();
			fileDlg.CheckFileExists = true;
			fileDlg.CheckPathExists = true;
			fileDlg.AddExtension = true;
			fileDlg.DefaultExt = "sql";
			fileDlg.Filter = "SQL скрипт|*.sql|Всички файлове|*.*";
			fileDlg.FilterIndex = 0;
			fileDlg.Multiselect = false;
			fileDlg.RestoreDirectory = true;
			fileDlg.Title = "Изберете файл, съдържащ sql скрипт";
			fileDlg.ValidateNames = true;
			fileDlg.ShowReadOnly = false;
			if (fileDlg.ShowDialog(this) != DialogResult.OK)
				return;

			// Delete text box content if neccessary
			if (this.eSqlScript.Text.Length > 0)
			{
				DialogResult res = MessageBox.Show(
					this,
					"Текстовото поле не е празно! Искате ли да изтриете старото съдържание?",
					this.Text,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question);
				if (res == DialogResult.Yes)
					this.eSqlScript.Text = "";
				else if (res == DialogResult.Cancel)
					return;
				else
					this.eSqlScript.Text += "\n";
			}
			// Read file content
			try
			{
				using (System.IO.StreamReader sr = new System.IO.StreamReader(fileDlg.FileName, System.Text.Encoding.GetEncoding(1251), true))
				{
					while (sr.Peek() != -1)
						this.eSqlScript.AppendText(sr.ReadLine() + "\n");
					sr.Close();
				}
			}
			catch (Exception eXception)
			{
				MessageBox.Show(
					"Файлът '" + fileDlg.FileName + "' не може да бъде отворен!",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		#region Execute sql commands

		public static void ExecSql(string sql, string dbserver)
		{
			Server server = new Server(dbserver);
			try
			{
				server.ConnectionContext.Connect();
		        server.Databases["master"].ExecuteNonQuery(sql);
			}
			catch (Exception eXception)
			{
				MessageBox.Show(
					eXception.Message,
					"Изпълнение на sql скрипт",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			finally
			{
				server.ConnectionContext.Disconnect();
			}
		}

		private void LocalExecSql(string sql, string dbserver)
		{
			Server server = new Server(dbserver);
			try
			{
				server.ConnectionContext.Connect();
				// Execute script
		        DataSet ds = server.Databases["master"].ExecuteWithResults(sql);

				// Show results
				new FrmResultati(ds).Show(this);
			}
			catch (Exception eXception)
			{
				MessageBox.Show(
					eXception.Message,
					"Изпълнение на sql скрипт",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			finally
			{
				server.ConnectionContext.Disconnect();
			}
		}

		#endregion

		private void bIzhod_Click(object sender, EventArgs e)
		{
			if (this.Owner == null)
				Application.Exit();
			else
				Close();
		}

		private void bIzpalni_Click(object sender, EventArgs e)
		{
			if (cbServeri.SelectedIndex == -1)
			{
				MessageBox.Show(
					this,
					"Не сте избрали сървър!",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			// Execute sql command
			if (this.eSqlScript.Text != "")
			{
				this.LocalExecSql(this.eSqlScript.Text, cbServeri.Text);
				MessageBox.Show(
					this,
					"Изпълнението на скрипта приключи!",
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Information);
			}
		}

		private void bGenerirane_Click(object sender, EventArgs e)
		{
			frmSqlServer frm = new frmSqlServer();
			frm.ShowDialog(this);
		}
	}
}
