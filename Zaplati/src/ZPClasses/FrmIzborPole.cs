/*
 * Shows a dialog with a checkable tree of fields, grouped by data category, and returns the fields
 * the user ticked. On load it uses reflection to find types marked with ImeGrupaAttribute and lets
 * each matching attribute add its fields under the category node. Ticking a node by hand spreads
 * the tick to its children and updates its parents. Fields whose source class is "LSPlatenOtpusk"
 * ask for a year, which is then shared by all such fields. After the dialog closes, the caller
 * reads the choices with IzbraniPoleta.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.VisualBasic;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Форма за избор на полета
    /// </summary>
    public class FrmIzborPole : System.Windows.Forms.Form
    {
        private IContainer components;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Button bZapazi;
        private System.Windows.Forms.TreeView tvPoleta;
        /// <summary>
        /// Categories left out of the tree. Set in the constructor and checked in the Load handler.
        /// </summary>
        private List<GrupiDanni> propuskaniGrupi;
        /// <summary>
        /// Year for paid-leave fields. 0 means no year has been entered yet. Once it is nonzero,
        /// vavediGodina no longer prompts and reuses this year for every later paid-leave field.
        /// </summary>
        private int iPoGodina;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bZatvori = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.tvPoleta = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(256, 310);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 1;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZapazi.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bZapazi.Location = new System.Drawing.Point(175, 310);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 2;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // tvPoleta
            // 
            this.tvPoleta.CheckBoxes = true;
            this.tvPoleta.Location = new System.Drawing.Point(12, 12);
            this.tvPoleta.Name = "tvPoleta";
            this.tvPoleta.Size = new System.Drawing.Size(319, 292);
            this.tvPoleta.TabIndex = 3;
            this.tvPoleta.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvPoleta_AfterCheck);
            // 
            // FrmIzborPole
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(343, 345);
            this.Controls.Add(this.tvPoleta);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmIzborPole";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Избор на полета";
            this.Load += new System.EventHandler(this.FrmIzborPole_Load);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="propusni">Масив с категориите, които не трябва да се зареждат в дървото - напр. DohodInterval</param>
        public FrmIzborPole(GrupiDanni[] propusni)
        {
            InitializeComponent();
            propuskaniGrupi = new List<GrupiDanni>(propusni);
            iPoGodina = 0;
        }


        /// <summary>
        /// Рекурсивна функция, която проверява елементите на дървото на избраните полета (отметнатите)
        /// и връща масив с информация за това кои полета са избрани.
        /// </summary>
        /// <param name="node">Не е задължителен параметър</param>
        /// <param name="arr">Не е задължителен параметър</param>
        /// <returns>Масив с информация за отметнатите полета</returns>
        public PoleIztochnik[] IzbraniPoleta(TreeNode node, ArrayList arr)
        {
            // Both parameters may be null on the outer call. Recursive calls pass the same list,
            // so all results collect in one place.
            if (arr == null)
            {
                arr = new ArrayList();
            }
            if (node == null)
            {
                // With no start node given, the walk begins at the first root node. The tree must
                // have at least one root, or this throws.
                node = tvPoleta.Nodes[0];
            }
            // Goes through siblings with NextNode and first recurses into each node's children
            // (depth-first). Only checked leaves that have a Tag are collected, so a checked
            // parent adds nothing by itself. The recursive call's return value is ignored because
            // results go into arr.
            do
            {
                TreeNode next = node.NextNode;
                if (node.Nodes.Count > 0)
                {
                    this.IzbraniPoleta(node.Nodes[0], arr);
                }
                if ((node.Nodes.Count == 0) && node.Checked && (node.Tag != null))
                {
                    arr.Add(node.Tag);
                }
                node = next;
            }
            while (node != null);

            return (PoleIztochnik[])arr.ToArray(typeof(PoleIztochnik));
        }

        /// <summary>
        /// Зарежда всички полета в лицевата част на формата, заедно с групиране по типове
        /// Работи с атрибутите на обикта, което прави връзката между теблите на данните 
        /// и текстовите имена на полетата. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmIzborPole_Load(object sender, System.EventArgs e)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            Type[] types = a.GetTypes();

            // Tries each integer below MAX as a GrupiDanni value and builds one root node for each
            // category that is not skipped.
            for (int i = 0; i < (int)GrupiDanni.MAX; i++)
            {
                if (!propuskaniGrupi.Contains((GrupiDanni)i))
                {

                    // The node's key and text are the enum name with underscores replaced by
                    // spaces.
                    TreeNode tn =
                        tvPoleta.Nodes.Add(((GrupiDanni)i).ToString().Replace('_', ' '),
                                           ((GrupiDanni)i).ToString().Replace('_', ' '));

                    foreach (Type tt in types)
                    {
                        // get all the attributes applied to this type
                        object[] attrs = tt.GetCustomAttributes(typeof(ImeGrupaAttribute), false);
                        if ((attrs != null) && (attrs.Length > 0))
                        {
                            // iterate through the attributes, and retrieve the properties and fields
                            foreach (ImeGrupaAttribute att in attrs)
                            {
                                // Matches on the node text, which has spaces. An attribute's group
                                // string must use spaces where the enum name has underscores.
                                if (att.grupa == tn.Text)
                                {
                                    att.DobaviPoletaSpisak(tn, tt.Name);
                                }
                            }
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Рекурсивна функция, която отмята наследниците в дървото на полетата
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="bCheck"></param>
        private void checkChildren(TreeNode parent, bool bCheck)
        {
            if (parent == null)
            {
                return;
            }
            foreach (TreeNode childNode in parent.Nodes)
            {
                // Setting Checked raises AfterCheck with Action Unknown, which the handler
                // ignores. The recursion on the next lines therefore does the work of spreading
                // the tick.
                childNode.Checked = bCheck;

                if (bCheck && (childNode.Tag != null) && ((PoleIztochnik)childNode.Tag).klas == "LSPlatenOtpusk")
                {
                    // Each paid-leave leaf gets the year. Only the first one prompts, while
                    // iPoGodina is still 0.
                    this.vavediGodina(childNode);
                }
                this.checkChildren(childNode, bCheck);
            }
        }

        /// <summary>
        /// Пита за годината на платения отпуск за отметнатото поле
        /// </summary>
        /// <param name="childNode"></param>
        private void vavediGodina(TreeNode childNode)
        {
            // If a year is already known, rez holds it, so the else branch below stores it without
            // asking.
            string rez = iPoGodina.ToString();
            // Asks until the input is valid or empty. For example, "07" shows the full-year
            // warning and asks again. "2007" sets iPoGodina to 2007 and exits. Text that is not a
            // number makes TryParse reset iPoGodina to 0, so the loop goes on.
            while (iPoGodina == 0)
            {
                rez = Interaction.InputBox("Въведете годината, за която искате да следите платения отпуск",
                                    "Година за платен отпуск",
                                    iPoGodina.ToString(), this.Location.X, this.Location.Y);
                if ((rez ?? "") != "" && rez.Length < 4)
                    MessageBox.Show(this, "Моля въведете пълна година (например 2007)!", "Година за платен отпуск", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if ((rez ?? "") == "" || (int.TryParse(rez, out iPoGodina) && iPoGodina > 0)) break;
                else MessageBox.Show(this, "Не сте въвели число!", "Година за платен отпуск",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            };

            // An empty answer undoes the tick. The parent is updated here because the programmatic
            // change does not run the AfterCheck logic.
            if ((rez ?? "") == "")
            {
                childNode.Checked = false;
                FunkciiControli.TreeView_updateParentCheck(childNode, false);
            }
            else
            {
                ((PoleIztochnik)childNode.Tag).poGodina = iPoGodina;
            }
        }

        private void tvPoleta_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Unknown marks changes made by code (from checkChildren, vavediGodina or the parent
            // update). Skipping them stops the handler from re-entering itself.
            if (e.Action != TreeViewAction.Unknown) //Autmatical
            {
                // Children come first, then the node's own year prompt, and the parent update
                // last. The parent update reads Checked after vavediGodina, which may have cleared
                // it.
                this.checkChildren(e.Node, e.Node.Checked);
                if (e.Node.Checked && (e.Node.Tag != null) && ((PoleIztochnik)e.Node.Tag).klas == "LSPlatenOtpusk")
                {
                    this.vavediGodina(e.Node);
                }
                FunkciiControli.TreeView_updateParentCheck(e.Node, e.Node.Checked);
            }
        }

        private void bZapazi_Click(object sender, EventArgs e)
        {
        }
    }
}
