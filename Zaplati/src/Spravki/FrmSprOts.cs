/*
 * Lists absence periods, meaning pay items from the absence collection, for the employees picked
 * by the text box, over a date range. On load the range is set to the working month and the
 * checked list is filled. The show button runs one SQL query and adds a grid row for each absence,
 * counting working and calendar days month by month through Grafik. The print button writes the
 * grid to a code page 1251 text file and opens it in an MDI child. The toggle button's caption
 * picks the employee filter, and LoadDgvOts compares that caption, so both must use the same exact
 * strings.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;


namespace Zaplati.Spravki
{
    public partial class FrmSprOts : Form
    {
        /// <summary>
        /// Обект за съхранение елемент за CheckedListBox
        /// </summary>
        public class ClbOtsItem
        {
            //членове
            public int peroKod;
            public string peroIme;
            /// <summary>
            /// LoadDgvOts puts the ID, not the code, into the SQL IN list; the code and name are
            /// only for display.
            /// </summary>
            public int peroID;

            public ClbOtsItem(int aPeroKod, string aPeroIme , int aPeroID)
            {
                peroKod = aPeroKod;
                peroIme = aPeroIme;
                peroID = aPeroID;
            }

            public override string ToString()
            {
                // Right-aligns the code to width three, e.g. code 7 named X gives "  7. X"; the
                // grid column uses the same format, and bPechat_Click cuts it back at the first
                // ".".
                return string.Format("{0,3}. {1}", peroKod, peroIme);
            }

        }

        public FrmSprOts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// При зареждане формата
        /// </summary>
        private void FrmSprOts_Load(object sender, EventArgs e)
        {
            //по подразбиране датата е от началото на месеца до края и
            dtpOt.Value = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, 1);
            // The last day comes from DaysInMonth, e.g. February 2024 gives the 29th.
            dtpDo.Value = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));

            LoadClbOts();
        }

        private void LoadClbOts()
        {
            clbOts.Items.Clear();

            foreach (Pero pero in new PeroCollection(TipPeroCollection.otsastviq) )
            {
                clbOts.Items.Add( new ClbOtsItem(pero.kodPero , pero.imePero , pero.peroId));
            }
        }

        /// <summary>
        /// Заеждане на ДВГ сп отсъсвтия
        /// </summary>
        private void LoadDgvOts()
        {
            dgvOts.Rows.Clear();

            // Quotes and backslashes become spaces before the text is bound to @zveno.
            string egnnomer = eZveno.Text;
            egnnomer = egnnomer.Replace("\"", " ");
            egnnomer = egnnomer.Replace("'", " ");
            egnnomer = egnnomer.Replace("\\", " ");

            string slnoegn;
            // Any caption other than "Сл. №" means an exact match on k_egn; otherwise k_slno is
            // matched by prefix, e.g. "12" matches "123".
            if (bSlNoEGN.Text != "Сл. №")
                slnoegn = "k_egn=@zveno";
            else
                slnoegn = "k_slno LIKE @zveno + '%'";

            //перата които ще извличаме
            string perQuery = "";
            // Builds a comma list of IDs, e.g. IDs 4 and 9 give "4,9" once the trailing comma is
            // cut. bPokaji_Click allows no call with nothing checked, so the IN list is not empty.
            foreach (ClbOtsItem pi in clbOts.CheckedItems)
            {
                perQuery += pi.peroID.ToString() + ",";
            }
            if (perQuery.EndsWith(","))
                perQuery = perQuery.Substring(0, perQuery.Length - 1);

            SqlConnection conn = new SqlConnection(Global.strPredprConn + ";Connection Timeout=300");
            SqlCommand com = new SqlCommand("", conn);
            try
            {
                conn.Open();
                // A period is kept if it starts in the range, ends in it, or spans all of it.
                // Dates are inlined as MM-dd-yyyy, so the pickers' time of day is dropped. The ID
                // list and filter are spliced into the text; only @zveno is a parameter.
                com.CommandText = string.Format(
                        "SELECT DISTINCT s.kad_id AS kadID, sp.date2 AS dataOt, sp.date3 AS dataDo, p.pero_kod AS peroKod, p.pero_ime AS peroIme " +
                        "FROM schet_pera AS sp INNER JOIN " +
                        "      pera AS p ON sp.pero_id=p.pero_id INNER JOIN " +
                        "      schetovodna s ON sp.schet_id=s.schet_id " +
                        "WHERE ((sp.date2 BETWEEN '{0}' AND '{1}') OR (sp.date3 BETWEEN '{0}' AND '{1}') OR (sp.date2 < '{0}' AND sp.date3 > '{1}')) " +
                            "AND sp.pero_id IN    ({2}) " +
                            "AND s.flag=0 " +
                            "AND s.kad_id IN    (SELECT kad_id FROM kadri WHERE {3}) " +
                        " ORDER BY p.pero_kod ASC, sp.date2 ASC",
                        dtpOt.Value.ToString("MM-dd-yyyy"),
                        dtpDo.Value.ToString("MM-dd-yyyy"),
                        perQuery, slnoegn);
                com.Parameters.AddWithValue("@zveno", egnnomer);


                SqlDataReader kadReader = com.ExecuteReader();
                while (kadReader.Read())
                {
                    //обхождаме всички месети между начализната и крайната дата и
                    //табелим всичко
                    DateTime dtOt = DateTime.Parse(kadReader["dataOt"].ToString());
                    DateTime dtDo = DateTime.Parse(kadReader["dataDo"].ToString());

                    int rabDni = 0;
                    int calDni = 0;
                    // Walks the first day of each month from the start month while it is not after
                    // the end, e.g. 25 Jan to 3 Mar gives Jan 25–31, all of February, then Mar
                    // 1–3. The same two counters go by ref to every month's call.
                    for(DateTime rabMes = new DateTime(dtOt.Year , dtOt.Month ,1); rabMes <=dtDo ; rabMes=rabMes.AddMonths(1))
                    {
                        int sOt = (rabMes.Month == dtOt.Month && rabMes.Year == dtOt.Year) ? dtOt.Day : 1; 
                        int sDo = (rabMes.Month == dtDo.Month && rabMes.Year == dtDo.Year) ? dtDo.Day : DateTime.DaysInMonth(rabMes.Year,rabMes.Month); 
                        Grafik grafik = new Grafik(rabMes);

                        grafik.RabCalDniPeriod(sOt, sDo , ref rabDni, ref calDni);
                    }

                    // The employee's number and name come from Global.kadList, found by IndexOf
                    // with the integer kadId from the row.
                    dgvOts.Rows.Add(
                        Global.kadList[Global.kadList.IndexOf(int.Parse(kadReader["kadId"].ToString()))].kadSlNo,
                        Global.kadList[Global.kadList.IndexOf(int.Parse(kadReader["kadId"].ToString()))].ime,
                        string.Format("{0,3}. {1}", kadReader["peroKod"].ToString(), kadReader["peroIme"].ToString()),
                        dtOt.ToString("dd-MM-yyyy"), dtDo.ToString("dd-MM-yyyy"),
                        rabDni.ToString(), calDni.ToString());

                }
                kadReader.Close();
            }
            catch (Exception ee)
            {
                // Errors are only shown; finally closes the connection either way.
                MessageBox.Show(ee.Message, "FrmSprOts::LoadDgvOts");
            }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Only flips the caption; the filter changes at the next show.
        /// </summary>
        private void bSlNoEGN_Click(object sender, EventArgs e)
        {
            if (bSlNoEGN.Text == "Сл. №")
                bSlNoEGN.Text = "ЕГН";
            else
                bSlNoEGN.Text = "Сл. №";

        }

        private void bPokaji_Click(object sender, EventArgs e)
        {
            // With nothing checked the grid is left as it is.
            if (clbOts.CheckedItems.Count == 0)
                return;

            LoadDgvOts();
        }

        private void bPechat_Click(object sender, EventArgs e)
        {
            // Writes to Ots.ref in the startup folder, overwriting the previous report each time.
            string tFormFile = Application.StartupPath + "\\Ots.ref";
            string buf;
            int j;

            using (StreamWriter sw = new StreamWriter(tFormFile, false, Encoding.GetEncoding(1251)))
            {
                sw.WriteLine("СПИСЪК НА ОТСЪСТВИЯТА " + dtpOt.Value.ToString("dd.MM.yyyy") + " - " + dtpDo.Value.ToString("dd.MM.yyyyг."));
                sw.WriteLine("===============================================");

                // Lists the checked absence types, in their "code. name" form, under the title.
                foreach (object item in clbOts.CheckedItems)
                {
                    sw.WriteLine(item.ToString());
                }

                buf = "   # | Сл. ном.     | Име                                    | Код | От         | До         | Р.дни | К.дни";

                // Rule lines of "=" and "-" match the header's length.
                for (j = 0; j < buf.Length; j++) sw.Write("=");
                sw.WriteLine();
                sw.WriteLine(buf);
                for (j = 0; j < buf.Length; j++) sw.Write("-");
                sw.WriteLine();
                
                for (int i = 0; i < dgvOts.Rows.Count; i++)
                {
                    // Column four keeps the text before the first ".", so "  7. X" gives "  7".
                    string tString = string.Format("{0,4} | {1,-12} | {2,-38} | {3,3} | {4,10} | {5,10} | {6,4} | {7,5} ",
                        (i + 1).ToString(),
                        dgvOts.Rows[i].Cells[col_slNo.Index].Value.ToString(),
                        dgvOts.Rows[i].Cells[col_ime.Index].Value.ToString(),
                        dgvOts.Rows[i].Cells[col_Ots.Index].Value.ToString().Substring(0, dgvOts.Rows[i].Cells[col_Ots.Index].Value.ToString().IndexOf(".")),
                        dgvOts.Rows[i].Cells[col_ot.Index].Value.ToString(),
                        dgvOts.Rows[i].Cells[col_do.Index].Value.ToString(),
                        dgvOts.Rows[i].Cells[col_rabDni.Index].Value.ToString(),
                        dgvOts.Rows[i].Cells[col_calDni.Index].Value.ToString());
                    
                    sw.WriteLine(tString);
                }

                for (j = 0; j < buf.Length; j++) sw.Write("-");
                sw.WriteLine();
            }



            // Opens the file with the same encoding as an MDI child of Global.mainForm, titled
            // with the file path.
            FrmDocument newFrm = new FrmDocument(tFormFile, Encoding.GetEncoding(1251));
            newFrm.MdiParent = Global.mainForm; //MDI parent

            newFrm.Text = tFormFile;
            newFrm.Show();


        }


    }
}
