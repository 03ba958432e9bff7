/*
 * Copies chosen personnel fields from one dated version of an employee's record onto every version
 * of the same employee whose change date falls in a user-chosen range, then logs what was copied.
 * The constructor stores the source date. On Load the form reads that employee's change dates from
 * the kadri table into both range combos and preselects them. The distribute button builds one
 * UPDATE from the checked list items, runs it, reloads the shared Global.kad collection when rows
 * changed and appends a text log. List positions map to columns by index, so the list order and
 * the index checks must change together.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
	/// <summary>
	/// Shown as a fixed dialog; callers read DialogResult, which the distribute and cancel handlers
	/// set.
	/// </summary>
	public class FrmKadRaznesiDanni : System.Windows.Forms.Form
	{
		private IContainer components;
		private Button bCancel;
		private Button bRaznesi;
        private CheckedListBox lbKadriItems;
		private Button bDeselectAll;
		private Button bSelectAll;
		private ComboBox cbTo;
		private ComboBox cbFrom;
        /// <summary>
        /// Change date of the version whose values are copied. It indexes Global.kad in
        /// bRaznesi_Click and picks the default range entries in the Load handler.
        /// </summary>
        private DateTime dataPromqna;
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

		#region InitializeComponent
		/// <summary>
		/// The order of the lbKadriItems entries defines indices 0 to 46, which bRaznesi_Click
		/// tests one by one. Inserting, removing or reordering an entry shifts every later index
		/// onto a different column.
		/// </summary>
		private void InitializeComponent()
		{
            this.bCancel = new System.Windows.Forms.Button();
            this.bRaznesi = new System.Windows.Forms.Button();
            this.lbKadriItems = new System.Windows.Forms.CheckedListBox();
            this.bDeselectAll = new System.Windows.Forms.Button();
            this.bSelectAll = new System.Windows.Forms.Button();
            this.cbTo = new System.Windows.Forms.ComboBox();
            this.cbFrom = new System.Windows.Forms.ComboBox();
            Label label1 = new Label();
            Label label2 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 229);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(46, 13);
            label1.TabIndex = 5;
            label1.Text = "От дата";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 255);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(48, 13);
            label2.TabIndex = 6;
            label2.Text = "До дата";
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(205, 286);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 0;
            this.bCancel.Text = "Откажи";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bRaznesi
            // 
            this.bRaznesi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bRaznesi.Location = new System.Drawing.Point(124, 286);
            this.bRaznesi.Name = "bRaznesi";
            this.bRaznesi.Size = new System.Drawing.Size(75, 23);
            this.bRaznesi.TabIndex = 1;
            this.bRaznesi.Text = "Разнеси";
            this.bRaznesi.UseVisualStyleBackColor = true;
            this.bRaznesi.Click += new System.EventHandler(this.bRaznesi_Click);
            // 
            // lbKadriItems
            // 
            this.lbKadriItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbKadriItems.CheckOnClick = true;
            this.lbKadriItems.FormattingEnabled = true;
            this.lbKadriItems.Items.AddRange(new object[] {
            "Име",
            "Длъжност",
            "ЕГН/ЛНЧ",
            "ЕГН",
            "Пол",
            "Образование",
            "Лична карта №",
            "Лична карта издадена на",
            "Лична карта издадена от",
            "Дата на раждане",
            "Адрес",
            "Пощенски код",
            "Област",
            "Община",
            "Населено място",
            "Район",
            "Държава",
            "Адрес в чужбина",
            "e-mail",
            "Основание за напускане",
            "Проект",
            "Продължителност на работния ден",
            "Продължителност на пълен работен ден",
            "График",
            "Без СО",
            "СО вид осигурен (трудов договор)",
            "СО вид осигурен (граждански договор)",
            "Вид доход (граждански договор)",
            "Система на заплащане",
            "Класове върху типове",
            "Код по НКИД",
            "Квалификационна група",
            "Код по НКПД",
            "IBAN",
            "IBAN за НОИ",
            "BIC",
            "Деклариран в НОИ",
            "Основание договор",
            "Основно трудово възнаграждение",
            "Договор №",
            "Дата договор",
            "Срок на договора",
            "Доп. споразумение №",
            "Дата допълнително споразумение",
            "Заповед №",
            "Дата заповед",
            "Срок на заповедта"});
            this.lbKadriItems.Location = new System.Drawing.Point(12, 12);
            this.lbKadriItems.Name = "lbKadriItems";
            this.lbKadriItems.Size = new System.Drawing.Size(268, 184);
            this.lbKadriItems.TabIndex = 2;
            // 
            // bDeselectAll
            // 
            this.bDeselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bDeselectAll.Location = new System.Drawing.Point(148, 196);
            this.bDeselectAll.Name = "bDeselectAll";
            this.bDeselectAll.Size = new System.Drawing.Size(132, 20);
            this.bDeselectAll.TabIndex = 3;
            this.bDeselectAll.Text = "Изчисти избраните";
            this.bDeselectAll.UseVisualStyleBackColor = true;
            this.bDeselectAll.Click += new System.EventHandler(this.bDeselectAll_Click);
            // 
            // bSelectAll
            // 
            this.bSelectAll.Location = new System.Drawing.Point(12, 196);
            this.bSelectAll.Name = "bSelectAll";
            this.bSelectAll.Size = new System.Drawing.Size(132, 20);
            this.bSelectAll.TabIndex = 4;
            this.bSelectAll.Text = "Избери всички";
            this.bSelectAll.UseVisualStyleBackColor = true;
            this.bSelectAll.Click += new System.EventHandler(this.bSelectAll_Click);
            // 
            // cbTo
            // 
            this.cbTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTo.FormattingEnabled = true;
            this.cbTo.Location = new System.Drawing.Point(66, 252);
            this.cbTo.Name = "cbTo";
            this.cbTo.Size = new System.Drawing.Size(214, 21);
            this.cbTo.TabIndex = 7;
            // 
            // cbFrom
            // 
            this.cbFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFrom.FormattingEnabled = true;
            this.cbFrom.Location = new System.Drawing.Point(66, 226);
            this.cbFrom.Name = "cbFrom";
            this.cbFrom.Size = new System.Drawing.Size(214, 21);
            this.cbFrom.TabIndex = 8;
            // 
            // FrmKadRaznesiDanni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 321);
            this.Controls.Add(this.cbFrom);
            this.Controls.Add(this.cbTo);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.bSelectAll);
            this.Controls.Add(this.bDeselectAll);
            this.Controls.Add(this.lbKadriItems);
            this.Controls.Add(this.bRaznesi);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmKadRaznesiDanni";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmKadRaznesi";
            this.Load += new System.EventHandler(this.FrmKadRaznesi_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Only stores the source date. The combos are filled later by the Load handler, so nothing
		/// here touches the database.
		/// </summary>
		public FrmKadRaznesiDanni(DateTime aDataPromqna)
		{
			InitializeComponent();
            dataPromqna = aDataPromqna;
		}

		/// <summary>
		/// Turns a null field into an empty string before it becomes a SQL parameter value, so a
		/// missing text field is written as an empty string. Any other value is stored as its
		/// ToString text.
		/// </summary>
		private static string ParamText(object value)
		{
			return value == null ? "" : value.ToString();
		}

		private void bRaznesi_Click(object sender, EventArgs e)
		{
			// Both combo texts are short-date strings written by the Load handler and parsed back
			// with the same culture. A range whose start is after its end stops here, before any
			// SQL is built. Equal dates pass and update only the versions dated on that one day.
			if ( DateTime.Parse(cbFrom.Text) > DateTime.Parse(cbTo.Text) ) {
				MessageBox.Show("Некоректно зададен период!",
					"Разнасяне", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Without at least one checked item the SET clause would stay empty. This check also
			// guarantees that the trailing-separator trim below always has a separator to remove.
			if (lbKadriItems.CheckedItems.Count == 0)
			{
				MessageBox.Show("Не е избрано нито едно поле от кадрова информация за разнасяне!",
								"Разнасяне",
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			// лог на разнасянето
			string log = string.Format("===== РАЗНАСЯНЕ НА КАДЪР =================================================================================\r\n" +
				"===== {0, 16}                                                        Работен месец: {1, 7} =====\r\n" +
				"===== Потребител: {2, -15}                                                                    =====\r\n" +
				"===== Кадър ID: {3, 5}                                                             Период: {4, 10} =====\r\n" +
				"==========================================================================================================\r\n",
				DateTime.Now.ToString("dd-MM-yyyy HH:mm"),
				Global.rabMesec.ToString("MM-yyyy"),
				Global.tekushtPotrebitel,
				Global.kad.kadID,
				dataPromqna.ToString("dd-MM-yyyy"));

			// The connection is opened only just before execution, and the finally block closes it
			// whether the update succeeds or throws.
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			// Each checked branch below appends one column=value fragment ending in a comma and
			// space. Free-text fields go through named parameters, while flags, ids, numbers and
			// dates are written inline as literals.
			SqlCommand comm = new SqlCommand("UPDATE kadri SET ", conn);
			try
			{
				// Index 0 is the first list entry. Each branch reads its value from the version
				// that Global.kad returns for dataPromqna and adds a matching label and value to
				// the log.
				if (lbKadriItems.GetItemChecked(0))
				{
					comm.CommandText += "k_ime=@k_ime, ";
					comm.Parameters.AddWithValue("@k_ime", ParamText(Global.kad[dataPromqna].ime));
					log += string.Format("Име:\r\n   {0}\r\n", Global.kad[dataPromqna].ime);
				}
				if (lbKadriItems.GetItemChecked(1))
				{
					comm.CommandText += "dl_id=" + Global.kad[dataPromqna].dlajnost.Id + ", ";
					log += string.Format("Длъжност:\r\n   {0}\r\n", Global.kad[dataPromqna].dlajnost.ime);
				}
				if (lbKadriItems.GetItemChecked(2))
				{
					// Item 2 writes only the boolean flag, as 1 or 0; the identifier itself is
					// item 3.
					comm.CommandText += "k_lnch=" + (Global.kad[dataPromqna].lnch ? "1, " : "0, ");
					log += string.Format("ЛНЧ:\r\n   {0}\r\n", (Global.kad[dataPromqna].lnch ? "Да" : "Не"));
				}
				if (lbKadriItems.GetItemChecked(3))
				{
					comm.CommandText += "k_egn=@k_egn, ";
					comm.Parameters.AddWithValue("@k_egn", ParamText(Global.kad[dataPromqna].egn));
					log += string.Format("ЕГН:\r\n   {0}\r\n", Global.kad[dataPromqna].egn);
				}
				if (lbKadriItems.GetItemChecked(4))
				{
					// Gender is written as its stored number. The log shows 1 and 2 as text and
					// any other value as not chosen.
					comm.CommandText += "k_pol=" + Global.kad[dataPromqna].pol + ", ";
					log += string.Format("Пол:\r\n   {0}\r\n", (Global.kad[dataPromqna].pol == 1 ? "Мъж" : 
						Global.kad[dataPromqna].pol == 2 ? "Жена" : "Не е избран"));
				}
				if (lbKadriItems.GetItemChecked(5))
				{
					comm.CommandText += "k_obr=@k_obr, ";
					comm.Parameters.AddWithValue("@k_obr", ParamText(Global.kad[dataPromqna].obrazovanie));
					log += string.Format("Образование:\r\n   {0}\r\n", Global.kad[dataPromqna].obrazovanie);
				}
				if (lbKadriItems.GetItemChecked(6))
				{
					comm.CommandText += "k_lkn=@k_lkn, ";
					comm.Parameters.AddWithValue("@k_lkn", ParamText(Global.kad[dataPromqna].LKNomer));
					log += string.Format("Лична карта №:\r\n   {0}\r\n", Global.kad[dataPromqna].LKNomer);
				}
				if (lbKadriItems.GetItemChecked(7))
				{
					// Dates are embedded as quoted month-day-year strings, the same layout used
					// for the WHERE range below.
					comm.CommandText += "k_lk_izd='" + Global.kad[dataPromqna].LKIzdadenaNa.ToString("MM-dd-yyyy") + "', ";
					log += string.Format("Лична карта издадена на:\r\n   {0}\r\n", Global.kad[dataPromqna].LKIzdadenaNa.ToString("MM-dd-yyyy"));
				}
				if (lbKadriItems.GetItemChecked(8))
				{
					comm.CommandText += "k_lk_ot=@k_lk_ot, ";
					comm.Parameters.AddWithValue("@k_lk_ot", ParamText(Global.kad[dataPromqna].LKIzdadenaOt));
					log += string.Format("Лична карта издадена от:\r\n   {0}\r\n", Global.kad[dataPromqna].LKIzdadenaOt);
				}
				if (lbKadriItems.GetItemChecked(9))
				{
					comm.CommandText += "k_dr_chujd='" + Global.kad[dataPromqna].dataRChujd.ToString("MM-dd-yyyy") + "', ";
					log += string.Format("Дата на раждане:\r\n   {0}\r\n", Global.kad[dataPromqna].dataRChujd.ToString("MM-dd-yyyy"));
				}
				if (lbKadriItems.GetItemChecked(10))
				{
					comm.CommandText += "k_adres=@k_adres, ";
					comm.Parameters.AddWithValue("@k_adres", ParamText(Global.kad[dataPromqna].adres));
					log += string.Format("Адрес:\r\n   {0}\r\n", Global.kad[dataPromqna].adres);
				}
				if (lbKadriItems.GetItemChecked(11))
				{
					comm.CommandText += "k_pk=@k_pk, ";
					comm.Parameters.AddWithValue("@k_pk", ParamText(Global.kad[dataPromqna].PK));
					log += string.Format("Пощенски код:\r\n   {0}\r\n", Global.kad[dataPromqna].PK);
				}
				if (lbKadriItems.GetItemChecked(12))
				{
					comm.CommandText += "k_oblast=@k_oblast, ";
					comm.Parameters.AddWithValue("@k_oblast", ParamText(Global.kad[dataPromqna].oblast));
					log += string.Format("Област:\r\n   {0}\r\n", Global.kad[dataPromqna].oblast);
				}
				if (lbKadriItems.GetItemChecked(13))
				{
					comm.CommandText += "k_obstina=@k_obstina, ";
					comm.Parameters.AddWithValue("@k_obstina", ParamText(Global.kad[dataPromqna].obstina));
					log += string.Format("Община:\r\n   {0}\r\n", Global.kad[dataPromqna].obstina);
				}
				if (lbKadriItems.GetItemChecked(14))
				{
					comm.CommandText += "k_nasm=@k_nasm, ";
					comm.Parameters.AddWithValue("@k_nasm", ParamText(Global.kad[dataPromqna].nasm));
					log += string.Format("Населено място:\r\n   {0}\r\n", Global.kad[dataPromqna].nasm);
				}
                if (lbKadriItems.GetItemChecked(15))
				{
					comm.CommandText += "k_raion=@k_raion, ";
					comm.Parameters.AddWithValue("@k_raion", ParamText(Global.kad[dataPromqna].raion));
                    log += string.Format("Район:\r\n   {0}\r\n", Global.kad[dataPromqna].raion);
				}
				if (lbKadriItems.GetItemChecked(16))
				{
					comm.CommandText += "k_strana=@k_strana, ";
					comm.Parameters.AddWithValue("@k_strana", ParamText(Global.kad[dataPromqna].strana));
					log += string.Format("Държава:\r\n   {0}\r\n", Global.kad[dataPromqna].strana);
				}
				if (lbKadriItems.GetItemChecked(17))
				{
					comm.CommandText += "k_chujb_adres=@k_chujb_adres, ";
					comm.Parameters.AddWithValue("@k_chujb_adres", ParamText(Global.kad[dataPromqna].adresChujbina));
					log += string.Format("Адрес в чужбина:\r\n   {0}\r\n", Global.kad[dataPromqna].adresChujbina);
				}
				if (lbKadriItems.GetItemChecked(18))
				{
					comm.CommandText += "k_email=@k_email, ";
					comm.Parameters.AddWithValue("@k_email", ParamText(Global.kad[dataPromqna].email));
					log += string.Format("e-mail:\r\n   {0}\r\n", Global.kad[dataPromqna].email);
				}
				if (lbKadriItems.GetItemChecked(19))
				{
					// Only the id of the leaving reason goes to the database; the log shows its
					// text.
					comm.CommandText += "uvo_osn=" + Global.kad[dataPromqna].uvoOsnovanie.osn + ", ";
					log += string.Format("Основание за напускане:\r\n   {0}\r\n", Global.kad[dataPromqna].uvoOsnovanie.text);
				}
				if (lbKadriItems.GetItemChecked(20))
				{
					comm.CommandText += "k_proekt=@k_proekt, ";
					comm.Parameters.AddWithValue("@k_proekt", ParamText(Global.kad[dataPromqna].proekt));
					log += string.Format("Проект:\r\n   {0}\r\n", Global.kad[dataPromqna].proekt);
				}
				if (lbKadriItems.GetItemChecked(21))
				{
					// Decimal values are formatted with the current culture, and commas are then
					// swapped for dots. For example, 7,5 under a comma culture becomes the SQL
					// literal 7.5.
					comm.CommandText += "k_prabd=" + Global.kad[dataPromqna].prodRabDen.ToString().Replace(",", ".") + ", ";
					log += string.Format("Продължителност на работния ден:\r\n   {0}\r\n", Global.kad[dataPromqna].prodRabDen.ToString().Replace(",", "."));
				}
				if (lbKadriItems.GetItemChecked(22))
				{
					// Items 22 and 23 read palenRabDen and grafik from the collection itself
					// rather than from the dated version.
					comm.CommandText += "k_palenrd=" + Global.kad.palenRabDen.ToString().Replace(",", ".") + ", ";
					log += string.Format("Законоустановен работен ден:\r\n   {0}\r\n", Global.kad.palenRabDen.ToString().Replace(",", "."));
				}
				if (lbKadriItems.GetItemChecked(23))
				{
					comm.CommandText += "gr_id=" + Global.kad.grafik.gr_id + ", ";
					log += string.Format("График:\r\n   {0}\r\n", Global.kad.grafik.ime);
				}
				if (lbKadriItems.GetItemChecked(24))
				{
					comm.CommandText += "k_bez_so=" + (Global.kad[dataPromqna].bezSO ? "1" : "0") + ", ";
					log += string.Format("Без СО:\r\n   {0}\r\n", (Global.kad[dataPromqna].bezSO ? "Без СО" : "Със СО"));
				}
				if (lbKadriItems.GetItemChecked(25))
				{
					comm.CommandText += "vo_id=" + Global.kad[dataPromqna].VO.id + ", ";
					log += string.Format("Трудов договор ВО:\r\n   {0}\r\n", Global.kad[dataPromqna].VO.kodIme);
				}
				if (lbKadriItems.GetItemChecked(26))
				{
					comm.CommandText += "gvo_id=" + Global.kad[dataPromqna].gVO.id + ", ";
				}
				if (lbKadriItems.GetItemChecked(27))
				{
					comm.CommandText += "gvd_id=" + Global.kad[dataPromqna].gVD.id + ", ";
				}
				if (lbKadriItems.GetItemChecked(28))
				{
					// Pay system is stored as a number. The log names 0 and 1 and shows every
					// other value as the third kind.
					comm.CommandText += "k_siszap=" + Global.kad[dataPromqna].sisZap + ", ";
					log += string.Format("Система на заплащане:\r\n   {0}\r\n",
						Global.kad[dataPromqna].sisZap == 0 ? "Щатно" :
						Global.kad[dataPromqna].sisZap == 1 ? "Повременно" : "Сделно");
				}
				if (lbKadriItems.GetItemChecked(29))
				{
					// The log shows 0 as the first group of types and any other value as the
					// second.
					comm.CommandText += "k_klasove=" + Global.kad[dataPromqna].Klasove + ", ";
					log += string.Format("Класове върху типове:\r\n   {0}\r\n",
						Global.kad[dataPromqna].Klasove == 0 ? "1 или 2" : "36, 37 или 10");
				}
				if (lbKadriItems.GetItemChecked(30))
				{
                    comm.CommandText += "nkid_kod=" + Global.kad[dataPromqna].nkid.kod + ", ";

                    log += string.Format("Код по КИД:\r\n   {0}\r\n", Global.kad[dataPromqna].nkid.kodIme);
				}
				if (lbKadriItems.GetItemChecked(31))
				{
					comm.CommandText += "kv_grupa_nom=" + Global.kad[dataPromqna].kvGrupa.nom + ", ";
					log += string.Format("Квалификационна група:\r\n   {0}\r\n", Global.kad[dataPromqna].kvGrupa.nom);
				}
				if (lbKadriItems.GetItemChecked(32))
				{
                    comm.CommandText += "nkpd_kod=" + Global.kad[dataPromqna].nkpd.kod + ", ";
                    log += string.Format("Код по НКПД:\r\n   {0}\r\n", Global.kad[dataPromqna].nkpd.kodIme);
				}
				if (lbKadriItems.GetItemChecked(33))
				{
                    comm.CommandText += "k_iban=@k_iban, ";
                    comm.Parameters.AddWithValue("@k_iban", ParamText(Global.kad[dataPromqna].IBAN));
					log += string.Format("IBAN:\r\n   {0}\r\n", Global.kad[dataPromqna].IBAN);
				}
				if (lbKadriItems.GetItemChecked(34))
				{
					comm.CommandText += "k_noiiban=@k_noiiban, ";
					comm.Parameters.AddWithValue("@k_noiiban", ParamText(Global.kad[dataPromqna].noiIBAN));
                    log += string.Format("IBAN за НОИ:\r\n   {0}\r\n", Global.kad[dataPromqna].noiIBAN);
				}                    
				if (lbKadriItems.GetItemChecked(35))
				{
					comm.CommandText += "k_noibic=@k_noibic, ";
					comm.Parameters.AddWithValue("@k_noibic", ParamText(Global.kad[dataPromqna].noiBic));
                    log += string.Format("BIC за НОИ:\r\n   {0}\r\n", Global.kad[dataPromqna].noiBic);
				}
				if (lbKadriItems.GetItemChecked(36))
				{
					// The boolean is written as a 1 or 0 literal; the log shows it as declared or
					// not declared.
					comm.CommandText += "k_noidekl=" + (Global.kad[dataPromqna].noiDekl ? "1" : "0") + ", ";
					log += string.Format("Деклариран в НОИ:\r\n   {0}\r\n",
						Global.kad[dataPromqna].noiDekl ? "деклариран" : "не е деклариран");
				}
				if (lbKadriItems.GetItemChecked(37))
				{
					comm.CommandText += "k_osn_dog=" +
						Global.kad[dataPromqna].osnovanieDogovor.osn + ", ";
					log += string.Format("Основание на трудов договор:\r\n   {0}\r\n",
						Global.kad[dataPromqna].osnovanieDogovor.osn);
				}
				if (lbKadriItems.GetItemChecked(38))
				{
					comm.CommandText += "k_otvazn=" +
						Global.kad[dataPromqna].osnTrudovoVazn.ToString().Replace(",", ".") + ", ";
					log += string.Format("Основно трудово възнаграждение:\r\n   {0}\r\n",
						Global.kad[dataPromqna].osnTrudovoVazn.ToString().Replace(",", "."));
				}
				if (lbKadriItems.GetItemChecked(39))
				{
					comm.CommandText += "k_nom_dog=@k_nom_dog, ";
					comm.Parameters.AddWithValue("@k_nom_dog", ParamText(Global.kad[dataPromqna].nomerDogovor));
					log += string.Format("Договор №:\r\n   {0}\r\n", Global.kad[dataPromqna].nomerDogovor);
				}
				if (lbKadriItems.GetItemChecked(40))
				{
					comm.CommandText += "k_data_dog='" + Global.kad[dataPromqna].dataDogovor.ToString("MM-dd-yyyy") + "', ";
					log += string.Format("Дата на договора:\r\n   {0}\r\n", Global.kad[dataPromqna].dataDogovor.ToString("dd-MM-yyyy"));
				}
				if (lbKadriItems.GetItemChecked(41))
				{
					comm.CommandText += "k_srok_dog='" + Global.kad[dataPromqna].srokDogovor.ToString("MM-dd-yyyy") + "', ";
					log += string.Format("Срок на договора:\r\n   {0}\r\n", Global.kad[dataPromqna].srokDogovor.ToString("dd-MM-yyyy"));
				}
				if (lbKadriItems.GetItemChecked(42))
				{
					comm.CommandText += "k_nom_dop_sporaz=@k_nom_dop_sporaz, ";
					comm.Parameters.AddWithValue("@k_nom_dop_sporaz", ParamText(Global.kad[dataPromqna].nomerDopSporaz));
					log += string.Format("Допълнително споразумение №:\r\n   {0}\r\n", Global.kad[dataPromqna].nomerDopSporaz);
				}
				if (lbKadriItems.GetItemChecked(43))
				{
					comm.CommandText += "k_dop_sporaz='" + Global.kad[dataPromqna].dopSporazumenie.ToString("MM-dd-yyyy") + "', ";
					log += string.Format("Дата на допълнително споразумение:\r\n   {0}\r\n", Global.kad[dataPromqna].dopSporazumenie.ToString("dd-MM-yyyy"));
				}
				if (lbKadriItems.GetItemChecked(44))
				{
					comm.CommandText += "k_nom_zapoved=@k_nom_zapoved, ";
					comm.Parameters.AddWithValue("@k_nom_zapoved", ParamText(Global.kad[dataPromqna].ZapN));
					log += string.Format("Заповед №:\r\n   {0}\r\n", Global.kad[dataPromqna].ZapN);
				}
				if (lbKadriItems.GetItemChecked(45))
				{
					comm.CommandText += "k_data_zapoved='" + Global.kad[dataPromqna].ZapData.ToString("MM-dd-yyyy") + "', ";
					log += string.Format("Дата на заповед:\r\n   {0}\r\n", Global.kad[dataPromqna].ZapData.ToString("dd-MM-yyyy"));
				}
				if (lbKadriItems.GetItemChecked(46))
				{
					comm.CommandText += "k_srok_zapoved='" + Global.kad[dataPromqna].ZapSrok.ToString("MM-dd-yyyy") + "', ";
					log += string.Format("Срок на заповед:\r\n   {0}\r\n", Global.kad[dataPromqna].ZapSrok.ToString("dd-MM-yyyy"));
				}

				// Every fragment ends in a comma and space, and at least one item is checked, so
				// this always drops the last separator. For example, "UPDATE kadri SET
				// k_ime=@k_ime, " becomes "UPDATE kadri SET k_ime=@k_ime".
				if (comm.CommandText.EndsWith(", "))
				{
					comm.CommandText = comm.CommandText.Remove(comm.CommandText.Length - 2);
				}

				// The range is inclusive at both ends and limited to the current employee. Every
				// version dated between the two chosen entries receives the same values, including
				// the source version when its date lies inside the range.
				comm.CommandText += String.Format(" WHERE kad_id={0} AND k_data_promqna>='{1}' AND k_data_promqna<='{2}'",
					Global.kad.kadID,
					DateTime.Parse(cbFrom.Text).ToString("MM-dd-yyyy"),
					DateTime.Parse(cbTo.Text).ToString("MM-dd-yyyy"));
				if (conn.State != ConnectionState.Open)
				{
					conn.Open();
				}
				// When any row changed, Global.kad is rebuilt for the same employee and working
				// month so the rest of the program sees the new values. With zero rows, the old
				// collection stays in place.
				if (comm.ExecuteNonQuery() > 0)
				{
					Global.kad = new KadarCollection(Global.kad.kadID, Global.kad.rabMesec);
				}

				log += "==========================================================================================================\r\n";
				log += "ЗА ПЕРИОД: " + DateTime.Parse(cbFrom.Text).ToString("dd-MM-yyyy") + " ДО " +
					DateTime.Parse(cbTo.Text).ToString("dd-MM-yyyy") + "\r\n";
				log += "==========================================================================================================\r\n\r\n\r\n";
				// Logging is skipped when no log directory is set. Otherwise the text is appended
				// to one file per day, named by the current year, month and day plus the .klg
				// extension, in UTF-16. The directory string is joined without a separator, so it
				// must already end with one. The file is written only after the update has run
				// without throwing.
				if (Global.logDir.Length > 0)
				{
					StreamWriter writer = new StreamWriter(Global.logDir +
						DateTime.Now.ToString("yyyyMMdd") + ".klg", true, System.Text.Encoding.Unicode);
					writer.Write(log);
					writer.Flush();
					writer.Close();
				}
			}
			catch (Exception ex)
			{
				// Database or file errors are reported in a message box and are not rethrown.
				MessageBox.Show(ex.Message, "Разнасяне", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				conn.Close();
			}

			DialogResult = DialogResult.OK;
		}

		private void bCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void FrmKadRaznesi_Load(object sender, System.EventArgs e)
		{
			// Clearing first keeps a repeated load from duplicating entries.
			cbFrom.Items.Clear();
			cbTo.Items.Clear();
			// A negative kadID means no employee record is loaded, so all editing controls are
			// disabled and no query runs.
			if (Global.kad.kadID < 0)
			{
				lbKadriItems.Enabled = false;
				cbFrom.Enabled = false;
				cbTo.Enabled = false;
				bRaznesi.Enabled = false;
				return;
			}

			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			try
			{
				// Dates come newest first, so index 0 holds the latest version and the last index
				// holds the oldest.
				SqlCommand command = new SqlCommand(string.Format("SELECT kadri.k_data_promqna FROM " +
					"kadri WHERE kad_id={0} ORDER BY k_data_promqna DESC", Global.kad.kadID),
					conn);
				if (conn.State != ConnectionState.Open)
				{
					conn.Open();
				}
				SqlDataReader reader = command.ExecuteReader();
				bool edna = false;
				while (reader.Read())
				{
					// NULL dates are skipped. edna records whether at least one usable date was
					// found.
					if (!reader.IsDBNull(0))
					{
						edna = true;

						// The database value is read as text and parsed, then stored in short-date
						// form. bRaznesi_Click parses these same strings back.
						DateTime td = DateTime.Parse(reader["k_data_promqna"].ToString());

						cbFrom.Items.Add(td.ToShortDateString());
						cbTo.Items.Add(td.ToShortDateString());
					}
				}

				// With no usable dates there is no range to offer, so the form is disabled in the
				// same way as for a missing employee.
				if (!edna)
				{
					lbKadriItems.Enabled = false;
					cbFrom.Enabled = false;
					cbTo.Enabled = false;
					bRaznesi.Enabled = false;
					return;
				}

				// When the source version's date is present, it is preselected in both combos.
				// Otherwise the range defaults to the whole history: From gets the oldest entry
				// and To the newest. For example, with three dates listed newest first and no
				// match, From gets index 2 and To gets index 0.
				int i = cbFrom.Items.IndexOf(Global.kad[dataPromqna].dataPromqna.ToShortDateString());
				if (i > -1)
				{
					cbFrom.SelectedIndex = i;
				} else {
					cbFrom.SelectedIndex = cbFrom.Items.Count - 1;
				}

				int j = cbTo.Items.IndexOf(Global.kad[dataPromqna].dataPromqna.ToShortDateString());
				if (j > -1)
				{
					cbTo.SelectedIndex = j;
				} else {
					cbTo.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "FrmKadRaznesi_Load(object sender, EventArgs e)",
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Checks every entry, so the next distribution copies all 47 fields.
		/// </summary>
		private void bSelectAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < lbKadriItems.Items.Count; i++)
			{
				lbKadriItems.SetItemChecked(i, true);
			}
		}

		/// <summary>
		/// Unchecks every entry. Distribution then stops at the empty-selection warning until
		/// something is checked again.
		/// </summary>
		private void bDeselectAll_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < lbKadriItems.Items.Count; i++)
			{
				lbKadriItems.SetItemChecked(i, false);
			}
		}
	}
}
