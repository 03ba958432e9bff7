/*
 * A Windows Forms dialog for keeping templates for the working month (Global.rabMesec). In it the
 * user can create, rename, delete, copy and paste templates, and edit each template's list of
 * items (Pero), split into accruals and deductions, along with its insured types (Vid_osiguren)
 * and a birth-year filter. Load fills the pick lists and the template list. Choosing a template
 * makes it tekShablon, and the other edit handlers work on that object in memory. Pending edits
 * are flagged by a trailing '~' on the caption and are written only through ObnoviDB in
 * bZapziPera_Click. Creating, deleting and renaming a template go to the database at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
	/// <summary>
	/// Only the template list's selection handler assigns tekShablon. Every item, insured-type and
	/// filter handler returns early or works on whatever object it currently holds, so a template
	/// must be selected before any of them has an effect.
	/// </summary>
	public class FrmShablonVO : System.Windows.Forms.Form
	{
        /// <summary>
        /// Owns the two context menus created in InitializeComponent, so disposing it in Dispose
        /// releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        public FrmShablonVO(bool schet)
        {
            InitializeComponent();

            eRedakIme.Parent = lstShabloni;        // за да може да се показва рамката на контрола
            // With the OK button shown, the dialog returns the selected template through
            // izbranShablon.
            bOK.Visible = schet;
        }

        /// <summary>
        /// This is the very object held in lstShabloni, cast from SelectedItem, so changes made
        /// through it also change the list entry. It is null while nothing is selected.
        /// </summary>
        Shablon_VO tekShablon;
        public Shablon_VO izbranShablon { get { return tekShablon; } }
        /// <summary>
        /// Set only around the item swap in eRedakIme_Leave and reset on Load, so that the
        /// template-list selection handler can tell a rename redraw from a real user selection.
        /// </summary>
        bool bInit;
        
        #region Windows Form Designer generated code
        private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.Button bZapaziShablon;
		private System.Windows.Forms.ContextMenuStrip popMenuShab;
        private System.Windows.Forms.ToolStripMenuItem menuIztriiShab;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuKopiraiShab;
        private System.Windows.Forms.ToolStripMenuItem menuVmakniShab;
        private System.Windows.Forms.ListBox lstShabloni;
        private System.Windows.Forms.TextBox eIme;
        private System.Windows.Forms.Label lShablonIme;
        private System.Windows.Forms.ComboBox cbUdr;
        private System.Windows.Forms.ComboBox cbNach;
        private System.Windows.Forms.ListBox lstPera;
        private System.Windows.Forms.Button bIztriiShablon;
        private System.Windows.Forms.Button bZapziPera;
        private System.Windows.Forms.ContextMenuStrip popMenuPera;
        private System.Windows.Forms.ToolStripMenuItem menuIztriiPero;
        private System.Windows.Forms.ListBox lstVO;
        private System.Windows.Forms.ComboBox cbVO;
        private System.Windows.Forms.ComboBox cbRodeni;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.TextBox eRedakIme;
        private System.Windows.Forms.Button bHelp;
        private System.Windows.Forms.HelpProvider hlpShablonVO;
        private System.Windows.Forms.ToolStripMenuItem menuRedakShab;
        private System.Windows.Forms.Button bImportSl;

				protected override void Dispose(bool disposing) {
      if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
      }
      base.Dispose(disposing);
    }
		
		/// <summary>
		/// Builds a left panel for the template list, name box and create/delete buttons, and a
		/// right panel for the accrual and deduction pickers, the item list, the birth filter and
		/// the insured types. The rename menu entry shares the double-click handler, and the delete
		/// menu entry shares the delete button's handler. lstShabloni, cbNach and cbUdr are sorted,
		/// so the position of a template changes with its name.
		/// </summary>
		private void InitializeComponent() {
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Panel panel2;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label5;

            this.components = new System.ComponentModel.Container();
            this.eRedakIme = new System.Windows.Forms.TextBox();
            this.eIme = new System.Windows.Forms.TextBox();
            this.bIztriiShablon = new System.Windows.Forms.Button();
            this.bZapaziShablon = new System.Windows.Forms.Button();
            this.lstShabloni = new System.Windows.Forms.ListBox();
            this.popMenuShab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuRedakShab = new System.Windows.Forms.ToolStripMenuItem();
            this.menuIztriiShab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuKopiraiShab = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVmakniShab = new System.Windows.Forms.ToolStripMenuItem();
            this.cbRodeni = new System.Windows.Forms.ComboBox();
            this.lstVO = new System.Windows.Forms.ListBox();
            this.cbVO = new System.Windows.Forms.ComboBox();
            this.bZapziPera = new System.Windows.Forms.Button();
            this.cbUdr = new System.Windows.Forms.ComboBox();
            this.cbNach = new System.Windows.Forms.ComboBox();
            this.lstPera = new System.Windows.Forms.ListBox();
            this.popMenuPera = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuIztriiPero = new System.Windows.Forms.ToolStripMenuItem();
            this.bZatvori = new System.Windows.Forms.Button();
            this.lShablonIme = new System.Windows.Forms.Label();
            this.bOK = new System.Windows.Forms.Button();
            this.bHelp = new System.Windows.Forms.Button();
            this.hlpShablonVO = new System.Windows.Forms.HelpProvider();
            this.bImportSl = new System.Windows.Forms.Button();
            panel1 = new System.Windows.Forms.Panel();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            label7 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            this.popMenuShab.SuspendLayout();
            panel2.SuspendLayout();
            this.popMenuPera.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.eRedakIme);
            panel1.Controls.Add(this.eIme);
            panel1.Controls.Add(this.bIztriiShablon);
            panel1.Controls.Add(this.bZapaziShablon);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(this.lstShabloni);
            panel1.Location = new System.Drawing.Point(12, 25);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(166, 271);
            panel1.TabIndex = 0;
            // 
            // eRedakIme
            // 
            this.eRedakIme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.eRedakIme.Location = new System.Drawing.Point(3, 59);
            this.eRedakIme.Name = "eRedakIme";
            this.eRedakIme.Size = new System.Drawing.Size(156, 20);
            this.eRedakIme.TabIndex = 7;
            this.eRedakIme.Visible = false;
            this.eRedakIme.Leave += new System.EventHandler(this.eRedakIme_Leave);
            this.eRedakIme.KeyUp += new System.Windows.Forms.KeyEventHandler(this.eRedakIme_KeyUp);
            // 
            // eIme
            // 
            this.eIme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.eIme.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.eIme.Location = new System.Drawing.Point(3, 32);
            this.eIme.MaxLength = 20;
            this.eIme.Name = "eIme";
            this.eIme.Size = new System.Drawing.Size(156, 21);
            this.eIme.TabIndex = 2;
            this.eIme.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.eIme_KeyPress);
            // 
            // bIztriiShablon
            // 
            this.bIztriiShablon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztriiShablon.Location = new System.Drawing.Point(3, 236);
            this.bIztriiShablon.Name = "bIztriiShablon";
            this.bIztriiShablon.Size = new System.Drawing.Size(75, 23);
            this.bIztriiShablon.TabIndex = 4;
            this.bIztriiShablon.Text = "Изтрий";
            this.bIztriiShablon.UseVisualStyleBackColor = true;
            this.bIztriiShablon.Click += new System.EventHandler(this.bIztriiShablon_Click);
            // 
            // bZapaziShablon
            // 
            this.bZapaziShablon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapaziShablon.Location = new System.Drawing.Point(84, 236);
            this.bZapaziShablon.Name = "bZapaziShablon";
            this.bZapaziShablon.Size = new System.Drawing.Size(75, 23);
            this.bZapaziShablon.TabIndex = 5;
            this.bZapaziShablon.Text = "Запази";
            this.bZapaziShablon.UseVisualStyleBackColor = true;
            this.bZapaziShablon.Click += new System.EventHandler(this.bZapaziShablon_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 16);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(86, 13);
            label3.TabIndex = 6;
            label3.Text = "Наименование:";
            // 
            // lstShabloni
            // 
            this.lstShabloni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lstShabloni.ContextMenuStrip = this.popMenuShab;
            this.lstShabloni.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lstShabloni.FormattingEnabled = true;
            this.lstShabloni.ItemHeight = 15;
            this.lstShabloni.Location = new System.Drawing.Point(3, 59);
            this.lstShabloni.Name = "lstShabloni";
            this.lstShabloni.Size = new System.Drawing.Size(156, 169);
            this.lstShabloni.Sorted = true;
            this.lstShabloni.TabIndex = 0;
            this.lstShabloni.SelectedIndexChanged += new System.EventHandler(this.lstShabloni_SelectedIndexChanged);
            this.lstShabloni.DoubleClick += new System.EventHandler(this.lstShabloni_DoubleClick);
            this.lstShabloni.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstShabloni_KeyUp);
            // 
            // popMenuShab
            // 
            this.popMenuShab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuRedakShab,
            this.menuIztriiShab,
            this.toolStripSeparator1,
            this.menuKopiraiShab,
            this.menuVmakniShab});
            this.popMenuShab.Name = "popMenu";
            this.popMenuShab.Size = new System.Drawing.Size(163, 98);
            this.popMenuShab.Opening += new System.ComponentModel.CancelEventHandler(this.popMenuShab_Opening);
            // 
            // menuRedakShab
            // 
            this.menuRedakShab.Name = "menuRedakShab";
            this.menuRedakShab.Size = new System.Drawing.Size(162, 22);
            this.menuRedakShab.Text = "Редактирай име";
            this.menuRedakShab.Click += new System.EventHandler(this.lstShabloni_DoubleClick);
            // 
            // menuIztriiShab
            // 
            this.menuIztriiShab.Name = "menuIztriiShab";
            this.menuIztriiShab.Size = new System.Drawing.Size(162, 22);
            this.menuIztriiShab.Text = "Изтрий";
            this.menuIztriiShab.Click += new System.EventHandler(this.bIztriiShablon_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(159, 6);
            // 
            // menuKopiraiShab
            // 
            this.menuKopiraiShab.Name = "menuKopiraiShab";
            this.menuKopiraiShab.Size = new System.Drawing.Size(162, 22);
            this.menuKopiraiShab.Text = "Копирай";
            this.menuKopiraiShab.Click += new System.EventHandler(this.menuKopiraiShab_Click);
            // 
            // menuVmakniShab
            // 
            this.menuVmakniShab.Name = "menuVmakniShab";
            this.menuVmakniShab.Size = new System.Drawing.Size(162, 22);
            this.menuVmakniShab.Text = "Вмъкни";
            this.menuVmakniShab.Click += new System.EventHandler(this.menuVmakniShab_Click);
            // 
            // label7
            // 
            label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(357, 6);
            label7.Margin = new System.Windows.Forms.Padding(0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(47, 13);
            label7.TabIndex = 11;
            label7.Text = "Родени:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(52, 13);
            label2.TabIndex = 6;
            label2.Text = "Шаблони";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(189, 9);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(96, 13);
            label4.TabIndex = 7;
            label4.Text = "Данни за шаблон";
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.bImportSl);
            panel2.Controls.Add(this.cbRodeni);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(this.lstVO);
            panel2.Controls.Add(this.cbVO);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(this.bZapziPera);
            panel2.Controls.Add(label5);
            panel2.Controls.Add(this.cbUdr);
            panel2.Controls.Add(this.cbNach);
            panel2.Controls.Add(this.lstPera);
            panel2.Location = new System.Drawing.Point(184, 25);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(484, 271);
            panel2.TabIndex = 1;
            // 
            // cbRodeni
            // 
            this.cbRodeni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRodeni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRodeni.FormattingEnabled = true;
            this.cbRodeni.Items.AddRange(new object[] {
            "Преди 1960",
            "След   1959",
            "Безусловно"});
            this.cbRodeni.Location = new System.Drawing.Point(402, 3);
            this.cbRodeni.Name = "cbRodeni";
            this.cbRodeni.Size = new System.Drawing.Size(75, 21);
            this.cbRodeni.TabIndex = 4;
            this.cbRodeni.SelectedIndexChanged += new System.EventHandler(this.cbRodeni_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(357, 35);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(25, 13);
            label1.TabIndex = 7;
            label1.Text = "СО:";
            // 
            // lstVO
            // 
            this.lstVO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lstVO.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lstVO.FormattingEnabled = true;
            this.lstVO.ItemHeight = 15;
            this.lstVO.Location = new System.Drawing.Point(360, 59);
            this.lstVO.Name = "lstVO";
            this.lstVO.Size = new System.Drawing.Size(117, 169);
            this.lstVO.TabIndex = 6;
            this.lstVO.DoubleClick += new System.EventHandler(this.lstVO_DoubleClick);
            this.lstVO.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstVO_KeyUp);
            // 
            // cbVO
            // 
            this.cbVO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbVO.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbVO.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbVO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVO.FormattingEnabled = true;
            this.cbVO.Location = new System.Drawing.Point(402, 32);
            this.cbVO.Name = "cbVO";
            this.cbVO.Size = new System.Drawing.Size(75, 21);
            this.cbVO.TabIndex = 5;
            this.cbVO.SelectedIndexChanged += new System.EventHandler(this.cbVO_SelectedIndexChanged);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(3, 35);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(57, 13);
            label6.TabIndex = 4;
            label6.Text = "Удръжки:";
            // 
            // bZapziPera
            // 
            this.bZapziPera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapziPera.Location = new System.Drawing.Point(402, 236);
            this.bZapziPera.Name = "bZapziPera";
            this.bZapziPera.Size = new System.Drawing.Size(75, 23);
            this.bZapziPera.TabIndex = 7;
            this.bZapziPera.Text = "Запази";
            this.bZapziPera.UseVisualStyleBackColor = true;
            this.bZapziPera.Click += new System.EventHandler(this.bZapziPera_Click);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(3, 6);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(71, 13);
            label5.TabIndex = 3;
            label5.Text = "Начисления:";
            // 
            // cbUdr
            // 
            this.cbUdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbUdr.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbUdr.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbUdr.FormattingEnabled = true;
            this.cbUdr.Location = new System.Drawing.Point(77, 32);
            this.cbUdr.Name = "cbUdr";
            this.cbUdr.Size = new System.Drawing.Size(274, 21);
            this.cbUdr.Sorted = true;
            this.cbUdr.TabIndex = 2;
            this.cbUdr.SelectedIndexChanged += new System.EventHandler(this.cbUdr_SelectedIndexChanged);
            // 
            // cbNach
            // 
            this.cbNach.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbNach.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbNach.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbNach.FormattingEnabled = true;
            this.cbNach.Location = new System.Drawing.Point(77, 3);
            this.cbNach.Name = "cbNach";
            this.cbNach.Size = new System.Drawing.Size(274, 21);
            this.cbNach.Sorted = true;
            this.cbNach.TabIndex = 1;
            this.cbNach.SelectedIndexChanged += new System.EventHandler(this.cbNach_SelectedIndexChanged);
            // 
            // lstPera
            // 
            this.lstPera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lstPera.ContextMenuStrip = this.popMenuPera;
            this.lstPera.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lstPera.FormattingEnabled = true;
            this.lstPera.ItemHeight = 15;
            this.lstPera.Location = new System.Drawing.Point(3, 59);
            this.lstPera.Name = "lstPera";
            this.lstPera.Size = new System.Drawing.Size(351, 169);
            this.lstPera.TabIndex = 3;
            this.lstPera.DoubleClick += new System.EventHandler(this.lstPera_DoubleClick);
            this.lstPera.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstPera_KeyUp);
            // 
            // popMenuPera
            // 
            this.popMenuPera.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIztriiPero});
            this.popMenuPera.Name = "popMenuPera";
            this.popMenuPera.Size = new System.Drawing.Size(115, 26);
            // 
            // menuIztriiPero
            // 
            this.menuIztriiPero.Name = "menuIztriiPero";
            this.menuIztriiPero.Size = new System.Drawing.Size(114, 22);
            this.menuIztriiPero.Text = "Изтрий";
            this.menuIztriiPero.Click += new System.EventHandler(this.bIztriiPero_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(588, 302);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 3;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // lShablonIme
            // 
            this.lShablonIme.AutoSize = true;
            this.lShablonIme.Location = new System.Drawing.Point(291, 9);
            this.lShablonIme.Name = "lShablonIme";
            this.lShablonIme.Size = new System.Drawing.Size(0, 13);
            this.lShablonIme.TabIndex = 9;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(507, 302);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 10;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 302);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 8;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // hlpShablonVO
            // 
            this.hlpShablonVO.HelpNamespace = "Zaplati.chm";
            // 
            // bImportSl
            // 
            this.bImportSl.Location = new System.Drawing.Point(3, 236);
            this.bImportSl.Name = "bImportSl";
            this.bImportSl.Size = new System.Drawing.Size(79, 23);
            this.bImportSl.TabIndex = 12;
            this.bImportSl.Text = "От служител";
            this.bImportSl.UseVisualStyleBackColor = true;
            this.bImportSl.Click += new System.EventHandler(this.bImportSl_Click);
            // 
            // FrmShablonVO
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(680, 337);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel1);
            this.Controls.Add(label2);
            this.Controls.Add(panel2);
            this.Controls.Add(label4);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.lShablonIme);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpShablonVO.SetHelpKeyword(this, "808");
            this.hlpShablonVO.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmShablonVO";
            this.hlpShablonVO.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Шаблони - счетоводна";
            this.Load += new System.EventHandler(this.FrmShablonVO_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.popMenuShab.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.popMenuPera.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Fills every pick list from scratch. Paste runs this method again, so the combos are
		/// cleared first to avoid entering their items twice.
		/// </summary>
		private void FrmShablonVO_Load(object sender, System.EventArgs e)
		{
            bInit = false;

            cbNach.Items.Clear();
            cbUdr.Items.Clear();
            PeroCollection pera = new PeroCollection(TipPeroCollection.vsichki);
            //Само тези перата които могат да са в шаблон
            pera.IztriiPoTipPero(ZPGlobal.Konstanti.tipoveOtsastviq);
            pera.IztriiPoTipPero(TIP_PERO.t96_OsD_TYPE, TIP_PERO.t40_DOD_TYPE,
                TIP_PERO.t41_DODI_TYPE, TIP_PERO.t48_ADOD_TYPE, 
                TIP_PERO.t98_CORRECT_TYPE, TIP_PERO.t99_CORDOP_TYPE);
            // Both combos are filled from the same filtered collection. One call takes its
            // accruals and the other its deductions, so the exclusions above apply to both.
            pera.PopalniSpisakNach(cbNach.Items); pera.PopalniSpisakUdr(cbUdr.Items);

            Shablon_VO.PopalniSpisak(lstShabloni.Items, Global.rabMesec);

            cbVO.Items.Clear();
            // voc serves only to fill cbVO. Each template keeps its own VOCollection in
            // tekShablon.vo.
            VOCollection voc = new VOCollection(true);
            voc.PopylniListControl(cbVO.Items);
        }

        private void eIme_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')          // enter
            {
                bZapaziShablon_Click(sender, e);
            }
        }

        /// <summary>
        /// Creates a template holding only a name: no insured types, no items, an unconditional
        /// birth filter and the current month. bZapziPera_Click will refuse to save it until at
        /// least one item and one insured type are added.
        /// </summary>
        private void bZapaziShablon_Click(object sender, System.EventArgs e)
        {
            if (eIme.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели име за шаблона!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eIme.Focus();
                return;
            }

            // FindString matches by prefix, case-insensitively. Any existing name that begins with
            // the typed text is reported as a duplicate.
            int idx = lstShabloni.FindString(eIme.Text);
            if (idx < 0)
            {
                Shablon_VO shablon = new Shablon_VO(eIme.Text, FilterRodeni.bezuslovno, new VOCollection(false), new PeroCollection(), Global.rabMesec);
                // The template is written to the database before it is listed. If DobaviDB fails,
                // nothing is added.
                if (shablon.DobaviDB(null))
                    lstShabloni.Items.Add(shablon);
            }
            else
                MessageBox.Show(this, "Вече съществува шаблон с това име!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// The unsaved-changes prompt must run before tekShablon is reassigned, because both saving
        /// and reverting act on the template being left, not on the newly selected one.
        /// </summary>
        private void lstShabloni_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (bInit) return;
            if (Text[Text.Length - 1] == '~')
            {
                DialogResult dr = MessageBox.Show(this, "Не сте запазили промените в шаблон " + lShablonIme.Text + "!\nИскате ли да ги запазите сега?",
                    Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                    bZapziPera_Click(sender, e);
                else
                    lstShabloni.Items[lstShabloni.Items.IndexOf(tekShablon)] = new Shablon_VO(tekShablon.sh_id);
            }

            if (lstShabloni.SelectedIndex == -1)
            {
                lstPera.Items.Clear(); lstVO.Items.Clear();
                cbNach.SelectedIndex = -1; cbUdr.SelectedIndex = -1; cbVO.SelectedIndex = -1; cbRodeni.SelectedIndex = -1;
                eIme.Text = "";

                tekShablon = null;
            }
            else
            {
                lstPera.Items.Clear(); lstVO.Items.Clear();
                tekShablon = (Shablon_VO)lstShabloni.SelectedItem;
                tekShablon.vo.PopylniListControl(lstVO.Items);
                // '\x27' is the apostrophe character, so a template named X is shown as 'X'.
                lShablonIme.Text = '\x27' + tekShablon.shablon + '\x27';
                // A value of -1 means no deductions header has been added yet. While it stays -1,
                // accruals are simply appended.
                int insIdx = -1;

                // Builds the list as "Начисления:" header, accruals, then "Удръжки:" header and
                // deductions, whatever order pera holds. insIdx tracks the deductions header, so
                // accruals found after it are inserted just before it. Example: deduction U1, then
                // accrual N1 gives [Удръжки:, U1] with insIdx 0. Inserting the accrual header
                // moves insIdx to 1, and N1 goes in at 1 to give [Начисления:, N1, Удръжки:, U1],
                // with insIdx 2 still on the header.
                for (int i = 0; i < tekShablon.pera.Count; i++)
                {
                    if (tekShablon.pera[i].nachislenie)
                    {
                        if (lstPera.Items.Count == 0 || lstPera.Items[0].ToString() != "Начисления:")
                        {   lstPera.Items.Insert(0, "Начисления:"); if (insIdx >= 0) insIdx++;   }
                        if (insIdx >= 0)
                        {   lstPera.Items.Insert(insIdx, new SchetPero(tekShablon.pera[i], tekShablon.pera[i].pokajiDanni(), "", false)); insIdx++;   }
                        else tekShablon.pera[i].DobaviVSpisak(lstPera.Items, false);
                    }
                    else
                    {
                        // Items.Add returns the new row's index, so insIdx points at the
                        // deductions header from here on.
                        if (insIdx == -1) insIdx = lstPera.Items.Add("Удръжки:");
                        tekShablon.pera[i].DobaviVSpisak(lstPera.Items, false);
                    }
                }

                // The cast ties the cbRodeni item order to the FilterRodeni values. Reordering
                // either one breaks this line and the cast in cbRodeni_SelectedIndexChanged.
                cbRodeni.SelectedIndex = (int)tekShablon.rodeni;
                eIme.Text = tekShablon.shablon;
            }

            // This must stay last. The cbRodeni assignment above raises
            // cbRodeni_SelectedIndexChanged, which sets the '~' flag, and this call clears it
            // again so that merely viewing a template counts as no change.
            Promqna(false);
        }

        /// <summary>
        /// tekShablon is the selected item, so the database delete and the row removal act on the
        /// same template.
        /// </summary>
        private void bIztriiShablon_Click(object sender, System.EventArgs e)
        {
            if (lstShabloni.SelectedIndex == -1)
                return;
            if (MessageBox.Show(this, "Сигурни ли сте, че искате да изтриете шаблон '" + lstShabloni.SelectedItem.ToString() + "'?",
                Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question
                ) == DialogResult.No)
                return;
            // The row is removed from the list only after the database delete succeeds.
            if (tekShablon.IztriiDB(null))
            {
                lstShabloni.Items.RemoveAt(lstShabloni.SelectedIndex);
                if (lstShabloni.Items.Count == 0)
                    lShablonIme.Text = "";
            }
        }

        /// <summary>
        /// Picking an accrual opens that item's dialog. An item already in the template is edited
        /// in place, and an item not in it is created new. The list row is then replaced or
        /// inserted under the accruals header.
        /// </summary>
        private void cbNach_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cbNach.SelectedIndex == -1 || tekShablon == null) return;
            bool bNov = false;
            Pero perox, pero = (Pero)cbNach.SelectedItem;
            // A null lookup (by code and accrual flag) means the item is not yet in the template,
            // so a new typed instance is made. It is added to the collection only after its dialog
            // returns OK, so cancelling leaves the template unchanged.
            if ((perox = tekShablon.pera[pero.kodPero, pero.nachislenie])
                == null) // не е дефинирано
            {
                perox = Pero.ClasPoTip(pero.tipPero, pero.peroId);
                bNov = true;
            }
            if (perox.PokajiDialog(this) != DialogResult.OK)
                return;
            if (bNov) tekShablon.pera.Dobavi(perox);
            // Without an accruals header the list has no accruals yet. The header and the row
            // therefore go to the top, ahead of any deductions block.
            if (lstPera.FindStringExact("Начисления:") < 0)
            {
                lstPera.Items.Insert(0, "Начисления:");
                lstPera.Items.Insert(1, new SchetPero(perox, perox.pokajiDanni(), "", false));
            }
            else
            {
                // Starts at 1 to skip the accruals header at index 0.
                int index = 1;
                int nInd = 0;
                int idxUdr = lstPera.FindStringExact("Удръжки:");
                // Entries are found by the code right-aligned to width 3 plus a dot, e.g. code 5
                // gives "  5.". A match counts only when it sits after the accruals header (index
                // above 0) and before the deductions header.
                if ((nInd = lstPera.FindString(string.Format("{0,3}.", perox.kodPero))) > 0 && (nInd < idxUdr || idxUdr < 0))
                    lstPera.Items[nInd] = new SchetPero(perox, perox.pokajiDanni(), "", false);
                else
                {
                    // Walks forward while the combo's display text sorts after the row's text, and
                    // inserts at the first row that sorts at or after it. This keeps accrual rows
                    // in text order.
                    while (index < lstPera.Items.Count && cbNach.SelectedItem.ToString().CompareTo(lstPera.Items[index].ToString()) > 0)
                        index++;
                    lstPera.Items.Insert(index, new SchetPero(perox, perox.pokajiDanni(), "", false));
                }
            }
            Promqna(true);
        }

        /// <summary>
        /// Mirrors the accrual handler for deductions. The deductions block always sits at the end
        /// of lstPera, after its own header.
        /// </summary>
        private void cbUdr_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cbUdr.SelectedIndex == -1 || tekShablon == null) return;
            bool bNov = false;
            Pero perox, pero = (Pero)cbUdr.SelectedItem;
            if ((perox = tekShablon.pera[pero.kodPero, pero.nachislenie])
                == null) // не е дефинирано	
            {
                perox = Pero.ClasPoTip(pero.tipPero, pero.peroId);
                bNov = true;
            }
            if (perox.PokajiDialog(this) != DialogResult.OK)
                return;
            if (bNov) tekShablon.pera.Dobavi(perox);
            int index = 0;
            int indUdr = lstPera.FindStringExact("Удръжки:");
            // With no deductions header yet, the header and the row are appended at the end, after
            // any accruals.
            if (indUdr < 0)
            {
                lstPera.Items.Add("Удръжки:");
                lstPera.Items.Add(new SchetPero(perox, perox.pokajiDanni(), "", false));
            }
            else if ((index = lstPera.FindString(string.Format("{0,3}.", perox.kodPero))) > indUdr)
                lstPera.Items[index] = new SchetPero(perox, perox.pokajiDanni(), "", false);
            else
            {
                // Example: header at 4, deduction rows at 5 and 6, and a new text sorting between
                // them. indUdr becomes 5, the text compares greater, so it becomes 6. There the
                // text compares less, the loop stops, and the row is inserted at 6.
                do indUdr++;
                while (indUdr < lstPera.Items.Count && cbUdr.SelectedItem.ToString().CompareTo(lstPera.Items[indUdr].ToString()) > 0);
                lstPera.Items.Insert(indUdr, new SchetPero(perox, perox.pokajiDanni(), "", false));
            }
            Promqna(true);
        }

        /// <summary>
        /// bZatvori carries DialogResult.Cancel, so the form closes after this handler unless
        /// DialogResult is reset. With Yes, bZapziPera_Click puts back Cancel only after a
        /// successful save, so a failed save keeps the form open. With No, it closes and the edits
        /// are not saved.
        /// </summary>
        private void bZatvori_Click(object sender, System.EventArgs e)
        {
            if (Text[Text.Length - 1] == '~')
            {
                DialogResult dr = MessageBox.Show(this, "Не сте запазили промените в шаблон " + lShablonIme.Text + "!\nИскате ли да ги запазите сега?",
                    Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                    bZapziPera_Click(sender, e);
                else if (dr == DialogResult.Cancel)
                    DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// The header rows are plain strings, not SchetPero objects, so they are filtered out by
        /// text before the cast.
        /// </summary>
        private void lstPera_DoubleClick(object sender, System.EventArgs e)
        {
            if (lstPera.SelectedIndex == -1 || lstPera.SelectedItem.ToString() == "Начисления:" || lstPera.SelectedItem.ToString() == "Удръжки:")
                return;
            SchetPero selPero = (SchetPero)lstPera.SelectedItem;
            if (selPero.pero.PokajiDialog(this) == DialogResult.OK)
            {
                selPero.danniText = selPero.pero.pokajiDanni();
                // Assigning the same object back makes the list box redraw the row with the new
                // danniText.
                lstPera.Items[lstPera.SelectedIndex] = selPero;
                Promqna(true);
            }
        }

        /// <summary>
        /// Delete in the item list behaves like the context-menu delete, header rows included.
        /// </summary>
        private void lstPera_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                bIztriiPero_Click(sender, e);
        }

        private void lstShabloni_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                bIztriiShablon_Click(sender, e);
        }

        /// <summary>
        /// The unsaved-changes flag is a trailing '~' on the form caption. Every edit handler sets
        /// it, and a successful save or a template switch clears it. The other handlers test the
        /// caption's last character rather than a separate field, so the caption must always end in
        /// '~' exactly when edits are pending.
        /// </summary>
        private void Promqna(bool bPromqna)
        {
            if (bPromqna)
            {
                if (Text[Text.Length - 1] != '~') Text += "~";
            }
            else
            {
                if (Text[Text.Length - 1] == '~') Text = Text.Remove(Text.Length - 1);
            }
        }

        /// <summary>
        /// Writes the pending edits of tekShablon. It is called from the item-save button, before
        /// switching templates, on close and on OK.
        /// </summary>
        private void bZapziPera_Click(object sender, System.EventArgs e)
        {
            if (tekShablon == null)     // не се показва бутонът!
                return;

            // The current result is kept aside and set to None, so any validation or database
            // failure below leaves the dialog open. It is put back only after ObnoviDB succeeds.
            // When reached from bOK the kept value is OK, which lets the dialog close and return
            // the template.
            DialogResult dr = DialogResult;
            DialogResult = DialogResult.None;   // да не затваря при проблем тук!
            // Both the displayed list and the template's collection must be non-empty. A list
            // holding only headers passes the first test but not the second.
            if (lstPera.Items.Count == 0)
            {
                MessageBox.Show(this, "Не сте въвели пера за шаблона!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (tekShablon.pera.Count == 0)
            {
                MessageBox.Show(this, "Не сте въвели пера за шаблона!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (tekShablon.vo.Count == 0)
            {
                MessageBox.Show(this, "Не сте избрали за кои видове осигурен може да се използва шаблона!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The flag is cleared only when the database update succeeds. On failure the caption
            // keeps its '~' and DialogResult stays None.
            if (tekShablon.ObnoviDB(null))
            {
                Promqna(false);
                DialogResult = dr;      // така че като се натисне ОК се връща таблицата
            }
        }

        /// <summary>
        /// A type already shown in lstVO is skipped by an exact text match. Adding to vo and to
        /// lstVO together keeps their indexes aligned for lstVO_DoubleClick.
        /// </summary>
        private void cbVO_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cbVO.SelectedIndex == -1 || tekShablon == null || lstVO.FindStringExact(cbVO.Text) >= 0) return;
            // The first two characters of the combo text are parsed as the insured-type number, so
            // every cbVO entry must begin with two digits.
            tekShablon.vo.Dobavi(new Vid_osiguren(int.Parse(cbVO.Text.Remove(2))));
            lstVO.Items.Add(cbVO.Text);
            Promqna(true);
        }

        /// <summary>
        /// The item is removed from the collection by the SchetPero's pero and then from the list,
        /// so both stay in step.
        /// </summary>
        private void bIztriiPero_Click(object sender, System.EventArgs e)
        {
            if (lstPera.SelectedIndex == -1)
                return;
            if (lstPera.SelectedItem.ToString() == "Начисления:" || lstPera.SelectedItem.ToString() == "Удръжки:")
                return;
            tekShablon.pera.IztriiPoStoinost(((SchetPero)lstPera.SelectedItem).pero);
            lstPera.Items.RemoveAt(lstPera.SelectedIndex);
            Promqna(true);
        }

        private void lstVO_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                lstVO_DoubleClick(sender, e);
        }

        /// <summary>
        /// With no selection the dialog stays open. With pending edits they are saved first, and
        /// bZapziPera_Click puts OK back only after a successful save. Otherwise the dialog closes
        /// and izbranShablon returns tekShablon.
        /// </summary>
        private void bOk_Click(object sender, System.EventArgs e)
        {
            if (lstShabloni.SelectedIndex < 0)
            {
                // bOK carries DialogResult.OK, so this reset is what keeps the form open.
                DialogResult = DialogResult.None;       // да не затваря
                MessageBox.Show(this, "Не сте избрали шаблон!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (Text[Text.Length - 1] == '~')
                bZapziPera_Click(sender, e);
        }

        /// <summary>
        /// Holds the selected template object. popMenuShab_Opening disables this entry when nothing
        /// is selected.
        /// </summary>
        private void menuKopiraiShab_Click(object sender, EventArgs e)
        {
          ZPGlobal.Clipboard.obekt = lstShabloni.SelectedItem;
        }

        /// <summary>
        /// The cast relies on popMenuShab_Opening, which enables this entry only when the clipboard
        /// holds a Shablon_VO.
        /// </summary>
        private void menuVmakniShab_Click(object sender, System.EventArgs e)
        {
          ((ZPGlobal.Clipboard.IPaste)ZPGlobal.Clipboard.obekt).Paste(Global.rabMesec);
          // After pasting, everything is reloaded so the pasted template appears in the list.
          FrmShablonVO_Load(sender, new EventArgs());
        }

        private void popMenuShab_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
          menuIztriiShab.Enabled = menuKopiraiShab.Enabled = menuRedakShab.Enabled = lstShabloni.SelectedIndex >= 0;
          // Paste is enabled only when the clipboard holds a Shablon_VO. The copy above stores the
          // selected object itself.
          menuVmakniShab.Enabled = ZPGlobal.Clipboard.obekt != null && ZPGlobal.Clipboard.tip == (typeof(Shablon_VO));
        }

        /// <summary>
        /// Removes the insured type at the selected position from both tekShablon.vo and lstVO,
        /// then flags the template as changed.
        /// </summary>
        private void lstVO_DoubleClick(object sender, System.EventArgs e)
        {
          if (lstVO.SelectedIndex == -1)
            return;
          // The same index is used in the collection and the list. This holds only while lstVO is
          // filled from vo in order and both are appended to together.
          tekShablon.vo.RemoveAt(lstVO.SelectedIndex);
          lstVO.Items.RemoveAt(lstVO.SelectedIndex);
          Promqna(true);
        }

        /// <summary>
        /// Begins an in-place rename. The editor's Tag stores the row index that eRedakIme_Leave
        /// uses to find the template again.
        /// </summary>
        private void lstShabloni_DoubleClick(object sender, System.EventArgs e)
        {
                if (lstShabloni.SelectedItem == null)
                    return;

                Shablon_VO shablon = (Shablon_VO)lstShabloni.SelectedItem;
                eRedakIme.Text = shablon.shablon;
                // Because eRedakIme's parent is the list box, the item rectangle's coordinates
                // place the editor directly over the selected row.
                eRedakIme.Location = lstShabloni.GetItemRectangle(lstShabloni.SelectedIndex).Location;
                eRedakIme.Tag = lstShabloni.SelectedIndex;

                eRedakIme.Show(); eRedakIme.Focus();
                // Accept and Cancel buttons are cleared so Enter and Escape reach eRedakIme_KeyUp
                // instead of closing the form. eRedakIme_Leave restores them, and OK only when it
                // is shown.
                AcceptButton = null;                this.CancelButton = null;
        }

        /// <summary>
        /// Ends a rename on Enter, on Escape or when focus leaves the editor. The name is written
        /// to the object and to the database, and the object is then put back in its row so the
        /// list redraws its text.
        /// </summary>
        private void eRedakIme_Leave(object sender, System.EventArgs e)
        {
            int i = (int)eRedakIme.Tag;
            Shablon_VO shablon = (Shablon_VO)lstShabloni.Items[i];
            shablon.shablon = eRedakIme.Text;
            shablon.ObnoviImeDB();

            // The flag makes lstShabloni_SelectedIndexChanged return at once if the item swap
            // raises it. That skips the unsaved prompt and the reload.
            bInit = true;
            lstShabloni.Items[i] = shablon;
            bInit = false;

            eRedakIme.Hide();
            // Restores the buttons cleared when the rename started.
            CancelButton = bZatvori;
            if (bOK.Visible)
              AcceptButton = bOK;
        }

        /// <summary>
        /// Changes only the in-memory template and marks it as changed. The new filter is saved
        /// with the other edits by bZapziPera_Click.
        /// </summary>
        private void cbRodeni_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (tekShablon == null) return;
            tekShablon.rodeni = (FilterRodeni)cbRodeni.SelectedIndex;
            Promqna(true);
        }

        /// <summary>
        /// KeyUp is used so the key reaches the editor while AcceptButton and CancelButton are
        /// cleared during a rename.
        /// </summary>
        private void eRedakIme_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    eRedakIme_Leave(sender, new EventArgs());
                    break;
                case Keys.Escape:
                    // Escape restores the stored name before the normal leave path runs, so the
                    // database write that follows keeps the old name.
                    eRedakIme.Text = ((Shablon_VO)lstShabloni.SelectedItem).shablon;
                    eRedakIme_Leave(sender, new EventArgs());
                    break;
            }
        }

        /// <summary>
        /// Opens the same help file and topic id that InitializeComponent sets for F1 on the form.
        /// </summary>
        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, hlpShablonVO.HelpNamespace, HelpNavigator.TopicId, "808");
        }

        /// <summary>
        /// Replaces the selected template's filter, insured types and items with data taken from
        /// one employee chosen in the shared search dialog.
        /// </summary>
        private void bImportSl_Click(object sender, EventArgs e)
        {
            if (tekShablon == null)
            {
                MessageBox.Show(this, "Не сте избрали шаблон!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (ZPGlobal.Global.frmTyrsene.ShowDialog(this) != DialogResult.OK)
                return;

            KadarCollection koll = new KadarCollection(ZPGlobal.Global.frmTyrsene.newKadID, Global.rabMesec);
            // Import takes the birth filter from predi60, the insured type from the first record,
            // and the items from the last schet entry. It saves at once, then redisplays the
            // template.
            if (koll.predi60)
                tekShablon.rodeni = FilterRodeni.predi60;
            else
                tekShablon.rodeni = FilterRodeni.sled59;
            tekShablon.vo.Clear();
            tekShablon.vo.Dobavi(koll[0].VO);
            tekShablon.pera.Clear();
            tekShablon.pera.Dobavi(koll.schet[koll.schet.Count - 1].pera);
            // The save here skips bZapziPera_Click's checks and does not touch the caption flag.
            // The refresh that follows runs the full selection path, including its unsaved-changes
            // prompt, and ends by clearing the flag.
            tekShablon.ObnoviDB(null);
            lstShabloni_SelectedIndexChanged(lstShabloni, new EventArgs());
        }
	}
}
