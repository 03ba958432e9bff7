/*
 * Builds Declaration 6 data for one unit and working month as D6Danni entries, each keyed by
 * month, payment date, payment kind and correction flag, then writes them out as a template
 * preview, a comma-separated file and an accompanying letter. bDobavi_Click checks the user's
 * choices, finds or creates the target entry with DanniIx, and runs SmetniSumi through
 * FrmInfoEkran. SmetniSumi walks each person of the unit and adds their sums to that entry or to a
 * companion ДОД entry. bOK_Click nets entries against data already stored or already listed,
 * builds and sorts zapisiNap, and writes it in blocks of four columns. It then calls
 * PopalniPrPismo and ZapisNaDisketa and finally saves every entry with DobaviDB. Because
 * zapisiNap, minMes and maxMes are shared fields, PopalniPrPismo gives correct output only after
 * bOK_Click has filled them.
 */
namespace Zaplati.NoiNap
{
	using System;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.ComponentModel;

	using custKalendar;
	using ZPClasses;
	using Zaplati.ZPGlobal;
	using Zaplati.Pechat;

	/// <summary>
	/// Summary description for FrmNapDekl6.
	/// </summary>
	public class FrmNapDekl6 : System.Windows.Forms.Form, INoiNapFunc
	{
		/// <summary>
		/// Lists the unit codes found for the EGN typed in eEgn. It is shown in place of eZveno
		/// only while rbZveno is unchecked, and in that mode its Text is the unit used by
		/// bDobavi_Click and bSpravka_Click.
		/// </summary>
		private System.Windows.Forms.ComboBox cbZveno;
		/// <summary>
		/// Shows zapisi.Count. The constructor, bDobavi_Click and bSpravka_Click refresh it after
		/// every change to zapisi.
		/// </summary>
		private System.Windows.Forms.Label lKoloni;
		private System.Windows.Forms.RadioButton rbEgn;
		/// <summary>
		/// Chooses between typing a unit code in eZveno and picking one found by EGN. Its
		/// CheckedChanged handler swaps which input is shown.
		/// </summary>
		private System.Windows.Forms.RadioButton rbZveno;
		/// <summary>
		/// Limited to 10 characters by the designer; eEgn_TextChanged queries the database only
		/// once all 10 are present.
		/// </summary>
		private System.Windows.Forms.TextBox eEgn;
		private System.Windows.Forms.TextBox eZveno;
		private System.Windows.Forms.TextBox eOid;
		private System.Windows.Forms.TextBox eBulstat;
		/// <summary>
		/// Optional month for the advance, enabled only for Аванс. bDobavi_Click parses it with a
		/// set of month-year formats and rejects values more than one month past Global.rabMesec.
		/// </summary>
		private System.Windows.Forms.TextBox eMesAvans;
		private System.Windows.Forms.TextBox eDataIzpl;
		private System.Windows.Forms.Label lData;
		/// <summary>
		/// Filled in the Load handler with items of type t42_AVANS_TYPE. bDobavi_Click casts its
		/// SelectedItem to Pero, and the resulting kodPero becomes pk_izplKod.
		/// </summary>
		private System.Windows.Forms.ComboBox cbAvansKod;
		/// <summary>
		/// Becomes the korekcii key of the entry picked by bDobavi_Click. In bSpravka_Click it also
		/// switches the report headings and adds the section for later months.
		/// </summary>
		private System.Windows.Forms.CheckBox ckbKorekcii;
		/// <summary>
		/// Its SelectedIndex is cast straight to D6VidPlastane throughout the form, so item i must
		/// stay in step with enum value i.
		/// </summary>
		private System.Windows.Forms.ComboBox cbVidDanni;
		private System.Windows.Forms.Button bDobavi;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.ComboBox cbPrin;
		private System.Windows.Forms.ComboBox cbUpal2;
		private System.Windows.Forms.ComboBox cbUpal1;
		private System.Windows.Forms.Button bSpravka;
		private System.Windows.Forms.HelpProvider hlpD6;
		private System.Windows.Forms.Button bHelp;
        /// <summary>
        /// Shows how many four-column records zapisi fills, which is Count / 4 rounded up; for
        /// example, 9 entries give 2 + 1 = 3.
        /// </summary>
        private Label lZapisi;
		/// <summary>
		/// When checked, SmetniSumi adds only the ДОД part of an advance, and it skips the
		/// contribution amounts computed through VnoskaAvans.
		/// </summary>
		private CheckBox ckbDodAvans;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Comma-separated output written by bOK_Click. ZapisNaDisketa copies it to the place the
        /// user picks, and FileSpravka returns its name.
        /// </summary>
        private string sNapFile = "NRA62007.TXT";
        /// <summary>
        /// Preview written from the sRefTpl template. It is rewritten from the start for each
        /// four-column block and then opened in a FrmDocument.
        /// </summary>
        private string sNapRef = "Dekl6.ref";
        /// <summary>
        /// Template for the preview. If TplFile reports it at its end right after opening,
        /// bOK_Click stops and keeps the dialog open.
        /// </summary>
        private string sRefTpl = "noid6.tpl";
        /// <summary>
        /// Letter written by PopalniPrPismo from the sPrpTpl template. FileProtokol returns this
        /// name, and bOK_Click opens the file after a successful save.
        /// </summary>
        private string sPrPismo = "PRPISMO.PRN";
        private string sPrpTpl = "PRPNOI07.tpl";

		/// <summary>
		/// Entries being built. bDobavi_Click finds or adds them through DanniIx, bOK_Click reads
		/// them and saves each one with DobaviDB at the end. With the list constructor, this is the
		/// caller's own list object.
		/// </summary>
		private List<D6Danni> zapisi;
		/// <summary>
		/// Index into zapisi of the entry bDobavi_Click last selected. bOK_Click reuses this field
		/// as its loop counter, and bSpravka_Click saves and restores it around its own call to
		/// bDobavi_Click.
		/// </summary>
		private int tekZapisIx;
		/// <summary>
		/// Columns actually written, built by bOK_Click from the non-ДОД entries plus ДОД entries
		/// merged per month. PopalniPrPismo reads it again to count the records.
		/// </summary>
		private List<D6Danni> zapisiNap;
		/// <summary>
		/// Loaded from the database in both constructors. It supplies bulstat, companyName,
		/// osigKasa, email, phone and gsm to every output.
		/// </summary>
		private DanniRab rab;

        /// <summary>
        /// Set by ZapisNaDisketa to the letter file name; bOK_Click opens it at the end.
        /// </summary>
        string sPytPrp;
        /// <summary>
        /// True only with the parameterless constructor. When true, bOK_Click subtracts earlier
        /// data from each entry and adds the ДОД stored for the working month.
        /// </summary>
        bool bSmqtaneDanni;
		/// <summary>
		/// The mesec values of the first and last columns after bOK_Click's sort; PopalniPrPismo
		/// prints their month numbers.
		/// </summary>
		DateTime minMes,maxMes;

		/// <summary>
		/// Starts from an empty list, so every entry comes from calculations in bDobavi_Click and
		/// is later netted against stored data.
		/// </summary>
		public FrmNapDekl6()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			zapisi = new List<D6Danni>(4);
			rab = new DanniRab();
			// rab must be loaded here, because the Load handler reads rab.bulstat as soon as the
			// form is shown.
			rab.LoadFromDB();

			bSmqtaneDanni = true;
		}

		/// <summary>
		/// Works on entries prepared by the caller. The list is used directly rather than copied,
		/// so entries added or removed here also appear in the caller's list. Because bSmqtaneDanni
		/// is false, bOK_Click sends these entries without netting them and without adding stored
		/// ДОД.
		/// </summary>
		public FrmNapDekl6(List<D6Danni> danni)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			rab = new DanniRab();
			rab.LoadFromDB();

