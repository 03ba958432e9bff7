/*
 * Application-wide static state: connection strings, the currently selected entry of kadList and
 * its loaded KadarCollection, the main form, working months, autocomplete lists, and user, company
 * and settings objects. Assigning CurrentKadIx is the one piece of logic. It loads kad for the
 * chosen list entry and writes its details into items 1 to 4 of the main form's "StatusBar" strip,
 * or resets both to empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace Zaplati.ZPGlobal
{
    public class Global
    {

        /// <summary>
        /// Both connection strings point at a local SQL Express instance with Windows
        /// authentication; strPredprConn is the one KodovePlatenOtpusk opens.
        /// </summary>
        public static string strPredprConn = "Data Source=localhost\\SQLEXPRESS;Initial Catalog=ZWinZP1;Integrated Security=True";
        public static string strMainConn = "Data Source=localhost\\SQLEXPRESS;Initial Catalog=ZWinMainDB;Integrated Security=True";

        /// <summary>
        /// -1 means no current entry; the setter keeps this in step with kad.
        /// </summary>
        private static int iCurrentKadIx = -1;
        public static int CurrentKadIx
        {
            get { return iCurrentKadIx; }
            // Needs mainForm set with a StatusStrip named "StatusBar" holding at least five items,
            // and kadList assigned. An out-of-range index, including -1, resets kad to an empty
            // KadarCollection(-1, rabMesec) and blanks the status items.
            set
            {
                try
                {
                    if (value < 0 || value >= kadList.Count)
                    {
                        kad = new ZPClasses.KadarCollection(-1, rabMesec);
                        iCurrentKadIx = -1;
                        if (((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[1]) != null)
                        {
                            ((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[1]).Text = "";
                        }
                        if (((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[2]) != null)
                        {
                            ((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[2]).Text = "";
                        }
                        if (((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[3]) != null)
                        {
                            ((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[3]).Text = "";
                        }
                        if (((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[4]) != null)
                        {
                            ((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[4]).Text = "";
                        }
                    }
                    else
                    {
                        // The collection is loaded with the entry's own kadID and dataPromqna; the
                        // status items then read from its last element, kad[kad.Count - 1].
                        kad = new ZPClasses.KadarCollection(kadList[value].kadID, kadList[value].dataPromqna);
                        iCurrentKadIx = value;
                        if (((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[1]) != null)
                        {
                            ((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[1]).Text = kad[kad.Count - 1].slNo;
                        }

                        if (((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[2]) != null)
                        {
                            ((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[2]).Text = kad[kad.Count - 1].ime;
                        }
                        if (((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[3]) != null)
                        {
                            ((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[3]).Text = ZPClasses.Podelenie.ImePodelenie(kad[kad.Count - 1].slNo.Remove(kad[kad.Count - 1].slNo.Length - 1), rabMesec, false);
                        }
                        if (((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[4]) != null)
                        {
                            ((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[4]).Text = kad.belejki.Replace("\r\n", " ");
                        }
                        
                    }

                }
                catch (Exception exp)
                {
                    // Any exception in the try resets state as the out-of-range branch does and
                    // shows the message. This block touches the status bar again, so mainForm must
                    // be valid for the reset to finish.
                    iCurrentKadIx = -1;
                    kad = new ZPClasses.KadarCollection(-1, rabMesec);
                    if (((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[1]) != null)
                    {
                        ((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[1]).Text = "";
                    }
                    if (((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[2]) != null)
                    {
                        ((ToolStripDropDownButton)((StatusStrip)mainForm.Controls["StatusBar"]).Items[2]).Text = "";
                    }
                    if (((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[3]) != null)
                    {
                        ((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[3]).Text = "";
                    }
                    if (((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[4]) != null)
                    {
                        ((ToolStripStatusLabel)((StatusStrip)mainForm.Controls["StatusBar"]).Items[4]).Text = "";
                    }

                    MessageBox.Show(exp.Message, "ZPGlobal.Global.CurrentKadIx");
                }
            }
        }

        /// <summary>
        /// Replaced by every CurrentKadIx assignment, so read it after setting the index.
        /// </summary>
        public static ZPClasses.KadarCollection kad;
        public static Form mainForm;
        public static ZPClasses.FrmTyrsene frmTyrsene;
        public static DateTime rabMesec;
        public static ZPClasses.PromBazi promBaziRMesec;
        public static DateTime tekMesec;
        public static bool bOpresniFormi = false;
        /// <summary>
        /// The list that CurrentKadIx indexes into.
        /// </summary>
        public static ZPClasses.KadriPoRedCollection kadList;

        public static AutoCompleteStringCollection obrList;
        public static AutoCompleteStringCollection nkidList;
        public static AutoCompleteStringCollection nkpdList;
        public static string userLogin;
        public static string predpriqtie;
        public static string predpriqtieALIAS;
        public static ZPClasses.Prava prava;
        public static ZPClasses.Registraciq registraciq;
        /// <summary>
        /// Created when the class is first used; usrSettings has no initial value and stays null
        /// until assigned.
        /// </summary>
        public static ZPAppSettings appSettings = new ZPAppSettings();
        public static ZPUsrSettings usrSettings;
        public static string dbServer;
        public static string tekushtPotrebitel;

        public static string logDir;

        
    }

}
