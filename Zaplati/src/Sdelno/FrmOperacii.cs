/*
 * Shows the stored piecework operations in a sorted list and lets the user edit, add, delete, save
 * and print them. On load, the list and the kind combo are filled from Operaciq and VidOperaciq.
 * Picking an item makes it tekOperaciq and rebinds every editor to it, so typing writes straight
 * into that object. Add, save and delete all act on tekOperaciq and change the list box, and most
 * of them rely on selection changes to rebind the editors. Printing writes a text table to a file
 * and opens it in a document window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Zaplati;
using Zaplati.ZPGlobal;

namespace Sdelno
{
    /// <summary>
    /// Операции за сделно заплащане
    /// </summary>
    public class FrmOperacii : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The operation the editors are bound to. It starts as the blank one made in the
        /// constructor and is replaced when the selection changes or an operation is added. It is
        /// not in the list box while the selection is empty.
        /// </summary>
        Operaciq tekOperaciq;
        /// <summary>
        /// True only inside bZapazi_Click, between taking the item out of the list and saving it.
        /// The selection handler checks it.
        /// </summary>
        bool bInit;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Panel panel1;
            this.lbOperacii = new System.Windows.Forms.ListBox();
            System.Windows.Forms.Panel panel2;
            System.Windows.Forms.Label label8;
            this.cbVidOp = new System.Windows.Forms.ComboBox();
            this.eKod = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label7;
            this.eRazcenka = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label6;
            this.eNorma = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.eMqrka = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label4;
            this.eOperaciq = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label3;
            this.bDobavi = new System.Windows.Forms.Button();
            this.bIztrii = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label2;
            this.bPechat = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(60, 13);
            label1.TabIndex = 2;
            label1.Text = "Операции:";
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left))));
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.lbOperacii);
            panel1.Location = new System.Drawing.Point(12, 25);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(156, 154);
            panel1.TabIndex = 5;
            // 
            // lbOperacii
            // 
            this.lbOperacii.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbOperacii.FormattingEnabled = true;
            this.lbOperacii.IntegralHeight = false;
            this.lbOperacii.Location = new System.Drawing.Point(3, 3);
            this.lbOperacii.Name = "lbOperacii";
            this.lbOperacii.Size = new System.Drawing.Size(146, 144);
            this.lbOperacii.Sorted = true;
            this.lbOperacii.TabIndex = 1;
            this.lbOperacii.SelectedIndexChanged += new System.EventHandler(this.lstOperacii_SelectedIndexChanged);
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left))));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(label8);
            panel2.Controls.Add(this.cbVidOp);
            panel2.Controls.Add(this.eKod);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(this.eRazcenka);
            panel2.Controls.Add(label6);
            panel2.Controls.Add(this.eNorma);
            panel2.Controls.Add(this.label5);
            panel2.Controls.Add(this.eMqrka);
            panel2.Controls.Add(label4);
            panel2.Controls.Add(this.eOperaciq);
            panel2.Controls.Add(label3);
            panel2.Location = new System.Drawing.Point(174, 25);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(200, 154);
            panel2.TabIndex = 6;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(3, 129);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(29, 13);
            label8.TabIndex = 10;
            label8.Text = "Вид:";
            // 
            // cbVidOp
            // 
            this.cbVidOp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVidOp.FormattingEnabled = true;
            this.cbVidOp.Location = new System.Drawing.Point(38, 126);
            this.cbVidOp.Name = "cbVidOp";
            this.cbVidOp.Size = new System.Drawing.Size(155, 21);
            this.cbVidOp.Sorted = true;
            this.cbVidOp.TabIndex = 9;
            // 
            // eKod
            // 
            this.eKod.Location = new System.Drawing.Point(3, 61);
            this.eKod.Name = "eKod";
            this.eKod.Size = new System.Drawing.Size(86, 20);
            this.eKod.TabIndex = 2;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(3, 45);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(29, 13);
            label7.TabIndex = 8;
            label7.Text = "Код:";
            // 
            // eRazcenka
            // 
            this.eRazcenka.Location = new System.Drawing.Point(3, 100);
            this.eRazcenka.Name = "eRazcenka";
            this.eRazcenka.Size = new System.Drawing.Size(86, 20);
            this.eRazcenka.TabIndex = 4;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(3, 84);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(59, 13);
            label6.TabIndex = 6;
            label6.Text = "Разценка:";
            // 
            // eNorma
            // 
            this.eNorma.Location = new System.Drawing.Point(95, 100);
            this.eNorma.Name = "eNorma";
            this.eNorma.Size = new System.Drawing.Size(98, 20);
            this.eNorma.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(92, 84);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(44, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Норма:";
            // 
            // eMqrka
            // 
            this.eMqrka.Location = new System.Drawing.Point(95, 61);
            this.eMqrka.MaxLength = 15;
            this.eMqrka.Name = "eMqrka";
            this.eMqrka.Size = new System.Drawing.Size(98, 20);
            this.eMqrka.TabIndex = 3;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(92, 45);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(43, 13);
            label4.TabIndex = 2;
            label4.Text = "Мярка:";
            // 
            // eOperaciq
            // 
            this.eOperaciq.Location = new System.Drawing.Point(3, 22);
            this.eOperaciq.Name = "eOperaciq";
            this.eOperaciq.Size = new System.Drawing.Size(190, 20);
            this.eOperaciq.TabIndex = 1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 6);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(86, 13);
            label3.TabIndex = 0;
            label3.Text = "Наименование:";
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDobavi.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bDobavi.Location = new System.Drawing.Point(12, 185);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(30, 23);
            this.bDobavi.TabIndex = 3;
            this.bDobavi.Text = "+";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // bIztrii
            // 
            this.bIztrii.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bIztrii.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bIztrii.Location = new System.Drawing.Point(48, 185);
            this.bIztrii.Name = "bIztrii";
            this.bIztrii.Size = new System.Drawing.Size(30, 23);
            this.bIztrii.TabIndex = 4;
            this.bIztrii.Text = "-";
            this.bIztrii.UseVisualStyleBackColor = true;
            this.bIztrii.Click += new System.EventHandler(this.bIztrii_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.Location = new System.Drawing.Point(218, 185);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 8;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(299, 185);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 9;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(171, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(106, 13);
            label2.TabIndex = 7;
            label2.Text = "Данни за операция";
            // 
            // bPechat
            // 
            this.bPechat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPechat.Location = new System.Drawing.Point(88, 185);
            this.bPechat.Name = "bPechat";
            this.bPechat.Size = new System.Drawing.Size(75, 23);
            this.bPechat.TabIndex = 8;
            this.bPechat.Text = "Печат";
            this.bPechat.UseVisualStyleBackColor = true;
            this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
            // 
            // FrmOperacii
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(386, 220);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bDobavi);
            this.Controls.Add(this.bIztrii);
            this.Controls.Add(this.bPechat);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(label2);
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOperacii";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Операции за сделно заплащане";
            this.Load += new System.EventHandler(this.FrmOperacii_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmOperacii_FormClosing);
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    
        System.Windows.Forms.ListBox lbOperacii;
        System.Windows.Forms.Button bDobavi;
        System.Windows.Forms.Button bIztrii;
        System.Windows.Forms.TextBox eOperaciq;
        System.Windows.Forms.TextBox eMqrka;
        System.Windows.Forms.TextBox eNorma;
        System.Windows.Forms.Label label5;
        System.Windows.Forms.TextBox eRazcenka;
        System.Windows.Forms.Button bZapazi;
        System.Windows.Forms.Button bZatvori;
        System.Windows.Forms.TextBox eKod;
        System.Windows.Forms.ComboBox cbVidOp;
        System.Windows.Forms.Button bPechat;
    
        /// <summary>
        /// tekOperaciq is given a blank operation here so that it is not null before the first
        /// selection.
        /// </summary>
        public FrmOperacii()
        {
            this.InitializeComponent();
            this.tekOperaciq = new Operaciq();
        }

        /// <summary>
        /// The list box and combo are filled only once, when the form loads. Changes made later
        /// reach them through the button handlers.
        /// </summary>
        void FrmOperacii_Load(object sender, EventArgs e)
        {
            Operaciq.PopalniSpisak(this.lbOperacii.Items);
            VidOperaciq.PopalniSpisak(this.cbVidOp.Items);
            // Adds an empty kind to the list after the stored ones. The list is sorted, so it
            // takes its sorted place.
            this.cbVidOp.Items.Add(new VidOperaciq(""));
        }

        void lstOperacii_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set only while saving, so that removing the item does not replace tekOperaciq with
            // an empty operation mid-save.
            if (this.bInit)
                return;

            // The selection is null when the list is empty or nothing is picked, for instance
            // after the selected item has been removed. A fresh blank operation is then bound, so
            // edits made in that state go to an object outside the list.
            if (this.lbOperacii.SelectedItem == null)
                this.tekOperaciq = new Operaciq();
            else
                this.tekOperaciq = (Operaciq)this.lbOperacii.SelectedItem;

            // Under Mono DataBindings.Clear leaves the cleared binding on the control's Validating,
            // where it would go on writing into the operation chosen before, so it is stopped first.
            foreach (Control c in new Control[] { this.eOperaciq, this.eMqrka, this.eRazcenka, this.eNorma, this.eKod, this.cbVidOp })
                foreach (System.Windows.Forms.Binding b in c.DataBindings)
                    b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            //наименование
            System.Windows.Forms.Binding bind = new System.Windows.Forms.Binding("Text", this.tekOperaciq, "operaciq");
            // A control property can hold only one binding, so the old binding is cleared before
            // the new operation is bound.
            this.eOperaciq.DataBindings.Clear();
            this.eOperaciq.DataBindings.Add(bind);
            //мярка
            bind = new System.Windows.Forms.Binding("Text", this.tekOperaciq, "mqrka");
            this.eMqrka.DataBindings.Clear();
            this.eMqrka.DataBindings.Add(bind);
            //цена
            bind = new System.Windows.Forms.Binding("Text", this.tekOperaciq, "razcenka");
            // The text box holds text and razcenka is decimal, so Parse and Format convert between
            // them. Norma and kod follow the same pattern.
            bind.Parse += new System.Windows.Forms.ConvertEventHandler(FunkciiControli.StringToDecimal);
            bind.Format += new System.Windows.Forms.ConvertEventHandler(FunkciiControli.DecimalToString);
            this.eRazcenka.DataBindings.Clear();
            this.eRazcenka.DataBindings.Add(bind);
            //норма
            bind = new System.Windows.Forms.Binding("Text", this.tekOperaciq, "norma");
            bind.Parse += new System.Windows.Forms.ConvertEventHandler(FunkciiControli.StringToDecimal);
            bind.Format += new System.Windows.Forms.ConvertEventHandler(FunkciiControli.DecimalToString);
            this.eNorma.DataBindings.Clear();
            this.eNorma.DataBindings.Add(bind);
            //код
            bind = new System.Windows.Forms.Binding("Text", this.tekOperaciq, "kod");
            bind.Parse += new System.Windows.Forms.ConvertEventHandler(FunkciiControli.StringToInt);
            bind.Format += new System.Windows.Forms.ConvertEventHandler(FunkciiControli.IntToString);
            this.eKod.DataBindings.Clear();
            this.eKod.DataBindings.Add(bind);
            //вид операция
            bind = new System.Windows.Forms.Binding("SelectedItem", this.tekOperaciq, "vidOperaciq");
            this.cbVidOp.DataBindings.Clear();
            this.cbVidOp.DataBindings.Add(bind);
        }

        void bDobavi_Click(object sender, EventArgs e)
        {
            this.tekOperaciq = new Operaciq();
            this.tekOperaciq.operaciq = "Нова операция";
            // Items.Add returns the item's sorted index. Selecting that index raises
            // SelectedIndexChanged, which binds the new operation to the editors.
            this.lbOperacii.SelectedIndex = this.lbOperacii.Items.Add(this.tekOperaciq);
        }
    
        void bIztrii_Click(object sender, EventArgs e)
        {
            // With no selection, tekOperaciq is an unsaved blank operation, so there is nothing to
            // delete.
            if (this.lbOperacii.SelectedIndex == -1)
                return;
            // IztriiDB is called before the item leaves the list. Removing the selected item
            // changes the selection, and the handler then replaces tekOperaciq.
            this.tekOperaciq.IztriiDB();
            this.lbOperacii.Items.Remove(this.tekOperaciq);
        }

        void bZapazi_Click(object sender, EventArgs e)
        {
            // bInit stops the selection handler from rebinding while the item is taken out. The
            // remove-and-add puts the saved operation back in its sorted place under any new name,
            // and selecting it again rebinds the editors.
            this.bInit = true;
            this.lbOperacii.Items.Remove(this.tekOperaciq);
            // ObnoviDB runs while the operation is out of the list, so the sorted re-add uses the
            // values as saved.
            this.tekOperaciq.ObnoviDB();
            this.bInit = false;
            this.lbOperacii.SelectedIndex = this.lbOperacii.Items.Add(this.tekOperaciq);
        }

        void FrmOperacii_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This runs on every close, whether or not anything was saved or deleted.
            Operaciq.OpresniOperacii();
        }

        private void bPechat_Click(object sender, EventArgs e)
        {
            // The rows come from a fresh list filled by the same PopalniSpisak used on load. The
            // table shows what that call returns, not the list box contents.
            List<Operaciq> spOperacii = new List<Operaciq>();
            Operaciq.PopalniSpisak(spOperacii);
            // Code page 1251 keeps the Cyrillic text readable, and the viewer opens the file with
            // the same encoding. The file is overwritten on every print.
            using (StreamWriter file = new StreamWriter("danniop.ref", false, Encoding.GetEncoding(1251)))
            {
                //заглавна част
                file.WriteLine("Данни за операции, м. " + Global.rabMesec.ToString("MMM, yyyy") + "г.");
                file.WriteLine();
                //таблица
                string textFormat = "|{0}|{1}|{2}|{3}|{4}|{5}|";
                // The three middle captions are padded to the widths the rows use (30, 15 and 10).
                // Код, Мярка and Разценка stay unpadded, and the row format pads those cells to
                // the caption lengths instead.
                string linia = string.Format(textFormat,
                    "Код",
                    Zaplati.ZPGlobal.ObstiFunkcii.PodravnqvaneText("Операция", 30, HorizontalAlignment.Center),
                    Zaplati.ZPGlobal.ObstiFunkcii.PodravnqvaneText("Вид операция", 15, HorizontalAlignment.Center),
                    Zaplati.ZPGlobal.ObstiFunkcii.PodravnqvaneText("Норма", 10, HorizontalAlignment.Center),
                    "Мярка",
                    "Разценка");
                string linLine = "";
                // The rule is as long as the header line, so both frame the table with the same
                // width.
                for (int i = 0; i < linia.Length; i++)
                    linLine += "-";
                file.WriteLine(linLine);
                file.WriteLine(linia);
                file.WriteLine(linLine);
                // Each operation is written as one row, in the order the list returned them.
                for (int i = 0; i < spOperacii.Count; i++)
                {
                    // The widths match the header captions: 3 for "Код", 5 for "Мярка" and 8 for
                    // "Разценка". For example, a razcenka of 1.5 prints as "  1.5000". Longer
                    // values widen the cell and break the column.
                    textFormat = "|{0,3}|{1}|{2}|{3}|{4,5}|{5,8:F4}|";
                    // Each row reads vidOperaciq.vid, so every printed operation needs a kind
                    // object. Norma is rounded to three decimals and right-aligned, for example
                    // 2.5 becomes 2.500, with the current culture's decimal separator.
                    linia = string.Format(textFormat,
                                spOperacii[i].kod,
                                Zaplati.ZPGlobal.ObstiFunkcii.PodravnqvaneText(spOperacii[i].operaciq, 30, HorizontalAlignment.Left),
                                Zaplati.ZPGlobal.ObstiFunkcii.PodravnqvaneText(spOperacii[i].vidOperaciq.vid, 15, HorizontalAlignment.Left),
                                Zaplati.ZPGlobal.ObstiFunkcii.PodravnqvaneText(spOperacii[i].norma.ToString("0.000"), 10, HorizontalAlignment.Right),
                                spOperacii[i].mqrka,
                                spOperacii[i].razcenka);
                    file.WriteLine(linia);
                }
                // A closing rule matches the one above the header and ends the table.
                file.WriteLine(linLine);
            }
            //Извеждане на печата на екрана
            Zaplati.Pechat.FrmDocument frm = new Zaplati.Pechat.FrmDocument("danniop.ref", Encoding.GetEncoding(1251));
            frm.MdiParent = this.Owner;
            frm.Text = "danniop.ref";
            frm.Show();
        }
    }
}