			zapisi = danni;
			bSmqtaneDanni = false;
			lKoloni.Text = zapisi.Count.ToString();
            // Record count is Count / 4 rounded up; for example, 5 entries give 1 + 1 = 2.
            lZapisi.Text = (zapisi.Count / 4 + (zapisi.Count % 4 > 0 ? 1 : 0)).ToString();
		}

		/// <summary>
		/// The designer's component container is disposed only when disposing is true; the base
		/// form is disposed in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Windows.Forms.Panel panel2;
			System.Windows.Forms.Label label10;
			System.Windows.Forms.Label label5;
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label label3;
			System.Windows.Forms.Panel panel1;
			System.Windows.Forms.Label label2;
			System.Windows.Forms.Label label1;
			System.Windows.Forms.Panel panel3;
			System.Windows.Forms.Label label7;
			System.Windows.Forms.Label label6;
			System.Windows.Forms.Panel panel4;
			System.Windows.Forms.Label label11;
			System.Windows.Forms.Panel panel5;
			System.Windows.Forms.Label label9;
			System.Windows.Forms.Label label8;
			this.cbZveno = new System.Windows.Forms.ComboBox();
			this.lZapisi = new System.Windows.Forms.Label();
			this.lKoloni = new System.Windows.Forms.Label();
			this.rbEgn = new System.Windows.Forms.RadioButton();
			this.rbZveno = new System.Windows.Forms.RadioButton();
			this.eEgn = new System.Windows.Forms.TextBox();
			this.eZveno = new System.Windows.Forms.TextBox();
			this.eOid = new System.Windows.Forms.TextBox();
			this.eBulstat = new System.Windows.Forms.TextBox();
			this.ckbDodAvans = new System.Windows.Forms.CheckBox();
			this.cbAvansKod = new System.Windows.Forms.ComboBox();
			this.eMesAvans = new System.Windows.Forms.TextBox();
			this.eDataIzpl = new System.Windows.Forms.TextBox();
			this.lData = new System.Windows.Forms.Label();
			this.bSpravka = new System.Windows.Forms.Button();
			this.ckbKorekcii = new System.Windows.Forms.CheckBox();
			this.cbVidDanni = new System.Windows.Forms.ComboBox();
			this.bDobavi = new System.Windows.Forms.Button();
			this.cbPrin = new System.Windows.Forms.ComboBox();
			this.cbUpal2 = new System.Windows.Forms.ComboBox();
			this.cbUpal1 = new System.Windows.Forms.ComboBox();
			this.bOK = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			this.hlpD6 = new System.Windows.Forms.HelpProvider();
			this.bHelp = new System.Windows.Forms.Button();
			panel2 = new System.Windows.Forms.Panel();
			label10 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label4 = new System.Windows.Forms.Label();
			label3 = new System.Windows.Forms.Label();
			panel1 = new System.Windows.Forms.Panel();
			label2 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			panel3 = new System.Windows.Forms.Panel();
			label7 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			panel4 = new System.Windows.Forms.Panel();
			label11 = new System.Windows.Forms.Label();
			panel5 = new System.Windows.Forms.Panel();
			label9 = new System.Windows.Forms.Label();
			label8 = new System.Windows.Forms.Label();
			panel2.SuspendLayout();
			panel1.SuspendLayout();
			panel3.SuspendLayout();
			panel4.SuspendLayout();
			panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel2.Controls.Add(this.cbZveno);
			panel2.Controls.Add(this.lZapisi);
			panel2.Controls.Add(this.lKoloni);
			panel2.Controls.Add(label10);
			panel2.Controls.Add(label5);
			panel2.Controls.Add(this.rbEgn);
			panel2.Controls.Add(this.rbZveno);
			panel2.Controls.Add(label3);
			panel2.Controls.Add(this.eEgn);
			panel2.Controls.Add(label4);
			panel2.Controls.Add(this.eZveno);
			panel2.Location = new System.Drawing.Point(12, 41);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(268, 57);
			panel2.TabIndex = 0;
			// 
			// cbZveno
			// 
			this.cbZveno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbZveno.FormattingEnabled = true;
			this.cbZveno.Location = new System.Drawing.Point(59, 5);
			this.cbZveno.Name = "cbZveno";
			this.cbZveno.Size = new System.Drawing.Size(92, 21);
			this.cbZveno.TabIndex = 9;
			this.cbZveno.Visible = false;
			// 
			// lZapisi
			// 
			this.lZapisi.Location = new System.Drawing.Point(236, 32);
			this.lZapisi.Name = "lZapisi";
			this.lZapisi.Size = new System.Drawing.Size(25, 13);
			this.lZapisi.TabIndex = 7;
			this.lZapisi.Text = "0";
			this.lZapisi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lKoloni
			// 
			this.lKoloni.Location = new System.Drawing.Point(236, 8);
			this.lKoloni.Name = "lKoloni";
			this.lKoloni.Size = new System.Drawing.Size(25, 13);
			this.lKoloni.TabIndex = 7;
			this.lKoloni.Text = "0";
			this.lKoloni.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new System.Drawing.Point(183, 32);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(47, 13);
			label10.TabIndex = 6;
			label10.Text = "Записи:";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(183, 8);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(47, 13);
			label5.TabIndex = 6;
			label5.Text = "Колони:";
			// 
			// rbEgn
			// 
			this.rbEgn.AutoSize = true;
			this.rbEgn.Enabled = false;
			this.rbEgn.Location = new System.Drawing.Point(157, 32);
			this.rbEgn.Name = "rbEgn";
			this.rbEgn.Size = new System.Drawing.Size(14, 13);
			this.rbEgn.TabIndex = 5;
			this.rbEgn.UseVisualStyleBackColor = true;
			// 
			// rbZveno
			// 
			this.rbZveno.AutoSize = true;
			this.rbZveno.Checked = true;
			this.rbZveno.Location = new System.Drawing.Point(157, 8);
			this.rbZveno.Name = "rbZveno";
			this.rbZveno.Size = new System.Drawing.Size(14, 13);
			this.rbZveno.TabIndex = 4;
			this.rbZveno.TabStop = true;
			this.rbZveno.UseVisualStyleBackColor = true;
			this.rbZveno.CheckedChanged += new System.EventHandler(this.rbZveno_CheckedChanged);
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(3, 34);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(31, 13);
			label3.TabIndex = 3;
			label3.Text = "ЕГН:";
			// 
			// eEgn
			// 
			this.eEgn.Enabled = false;
			this.eEgn.Location = new System.Drawing.Point(59, 29);
			this.eEgn.MaxLength = 10;
			this.eEgn.Name = "eEgn";
			this.eEgn.Size = new System.Drawing.Size(92, 20);
			this.eEgn.TabIndex = 2;
			this.eEgn.TextChanged += new System.EventHandler(this.eEgn_TextChanged);
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(3, 8);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(41, 13);
			label4.TabIndex = 1;
			label4.Text = "Звено:";
			// 
			// eZveno
			// 
			this.eZveno.Location = new System.Drawing.Point(59, 5);
			this.eZveno.MaxLength = 12;
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(92, 20);
			this.eZveno.TabIndex = 0;
			// 
			// panel1
			// 
			panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel1.Controls.Add(label2);
			panel1.Controls.Add(this.eOid);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(this.eBulstat);
			panel1.Location = new System.Drawing.Point(12, 12);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(268, 30);
			panel1.TabIndex = 8;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(180, 6);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(35, 13);
			label2.TabIndex = 3;
			label2.Text = "ОИД:";
			// 
			// eOid
			// 
			this.eOid.Location = new System.Drawing.Point(221, 3);
			this.eOid.Name = "eOid";
			this.eOid.ReadOnly = true;
			this.eOid.Size = new System.Drawing.Size(40, 20);
			this.eOid.TabIndex = 2;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(3, 6);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(50, 13);
			label1.TabIndex = 1;
			label1.Text = "Булстат:";
			// 
			// eBulstat
			// 
			this.eBulstat.Location = new System.Drawing.Point(59, 3);
			this.eBulstat.Name = "eBulstat";
			this.eBulstat.ReadOnly = true;
			this.eBulstat.Size = new System.Drawing.Size(92, 20);
			this.eBulstat.TabIndex = 0;
			// 
			// panel3
			// 
			panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel3.Controls.Add(this.ckbDodAvans);
			panel3.Controls.Add(label7);
			panel3.Controls.Add(this.cbAvansKod);
			panel3.Controls.Add(this.eMesAvans);
			panel3.Controls.Add(label6);
			panel3.Controls.Add(this.eDataIzpl);
			panel3.Controls.Add(this.lData);
			panel3.Location = new System.Drawing.Point(12, 98);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(268, 85);
			panel3.TabIndex = 1;
			// 
			// ckbDodAvans
			// 
			this.ckbDodAvans.AutoSize = true;
			this.ckbDodAvans.Location = new System.Drawing.Point(203, 59);
			this.ckbDodAvans.Name = "ckbDodAvans";
			this.ckbDodAvans.Size = new System.Drawing.Size(52, 17);
			this.ckbDodAvans.TabIndex = 6;
			this.ckbDodAvans.Text = "ДОД";
			this.ckbDodAvans.UseVisualStyleBackColor = true;
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(3, 60);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(41, 13);
			label7.TabIndex = 5;
			label7.Text = "Аванс:";
			// 
			// cbAvansKod
			// 
			this.cbAvansKod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAvansKod.Enabled = false;
			this.cbAvansKod.FormattingEnabled = true;
			this.cbAvansKod.Location = new System.Drawing.Point(50, 57);
			this.cbAvansKod.Name = "cbAvansKod";
			this.cbAvansKod.Size = new System.Drawing.Size(147, 21);
			this.cbAvansKod.TabIndex = 4;
			// 
			// eMesAvans
			// 
			this.eMesAvans.Enabled = false;
			this.eMesAvans.Location = new System.Drawing.Point(200, 29);
			this.eMesAvans.Name = "eMesAvans";
			this.eMesAvans.Size = new System.Drawing.Size(61, 20);
			this.eMesAvans.TabIndex = 3;
			// 
			// label6
			// 
			label6.Location = new System.Drawing.Point(3, 26);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(183, 28);
			label6.TabIndex = 2;
			label6.Text = "Месец, от който да се вземе аванса (ММ-ГГ):";
			// 
			// eDataIzpl
			// 
			this.eDataIzpl.Location = new System.Drawing.Point(200, 3);
			this.eDataIzpl.Name = "eDataIzpl";
			this.eDataIzpl.Size = new System.Drawing.Size(61, 20);
			this.eDataIzpl.TabIndex = 1;
			// 
			// lData
			// 
			this.lData.AutoSize = true;
			this.lData.Location = new System.Drawing.Point(3, 6);
			this.lData.Name = "lData";
			this.lData.Size = new System.Drawing.Size(194, 13);
			this.lData.TabIndex = 0;
			this.lData.Text = "Дата на начисляване (ДД-ММ-ГГГГ):";
			// 
			// panel4
			// 
			panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			panel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel4.Controls.Add(this.bSpravka);
			panel4.Controls.Add(this.ckbKorekcii);
			panel4.Controls.Add(this.cbVidDanni);
			panel4.Controls.Add(this.bDobavi);
			panel4.Controls.Add(label11);
			panel4.Location = new System.Drawing.Point(12, 183);
			panel4.Name = "panel4";
			panel4.Size = new System.Drawing.Size(268, 63);
			panel4.TabIndex = 3;
			// 
			// bSpravka
			// 
			this.bSpravka.Location = new System.Drawing.Point(186, 32);
			this.bSpravka.Name = "bSpravka";
			this.bSpravka.Size = new System.Drawing.Size(75, 23);
			this.bSpravka.TabIndex = 11;
			this.bSpravka.Text = "Справка";
			this.bSpravka.UseVisualStyleBackColor = true;
			this.bSpravka.Click += new System.EventHandler(this.bSpravka_Click);
			// 
			// ckbKorekcii
			// 
			this.ckbKorekcii.AutoSize = true;
			this.ckbKorekcii.Location = new System.Drawing.Point(6, 31);
			this.ckbKorekcii.Name = "ckbKorekcii";
			this.ckbKorekcii.Size = new System.Drawing.Size(119, 17);
			this.ckbKorekcii.TabIndex = 10;
			this.ckbKorekcii.Text = "Коригирани данни";
			this.ckbKorekcii.UseVisualStyleBackColor = true;
			// 
			// cbVidDanni
			// 
			this.cbVidDanni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbVidDanni.FormattingEnabled = true;
			this.cbVidDanni.Items.AddRange(new object[] {
            "Аванс",
            "Начислени",
            "Изплатени",
            "Хонорари",
            "Неначислени",
            "Доп. плащане",
            "Преизчислен ДОД",
            "ДОД"});
			this.cbVidDanni.Location = new System.Drawing.Point(59, 4);
			this.cbVidDanni.Name = "cbVidDanni";
			this.cbVidDanni.Size = new System.Drawing.Size(92, 21);
			this.cbVidDanni.TabIndex = 9;
			this.cbVidDanni.SelectedIndexChanged += new System.EventHandler(this.cbVidDanni_SelectedIndexChanged);
			// 
			// bDobavi
			// 
			this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bDobavi.Location = new System.Drawing.Point(186, 3);
			this.bDobavi.Name = "bDobavi";
			this.bDobavi.Size = new System.Drawing.Size(75, 23);
			this.bDobavi.TabIndex = 8;
			this.bDobavi.Text = "Добави";
			this.bDobavi.UseVisualStyleBackColor = true;
			this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
			// 
			// label11
			// 
			label11.AutoSize = true;
			label11.Location = new System.Drawing.Point(3, 8);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(43, 13);
			label11.TabIndex = 1;
			label11.Text = "Данни:";
			// 
			// panel5
			// 
			panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panel5.Controls.Add(this.cbPrin);
			panel5.Controls.Add(this.cbUpal2);
			panel5.Controls.Add(this.cbUpal1);
			panel5.Controls.Add(label9);
			panel5.Controls.Add(label8);
			panel5.Location = new System.Drawing.Point(12, 246);
			panel5.Name = "panel5";
			panel5.Size = new System.Drawing.Size(268, 72);
			panel5.TabIndex = 7;
			// 
			// cbPrin
			// 
			this.cbPrin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPrin.FormattingEnabled = true;
			this.cbPrin.Location = new System.Drawing.Point(140, 17);
			this.cbPrin.Name = "cbPrin";
			this.cbPrin.Size = new System.Drawing.Size(121, 21);
			this.cbPrin.TabIndex = 3;
			// 
			// cbUpal2
			// 
			this.cbUpal2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUpal2.FormattingEnabled = true;
			this.cbUpal2.Location = new System.Drawing.Point(3, 44);
			this.cbUpal2.Name = "cbUpal2";
			this.cbUpal2.Size = new System.Drawing.Size(121, 21);
			this.cbUpal2.TabIndex = 2;
			// 
			// cbUpal1
			// 
			this.cbUpal1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUpal1.FormattingEnabled = true;
			this.cbUpal1.Location = new System.Drawing.Point(3, 17);
			this.cbUpal1.Name = "cbUpal1";
			this.cbUpal1.Size = new System.Drawing.Size(121, 21);
			this.cbUpal1.TabIndex = 1;
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new System.Drawing.Point(137, 1);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(84, 13);
			label9.TabIndex = 0;
			label9.Text = "Упълномощен:";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(3, 1);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(101, 13);
			label8.TabIndex = 0;
			label8.Text = "Упълномощители:";
			// 
			// bOK
			// 
			this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(124, 324);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 5;
			this.bOK.Text = "ОК";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(205, 324);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 6;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
			// 
			// hlpD6
			// 
			this.hlpD6.HelpNamespace = "Zaplati.chm";
			// 
			// bHelp
			// 
			this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.bHelp.Location = new System.Drawing.Point(12, 324);
			this.bHelp.Name = "bHelp";
			this.bHelp.Size = new System.Drawing.Size(23, 23);
			this.bHelp.TabIndex = 8;
			this.bHelp.Text = "?";
			this.bHelp.UseVisualStyleBackColor = true;
			this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
			// 
			// FrmNapDekl6
			// 
			this.AcceptButton = this.bDobavi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(292, 359);
			this.Controls.Add(this.bHelp);
			this.Controls.Add(panel5);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.Controls.Add(panel3);
			this.Controls.Add(panel4);
			this.Controls.Add(panel2);
			this.Controls.Add(panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.hlpD6.SetHelpKeyword(this, "303");
			this.hlpD6.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.MaximizeBox = false;
			this.Name = "FrmNapDekl6";
			this.hlpD6.SetShowHelp(this, true);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "НАП - Декларация №6";
			this.Load += new System.EventHandler(this.FrmNapDekl6_Load);
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			panel3.ResumeLayout(false);
			panel3.PerformLayout();
			panel4.ResumeLayout(false);
			panel4.PerformLayout();
			panel5.ResumeLayout(false);
			panel5.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Fills the read-only company fields, then picks a starting payment kind and date from the
		/// latest dati_plastane row for Global.rabMesec. It also fills the advance-code and
		/// authoriser lists.
		/// </summary>
		private void FrmNapDekl6_Load(object sender, System.EventArgs e)
		{
			eBulstat.Text = rab.bulstat;
            eOid.Text = new Oid(Global.rabMesec).kod.ToString();

			SqlConnection cnMax = new SqlConnection(Global.strPredprConn);
			SqlCommand cmdMax = new SqlCommand();
			cmdMax.Connection = cnMax;
			// Rows come with the latest dp_izplastane first, then the latest dp_nachislqvane, so
			// the single row read below decides the defaults.
			cmdMax.CommandText = "select dp_izplastane, dp_nachislqvane from dati_plastane where dp_rab_mesec = '" + Global.rabMesec.ToString("MM-dd-yyyy") +
				"' order by dp_izplastane desc, dp_nachislqvane desc";
			SqlDataReader read;
			try
			{
				cnMax.Open();
				read = cmdMax.ExecuteReader();
				if (read.Read())
				{
					// Konstanti.NullDate marks an unset date. A set payment date gives Изплатени
					// with that date; otherwise a set accrual date gives Начислени; otherwise the
					// kind is Аванс with today's date.
					if ((DateTime)read[0] == Konstanti.NullDate)
					{
						if ((DateTime)read[1] == Konstanti.NullDate)
						{
							// Setting SelectedIndex raises cbVidDanni_SelectedIndexChanged, which
							// relabels lData and enables or disables the advance controls to
							// match.
							cbVidDanni.SelectedIndex = (int)D6VidPlastane.Аванс;
							eDataIzpl.Text = DateTime.Today.ToString("dd-MM-yyyy");
						}
						else
						{
							cbVidDanni.SelectedIndex = (int)D6VidPlastane.Начислени;
							eDataIzpl.Text = ((DateTime)read[1]).ToString("dd-MM-yyyy");
						}
					}
					else
					{
						cbVidDanni.SelectedIndex = (int)D6VidPlastane.Изплатени;
						eDataIzpl.Text = ((DateTime)read[0]).ToString("dd-MM-yyyy");
					}
				}
				else
				{
					// No row for the month is treated like a row with both dates unset.
					cbVidDanni.SelectedIndex = (int)D6VidPlastane.Аванс;
					eDataIzpl.Text = DateTime.Today.ToString("dd-MM-yyyy");
				}
				read.Close();
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// On a database error only the date falls back to today; cbVidDanni keeps whatever
				// selection it already had.
				eDataIzpl.Text = DateTime.Today.ToString("dd-MM-yyyy");
			}
			finally
			{
				cnMax.Close();
			}

            new PeroCollection(TipPeroCollection.udrajki).PeraPoTip(TIP_PERO.t42_AVANS_TYPE).PopalniSpisak(cbAvansKod.Items);
			if (cbAvansKod.Items.Count > 0)
				cbAvansKod.SelectedIndex = 0;

			Upylnomoshten.PopylniSpisak(cbPrin);
			if (cbPrin.Items.Count > 0)
				cbPrin.SelectedIndex = 0;
			Upylnomoshtitel.PopylniSpisak(cbUpal1);
			if (cbUpal1.Items.Count > 0)
				cbUpal1.SelectedIndex = 0;
			Upylnomoshtitel.PopylniSpisak(cbUpal2);
			// cbUpal2 takes the second item only when at least two exist. This way its default
			// differs from cbUpal1's whenever that is possible.
			if (cbUpal2.Items.Count> 1)
				cbUpal2.SelectedIndex = 1;
		}

		/// <summary>
		/// Shows the input for the chosen mode. It clears the input of the mode being left so that
		/// bDobavi_Click does not pick up its old value.
		/// </summary>
		private void rbZveno_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbZveno.Checked)
			{
				eEgn.Enabled = false;
				eZveno.Visible = true;
				eEgn.Text = "";
				cbZveno.Visible = false;
			}
			else
			{
				eZveno.Text = "";
				eEgn.Enabled = true;
				eZveno.Visible = false;
				// Emptied here; eEgn_TextChanged refills it only after a full 10-character EGN is
				// entered.
				cbZveno.Items.Clear();
				cbZveno.Visible = true;
			}
		}

		private void eEgn_TextChanged(object sender, System.EventArgs e)
		{
			cbZveno.Items.Clear();
			// Every edit clears the found units first. The query runs only when the text reaches
			// 10 characters, which is eEgn's MaxLength.
			if (eEgn.Text.Length < 10)
				return;

			List<int> kad_id;
			DateTime d = Global.rabMesec;

			SqlConnection cn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = cn;
            // The range runs from Global.rabMesec to the last day of its month, and the EGN is
            // passed as a parameter. Rows are ordered by kad_id, then newest k_data_promqna first.
            cmd.CommandText = String.Format(@"select kad_id, k_slno from kadri where k_egn = @egn and k_data_promqna between '{0}' and '{1}' order by kad_id, k_data_promqna desc", d.ToString("MM-dd-yyyy"), new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month)).ToString("MM-dd-yyyy"));
            cmd.Parameters.AddWithValue("@egn", eEgn.Text);

			SqlDataReader read;
			try
			{
				cn.Open();

				read = cmd.ExecuteReader();
				kad_id = new List<int>();
				while (read.Read())
				{
                    // Only the first row per kad_id is kept. Given the ordering, that row is the
                    // latest change in the range, so each kad_id adds one k_slno.
                    if (!kad_id.Contains((int)read[0]))
                    {
                        kad_id.Add((int)read[0]);
                        cbZveno.Items.Add(read[1].ToString());
                    }
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				cn.Close();
			}
			
			// Selecting the first unit found makes cbZveno.Text usable right away by
			// bDobavi_Click.
			if (cbZveno.Items.Count > 0)
				cbZveno.SelectedIndex = 0;
		}

		/// <summary>
		/// Relabels the date field for the chosen kind and enables the advance inputs only for
		/// Аванс. Each case compares SelectedIndex with a D6VidPlastane value.
		/// </summary>
		private void cbVidDanni_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (cbVidDanni.SelectedIndex)
			{
				// Covers SelectedIndex -1 and any value not listed; the form is left as it is.
				default:
					return;
				case (int)D6VidPlastane.Аванс:
					lData.Text = "Дата на изплащане (ДД-ММ-ГГГГ):";
					cbAvansKod.Enabled = eMesAvans.Enabled = ckbDodAvans.Enabled = true;
					break;
				case (int)D6VidPlastane.Начислени:
					lData.Text = "Дата на начисляване (ДД-ММ-ГГГГ):";
					cbAvansKod.Enabled = eMesAvans.Enabled = ckbDodAvans.Enabled = false;
					break;
				case (int)D6VidPlastane.Изплатени:
				case (int)D6VidPlastane.Доп_плащане:
				case (int)D6VidPlastane.Хонорари:
					lData.Text = "Дата на изплащане (ДД-ММ-ГГГГ):";
					cbAvansKod.Enabled = eMesAvans.Enabled = ckbDodAvans.Enabled = false;
					break;
				case (int)D6VidPlastane.Неначислени:
					lData.Text = "Дата (ДД-ММ-ГГГГ):";
					// Proposes a date one month and 24 days after Global.rabMesec. For a rabMesec
					// on day 1 of a month, that gives day 25 of the next month.
					eDataIzpl.Text = Global.rabMesec.AddMonths(1).AddDays(24).ToString("dd-MM-yyyy");
					cbAvansKod.Enabled = eMesAvans.Enabled = ckbDodAvans.Enabled = false;
                    eDataIzpl.Text = Global.rabMesec.AddMonths(1).AddDays(24).ToString("dd-MM-yyyy");
					break;
                case (int)D6VidPlastane.Преизчислен_ДОД:
					lData.Text = "Дата на удържане (ДД-ММ-ГГГГ):";
					cbAvansKod.Enabled = eMesAvans.Enabled = ckbDodAvans.Enabled = false;
					break;
                case (int)D6VidPlastane.ДОД:
					lData.Text = "Дата на удържане (ДД-ММ-ГГГГ):";
					cbAvansKod.Enabled = eMesAvans.Enabled = ckbDodAvans.Enabled = false;
					break;
			}
		}

		private void bZatvori_Click(object sender, System.EventArgs e)
		{
			Close ();
		}

		/// <summary>
		/// Validates the inputs, picks or creates the target entry, asks for extra data in
		/// FrmD6DopDanni, and runs SmetniSumi through FrmInfoEkran. Every failed check shows a
		/// message and returns with zapisi unchanged. The only exception is a cancel or an empty
		/// result, which removes an entry that holds nothing.
		/// </summary>
		private void bDobavi_Click(object sender, EventArgs e)
		{
			List<int> kad_id;
			List<D6Danni> d6dan;
			KadriPoRedCollection ekip;

			DateTime d;
			// DateTime.TryParse follows the current culture's rules. When it fails, nothing is
			// added.
			if (!DateTime.TryParse(eDataIzpl.Text, out d))
			{
				MessageBox.Show(this, "Невалидна дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				eDataIzpl.Focus();
				return;
			}

			D6VidPlastane vidPlastane = (D6VidPlastane)cbVidDanni.SelectedIndex;

			// Every existing entry must have mesec in Global.rabMesec's year. A ДОД entry must
			// also have its payment date in that year. A new ДОД entry additionally needs each
			// existing mesec to share the new date's year. Any entry breaking one of these stops
			// the add.
			for (int i = 0; i < zapisi.Count; i++)
			{
				if (zapisi[i].mesec.Year == Global.rabMesec.Year &&
					(zapisi[i].vidPlastane != D6VidPlastane.ДОД || zapisi[i].dataPlastane.Year == Global.rabMesec.Year) &&
					(vidPlastane != D6VidPlastane.ДОД || zapisi[i].mesec.Year == d.Year))
					continue;
				
				MessageBox.Show(this, "Не можете да подавате в една декларация данни от различни години!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// A new ДОД entry is refused when anything is already listed. Any new entry is refused
			// when the only listed entry is ДОД.
			if (vidPlastane == D6VidPlastane.ДОД && zapisi.Count > 0 || zapisi.Count == 1 && zapisi[0].vidPlastane == D6VidPlastane.ДОД)
			{
				MessageBox.Show(this, "Отделна декларация №6 за ДОД може да се пуска само самостоятелно, а не заедно с други данни!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Refuses a kind and date pair that already has stored data for the working month;
			// matching requires both values to be equal.
			d6dan = D6Danni.DanniZaMesec(Global.rabMesec);
			for (int i = 0; i < d6dan.Count; i++)
			{
				if (d6dan[i].vidPlastane != vidPlastane || d6dan[i].dataPlastane != d)
					continue;

				MessageBox.Show(this, "Вече съществува декларация №6 за този вид плащане на същата дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (rbZveno.Checked)
			{
				// The unit code comes from eZveno or from the unit chosen in cbZveno, and the
				// staff list is taken for Global.rabMesec.
				ekip = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
			}
			else
			{
				// In EGN mode with no units found, the add stops without a message.
				if (cbZveno.Items.Count == 0)
					return;
				ekip = new KadriPoRedCollection(cbZveno.Text, Global.rabMesec, true, 0);
			}
				
			// An empty staff list means the code matched no unit; focus moves back to whichever
			// input was used.
			if (ekip.Count == 0)
			{
				MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				if (rbZveno.Checked) eZveno.Focus();
				else eEgn.Focus();
				return;
			}

			DateTime mesAvans = Global.rabMesec;
			int pk_izplKod = 0;

			if ((int)vidPlastane == (int)D6VidPlastane.Аванс)
			{
				if (eMesAvans.Text != "")
				{
					// The parsed month starts on day 1. It may be at most one month past
					// Global.rabMesec: with rabMesec on day 1 of month 5, month 6 passes and month
					// 7 fails. When the field is empty, mesAvans stays equal to rabMesec.
					if (!DateTime.TryParseExact(eMesAvans.Text, new string[] {
						"MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy"
					}, null, System.Globalization.DateTimeStyles.None, out mesAvans) || mesAvans > Global.rabMesec.AddMonths(1))
					{
						MessageBox.Show(this, "Невалиден месец, от който да се вземе аванса!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						eMesAvans.Focus();
						return;
					}
				}
	
				if (cbAvansKod.SelectedIndex == -1)
				{
					MessageBox.Show(this, "Не сте избрали по кой код е разнесен аванса!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					cbAvansKod.Focus();
					return;
				}

				// A nonzero pk_izplKod is what sends SmetniSumi into its advance branch; every
				// other kind keeps 0.
				pk_izplKod = ((Pero)cbAvansKod.SelectedItem).kodPero;
			}

			// The entry is keyed by Global.rabMesec, the date, the kind and the correction flag. A
			// matching entry is reused, so adding the same key again accumulates into it.
			tekZapisIx = DanniIx(zapisi, Global.rabMesec, d, vidPlastane, ckbKorekcii.Checked);
			zapisi[tekZapisIx].otAvans = vidPlastane == D6VidPlastane.Аванс;

			FrmD6DopDanni fdd = new FrmD6DopDanni(zapisi[tekZapisIx]);
			if (fdd.ShowDialog(this) == DialogResult.Cancel)
			{
				// On cancel the entry is removed only if Nuleva reports it empty, so an existing
				// entry that already holds amounts stays.
				if (zapisi[tekZapisIx].Nuleva())
					zapisi.RemoveAt(tekZapisIx);
				return;
			}

			// When samoDopDanni is set, only the dialog's extra data is kept and no sums are
			// calculated.
			if (!fdd.samoDopDanni)
			{
				// For dates after the fixed threshold in the code, dod and dod2 from the dialog go
				// to a separate ДОД entry with the same month and date and korekcii false. Both
				// amounts are added to that entry's dod, and fdd.dopDanni is left with zeros for
				// them.
				if (d > new DateTime(2014, 1, 1) && vidPlastane != D6VidPlastane.ДОД)
				{
					if (fdd.dopDanni.dod > 0 || fdd.dopDanni.dod2 > 0)
					{
						int j = DanniIx(zapisi, Global.rabMesec, d, D6VidPlastane.ДОД, false);
						zapisi[j].dod += fdd.dopDanni.dod;
						zapisi[j].dod += fdd.dopDanni.dod2;

						fdd.dopDanni.dod = fdd.dopDanni.dod2 = 0;
					}
				}

				// The array order must match the casts at the top of SmetniSumi: staff list, list,
				// index, advance month, advance code, then the ДОД-only flag.
				FrmInfoEkran fie = new FrmInfoEkran("Декларация №6", new SpravkaMetod(SmetniSumi), new object[] { ekip, zapisi, tekZapisIx, mesAvans, pk_izplKod, ckbDodAvans.Checked });
				fie.ShowDialog(this);
				// A calculation that leaves the entry empty, such as a unit whose insured-kind
				// codes are all skipped, removes it again.
				if (zapisi[tekZapisIx].Nuleva())
					zapisi.RemoveAt(tekZapisIx);
			}

			lKoloni.Text = zapisi.Count.ToString();
            lZapisi.Text = (zapisi.Count / 4 + (zapisi.Count % 4 > 0 ? 1 : 0)).ToString();
		}

		/// <summary>
		/// Nets the entries, assembles and sorts the columns, writes the preview and the output
		/// file, then fills the letter and copies the file. Entries are saved only after all of
		/// these steps succeed. Setting DialogResult to None overrides bOK's OK result, so every
		/// early exit keeps the dialog open.
		/// </summary>
		private void bOK_Click(object sender, System.EventArgs e)
		{
			if (zapisi.Count == 0)
			{
				// An empty list is filled from the current inputs first. If that adds nothing, the
				// dialog stays open with focus on the unit field.
				bDobavi_Click(bDobavi, e);
				if (zapisi.Count == 0)
				{
					eZveno.Focus();
					DialogResult = DialogResult.None;
					return;
				}
			}

			// Netting happens only for calculated data (bSmqtaneDanni). The loop uses the
			// tekZapisIx field as its counter, which leaves the field equal to zapisi.Count
			// afterwards.
			if (bSmqtaneDanni)
				for (tekZapisIx = 0; tekZapisIx < zapisi.Count; tekZapisIx++)
				{
					List<D6Danni> d6dan = D6Danni.DanniZaMesec(zapisi[tekZapisIx].mesec);
                    for (int j = 0; j < d6dan.Count; j++)
                    {
                        // Only regular, fully calculated entries are netted, and only against
                        // stored data dated on or before the entry's own date. The stored row must
                        // have the same kind, or else the entry must be Начислени, Изплатени or
                        // Доп_плащане while the row is one of those kinds, Неначислени or Аванс.
                        if (!zapisi[tekZapisIx].korekcii && !zapisi[tekZapisIx].samoDopDanni && d6dan[j].dataPlastane <= zapisi[tekZapisIx].dataPlastane)
                        {
                            if ((zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Начислени || zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Изплатени || zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Доп_плащане) &&
                                (d6dan[j].vidPlastane == D6VidPlastane.Начислени || d6dan[j].vidPlastane == D6VidPlastane.Изплатени || d6dan[j].vidPlastane == D6VidPlastane.Неначислени || d6dan[j].vidPlastane == D6VidPlastane.Доп_плащане || d6dan[j].vidPlastane == D6VidPlastane.Аванс) ||
                                d6dan[j].vidPlastane == zapisi[tekZapisIx].vidPlastane)
                            {
                                // Uses D6Danni's subtraction operator. For example, an Изплатени
                                // entry with doo 500 and an earlier stored Аванс with doo 200
                                // keeps 300.
                                zapisi[tekZapisIx] -= d6dan[j];
                            }
                        }

                        // For a correction entry, a component whose stored total is above 0.01 but
                        // whose current total is zero gets a raw value of 0.0000001 added to it.
                        if (d6dan[j].vidPlastane == zapisi[tekZapisIx].vidPlastane && zapisi[tekZapisIx].korekcii)
                        {
                            if (d6dan[j].obstoDoo > .01m && zapisi[tekZapisIx].obstoDoo == 0) zapisi[tekZapisIx].doo += .0000001m;
                            if (d6dan[j].obstoUpf > .01m && zapisi[tekZapisIx].obstoUpf == 0) zapisi[tekZapisIx].upf += .0000001m;
                            if (d6dan[j].obstoZo > .01m && zapisi[tekZapisIx].obstoZo == 0) zapisi[tekZapisIx].zo += .0000001m;
                            if (d6dan[j].obstoDzpo > .01m && zapisi[tekZapisIx].obstoDzpo == 0) zapisi[tekZapisIx].dzpo += .0000001m;
                            if (d6dan[j].obstoDod > .01m && zapisi[tekZapisIx].obstoDod == 0) zapisi[tekZapisIx].dod += .0000001m;
							if (d6dan[j].obstoDod2 > .01m && zapisi[tekZapisIx].obstoDod2 == 0) zapisi[tekZapisIx].dod2 += .0000001m;
                            if (d6dan[j].obstoGV > .01m && zapisi[tekZapisIx].obstoGV == 0) zapisi[tekZapisIx].gv += .0000001m;
                            if (d6dan[j].obstoPpf > .01m && zapisi[tekZapisIx].obstoPpf == 0) zapisi[tekZapisIx].ppf += .0000001m;
                        }
                    }

					// Applies the same kind and date rule against the other listed entries of the
					// same month, skipping the entry itself.
					for (int j = 0; j < zapisi.Count; j++)
					{
						if (j != tekZapisIx && !zapisi[tekZapisIx].korekcii && !zapisi[tekZapisIx].samoDopDanni && zapisi[j].mesec == zapisi[tekZapisIx].mesec && zapisi[j].dataPlastane <= zapisi[tekZapisIx].dataPlastane)
						{
							if ((zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Изплатени || zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Начислени || zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Доп_плащане) &&
								(zapisi[j].vidPlastane == D6VidPlastane.Изплатени || zapisi[j].vidPlastane == D6VidPlastane.Начислени || zapisi[j].vidPlastane == D6VidPlastane.Доп_плащане || zapisi[j].vidPlastane == D6VidPlastane.Неначислени || zapisi[j].vidPlastane == D6VidPlastane.Аванс) ||
								zapisi[j].vidPlastane == zapisi[tekZapisIx].vidPlastane)
							{
								zapisi[tekZapisIx] -= zapisi[j];
							}
						}
					}
				}

			zapisiNap = new List<D6Danni>();
			int i;
			for (i = 0; i < zapisi.Count; i++)
			{
				if (zapisi[i].vidPlastane != D6VidPlastane.ДОД)
				{
					zapisiNap.Add(Kopirane<D6Danni>.Kopirai(zapisi[i]));
					continue;
				}
				// A ДОД entry enters the output only when its payment date falls in the working
				// month and year; others are skipped here but still saved at the end.
				if (zapisi[i].dataPlastane.Month != Global.rabMesec.Month || zapisi[i].dataPlastane.Year != Global.rabMesec.Year)
					continue;
				// ДОД entries are merged per payment month into one column keyed by the first and
				// last days of that month. For example, a payment on day 10 of a 30-day month goes
				// to the column with mesec on day 1 and dataPlastane on day 30 of that month.
				zapisiNap[DanniIx(zapisiNap, new DateTime(zapisi[i].dataPlastane.Year, zapisi[i].dataPlastane.Month, 1), new DateTime(zapisi[i].dataPlastane.Year, zapisi[i].dataPlastane.Month, DateTime.DaysInMonth(zapisi[i].dataPlastane.Year, zapisi[i].dataPlastane.Month)), D6VidPlastane.ДОД, zapisi[i].korekcii)] += zapisi[i];
			}

			if (bSmqtaneDanni)
			{
				// Stored ДОД paid in the working month is added to the month's ДОД column for each
				// correction flag.
				List<D6Danni> d6dod = D6Danni.DanniDodPlatenVMesec(Global.rabMesec);
				if (d6dod.Count > 0)
				{
					int j = DanniIx(zapisiNap, Global.rabMesec, new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)), D6VidPlastane.ДОД, d6dod[0].korekcii);
					zapisiNap[j] = zapisiNap[j] + d6dod[0];
					for (i = 1; i < d6dod.Count; i++)
					{
						// A new column is looked up only when the flag differs from the previous
						// row, so consecutive rows with the same flag add to the same column.
						if (d6dod[i].korekcii != d6dod[i - 1].korekcii)
							j = DanniIx(zapisiNap, Global.rabMesec, new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)), D6VidPlastane.ДОД, d6dod[i].korekcii);
						zapisiNap[j] = zapisiNap[j] + d6dod[i];
					}
				}
			}

			// With nothing to send, the user may still save the listed entries to the database; no
			// file is written.
			if (zapisiNap.Count == 0)
			{
				if (zapisi.Count > 0)
				{
					if (MessageBox.Show(this, "Няма записи за изпращане към НАП, но за месеца има данни за декларация №6. Искате ли да запазите тези данни?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						for (i = 0; i < zapisi.Count; i++)
							zapisi[i].DobaviDB();
					}
				}
				else
				{
					MessageBox.Show(this, "Няма записи за изпращане към НАП!", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return;
			}
			MessageBox.Show(this, "Брой колони = " + zapisiNap.Count + "\nБрой записи = " + (zapisiNap.Count / 4 + (zapisiNap.Count % 4 > 0 ? 1 : 0)), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

			TplFile tf;
			// Сеги трябва да сложим празни данни, където няма данни, така че целите запиши да се запишат
			int broiRedove = zapisiNap.Count / 4 + (zapisiNap.Count % 4 > 0 ? 1 : 0);
			// The flags array covers whole records: 5 columns give 2 records and 8 flags, and
			// positions 5 to 7 are false. This is what makes the j+1 to j+3 reads below safe.
			bool[] imaDanni = new bool[broiRedove*4];
			for (int j = 0; j < broiRedove * 4; j++)
			{
				if (j < zapisiNap.Count)
				{
					// A column whose payment date is Konstanti.NullDate counts as empty and is
					// written as blank fields.
					if (zapisiNap[j].dataPlastane == Konstanti.NullDate)
						imaDanni[j] = false;
					else
						imaDanni[j] = true;
				}
				else
				{
					imaDanni[j] = false;
				}
			}

			// Selection sort: each position j receives the flagged column from j onward with the
			// earliest payment date, with ties broken by earlier mesec. When no flagged column
			// remains, nothing moves.
			DateTime tekDataPlastane = DateTime.MaxValue, tekMesec = DateTime.MaxValue;
			int nayRannaIx = -1;
			for (int j = 0; j < zapisiNap.Count; j++)
			{
				nayRannaIx = -1;
				tekDataPlastane = tekMesec = DateTime.MaxValue;
				for (int k = j; k < zapisiNap.Count; k++)
				{
					if (imaDanni[k])
					{
						if (zapisiNap[k].dataPlastane < tekDataPlastane || zapisiNap[k].dataPlastane == tekDataPlastane && zapisiNap[k].mesec < tekMesec)
						{
							tekDataPlastane = zapisiNap[k].dataPlastane;
							tekMesec = zapisiNap[k].mesec;
							nayRannaIx = k;
						}
					}
				}
				if (nayRannaIx >= 0)
				{
					D6Danni tmp = zapisiNap[nayRannaIx];
					zapisiNap[nayRannaIx] = zapisiNap[j];
					zapisiNap[j] = tmp;
				}
			}

			// These are taken after sorting, so they come from the earliest-dated and latest-dated
			// columns.
			minMes = zapisiNap[0].mesec;
			maxMes = zapisiNap[zapisiNap.Count - 1].mesec;
			tf = new TplFile(sRefTpl);
			if (tf.KraiNaFile)
			{
				MessageBox.Show("Файлът '" + sRefTpl + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
				tf.Close();
				DialogResult = DialogResult.None;
				return;
			}

			// Each block is checked against the first column's flag, and a block that mixes
			// regular and correction columns shows the warning. Writing continues either way.
			bool koregirasht = zapisiNap[0].korekcii;
			for (int j = 0; j < zapisiNap.Count; j += 4)
			{
				if ((imaDanni[j] && zapisiNap[j].korekcii != koregirasht) ||
					(imaDanni[j+1] && zapisiNap[j+1].korekcii != koregirasht) ||
					(imaDanni[j+2] && zapisiNap[j+2].korekcii != koregirasht) ||
					(imaDanni[j+3] && zapisiNap[j+3].korekcii != koregirasht))
				{
					MessageBox.Show(this, "В избраните за запис декларации №6 има редовни и коригиращи декларации!\nАко декларациите са със задължения за един и същи месец е по-добре коригиращите декларации да се изпращат отделно, за да е сигурно, че няма да има грешка в поредността на приемането на декларациите." +
						"\nМожете да подготвите отделни декларации от Изпратени данни за Декларация №6.", Text,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				tf.OtNachalo();
				// Code page 1251 is the Windows Cyrillic encoding. Each block rewrites the preview
				// from the start, because the StreamWriter is opened with append set to false.
				using (StreamWriter f = new StreamWriter(sNapRef, false, Encoding.GetEncoding(1251)))
				{
					string s;
					// Each SledvastFormat call returns the next format line of the template, and
					// WriteLine fills its placeholders with the listed values.
					s = tf.SledvastFormat(f);
					f.WriteLine(s, rab.bulstat);
					s = tf.SledvastFormat(f);
					f.WriteLine(s, rab.companyName, rab.osigKasa ? 1 : 0);
					s = tf.SledvastFormat(f);
					f.WriteLine(s, rab.email, rab.phone, rab.gsm);
					s = tf.SledvastFormat(f);
					// The correction flag per column is "1" or "0", or blank for an empty column.
					f.WriteLine(s, imaDanni[j] ? zapisiNap[j].korekcii ? "1" : "0" : "", imaDanni[j+1] ? zapisiNap[j+1].korekcii ? "1" : "0" : "", imaDanni[j+2] ? zapisiNap[j+2].korekcii ? "1" : "0" : "", imaDanni[j+3] ? zapisiNap[j+3].korekcii ? "1" : "0" : "");
					s = tf.SledvastFormat(f);
					// ДОД columns print the month of the payment date; every other kind prints its
					// mesec.
					f.WriteLine(s, imaDanni[j] ? ((zapisiNap[j].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j].dataPlastane.ToString("MM/yyyyг.") : zapisiNap[j].mesec.ToString("MM/yyyyг.")) : "", imaDanni[j] ? zapisiNap[j].KodPlastaneNAP().ToString() : "", imaDanni[j+1] ? ((zapisiNap[j+1].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j+1].dataPlastane.ToString("MM/yyyy") : zapisiNap[j+1].mesec.ToString("MM/yyyyг.")) : "", imaDanni[j+1] ? zapisiNap[j+1].KodPlastaneNAP().ToString() : "", imaDanni[j+2] ? ((zapisiNap[j+2].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j+2].dataPlastane.ToString("MM/yyyy") : zapisiNap[j+2].mesec.ToString("MM/yyyyг.")) : "", imaDanni[j+2] ? zapisiNap[j+2].KodPlastaneNAP().ToString() : "", imaDanni[j+3] ? ((zapisiNap[j+3].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j+3].dataPlastane.ToString("MM/yyyy") : zapisiNap[j+3].mesec.ToString("MM/yyyyг.")) : "", imaDanni[j+3] ? zapisiNap[j+3].KodPlastaneNAP().ToString() : "");
					s = tf.SledvastFormat(f);
					// An amount is printed only when its total is positive; zero or negative
					// totals leave the field blank.
					f.WriteLine(s, imaDanni[j] && zapisiNap[j].obstoDoo > 0 ? zapisiNap[j].obstoDoo.ToString("0.00") : "", imaDanni[j+1] && zapisiNap[j+1].obstoDoo > 0 ? zapisiNap[j+1].obstoDoo.ToString("0.00") : "", imaDanni[j+2] && zapisiNap[j+2].obstoDoo > 0 ? zapisiNap[j+2].obstoDoo.ToString("0.00") : "", imaDanni[j+3] && zapisiNap[j+3].obstoDoo > 0 ? zapisiNap[j+3].obstoDoo.ToString("0.00") : "");
					s = tf.SledvastFormat(f);
					f.WriteLine(s, imaDanni[j] && zapisiNap[j].obstoUpf > 0 ? zapisiNap[j].obstoUpf.ToString("0.00") : "", imaDanni[j+1] && zapisiNap[j+1].obstoUpf > 0 ? zapisiNap[j+1].obstoUpf.ToString("0.00") : "", imaDanni[j+2] && zapisiNap[j+2].obstoUpf > 0 ? zapisiNap[j+2].obstoUpf.ToString("0.00") : "", imaDanni[j+3] && zapisiNap[j+3].obstoUpf > 0 ? zapisiNap[j+3].obstoUpf.ToString("0.00") : "");
					s = tf.SledvastFormat(f);
					f.WriteLine(s, imaDanni[j] && zapisiNap[j].obstoDzpo > 0 ? zapisiNap[j].obstoDzpo.ToString("0.00") : "", imaDanni[j+1] && zapisiNap[j+1].obstoDzpo > 0 ? zapisiNap[j+1].obstoDzpo.ToString("0.00") : "", imaDanni[j+2] && zapisiNap[j+2].obstoDzpo > 0 ? zapisiNap[j+2].obstoDzpo.ToString("0.00") : "", imaDanni[j+3] && zapisiNap[j+3].obstoDzpo > 0 ? zapisiNap[j+3].obstoDzpo.ToString("0.00") : "");
					s = tf.SledvastFormat(f);
					f.WriteLine(s, imaDanni[j] && zapisiNap[j].obstoPpf > 0 ? (zapisiNap[j].ppf + zapisiNap[j].dopDanni.ppf).ToString("0.00") : "", imaDanni[j+1] && zapisiNap[j+1].obstoPpf > 0 ? (zapisiNap[j+1].ppf + zapisiNap[j+1].dopDanni.ppf).ToString("0.00") : "", imaDanni[j+2] && zapisiNap[j+2].obstoPpf > 0 ? (zapisiNap[j+2].ppf + zapisiNap[j+2].dopDanni.ppf).ToString("0.00") : "", imaDanni[j+3] && zapisiNap[j+3].obstoPpf > 0 ? (zapisiNap[j+3].ppf + zapisiNap[j+3].dopDanni.ppf).ToString("0.00") : "");
					s = tf.SledvastFormat(f);
					f.WriteLine(s, imaDanni[j] && zapisiNap[j].obstoZo > 0 ? zapisiNap[j].obstoZo.ToString("0.00") : "", imaDanni[j+1] && zapisiNap[j+1].obstoZo > 0 ? zapisiNap[j+1].obstoZo.ToString("0.00") : "", imaDanni[j+2] && zapisiNap[j+2].obstoZo > 0 ? zapisiNap[j+2].obstoZo.ToString("0.00") : "", imaDanni[j+3] && zapisiNap[j+3].obstoZo > 0 ? zapisiNap[j+3].obstoZo.ToString("0.00") : "");
					s = tf.SledvastFormat(f);
					f.WriteLine(s, imaDanni[j] && zapisiNap[j].obstoGV > 0 ? zapisiNap[j].obstoGV.ToString("0.00") : "", imaDanni[j+1] && zapisiNap[j+1].obstoGV > 0 ? zapisiNap[j+1].obstoGV.ToString("0.00") : "", imaDanni[j+2] && zapisiNap[j+2].obstoGV > 0 ? zapisiNap[j+2].obstoGV.ToString("0.00") : "", imaDanni[j+3] && zapisiNap[j+3].obstoGV > 0 ? zapisiNap[j+3].obstoGV.ToString("0.00") : "");
					s = tf.SledvastFormat(f);
					f.WriteLine(s, imaDanni[j] && zapisiNap[j].obstoDod > 0 ? zapisiNap[j].obstoDod.ToString("0.00") : "", imaDanni[j+1] && zapisiNap[j+1].obstoDod > 0 ? zapisiNap[j+1].obstoDod.ToString("0.00") : "", imaDanni[j+2] && zapisiNap[j+2].obstoDod > 0 ? zapisiNap[j+2].obstoDod.ToString("0.00") : "", imaDanni[j+3] && zapisiNap[j+3].obstoDod > 0 ? zapisiNap[j+3].obstoDod.ToString("0.00") : "");
					s = tf.SledvastFormat(f);
					f.WriteLine(s, imaDanni[j] && zapisiNap[j].obstoDod2 > 0 ? zapisiNap[j].obstoDod2.ToString("0.00") : "", imaDanni[j+1] && zapisiNap[j+1].obstoDod2 > 0 ? zapisiNap[j+1].obstoDod2.ToString("0.00") : "", imaDanni[j+2] && zapisiNap[j+2].obstoDod2 > 0 ? zapisiNap[j+2].obstoDod2.ToString("0.00") : "", imaDanni[j+3] && zapisiNap[j+3].obstoDod2 > 0 ? zapisiNap[j+3].obstoDod2.ToString("0.00") : "");
					s = tf.SledvastFormat(f);
					f.WriteLine(s, (imaDanni[j]) ? zapisiNap[j].dataPlastane.ToString("dd/MM/yyyyг.") : "", (imaDanni[j+1]) ? zapisiNap[j + 1].dataPlastane.ToString("dd/MM/yyyyг.") : "", (imaDanni[j+2]) ? zapisiNap[j + 2].dataPlastane.ToString("dd/MM/yyyyг.") : "", (imaDanni[j+3]) ? zapisiNap[j + 3].dataPlastane.ToString("dd/MM/yyyyг.") : "");
					// Copies the rest of the template unchanged after the last filled line.
					f.WriteLine(tf.PosledniRedove());
					tf.Close();
				}

				FrmDocument fnd = new FrmDocument(sNapRef, Encoding.GetEncoding(1251));
				fnd.MdiParent = Owner;
				fnd.Text = sNapRef;
				fnd.Show();
			}

			Encoding enc;
			// The "NoiEncoding" setting selects code page 1251 when it is "ANSI" and code page
			// 866, the DOS Cyrillic page, for any other value. The letter uses the same choice.
			if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
			{
				enc = Encoding.GetEncoding(1251);
			}
			else
			{
				enc = Encoding.GetEncoding(866);
			}

			// Writes one line per four-column block. Each line has six company fields, then 13
			// fields for each column: month, year, date, correction flag, payment code and eight
			// amounts. Empty columns and non-positive amounts become bare commas.
			using (StreamWriter f = new StreamWriter(sNapFile, false, enc))
			{
				for (int j = 0; j < zapisiNap.Count; j += 4)
				{
					f.Write("\"" + rab.bulstat + "\",");
					f.Write("\"" + rab.companyName.ToUpper() + "\",");
					f.Write(rab.osigKasa ? "1," : "0,");
					f.Write("\"" + rab.email + "\",");
					f.Write("\"" + rab.phone + "\",");
					f.Write("\"" + rab.gsm + "\",");
					// As in the preview, a ДОД column takes its month and year from the payment
					// date, while other kinds take them from mesec.
					f.Write(imaDanni[j] ? ((zapisiNap[j].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j].dataPlastane.ToString("MM") : zapisiNap[j].mesec.ToString("MM")) + "," : ",");
					f.Write(imaDanni[j] ? ((zapisiNap[j].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j].dataPlastane.ToString("yyyy") : zapisiNap[j].mesec.ToString("yyyy")) + "," : ",");
					f.Write(imaDanni[j] ? zapisiNap[j].dataPlastane.ToString("dd/MM/yyyy") + "," : ",");
					f.Write(imaDanni[j] ? (zapisiNap[j].korekcii ? "1," : "0,") : ",");
					f.Write(imaDanni[j] ? zapisiNap[j].KodPlastaneNAP().ToString() + "," : ",");
					f.Write(imaDanni[j] && zapisiNap[j].obstoDoo > 0 ? zapisiNap[j].obstoDoo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j] && zapisiNap[j].obstoUpf > 0 ? zapisiNap[j].obstoUpf.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j] && zapisiNap[j].obstoDzpo > 0 ? zapisiNap[j].obstoDzpo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j] && zapisiNap[j].obstoPpf > 0 ? zapisiNap[j].obstoPpf.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j] && zapisiNap[j].obstoZo > 0 ? zapisiNap[j].obstoZo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j] && zapisiNap[j].obstoGV > 0 ? zapisiNap[j].obstoGV.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j] && zapisiNap[j].obstoDod > 0 ? zapisiNap[j].obstoDod.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j] && zapisiNap[j].obstoDod2 > 0 ? zapisiNap[j].obstoDod2.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 1] ? ((zapisiNap[j + 1].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j + 1].dataPlastane.ToString("MM") : zapisiNap[j + 1].mesec.ToString("MM")) + "," : ",");
					f.Write(imaDanni[j + 1] ? ((zapisiNap[j + 1].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j + 1].dataPlastane.ToString("yyyy") : zapisiNap[j + 1].mesec.ToString("yyyy")) + "," : ",");
					f.Write(imaDanni[j + 1] ? zapisiNap[j + 1].dataPlastane.ToString("dd/MM/yyyy") + "," : ",");
					f.Write(imaDanni[j + 1] ? (zapisiNap[j + 1].korekcii ? "1," : "0,") : ",");
					f.Write(imaDanni[j + 1] ? zapisiNap[j + 1].KodPlastaneNAP().ToString() + "," : ",");
					f.Write(imaDanni[j + 1] && zapisiNap[j + 1].obstoDoo > 0 ? zapisiNap[j + 1].obstoDoo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 1] && zapisiNap[j + 1].obstoUpf > 0 ? zapisiNap[j + 1].obstoUpf.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 1] && zapisiNap[j + 1].obstoDzpo > 0 ? zapisiNap[j + 1].obstoDzpo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 1] && zapisiNap[j + 1].obstoPpf > 0 ? zapisiNap[j + 1].obstoPpf.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 1] && zapisiNap[j + 1].obstoZo > 0 ? zapisiNap[j + 1].obstoZo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 1] && zapisiNap[j + 1].obstoGV > 0 ? zapisiNap[j + 1].obstoGV.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 1] && zapisiNap[j + 1].obstoDod > 0 ? zapisiNap[j + 1].obstoDod.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 1] && zapisiNap[j + 1].obstoDod2 > 0 ? zapisiNap[j + 1].obstoDod2.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 2] ? ((zapisiNap[j + 2].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j + 2].dataPlastane.ToString("MM") : zapisiNap[j + 2].mesec.ToString("MM")) + "," : ",");
					f.Write(imaDanni[j + 2] ? ((zapisiNap[j + 2].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j + 2].dataPlastane.ToString("yyyy") : zapisiNap[j + 2].mesec.ToString("yyyy")) + "," : ",");
					f.Write(imaDanni[j + 2] ? zapisiNap[j + 2].dataPlastane.ToString("dd/MM/yyyy") + "," : ",");
					f.Write(imaDanni[j + 2] ? (zapisiNap[j + 2].korekcii ? "1," : "0,") : ",");
					f.Write(imaDanni[j + 2] ? zapisiNap[j + 2].KodPlastaneNAP().ToString() + "," : ",");
					f.Write(imaDanni[j + 2] && zapisiNap[j + 2].obstoDoo > 0 ? zapisiNap[j + 2].obstoDoo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 2] && zapisiNap[j + 2].obstoUpf > 0 ? zapisiNap[j + 2].obstoUpf.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 2] && zapisiNap[j + 2].obstoDzpo > 0 ? zapisiNap[j + 2].obstoDzpo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 2] && zapisiNap[j + 2].obstoPpf > 0 ? zapisiNap[j + 2].obstoPpf.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 2] && zapisiNap[j + 2].obstoZo > 0 ? zapisiNap[j + 2].obstoZo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 2] && zapisiNap[j + 2].obstoGV > 0 ? zapisiNap[j + 2].obstoGV.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 2] && zapisiNap[j + 2].obstoDod > 0 ? zapisiNap[j + 2].obstoDod.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 2] && zapisiNap[j + 2].obstoDod2 > 0 ? zapisiNap[j + 2].obstoDod2.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 3] ? ((zapisiNap[j + 3].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j + 3].dataPlastane.ToString("MM") : zapisiNap[j + 3].mesec.ToString("MM")) + "," : ",");
					f.Write(imaDanni[j + 3] ? ((zapisiNap[j + 3].vidPlastane == D6VidPlastane.ДОД) ? zapisiNap[j + 3].dataPlastane.ToString("yyyy") : zapisiNap[j + 3].mesec.ToString("yyyy")) + "," : ",");
					f.Write(imaDanni[j + 3] ? zapisiNap[j + 3].dataPlastane.ToString("dd/MM/yyyy") + "," : ",");
					f.Write(imaDanni[j + 3] ? (zapisiNap[j + 3].korekcii ? "1," : "0,") : ",");
					f.Write(imaDanni[j + 3] ? zapisiNap[j + 3].KodPlastaneNAP().ToString() + "," : ",");
					f.Write(imaDanni[j + 3] && zapisiNap[j + 3].obstoDoo > 0 ? zapisiNap[j + 3].obstoDoo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 3] && zapisiNap[j + 3].obstoUpf > 0 ? zapisiNap[j + 3].obstoUpf.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 3] && zapisiNap[j + 3].obstoDzpo > 0 ? zapisiNap[j + 3].obstoDzpo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 3] && zapisiNap[j + 3].obstoPpf > 0 ? zapisiNap[j + 3].obstoPpf.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 3] && zapisiNap[j + 3].obstoZo > 0 ? zapisiNap[j + 3].obstoZo.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 3] && zapisiNap[j + 3].obstoGV > 0 ? zapisiNap[j + 3].obstoGV.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 3] && zapisiNap[j + 3].obstoDod > 0 ? zapisiNap[j + 3].obstoDod.ToString("0.00") + "," : ",");
					f.Write(imaDanni[j + 3] && zapisiNap[j + 3].obstoDod2 > 0 ? zapisiNap[j + 3].obstoDod2.ToString("0.00") + "," : ",");
						// Each record ends with a fixed quoted literal and a line break.
						f.WriteLine("\"121277044\"");
				}
				// A single character 26 (ASCII SUB) follows the last record.
				f.Write((char)26);
			}

			if (!PopalniPrPismo())
			{
				DialogResult = DialogResult.None;
				return;
			}

			if (!ZapisNaDisketa())
			{
				DialogResult = DialogResult.None;
				return;
			}

			// Entries are saved only after both the letter and the copy succeed; a failure in
			// either step keeps the dialog open with nothing saved.
			for (int j = 0; j < zapisi.Count; j++)
				zapisi[j].DobaviDB();

			// The letter is opened with the same encoding it was written in.
			FrmDocument fd = new FrmDocument(sPytPrp, enc);
			fd.MdiParent = Owner;
			fd.Text = sPytPrp;
			fd.Show();
			Close();
		}
		#endregion

		#region InfoEkran methods
		// Метод smetniSumi се изпълнява в отделна нишка, затова всичко му се подава като параметър
		private void SmetniSumi(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
		{
			// Each cast must match the array built in bDobavi_Click and its order.
			KadriPoRedCollection ekip = (KadriPoRedCollection)param[0];
			List<D6Danni> zapisi = (List<D6Danni>)param[1];
			// This local copy hides the field, so any redirection below stays inside this method
			// and the form's tekZapisIx is not touched.
			int tekZapisIx = (int)param[2];
			DateTime mesAvans = (DateTime)param[3];
			int pk_izplKod = (int)param[4];
			bool dodAvans = (bool)param[5];

			int[] vidOs = null, kol = null;
			
			PromBazi pb = new PromBazi(zapisi[tekZapisIx].mesec);
			Dictionary<int, Sumator> sumki = new Dictionary<int, Sumator>();
			// One Sumator per listed code, all for Global.rabMesec. They are looked up by the same
			// code later, so a code used below but not added here would throw
			// KeyNotFoundException.
			sumki.Add(-502, new Sumator(-502, true, Global.rabMesec));
			sumki.Add(-104, new Sumator(-104, true, Global.rabMesec));
			sumki.Add(-500, new Sumator(-500, true, Global.rabMesec));
			sumki.Add(-103, new Sumator(-103, true, Global.rabMesec));
			sumki.Add(-512, new Sumator(-512, true, Global.rabMesec));
			sumki.Add(-507, new Sumator(-507, true, Global.rabMesec));
			sumki.Add(-108, new Sumator(-108, true, Global.rabMesec));
			sumki.Add(-501, new Sumator(-501, true, Global.rabMesec));
			sumki.Add(-505, new Sumator(-505, true, Global.rabMesec));
			sumki.Add(-107, new Sumator(-107, true, Global.rabMesec));
			sumki.Add(-504, new Sumator(-504, true, Global.rabMesec));
			sumki.Add(-106, new Sumator(-106, true, Global.rabMesec));
			sumki.Add(-503, new Sumator(-503, true, Global.rabMesec));
			sumki.Add(Konstanti.OsZOSumator, new Sumator(Konstanti.OsZOSumator, true, Global.rabMesec));
			sumki.Add(-511, new Sumator(-511, true, Global.rabMesec));
			sumki.Add(-509, new Sumator(-509, true, Global.rabMesec));
			sumki.Add(-510, new Sumator(-510, true, Global.rabMesec));
			sumki.Add(-116, new Sumator(-116, true, Global.rabMesec));
			sumki.Add(-105, new Sumator(-105, true, Global.rabMesec));
			sumki.Add(-513, new Sumator(-513, true, Global.rabMesec));

			StariSumiRed.InitSumatoriObnovqvane(Global.rabMesec);

			for (int i = 0; i < ekip.Count; i++)
			{
				// Cancellation is checked once per person, so a person already in progress is
				// finished before the loop stops.
				if (worker.CancellationPending)
				{
					e.Cancel = true;
					return;
				}

				SchetovodnaCollection sck = new SchetovodnaCollection(ekip[i].kadID, zapisi[tekZapisIx].mesec, false);
				// The collection's SmetniSumi is run here only when it holds more than one item.
				if (sck.Count > 1)
				{
					for (int j = 0; j < sck.Count; j++)
					{
                        sck[j].SmetniSumi();
					}
				}

				// vidOs holds one insured-kind code per segment of the month. The code below uses
				// kol[j] as the first day of segment j.
				bool[] sks = Kadar.KadKSO(ekip[i].kadID, zapisi[tekZapisIx].mesec, out vidOs, out kol);
					
				for (int j = 0; j < vidOs.Length; j++)
				{
					int vidOsKod = vidOs[j];
					// Code 23 is skipped below, so in practice only codes 21 and 27 make prsam
					// true.
					bool prsam = (vidOsKod == 21 || vidOsKod == 23 || vidOsKod == 27);

					// A -1 code only shows a warning; the loop moves on to the next code without
					// adding anything.
					if (vidOs[j] == -1)
					{
						MessageBox.Show("Липсват или некоректни данни за вид осигурен!", "Декларация №6", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						if (vidOs[j] == 12 || vidOs[j] == 13 || vidOs[j] == 22 || vidOs[j] == 23)
							continue;

						// Code 14 counts only for Хонорари, and Хонорари counts only code 14.
						if (vidOs[j] == 14 && zapisi[tekZapisIx].vidPlastane != D6VidPlastane.Хонорари ||
							vidOs[j] != 14 && zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Хонорари)
							continue;

						// Progress is the share of people reached. For example, the 3rd of 12
						// reports 25.
						worker.ReportProgress((int)((float)(i + 1) / (float)ekip.Count * 100), ekip[i]);
						System.Windows.Forms.Application.DoEvents();
						
						Schetovodna sc;
						// A single code covers the whole month. With several codes, each segment
						// runs from its kol day to the day before the next one. For example, kol
						// {1, 16} in a 30-day month gives days 1 to 15 and 16 to 30. The month's
						// length always comes from Global.rabMesec.
						if (vidOs.Length == 1)
						{
							sc = sck[0].SazdaiPeriod(1, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
						}
						else
						{
							if (j == 0)
							{
								sc = sck[0].SazdaiPeriod(1, kol[j + 1] - 1);
							}
							else
							{
								if (j == vidOs.Length - 1)
									sc = sck[0].SazdaiPeriod(kol[kol.Length - 1], DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
								else
									sc = sck[0].SazdaiPeriod(kol[j], kol[j + 1] - 1);
							}
						}

						// For Неначислени, items marked nachislenie and all absences are removed
						// and the sums are recomputed, so only the remaining items count.
						if (zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Неначислени)
						{
							for (int k = 0; k < sc.pera.Count; k++)
							{
								// The k-- after RemoveAt keeps the loop from skipping the item
								// that moves into slot k.
								if (sc.pera[k].nachislenie)
									sc.pera.RemoveAt(k--);
							}

							sc.otsastviq.Clear();
							sc.SmetniSumi();
						}

						// A zero advance code means a non-advance kind; the advance branch below
						// runs only for Аванс with a code chosen.
						if (pk_izplKod == 0)
						{
							decimal ded_lice = 0;

							// ded_lice is taken from code -109 only when mesec is in month 12 or
							// 1; in every other month it stays 0.
							if (zapisi[tekZapisIx].mesec.Month == 12 || zapisi[tekZapisIx].mesec.Month == 1)
							{
								ded_lice = sc.SumaSumator(null, -109);
							}
							else
							{
								ded_lice = 0;
							}

							// A recalculation adds ded_lice only when it is positive.
							if (zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Преизчислен_ДОД)
							{
								if (ded_lice > 0)
									zapisi[tekZapisIx].dod += ded_lice;
							}
							else if (zapisi[tekZapisIx].vidPlastane == D6VidPlastane.ДОД)
							{
								// In month 12 with pb.rzSlMesec set, the type 40 and 41 sums are
								// skipped; the stored December dod further down is used instead.
								if (!(zapisi[tekZapisIx].mesec.Month == 12 && pb.rzSlMesec))
									zapisi[tekZapisIx].dod += sc.SumaPoTip(TIP_PERO.t40_DOD_TYPE) + sc.SumaPoTip(TIP_PERO.t41_DODI_TYPE);
								
								// A negative ded_lice lowers the ДОД total.
								if (ded_lice < 0)
									zapisi[tekZapisIx].dod += ded_lice;
								
								// When mesec is the current month, stariSumi is first updated from
								// this calculation. Its stored December dod for the year is then
								// added only if sc.pera has no NESASTESTVUVAST_TIP item.
								if (zapisi[tekZapisIx].mesec.Month == 12 && pb.rzSlMesec)
								{
									StariSumiCollection ssc = sc.ownerKad.stariSumi;
									if (zapisi[tekZapisIx].mesec == Global.tekMesec)
									{
										ssc.ObnovqvaneSS(sc, 0);
									}

									if (sc.pera[TIP_PERO.NESASTESTVUVAST_TIP] == null)
									{
										zapisi[tekZapisIx].dod += ssc[zapisi[tekZapisIx].mesec.Year][12].dod;
									}
								}

								// Correction items of Tip98 or Tip99 that target a type 40 or 41
								// item add their rounded amounts to dod.
								for (int k = 0; k < sc.korekcii.Count; k++)
								{
									if (sc.korekcii[k].tipPero == TIP_PERO.t98_CORRECT_TYPE)
									{
										if (((Tip98)sc.korekcii[k]).korPero.tipPero == TIP_PERO.t40_DOD_TYPE ||
											((Tip98)sc.korekcii[k]).korPero.tipPero == TIP_PERO.t41_DODI_TYPE)
											zapisi[tekZapisIx].dod += sc.korekcii[k].zakraglenaSumaPero;
									}
									else
									{
										if (((Tip99)sc.korekcii[k]).korPero.tipPero == TIP_PERO.t40_DOD_TYPE ||
											((Tip99)sc.korekcii[k]).korPero.tipPero == TIP_PERO.t41_DODI_TYPE)
											zapisi[tekZapisIx].dod += sc.korekcii[k].zakraglenaSumaPero;
									}
								}

								// For a past month, KorDodNM subtracts the type 99 corrections
								// made for this month in the months after it.
								if (zapisi[tekZapisIx].mesec < Global.tekMesec)
									zapisi[tekZapisIx].dod -= KorDodNM(zapisi[tekZapisIx].mesec, ekip[i].kadID);
							}
							else
							{
								// Code 27 takes doo from codes -104 and -502. Every other code
								// takes it from -103, -108, -500, -512 and -507.
								if (vidOs[j] == 27)
								{
									zapisi[tekZapisIx].doo += sc.SumaSumator(sumki[-104], -104);
									zapisi[tekZapisIx].doo += sc.SumaSumator(sumki[-502], -502);
								}
								else
								{
									zapisi[tekZapisIx].doo += sc.SumaSumator(sumki[-103], -103);
									zapisi[tekZapisIx].doo += sc.SumaSumator(sumki[-108], -108);
									zapisi[tekZapisIx].doo += sc.SumaSumator(sumki[-500], -500);
									zapisi[tekZapisIx].doo += sc.SumaSumator(sumki[-512], -512);
									zapisi[tekZapisIx].doo += sc.SumaSumator(sumki[-507], -507);
								}
								
								zapisi[tekZapisIx].upf += sc.SumaSumator(sumki[-501], -501);

								// Code 27 takes dzpo from codes -107 and -505; other codes take it
								// from -106 and -504.
								if (vidOs[j] == 27)
								{
									zapisi[tekZapisIx].dzpo += sc.SumaSumator(sumki[-107], -107);
									zapisi[tekZapisIx].dzpo += sc.SumaSumator(sumki[-505], -505);
								}
								else
								{
									zapisi[tekZapisIx].dzpo += sc.SumaSumator(sumki[-106], -106);
									zapisi[tekZapisIx].dzpo += sc.SumaSumator(sumki[-504], -504);
								}

								zapisi[tekZapisIx].ppf += sc.SumaSumator(sumki[-503], -503);
								
								// The choice depends on whether the -116 Sumator has any items.
								// With none, zo is built from type 47 plus codes -105, OsZOSumator
								// and -511; otherwise it comes from -116 and OsZOSumator.
								if (sumki[-116].pera.Count == 0)
								{
									zapisi[tekZapisIx].zo += sc.SumaPoTip(TIP_PERO.t47_ZO_TYPE);
									zapisi[tekZapisIx].zo += sc.SumaSumator(sumki[-105], -105);
									zapisi[tekZapisIx].zo += sc.SumaSumator(sumki[Konstanti.OsZOSumator], Konstanti.OsZOSumator);
									zapisi[tekZapisIx].zo += sc.SumaSumator(sumki[-511], -511);
								}
								else
								{
									zapisi[tekZapisIx].zo += sc.SumaSumator(sumki[-116], -116);
									zapisi[tekZapisIx].zo += sc.SumaSumator(sumki[Konstanti.OsZOSumator], Konstanti.OsZOSumator);
								}

								// Codes -509 and -510 are added to zo except for codes 21, 27 and
								// 85.
								if (!prsam && vidOsKod != 85)
								{
									zapisi[tekZapisIx].zo += sc.SumaSumator(sumki[-509], -509);
									zapisi[tekZapisIx].zo += sc.SumaSumator(sumki[-510], -510);
								}

								zapisi[tekZapisIx].gv += sc.SumaSumator(sumki[-513], -513);

								// Payments also carry ДОД. For payment dates on or after the fixed
								// threshold, the local index moves to a ДОД entry with the same
								// month and date and korekcii false, which DanniIx creates if
								// needed. For earlier dates the ДОД stays in this entry.
								if (zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Изплатени || zapisi[tekZapisIx].vidPlastane == D6VidPlastane.Доп_плащане)
								{
									int tz_ix = tekZapisIx;
									if (zapisi[tekZapisIx].dataPlastane >= new DateTime(2014, 1, 1))
										tekZapisIx = DanniIx(zapisi, zapisi[tekZapisIx].mesec, zapisi[tekZapisIx].dataPlastane, D6VidPlastane.ДОД, false);

									if (!(zapisi[tekZapisIx].mesec.Month == 12 && pb.rzSlMesec))
										zapisi[tekZapisIx].dod += sc.SumaPoTip(TIP_PERO.t40_DOD_TYPE) + sc.SumaPoTip(TIP_PERO.t41_DODI_TYPE);
									
									if (ded_lice < 0)
										zapisi[tekZapisIx].dod += ded_lice;

									if (zapisi[tekZapisIx].mesec.Month == 12 && pb.rzSlMesec)
									{
										StariSumiCollection ssc = sc.ownerKad.stariSumi;
										if (zapisi[tekZapisIx].mesec == Global.tekMesec)
										{
											ssc.ObnovqvaneSS(sc, 0);
										}

										if (sc.pera[TIP_PERO.NESASTESTVUVAST_TIP] == null)
										{
											zapisi[tekZapisIx].dod += ssc[zapisi[tekZapisIx].mesec.Year][12].dod;
										}
									}

									for (int tt = 0; tt < sc.korekcii.Count; tt++)
									{
										if (sc.korekcii[tt].tipPero == TIP_PERO.t98_CORRECT_TYPE)
										{
											if (((Tip98)sc.korekcii[tt]).korPero.tipPero == TIP_PERO.t40_DOD_TYPE ||
												((Tip98)sc.korekcii[tt]).korPero.tipPero == TIP_PERO.t41_DODI_TYPE)
												zapisi[tekZapisIx].dod += sc.korekcii[tt].zakraglenaSumaPero;
										}
										else
										{
											if (((Tip99)sc.korekcii[tt]).korPero.tipPero == TIP_PERO.t40_DOD_TYPE ||
												((Tip99)sc.korekcii[tt]).korPero.tipPero == TIP_PERO.t41_DODI_TYPE)
												zapisi[tekZapisIx].dod += sc.korekcii[tt].zakraglenaSumaPero;
										}
									}

									if (zapisi[tekZapisIx].mesec < Global.tekMesec)
										zapisi[tekZapisIx].dod -= KorDodNM(zapisi[tekZapisIx].mesec, ekip[i].kadID);
									
									// Restores the local index so the next person's sums go back
									// to the payment entry.
									tekZapisIx = tz_ix;
								}
							}
						}
						else if ((int)zapisi[tekZapisIx].vidPlastane == (int)D6VidPlastane.Аванс)
						{
							decimal avans = 0;
							// When the advance month is after the entry's month, the amount is the
							// Tip42 item's sumaSledvast. Otherwise it is the item's sumaPero, and
							// a missing item leaves 0.
							if (mesAvans > zapisi[tekZapisIx].mesec)
							{
								avans = ((Tip42)sc.pera[pk_izplKod, false]).sumaSledvast;
							}
							else
							{
								if (sc.pera[pk_izplKod, false] != null)
									avans = sc.pera[pk_izplKod, false].sumaPero;
							}
							
							if (avans != 0)
							{
								// From the fixed threshold onward, the advance's ДОД goes to a ДОД
								// entry with the same month and date and korekcii false, and that
								// entry is marked otAvans.
								if (zapisi[tekZapisIx].dataPlastane >= new DateTime(2014, 1, 1))
								{
									int ix = DanniIx(zapisi, zapisi[tekZapisIx].mesec, zapisi[tekZapisIx].dataPlastane, D6VidPlastane.ДОД, false);
									zapisi[ix].dod += DodAvans(avans, pb.tablicaDOD);
									zapisi[ix].otAvans = true;
								}

								if (!dodAvans)
								{
									// Contributions are based on sc.OsD of the advance, not on the
									// raw amount; codes 27 and other codes use different Sumators,
									// as in the non-advance branch.
									avans = sc.OsD(avans);
									if (vidOsKod == 27)
										zapisi[tekZapisIx].doo += VnoskaAvans(avans, sc, sumki[-502]);
									else
									{
										zapisi[tekZapisIx].doo += VnoskaAvans(avans, sc, sumki[-500]);
										zapisi[tekZapisIx].doo += VnoskaAvans(avans, sc, sumki[-512]);
									}

									zapisi[tekZapisIx].upf += VnoskaAvans(avans, sc, sumki[-501]);
									
									if (vidOsKod == 27)
										zapisi[tekZapisIx].dzpo += VnoskaAvans(avans, sc, sumki[-505]);
									else
										zapisi[tekZapisIx].dzpo += VnoskaAvans(avans, sc, sumki[-504]);

									zapisi[tekZapisIx].ppf += VnoskaAvans(avans, sc, sumki[-503]);
									zapisi[tekZapisIx].zo += VnoskaAvans(avans, sc, sumki[Konstanti.OsZOSumator]);
									zapisi[tekZapisIx].gv += VnoskaAvans(avans, sc, sumki[-513]);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sums rate × advance over the Sumator's items that are Tip97 with a pay-based variant
		/// (ФРЗ, ФРЗ+Соц. р-ди, Здравно осиг., ЗО+Соц. р-ди); other items add nothing.
		/// </summary>
		private decimal VnoskaAvans(decimal avans, Schetovodna schet, Sumator sum)
		{
			decimal sm = 0;
			for (int i = 0; i < sum.pera.Count; i++)
			{
				// Each Sumator item is looked up in the schet's items by kodPero; missing items
				// and items that are not Tip97 add nothing.
				Tip97 t97 = schet.pera[sum.pera[i].kodPero, false] as Tip97;
				if (t97 == null) continue;

				if (t97.variant == VidOsD.FRZ || t97.variant == VidOsD.FRZ_Soc || t97.variant == VidOsD.OblagS || t97.variant == VidOsD.ZO_Soc)
				{
					// Each item is rounded to cents on its own, away from zero. For example, an
					// advance of 333.33 at 10 percent gives 33.333, which rounds to 33.33.
					sm += Math.Round(avans * ((Tip97)schet.pera[sum.pera[i].kodPero, false]).procent / 100, 2, MidpointRounding.AwayFromZero);
				}
			}

			return Math.Round(sm, 2, MidpointRounding.AwayFromZero);
		}

		private decimal DodAvans(decimal avans, TablicaDodCollection tdc)
		{
			// Rounds to cents, with midpoints away from zero, so 12.345 becomes 12.35.
			return Math.Round(Schetovodna.SmetniDOD(avans, tdc), 2, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Returns the index of the first entry matching all four keys. If none matches, it appends
		/// a new D6Danni with those keys and returns its index, which equals the old Count. It
		/// never returns -1, and callers rely on the list growing.
		/// </summary>
		int DanniIx(List<D6Danni> danni, DateTime mesec, DateTime data, D6VidPlastane vidPlastane, bool kor)
		{
			int i;
			for (i = 0; i < danni.Count; i++)
			{
				if (danni[i].mesec == mesec && danni[i].dataPlastane == data && danni[i].vidPlastane == vidPlastane && danni[i].korekcii == kor)
				{
					break;
				}
			}
			if (i == danni.Count)
			{
				danni.Add(new D6Danni());
				danni[i].mesec = mesec;
				danni[i].dataPlastane = data;
				danni[i].vidPlastane = vidPlastane;
				danni[i].korekcii = kor;
			}
			return i;
		}

        /// <summary>
        /// Sums the type 99 corrections that kad_id received in the months after mesec, up to
        /// Global.tekMesec, for items of types 40, 41 and 48 dated to mesec. The result is 0 when
        /// mesec is not earlier than tekMesec.
        /// </summary>
        public static decimal KorDodNM(DateTime mesec, int kad_id)
        {
            decimal sm = 0;
            SqlConnection cn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            try
            {
                cn.Open();
                // For example, with mesec in month 3 and tekMesec in month 5, the loop queries
                // months 4 and 5.
                for (DateTime d = mesec.AddMonths(1); d <= Global.tekMesec; d = d.AddMonths(1))
                {
                    cmd.CommandText = String.Format("select double1 from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = {0} and rab_mesec = '{1}') and pero_id in (select pero_id from pera where pero_tip = 99) and int1 in  (select pero_kod from pera where pero_tip in (40, 41, 48)) and date1 = '{2}'", kad_id, d.ToString("MM-dd-yyyy"), mesec.ToString("MM-dd-yyyy"));

                    SqlDataReader read = cmd.ExecuteReader();
                    while (read.Read())
                        sm += Math.Round(decimal.Parse(read[0].ToString()), 2, MidpointRounding.AwayFromZero);

                    read.Close();
                }
            }
            catch (Exception exc)
            {
                // Any error discards the partial sum and returns 0 after the message.
                MessageBox.Show(exc.Message, "FrmNapDekl6::KorDodNM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            finally
            {
                cn.Close();
            }
            return sm;
        }
		#endregion

        #region INoiNapFunc Members

        /// <summary>
        /// Name of the comma-separated output, as required by INoiNapFunc.
        /// </summary>
        public string FileSpravka()
        {
            return sNapFile;
        }

        /// <summary>
        /// Name of the letter file, as required by INoiNapFunc.
        /// </summary>
        public string FileProtokol()
        {
            return sPrPismo;
        }

        /// <summary>
        /// Writes the letter from the sPrpTpl template, returning false only when the template is
        /// reported at its end right after opening. It reads minMes, maxMes and zapisiNap, so it
        /// must run after bOK_Click has built them.
        /// </summary>
        public bool PopalniPrPismo()
        {
            TplFile tf = new TplFile(sPrpTpl);
            if (tf.KraiNaFile)
            {
                MessageBox.Show("Файлът '" + sPrpTpl + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tf.Close();
                return false;
            }

            // Each party is loaded by the text shown in its combo box.
            Upylnomoshten prin = new Upylnomoshten();
            prin.getObj(cbPrin.Text);
            Upylnomoshtitel upal1 = new Upylnomoshtitel();
            upal1.getObj(cbUpal1.Text);
            Upylnomoshtitel upal2 = new Upylnomoshtitel();
            upal2.getObj(cbUpal2.Text);

            Encoding e;
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
            {
                e = Encoding.GetEncoding(1251);
            }
            else
            {
                e = Encoding.GetEncoding(866);
            }

            using (StreamWriter f = new StreamWriter(FileProtokol(), false, e))
            {
                string s;
                // Each format line is uppercased before use, so the template's fixed text is
                // uppercased as well as the values.
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, rab.companyName.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, rab.bulstat);
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal1.ime.ToUpper(), upal1.strana.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal1.nasm.ToUpper(), upal1.address.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal1.obshtina.ToUpper(), upal1.oblast.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal1.lkn, ObstiFunkcii.FormatData(upal1.lkIzdNa, "dd.MM.yyyy г."), upal1.lkIzdOt.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal1.egn);
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal2.ime.ToUpper(), upal2.strana.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal2.nasm.ToUpper(), upal2.address.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal2.obshtina.ToUpper(), upal2.oblast.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal2.lkn, ObstiFunkcii.FormatData(upal2.lkIzdNa, "dd.MM.yyyy г."), upal2.lkIzdOt);
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, upal2.egn);
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, prin.ime.ToUpper(), prin.strana.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, prin.nasm.ToUpper(), prin.address.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, prin.obshtina.ToUpper(), prin.oblast.ToUpper());
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, prin.lkn, ObstiFunkcii.FormatData(prin.lkIzdNa, "dd.MM.yyyy г."), prin.lkIzdOt);
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, prin.egn);
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, Global.rabMesec.Year);
                s = tf.SledvastFormat(f).ToUpper();
                // Prints the month numbers of the first and last sorted columns.
                f.WriteLine(s, minMes.Month, maxMes.Month);
                s = tf.SledvastFormat(f).ToUpper();
                f.WriteLine(s, "");
                s = tf.SledvastFormat(f).ToUpper();
                // Record count, Count / 4 rounded up; for example, 6 columns give 2.
                f.WriteLine(s, zapisiNap.Count / 4 + (zapisiNap.Count % 4 > 0 ? 1 : 0));
                f.WriteLine(tf.SledvastFormat().ToUpper());
                tf.Close();
                f.Close();
            }
            return true;
        }

        /// <summary>
        /// Copies the output file to a location the user picks. It returns false on cancel or
        /// error, and bOK_Click then keeps the dialog open.
        /// </summary>
        public bool ZapisNaDisketa()
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.RestoreDirectory = true;
            dlgSave.Title = "Изберете къде да бъде записан файла.";

            try
            {
                dlgSave.FileName = FileSpravka();
                if (dlgSave.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }

                // An existing file at the chosen path is overwritten.
                File.Copy(FileSpravka(), dlgSave.FileName, true);

                // Tells bOK_Click which file to open once saving succeeds.
                sPytPrp = FileProtokol();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        #endregion

		/// <summary>
		/// Writes d6spr.ref for the working month. The report lists stored data, then sums freshly
		/// calculated from the current inputs and their difference from the stored totals. For
		/// corrections to a month that is not Global.tekMesec, it adds the type 99 corrections made
		/// in later months. zapisi and tekZapisIx are restored before returning.
		/// </summary>
		private void bSpravka_Click(object sender, EventArgs e)
		{
			DateTime d = Global.rabMesec;

			using (StreamWriter sw = new StreamWriter("d6spr.ref", false, Encoding.GetEncoding(1251)))
			{
				sw.WriteLine("Справка данни за декларация №6");
				sw.WriteLine("==============================");
				sw.Write("Изпратени данни за месец ");
				sw.WriteLine(d.ToString("MMM, yyyy г."));

				// Columns: date, kind, correction mark, and eight amounts, each 12 characters wide
				// with 2 decimals.
				string podr = "{0}|{1,11}| {2} |{3,12:F2}|{4,12:F2}|{5,12:F2}|{6,12:F2}|{7,12:F2}|{8,12:F2}|{9,12:F2}|{10,12:F2}|";
				sw.WriteLine();

				for (int i = 0; i < 131; i++) sw.Write("_");
				sw.WriteLine();
				sw.WriteLine("   Дата   |Вид плащане|Код|     ДОО    |     УПФ    |    ДЗПО    |    ДЗПО    |     ЗО     |    ГВРС    | ДОД чл. 42 | ДОД чл. 42 |");
				sw.WriteLine("изпл./нач.|           |кор|            |            |    УНПФ    |    ППФ     |            |            |    ал. 5   |    ал. 6   |");
				for (int i = 0; i < 131; i++) sw.Write("-");
				sw.WriteLine();

				decimal sumobsdoo = 0, sumobsupf = 0, sumobsdzpo = 0, sumobsppf = 0, sumobszo = 0, sumobsgv = 0, sumobsdod = 0, sumobsdod2 = 0;
				string s = "";
				List<D6Danni> d6 = D6Danni.DanniZaMesec(d);
				foreach (D6Danni d6d in d6)
				{
					// Rows are shown only when their mesec equals Global.rabMesec exactly.
					if (d6d.mesec != d)
						continue;

					// When the selection is not Хонорари, kinds whose enum value does not exceed
					// the selection are listed; when Хонорари is selected, only Хонорари rows are
					// listed. This relies on the combo order matching D6VidPlastane.
					if (!((int)d6d.vidPlastane <= cbVidDanni.SelectedIndex && cbVidDanni.SelectedIndex != (int)D6VidPlastane.Хонорари ||
						d6d.vidPlastane == D6VidPlastane.Хонорари && cbVidDanni.SelectedIndex == (int)D6VidPlastane.Хонорари))
					{
						continue;
					}

					s = d6d.vidPlastane.ToString();
					sumobsdoo += d6d.obstoDoo;
					sumobsupf += d6d.obstoUpf;
					sumobsdzpo += d6d.obstoDzpo;
					sumobsppf += d6d.obstoPpf;
					sumobszo += d6d.obstoZo;
					sumobsgv += d6d.obstoGV;
					sumobsdod += d6d.obstoDod;
					sumobsdod2 += d6d.obstoDod2;

					sw.WriteLine(podr, d6d.dataPlastane.ToString("dd.MM.yyyy"), s, d6d.korekcii ? "K" : "0",
						d6d.obstoDoo, d6d.obstoUpf, d6d.obstoDzpo, d6d.obstoPpf, d6d.obstoZo, d6d.obstoGV, d6d.obstoDod, d6d.obstoDod2);
				}

				for (int i = 0; i < 131; i++) sw.Write("-");
				sw.WriteLine();
				podr = "{0,26}|{1, 12:F}|{2,12:F2}|{3,12:F2}|{4,12:F2}|{5,12:F2}|{6,12:F2}|{7,12:F2}|{8,12:F2}|";
				sw.WriteLine(podr, "ОБЩО:", sumobsdoo, sumobsupf, sumobsdzpo, sumobsppf, sumobszo, sumobsgv, sumobsdod, sumobsdod2);
				sw.WriteLine(2);

				// The list is emptied so that bDobavi_Click calculates one fresh entry from the
				// current inputs; its previous content is restored on every exit.
				List<D6Danni> zSave = new List<D6Danni>();
				zSave.AddRange(zapisi);

				int tz_ix = tekZapisIx;
				zapisi.Clear();
				bDobavi_Click(bDobavi, new EventArgs());
				// If nothing could be calculated, the method returns inside the using block. The
				// report file is closed, but it is not shown.
				if (zapisi.Count == 0)
				{
					zapisi.AddRange(zSave);
					tekZapisIx = tz_ix;
					return;
				}

				sw.WriteLine("Суми към момента");
				sw.WriteLine("================");
				for (int i = 0; i < 131; i++) sw.Write("_");
				sw.WriteLine();
				sw.WriteLine("                          |     ДОО    |     УПФ    |    ДЗПО    |    ДЗПО    |     ЗО     |    ГВРС    | ДОД чл. 42 | ДОД чл. 42 |");
				sw.WriteLine("                          |            |            |    УНПФ    |    ППФ     |            |            |            |    ал. 5   |");
				for (int i = 0; i < 131; i++) sw.Write("-");
				sw.WriteLine();

				// Each total becomes the fresh sum minus the stored sum listed above; for example,
				// 300 now against 250 stored gives 50.
				sumobsdoo = zapisi[tekZapisIx].obstoDoo - sumobsdoo;
				sumobsupf = zapisi[tekZapisIx].obstoUpf - sumobsupf;
				sumobsdzpo = zapisi[tekZapisIx].obstoDzpo - sumobsdzpo;
				sumobsppf = zapisi[tekZapisIx].obstoPpf - sumobsppf;
				sumobszo = zapisi[tekZapisIx].obstoZo - sumobszo;
				sumobsgv = zapisi[tekZapisIx].obstoGV - sumobsgv;
				sumobsdod = zapisi[tekZapisIx].obstoDod - sumobsdod;
				sumobsdod2 = zapisi[tekZapisIx].obstoDod2 - sumobsdod2;
				sw.WriteLine(podr, "", zapisi[tekZapisIx].obstoDoo, zapisi[tekZapisIx].obstoUpf, zapisi[tekZapisIx].obstoDzpo, zapisi[tekZapisIx].obstoPpf, zapisi[tekZapisIx].obstoZo, zapisi[tekZapisIx].obstoGV, zapisi[tekZapisIx].obstoDod, zapisi[tekZapisIx].obstoDod2);
				sw.WriteLine("\r\n");

				if (!ckbKorekcii.Checked)
				{
					sw.WriteLine("Суми за справката");
					sw.WriteLine("================");
				}
				else
				{
					sw.WriteLine("Суми на корекциите спрямо изпратени данни");
					sw.WriteLine("=========================================");
				}
				for (int i = 0; i < 131; i++) sw.Write("_");
				sw.WriteLine();
				sw.WriteLine("                          |     ДОО    |     УПФ    |    ДЗПО    |    ДЗПО    |     ЗО     |    ГВРС    | ДОД чл. 42 | ДОД чл. 42 |");
				sw.WriteLine("                          |            |            |    УНПФ    |    ППФ     |            |            |            |    ал. 5   |");
				for (int i = 0; i < 131; i++) sw.Write("-");
				sw.WriteLine();
				sw.WriteLine(podr, "", sumobsdoo, sumobsupf, sumobsdzpo, sumobsppf, sumobszo, sumobsgv, sumobsdod, sumobsdod2);
				sw.WriteLine("\r\n");

				decimal itogoDzpo, itogoPpf, itogoZo, itogoDod, itogoGv, itogoDoo, itogoUpf, itogoDod2;
				itogoDzpo = itogoPpf = itogoZo = itogoDod = itogoGv = itogoDoo = itogoUpf = itogoDod2 = 0;
				// The later-month corrections section appears only for corrections to a month
				// other than Global.tekMesec.
				if (ckbKorekcii.Checked && d != Global.tekMesec)
				{
					sw.WriteLine("Суми на корекциите от пера тип 99 в следващи месеци");
					sw.WriteLine();
					sw.WriteLine("===================================================");
					sw.WriteLine();

					for (int i = 0; i < 131; i++) sw.Write("_");
					sw.WriteLine();
					sw.WriteLine("                          |     ДОО    |     УПФ    |    ДЗПО    |    ДЗПО    |     ЗО     |    ГВРС    | ДОД чл. 42 | ДОД чл. 42 |");
					sw.WriteLine("                          |            |            |    УНПФ    |    ППФ     |            |            |            |    ал. 5   |");
					for (int i = 0; i < 131; i++) sw.Write("-");
					sw.WriteLine();

					DateTime dt = d.AddMonths(1);
					SqlConnection cn = new SqlConnection(Global.strPredprConn);
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = cn;

					// The staff list is taken for the working month, from whichever unit input is
					// active.
					KadriPoRedCollection ekip = new KadriPoRedCollection(rbZveno.Checked ? eZveno.Text : cbZveno.Text, d, true, 0);
					string kad_id = "";
					for (int i = 0; i < ekip.Count; i++)
					{
						kad_id += ekip[i].kadID + ",";
					}
					// The selected unit must have people; an empty list leaves nothing to remove
					// here and throws.
					kad_id = kad_id.Remove(kad_id.Length - 1);

					// Placeholder 0 is the kad_id list, 1 the later month, 2 the working month the
					// corrections refer to, and 3 a list of Sumator codes whose items are summed.
					s = "select sum(double1) from schet_pera where schet_id in (select schet_id from schetovodna where kad_id in ({0}) and rab_mesec = '{1}') and int2 = 0 and date1 = '{2}' and int1 in (select pero_kod from pera where pero_id in (select pero_id from sum_pera where sum_id in (select sum_id from sumatori where sum_rab_mesec = '{1}' and sum_kod in ({3}) )))";
					try
					{
						cn.Open();

						for (; dt <= Global.tekMesec; dt = dt.AddMonths(1))
						{
							// All totals are reset for each month. The two ДОД columns are never
							// queried, so they always print 0.
							sumobsdod2 = sumobsdod = sumobsgv = sumobszo = sumobsppf = sumobsdzpo = sumobsupf = sumobsdoo = 0;
							string sumKodove = "";

							sumKodove = (-103).ToString() + "," + (-500).ToString() + "," + (-104).ToString() + "," + (-502).ToString() + "," + (-108).ToString() + "," + (-512).ToString() + "," + (-507).ToString();
							cmd.CommandText = string.Format(s, kad_id, dt.ToString("MM-dd-yyyy"), d.ToString("MM-dd-yyyy"), sumKodove);
							object rez = cmd.ExecuteScalar();
							// A null or empty result, such as SUM over no rows, is read as 0.
							if (rez == null || rez.ToString() == "") sumobsdoo = 0;
							else sumobsdoo = decimal.Parse(rez.ToString());

							sumKodove = (-501).ToString();
							cmd.CommandText = string.Format(s, kad_id, dt.ToString("MM-dd-yyyy"), d.ToString("MM-dd-yyyy"), sumKodove);
							rez = cmd.ExecuteScalar();
							if (rez == null || rez.ToString() == "") sumobsupf = 0;
							else sumobsupf = decimal.Parse(rez.ToString());

							sumKodove = (-106).ToString() + "," + (-107).ToString() + "," + (-504).ToString() + "," + (-505).ToString();
							cmd.CommandText = string.Format(s, kad_id, dt.ToString("MM-dd-yyyy"), d.ToString("MM-dd-yyyy"), sumKodove);
							rez = cmd.ExecuteScalar();
							if (rez == null || rez.ToString() == "") sumobsdzpo = 0;
							else sumobsdzpo = decimal.Parse(rez.ToString());

							sumKodove = (-503).ToString();
							cmd.CommandText = string.Format(s, kad_id, dt.ToString("MM-dd-yyyy"), d.ToString("MM-dd-yyyy"), sumKodove);
							rez = cmd.ExecuteScalar();
							if (rez == null || rez.ToString() == "") sumobsppf = 0;
							else sumobsppf = decimal.Parse(rez.ToString());

							sumKodove = (-105).ToString() + "," + Konstanti.OsZOSumator.ToString() + "," + (-511).ToString() + "," + (-509).ToString() + "," + (-510).ToString();
							cmd.CommandText = string.Format(s, kad_id, dt.ToString("MM-dd-yyyy"), d.ToString("MM-dd-yyyy"), sumKodove);
							rez = cmd.ExecuteScalar();
							if (rez == null || rez.ToString() == "") sumobszo = 0;
							else sumobszo = decimal.Parse(rez.ToString());

							// Type 47 items are summed separately and added to the zo total of the
							// code query above.
							cmd.CommandText = string.Format("select sum(double1) from schet_pera where schet_id in (select schet_id from schetovodna where kad_id in ({0}) and rab_mesec = '{1}') and int2 = 0 and date1 = '{2}' and int1 in (select pero_kod from pera where pero_tip = 47)", kad_id, dt.ToString("MM-dd-yyyy"), d.ToString("MM-dd-yyyy"));
							rez = cmd.ExecuteScalar();
							if (rez == null || rez.ToString() == "") sumobszo += 0;
							else sumobszo += decimal.Parse(rez.ToString());

							sumKodove = (-513).ToString();
							cmd.CommandText = string.Format(s, kad_id, dt.ToString("MM-dd-yyyy"), d.ToString("MM-dd-yyyy"), sumKodove);
							rez = cmd.ExecuteScalar();
							if (rez == null || rez.ToString() == "") sumobsgv = 0;
							else sumobsgv = decimal.Parse(rez.ToString());

							sw.WriteLine(podr, dt.ToString("MM-yyyy"), sumobsdoo, sumobsupf, sumobsdzpo, sumobsppf, sumobszo, sumobsgv, sumobsdod, sumobsdod2);
							sw.WriteLine();

							itogoDoo += sumobsdoo; itogoUpf += sumobsupf; itogoDzpo += sumobsdzpo; itogoPpf += sumobsppf; itogoZo += sumobszo; itogoGv += sumobsgv; itogoDod += sumobsdod; itogoDod2 += sumobsdod2;
						}
					}
					catch (Exception exc)
					{
						// On a database error, the list, the index and both labels are restored
						// before returning; the report is not shown.
						MessageBox.Show(this, exc.Message, "FrmNapDekl6::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Error);
						zapisi.Clear();
						zapisi.AddRange(zSave);
						tekZapisIx = tz_ix;
						lKoloni.Text = zapisi.Count.ToString();
						lZapisi.Text = (zapisi.Count / 4 + (zapisi.Count % 4 > 0 ? 1 : 0)).ToString();
						return;
					}
					finally
					{
						cn.Close();
					}

					for (int i = 0; i < 131; i++) sw.Write("-");
					sw.WriteLine();
					sw.WriteLine(podr, "ОБЩО:", itogoDoo, itogoUpf, itogoDzpo, itogoPpf, itogoZo, itogoGv, itogoDod, itogoDod2);
				}
				sw.Close();

				// The report's trial entry is discarded and the saved entries return, so the
				// report leaves the form's data as it was.
				zapisi.Clear();
				zapisi.AddRange(zSave);
				tekZapisIx = tz_ix;

				lKoloni.Text = zapisi.Count.ToString();
                lZapisi.Text = (zapisi.Count / 4 + (zapisi.Count % 4 > 0 ? 1 : 0)).ToString();
			}

			Zaplati.Pechat.FrmDocument fd = new Zaplati.Pechat.FrmDocument("d6spr.ref", Encoding.GetEncoding(1251));
			fd.MdiParent = Owner;
			fd.Text = sNapRef;
			fd.Show();
		}

		/// <summary>
		/// Opens topic 303 of the help file named in hlpD6, the same topic set as the form's help
		/// keyword.
		/// </summary>
		private void bHelp_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, hlpD6.HelpNamespace, HelpNavigator.TopicId, "303");
		}
    }
}
