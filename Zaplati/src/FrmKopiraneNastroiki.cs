/*
 * Copies chosen settings from another enterprise's database into the current enterprise's
 * database, replacing what the destination holds. Load fills the enterprise combo, and each
 * selection looks up that enterprise's database name into sImeDB. The transfer button builds a
 * source connection that differs from the current one only in its database, then runs one handler
 * per checked box, with all writes sharing one transaction on the destination. Some handlers point
 * Global.strPredprConn at the source while loading and switch it back before writing; finally
 * restores it as well. After a commit the application exits and asks to be restarted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    public class FrmKopiraneNastroiki : Form
    {
        /// <summary>
        /// Database name of the enterprise chosen in cbPredpriqtie; set to "" when the lookup
        /// returns no row, and bPrehvarli_Click refuses to run with that value.
        /// </summary>
        private string sImeDB;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cbPredpriqtie;
        private System.Windows.Forms.CheckBox ckbPodeleniq;
        private System.Windows.Forms.CheckBox ckbKatPers;
        private System.Windows.Forms.CheckBox ckbRazpPera;
        private System.Windows.Forms.Button bPrehvarli;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.CheckBox ckbVO;
        private System.Windows.Forms.CheckBox ckbParag;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox ckbKlasove;
        private System.Windows.Forms.CheckBox ckbSumatori;
        private System.Windows.Forms.CheckBox ckbTablicaDOD;
        private System.Windows.Forms.CheckBox ckbPromBazi;
        private System.Windows.Forms.Button bVsichki;
        /// <summary>
        /// Every CheckBox placed directly in this group is a transfer option, and its Text is the
        /// key the switch in bPrehvarli_Click dispatches on.
        /// </summary>
        private System.Windows.Forms.GroupBox grpCheck;
        /// <summary>
        /// Progress label, set to the caption of the item being copied.
        /// </summary>
        private System.Windows.Forms.Label lInfo;
        /// <summary>
        /// Month read from the source; the destination rows are always written under
        /// Global.rabMesec, which only seeds this picker.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpMesec;
        private System.Windows.Forms.CheckBox ckbShablon;
        private System.Windows.Forms.HelpProvider hlpKopiraneNastr;
        private System.Windows.Forms.Button bHelp;
        private CheckBox ckbSchetShemi;

        public FrmKopiraneNastroiki()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the picker and the list of source enterprises before the form is shown.
        /// </summary>
        private void FrmKopiraneNastroiki_Load(object sender, EventArgs e)
        {
            dtpMesec.Value = Global.rabMesec;
            //Зареждам всички предприятия в комбото, с изключение на текущото.
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            // Lists only enterprises the logged-in user has access to; a null login is sent as an
            // empty string, not as DBNull.
            SqlCommand cmd = new SqlCommand("select predpriqtie from dostap where p_ime = @user", conn);
            cmd.Parameters.AddWithValue("@user", Global.userLogin ?? "");
            cbPredpriqtie.Items.Clear();
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while(dr.Read())
                {
                    cbPredpriqtie.Items.Add(dr[0].ToString());
                }
                dr.Close();
            }
            catch(Exception exc)
            {
                MessageBox.Show(this, exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Close is requested, but the rest of the handler still runs on the partially
                // filled list.
                Close();
            }
            // The current enterprise is dropped so it cannot be chosen as its own source.
            cbPredpriqtie.Items.Remove(Global.predpriqtie);
            //Избирам първото, ако има.
            if (cbPredpriqtie.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which fills sImeDB; with an empty
                // list sImeDB stays unset and no enterprise is selected.
                cbPredpriqtie.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Resolves the selected enterprise's database name, which bPrehvarli_Click later uses as
        /// the Initial Catalog of the source connection.
        /// </summary>
        private void cbPredpriqtie_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Взвимам името на БД за избраното предприятие.
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            SqlCommand cmd = new SqlCommand("select imeDB from predpriqtiq where predpriqtie = @predpr", conn);
            cmd.Parameters.AddWithValue("@predpr", cbPredpriqtie.Text);
            try
            {
                conn.Open();
                object o = cmd.ExecuteScalar();
                // ExecuteScalar returns null when no row matches; a NULL column arrives as DBNull,
                // whose ToString is also "", so both cases end as "".
                if (o == null)
                {
                    sImeDB = "";
                }
                else
                {
                    sImeDB = o.ToString();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        //Селектира всички checkbox-ове в групата.
        private void bVsichki_Click(object sender, EventArgs e)
        {
            // Only direct children of grpCheck are visited; panel1 is not a CheckBox and is
            // skipped.
            foreach (Control cnt in grpCheck.Controls)
            {
                if (cnt is CheckBox)
                {
                    ((CheckBox)cnt).Checked = true;
                }
            }
            return;
        }

        /// <summary>
        /// Validates the choice, confirms with the user, then copies each checked item inside one
        /// destination transaction.
        /// </summary>
        private void bPrehvarli_Click(object sender, EventArgs e)
        {
            // bPrehvarli has DialogResult OK in the designer, which would close the form on any
            // click; resetting it keeps the form open after warnings, a "No" answer or an error.
            DialogResult = DialogResult.None;

            //Проверки за корректна информация.
            if (cbPredpriqtie.SelectedIndex == -1 || sImeDB == "")
            {
                MessageBox.Show(this, "Не сте избрали предприятие!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //Уточнявам кои чекбоксове са избрани.
            List<CheckBox> chbxList = new List<CheckBox>();
            // The list follows grpCheck.Controls order, i.e. the order they are added in
            // InitializeComponent: with all checked, "Сч. схеми" runs first and "Длъжности и кат.
            // персонал" last.
            foreach (Control cnt in grpCheck.Controls)
            {
                if (cnt is CheckBox && ((CheckBox)cnt).Checked)
                {
                    chbxList.Add((CheckBox)cnt);
                }
            }
            if (chbxList.Count == 0)
            {
                MessageBox.Show(this, "Не сте избрали нищо за прехвърляне!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show(this,
                "Сигурни ли сте, че искате да извършите прехвърлянето?\n" +
                "Данните за месеца в текущото предприятие ще бъдат изцяло заменени с тези от '" + cbPredpriqtie.Text + "'!",
                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            //Извършвам прехвърлянето в транзакция, в черековете ще има exception-и, ако не върви добре.           
            SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder(Global.strPredprConn); //Взимам информацията за връзката към БД.
            // Same server and credentials as the current enterprise, only the database changes: if
            // the current catalog is A and sImeDB is B, reads come from B and writes go to A.
            sb.InitialCatalog = sImeDB; //Указвам БД за източник на данните.
            string strPreahvrliOt = sb.ConnectionString;
            string strPreahvrliKum = Global.strPredprConn;
            // Both connections stay open for the whole loop; source reads run outside the
            // transaction, and only destination commands are enlisted.
            using (SqlConnection connPreahvrliOtBD = new SqlConnection(strPreahvrliOt))
            {
                using (SqlConnection connPreahvrliKumBD = new SqlConnection(strPreahvrliKum))
                {
                    try
                    {
                        connPreahvrliOtBD.Open();
                        connPreahvrliKumBD.Open();
                        // Commit is reached only after every selected item succeeds; an exception
                        // jumps to catch before Commit, so the deletes and inserts are not
                        // committed.
                        SqlTransaction transact = connPreahvrliKumBD.BeginTransaction();
                        foreach (CheckBox chbx in chbxList)
                        {
                            //Извършвам действията за всеки checkbox.
                            lInfo.Text = chbx.Text + "...";
                            // Pumps the message queue so the label repaints during this long
                            // synchronous loop.
                            Application.DoEvents();
                            SqlCommand cmdPreahvarliOt = new SqlCommand();
                            cmdPreahvarliOt.Connection = connPreahvrliOtBD;
                            SqlCommand cmdPreahvarliKum = new SqlCommand();
                            cmdPreahvarliKum.Connection = connPreahvrliKumBD;
                            cmdPreahvarliKum.Transaction = transact;
                            SqlDataReader drPreahvarliOt;
                            // Matching is by visible caption, so renaming a checkbox sends it to
                            // default and it is silently skipped.
                            switch (chbx.Text)
                            {
                                case "Разплащателни пера":
                                    //Изтривам предишните данни.
                                    cmdPreahvarliKum.CommandText = "delete from pera";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    cmdPreahvarliOt.CommandText =
                                        "select pero_id, pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag from pera";
                                    drPreahvarliOt = cmdPreahvarliOt.ExecuteReader();
                                    // With identity_insert on, the source pero_id values are kept,
                                    // so other tables that refer to pera ids in the destination
                                    // stay aligned with the copied rows.
                                    cmdPreahvarliKum.CommandText = "set identity_insert pera on";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    while (drPreahvarliOt.Read())
                                    {
                                        cmdPreahvarliKum.CommandText = "insert into pera (pero_id, pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)";
                                        cmdPreahvarliKum.Parameters.Clear();
                                        // Parameters @p0..@p10 map one to one onto the 11 selected
                                        // columns by ordinal, so the select list and insert list
                                        // must keep the same order.
                                        for (int j = 0; j < 11; j++)
                                        {
                                            cmdPreahvarliKum.Parameters.AddWithValue("@p" + j, drPreahvarliOt[j]);
                                        }
                                        cmdPreahvarliKum.ExecuteNonQuery();

                                    }
                                    // The reader is closed before the next command on the source
                                    // connection, because a connection without multiple active
                                    // result sets allows only one open reader.
                                    drPreahvarliOt.Close();
                                    cmdPreahvarliKum.Parameters.Clear();
                                    cmdPreahvarliKum.CommandText = "set identity_insert pera off";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    break;
                                case "Длъжности и кат. персонал":
                                    //Изтривам предишните данни. От таблицата на кат. персонал не изтривам, а само обновявам кода, за да не образувам празни полета в таблици, зависещи от кат. персонал.
                                    cmdPreahvarliKum.CommandText = "delete from dlajnosti";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    //Прехвърлям кат пероснал, само кода.
                                    cmdPreahvarliOt.CommandText = "select kgp_ime, kgp_nom from kat_personal";
                                    drPreahvarliOt = cmdPreahvarliOt.ExecuteReader();
                                    while (drPreahvarliOt.Read())
                                    {
                                        // Rows are matched on kgp_nom; a source category whose
                                        // number is not in the destination updates nothing and is
                                        // not inserted.
                                        cmdPreahvarliKum.CommandText = "update kat_personal set kgp_ime = @ime where kgp_nom = @nom";
                                        cmdPreahvarliKum.Parameters.Clear();
                                        cmdPreahvarliKum.Parameters.AddWithValue("@ime", drPreahvarliOt[0].ToString());
                                        cmdPreahvarliKum.Parameters.AddWithValue("@nom", drPreahvarliOt[1]);
                                        cmdPreahvarliKum.ExecuteNonQuery();

                                    }
                                    drPreahvarliOt.Close();
                                    //Прехвърлям длъжности.
                                    cmdPreahvarliOt.CommandText = "select dl_ime, kgp_nom from dlajnosti";
                                    drPreahvarliOt = cmdPreahvarliOt.ExecuteReader();
                                    while (drPreahvarliOt.Read())
                                    {
                                        // Positional insert: relies on dlajnosti having name then
                                        // category number as its column order in the destination.
                                        cmdPreahvarliKum.CommandText = "insert into dlajnosti values(@ime, @nom)";
                                        cmdPreahvarliKum.Parameters.Clear();
                                        cmdPreahvarliKum.Parameters.AddWithValue("@ime", drPreahvarliOt[0].ToString());
                                        cmdPreahvarliKum.Parameters.AddWithValue("@nom", drPreahvarliOt[1]);
                                        cmdPreahvarliKum.ExecuteNonQuery();

                                    }
                                    drPreahvarliOt.Close();
                                    break;
                                case "Поделения":
                                    //Изтривам предишните данни.
                                    cmdPreahvarliKum.CommandText = "delete from podeleniq";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    cmdPreahvarliOt.CommandText = "select pod_ime, pod_shifar from podeleniq";
                                    drPreahvarliOt = cmdPreahvarliOt.ExecuteReader();
                                    while (drPreahvarliOt.Read())
                                    {
                                        // Positional insert with the code first, while the select
                                        // returns name first; hence reader index 1 goes to @shifar
                                        // and index 0 to @ime.
                                        cmdPreahvarliKum.CommandText = "insert into podeleniq values(@shifar, @ime)";
                                        cmdPreahvarliKum.Parameters.Clear();
                                        cmdPreahvarliKum.Parameters.AddWithValue("@shifar", drPreahvarliOt[1].ToString());
                                        cmdPreahvarliKum.Parameters.AddWithValue("@ime", drPreahvarliOt[0].ToString());
                                        cmdPreahvarliKum.ExecuteNonQuery();
                                    }
                                    drPreahvarliOt.Close();
                                    break;
                                case "Параграфи":
                                    //Взимам параграфите от източника.
                                    Global.strPredprConn = strPreahvrliOt;
                                    List<Paragraf> parList = Paragraf.ParagrafiVMesec(dtpMesec.Value, connPreahvrliOtBD);
                                    //Връщам се към текущо предприятие и записвам.
                                    Global.strPredprConn = strPreahvrliKum;
                                    //Изтривам предишните данни за месеца.
                                    cmdPreahvarliKum.CommandText = "delete from paragrafi where par_rab_mesec = '" + Global.rabMesec.ToString("MM-dd-yyyy") + "'";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    for (int i = 0; i < parList.Count; i++)
                                    {
                                        // Zero id together with the month rewrite turns each
                                        // loaded item into a new row of the working month;
                                        // DobaviDB returning false aborts the whole transfer.
                                        parList[i].par_id = 0;//Ще се вкара като нов.
                                        parList[i].rabMesec = Global.rabMesec;//Изравням месеца на параграфите.
                                        if (!parList[i].DobaviDB(transact))
                                        {
                                            throw new Exception("Грешка при записването на параграфите!");
                                        }
                                    }
                                    break;
                                case "Вид осигурен":
                                    // No delete here: each source row is inserted if its vo_id is
                                    // missing, otherwise its name is overwritten, and destination
                                    // rows absent from the source are left as they are.
                                    cmdPreahvarliOt.CommandText = "select vo_id, vo_ime from vid_osiguren";
                                    drPreahvarliOt = cmdPreahvarliOt.ExecuteReader();
                                    while (drPreahvarliOt.Read())
                                    {
                                        // The existence test and the insert or update run as one
                                        // batch on the destination, inside the transaction.
                                        cmdPreahvarliKum.CommandText =
                                            "if not exists (select vo_ime from vid_osiguren where vo_id = @id)\r\n" +
                                            "insert into vid_osiguren values(@id, @ime)\r\n" +
                                            "else\r\n" +
                                            "update vid_osiguren set vo_ime = @ime where vo_id = @id";
                                        cmdPreahvarliKum.Parameters.Clear();
                                        cmdPreahvarliKum.Parameters.AddWithValue("@id", drPreahvarliOt[0]);
                                        cmdPreahvarliKum.Parameters.AddWithValue("@ime", drPreahvarliOt[1]);
                                        cmdPreahvarliKum.ExecuteNonQuery();
                                    }
                                    drPreahvarliOt.Close();
                                    break;
                                case "Класове":
                                    //Взимам класовете от източника.
                                    KlasCollection klColl = new KlasCollection(dtpMesec.Value, connPreahvrliOtBD);
                                    //Изтривам предишните данни за месеца.
                                    cmdPreahvarliKum.CommandText = "delete from klasove where kl_rab_mesec = '" + Global.rabMesec.ToString("MM-dd-yyyy") + "'";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    for (int i = 0; i < klColl.Count; i++)
                                    {
                                        // Same re-keying as for paragraphs: new id, and the month
                                        // of the current working period.
                                        klColl[i].klas_id = 0;//Ще се вкара като нов.
                                        klColl[i].rabMesec = Global.rabMesec;//Изравням месеца на класовете.
                                        if (!klColl[i].DobaviDB(transact))
                                        {
                                            throw new Exception("Грешка при записването на класовете!");
                                        }
                                    }
                                    break;
                                case "Таблица ДОД":
                                    //Записвам таблица ДОД от източника.
                                    Global.strPredprConn = strPreahvrliOt;
                                    // The collection is built with only the month, so the source
                                    // connection string has to be in place while it loads.
                                    TablicaDodCollection tablDod = new TablicaDodCollection(dtpMesec.Value);
                                    //Връщам се към текущо предприятие и записвам.
                                    Global.strPredprConn = strPreahvrliKum;
                                    tablDod.rabMesec = Global.rabMesec;
                                    // The working month is set before the delete, so the
                                    // collection's own delete clears the destination month it is
                                    // about to write.
                                    tablDod.IztriiMesecDB(transact);
                                    if (!tablDod.DobaviDB(transact))
                                    {
                                        throw new Exception("Грешка при записването на Таблица ДОД!");
                                    }
                                    break;
                                case "Суматори":
                                    //Взимам суматорите от източника.
                                    Global.strPredprConn = strPreahvrliOt;
                                    // Loaded from the source month on the source connection, with
                                    // the flag argument fixed to true.
                                    List<Sumator> sumList = Sumator.SumatoriVMesec(dtpMesec.Value, true, connPreahvrliOtBD);
                                    //Връщам се към текущо предприятие и записвам.
                                    Global.strPredprConn = strPreahvrliKum;
                                    //Изтривам предишните данни за месеца.
                                    cmdPreahvarliKum.CommandText = "delete from sumatori where sum_rab_mesec = '" + Global.rabMesec.ToString("MM-dd-yyyy") + "'";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    for (int i = 0; i < sumList.Count; i++)
                                    {
                                        sumList[i].sum_id = 0;//Ще се вкара като нов.
                                        sumList[i].rabMesec = Global.rabMesec;//Изравням месеца на суматорите.
                                        if (!sumList[i].DobaviDB(transact))
                                        {
                                            throw new Exception("Грешка при записването на суматорите!");
                                        }
                                    }
                                    break;
                                case "Шаблони счетоводна":
                                    //Прехвърлям шаблоните за счетоводна.
                                    Global.strPredprConn = strPreahvrliOt;
                                    List<Shablon_VO> shList = new List<Shablon_VO>();
                                    // PopalniSpisak is given only the list and the month, so the
                                    // switched global connection string is what points it at the
                                    // source.
                                    Shablon_VO.PopalniSpisak(shList, dtpMesec.Value);
                                    //Връщам се към текущо предприятие и записвам.
                                    Global.strPredprConn = strPreahvrliKum;
                                    //Изтривам предишните данни за месеца.
                                    cmdPreahvarliKum.CommandText = "delete from shablon_vo where sh_rab_mesec = '" + Global.rabMesec.ToString("MM-dd-yyyy") + "'";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    for (int i = 0; i < shList.Count; i++)
                                    {
                                        shList[i].sh_id = 0;//Ще се вкара като нов.
                                        shList[i].rabMesec = Global.rabMesec;//Изравням месеца на шаблоните.
                                        if (!shList[i].DobaviDB(transact))
                                        {
                                            throw new Exception("Грешка при записването на шаблоните за счетоводна!");
                                        }
                                    }
                                    break;
                                case "Променливи бази":
                                    //Записвам променливи бази от източника.
                                    Global.strPredprConn = strPreahvrliOt;
                                    // Built from the source month while the global string points
                                    // at the source; nothing is deleted before it is written.
                                    PromBazi pb = new PromBazi(dtpMesec.Value);
                                    //Връщам се към текущо предприятие и записвам.
                                    Global.strPredprConn = strPreahvrliKum;
                                    pb.rabMesec = Global.rabMesec;
                                    if (!pb.DobaviDB(transact))
                                    {
                                        throw new Exception("Грешка при записването на променливите бази!");
                                    }
                                    break;
                                case "Сч. схеми":
                                    //Записвам схеми за счет-довдни плащания.
                                    Global.strPredprConn = strPreahvrliOt;
                                    List<Spravki.SchetovodnaShema> shSchetList = new List<Spravki.SchetovodnaShema>();
                                    // No month is passed, and the delete that follows clears
                                    // schet_shemi entirely rather than for one month.
                                    Spravki.SchetovodnaShema.PopalniSpisak(shSchetList);
                                    Global.strPredprConn = strPreahvrliKum;
                                    cmdPreahvarliKum.CommandText = "delete from schet_shemi";
                                    cmdPreahvarliKum.ExecuteNonQuery();
                                    foreach (Spravki.SchetovodnaShema shSh in shSchetList)
                                    {
                                        // Zero id makes DobaviDB write each scheme as new; its
                                        // templates are then written as copies via Kopirai, and
                                        // any false result aborts the transfer.
                                        shSh.schID = 0;
                                        if (!shSh.DobaviDB(transact))
                                            throw new Exception("Грешка при записването на счетоводните схеми!");
                                        foreach(Spravki.SchShablon shS in shSh.shabloni)
                                        {
                                            Spravki.SchShablon shNew = shS.Kopirai();
                                            if (!shNew.DobaviDB(transact))
                                                throw new Exception("Грешка при записването на счетоводните схеми!");
                                        }
                                    }
                                    break;
                                // Captions without a case, such as a newly added checkbox, do
                                // nothing.
                                default:
                                    break;
                            }

                        }
                        // The commit covers every selected item, so the destination gets either
                        // all of them or none.
                        transact.Commit();

                        // OK is set before Application.Exit, which closes all open forms and ends
                        // the message loop, so the user has to start the program again.
                        DialogResult = DialogResult.OK;
                        MessageBox.Show(this, "Прехвърлянето завърши успешно!\nСтартирайте програмата отново.",
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Application.Exit();

                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(this, exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Runs on success and on error, so an exception thrown while the global
                        // string points at the source cannot leave it there.
                        Global.strPredprConn = strPreahvrliKum;
                        connPreahvrliOtBD.Close();
                        connPreahvrliKumBD.Close();
                    }
                }
            }
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens the help file set on the HelpProvider at a fixed topic id; the same id is
            // registered for F1 on the form in InitializeComponent.
            Help.ShowHelp(this, hlpKopiraneNastr.HelpNamespace, HelpNavigator.TopicId, "1150");
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Standard designer disposal: components is disposed only when called from Dispose(), not
        /// from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order of grpCheck.Controls.Add sets the order in which
        /// bPrehvarli_Click copies the items, bZatvori is the CancelButton, and bPrehvarli carries
        /// DialogResult OK, which its click handler resets.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            this.cbPredpriqtie = new System.Windows.Forms.ComboBox();
            this.grpCheck = new System.Windows.Forms.GroupBox();
            this.ckbSchetShemi = new System.Windows.Forms.CheckBox();
            this.ckbPromBazi = new System.Windows.Forms.CheckBox();
            this.ckbRazpPera = new System.Windows.Forms.CheckBox();
            this.ckbVO = new System.Windows.Forms.CheckBox();
            this.ckbShablon = new System.Windows.Forms.CheckBox();
            this.ckbSumatori = new System.Windows.Forms.CheckBox();
            this.ckbTablicaDOD = new System.Windows.Forms.CheckBox();
            this.ckbKlasove = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ckbParag = new System.Windows.Forms.CheckBox();
            this.ckbPodeleniq = new System.Windows.Forms.CheckBox();
            this.ckbKatPers = new System.Windows.Forms.CheckBox();
            this.bPrehvarli = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.bVsichki = new System.Windows.Forms.Button();
            this.lInfo = new System.Windows.Forms.Label();
            this.dtpMesec = new System.Windows.Forms.DateTimePicker();
            this.hlpKopiraneNastr = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            this.grpCheck.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(91, 13);
            label1.TabIndex = 0;
            label1.Text = "От предприятие:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(286, 15);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(43, 13);
            label2.TabIndex = 7;
            label2.Text = "Месец:";
            // 
            // cbPredpriqtie
            // 
            this.cbPredpriqtie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPredpriqtie.FormattingEnabled = true;
            this.cbPredpriqtie.Location = new System.Drawing.Point(109, 12);
            this.cbPredpriqtie.Name = "cbPredpriqtie";
            this.cbPredpriqtie.Size = new System.Drawing.Size(171, 21);
            this.cbPredpriqtie.Sorted = true;
            this.cbPredpriqtie.TabIndex = 1;
            this.cbPredpriqtie.SelectedIndexChanged += new System.EventHandler(this.cbPredpriqtie_SelectedIndexChanged);
            // 
            // grpCheck
            // 
            this.grpCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCheck.Controls.Add(this.ckbSchetShemi);
            this.grpCheck.Controls.Add(this.ckbPromBazi);
            this.grpCheck.Controls.Add(this.ckbRazpPera);
            this.grpCheck.Controls.Add(this.ckbVO);
            this.grpCheck.Controls.Add(this.ckbShablon);
            this.grpCheck.Controls.Add(this.ckbSumatori);
            this.grpCheck.Controls.Add(this.ckbTablicaDOD);
            this.grpCheck.Controls.Add(this.ckbKlasove);
            this.grpCheck.Controls.Add(this.panel1);
            this.grpCheck.Controls.Add(this.ckbParag);
            this.grpCheck.Controls.Add(this.ckbPodeleniq);
            this.grpCheck.Controls.Add(this.ckbKatPers);
            this.grpCheck.Location = new System.Drawing.Point(12, 39);
            this.grpCheck.Name = "grpCheck";
            this.grpCheck.Size = new System.Drawing.Size(426, 134);
            this.grpCheck.TabIndex = 2;
            this.grpCheck.TabStop = false;
            this.grpCheck.Text = "Прехвърляне на:";
            // 
            // ckbSchetShemi
            // 
            this.ckbSchetShemi.AutoSize = true;
            this.ckbSchetShemi.Location = new System.Drawing.Point(179, 42);
            this.ckbSchetShemi.Name = "ckbSchetShemi";
            this.ckbSchetShemi.Size = new System.Drawing.Size(75, 17);
            this.ckbSchetShemi.TabIndex = 16;
            this.ckbSchetShemi.Text = "Сч. схеми";
            this.ckbSchetShemi.UseVisualStyleBackColor = true;
            // 
            // ckbPromBazi
            // 
            this.ckbPromBazi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbPromBazi.AutoSize = true;
            this.ckbPromBazi.Location = new System.Drawing.Point(274, 65);
            this.ckbPromBazi.Name = "ckbPromBazi";
            this.ckbPromBazi.Size = new System.Drawing.Size(117, 17);
            this.ckbPromBazi.TabIndex = 13;
            this.ckbPromBazi.Text = "Променливи бази";
            this.ckbPromBazi.UseVisualStyleBackColor = true;
            // 
            // ckbRazpPera
            // 
            this.ckbRazpPera.AutoSize = true;
            this.ckbRazpPera.Location = new System.Drawing.Point(6, 19);
            this.ckbRazpPera.Name = "ckbRazpPera";
            this.ckbRazpPera.Size = new System.Drawing.Size(134, 17);
            this.ckbRazpPera.TabIndex = 0;
            this.ckbRazpPera.Text = "Разплащателни пера";
            this.ckbRazpPera.UseVisualStyleBackColor = true;
            // 
            // ckbVO
            // 
            this.ckbVO.AutoSize = true;
            this.ckbVO.Location = new System.Drawing.Point(6, 65);
            this.ckbVO.Name = "ckbVO";
            this.ckbVO.Size = new System.Drawing.Size(94, 17);
            this.ckbVO.TabIndex = 6;
            this.ckbVO.Text = "Вид осигурен";
            this.ckbVO.UseVisualStyleBackColor = true;
            // 
            // ckbShablon
            // 
            this.ckbShablon.AutoSize = true;
            this.ckbShablon.Location = new System.Drawing.Point(6, 88);
            this.ckbShablon.Name = "ckbShablon";
            this.ckbShablon.Size = new System.Drawing.Size(132, 17);
            this.ckbShablon.TabIndex = 15;
            this.ckbShablon.Text = "Шаблони счетоводна";
            this.ckbShablon.UseVisualStyleBackColor = true;
            // 
            // ckbSumatori
            // 
            this.ckbSumatori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbSumatori.AutoSize = true;
            this.ckbSumatori.Location = new System.Drawing.Point(274, 88);
            this.ckbSumatori.Name = "ckbSumatori";
            this.ckbSumatori.Size = new System.Drawing.Size(75, 17);
            this.ckbSumatori.TabIndex = 12;
            this.ckbSumatori.Text = "Суматори";
            this.ckbSumatori.UseVisualStyleBackColor = true;
            // 
            // ckbTablicaDOD
            // 
            this.ckbTablicaDOD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbTablicaDOD.AutoSize = true;
            this.ckbTablicaDOD.Location = new System.Drawing.Point(274, 42);
            this.ckbTablicaDOD.Name = "ckbTablicaDOD";
            this.ckbTablicaDOD.Size = new System.Drawing.Size(98, 17);
            this.ckbTablicaDOD.TabIndex = 11;
            this.ckbTablicaDOD.Text = "Таблица ДОД";
            this.ckbTablicaDOD.UseVisualStyleBackColor = true;
            // 
            // ckbKlasove
            // 
            this.ckbKlasove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbKlasove.AutoSize = true;
            this.ckbKlasove.Location = new System.Drawing.Point(274, 19);
            this.ckbKlasove.Name = "ckbKlasove";
            this.ckbKlasove.Size = new System.Drawing.Size(69, 17);
            this.ckbKlasove.TabIndex = 10;
            this.ckbKlasove.Text = "Класове";
            this.ckbKlasove.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Enabled = false;
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point(267, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 128);
            this.panel1.TabIndex = 9;
            // 
            // ckbParag
            // 
            this.ckbParag.AutoSize = true;
            this.ckbParag.Location = new System.Drawing.Point(6, 42);
            this.ckbParag.Name = "ckbParag";
            this.ckbParag.Size = new System.Drawing.Size(83, 17);
            this.ckbParag.TabIndex = 5;
            this.ckbParag.Text = "Параграфи";
            this.ckbParag.UseVisualStyleBackColor = true;
            // 
            // ckbPodeleniq
            // 
            this.ckbPodeleniq.AutoSize = true;
            this.ckbPodeleniq.Location = new System.Drawing.Point(179, 19);
            this.ckbPodeleniq.Name = "ckbPodeleniq";
            this.ckbPodeleniq.Size = new System.Drawing.Size(82, 17);
            this.ckbPodeleniq.TabIndex = 3;
            this.ckbPodeleniq.Text = "Поделения";
            this.ckbPodeleniq.UseVisualStyleBackColor = true;
            // 
            // ckbKatPers
            // 
            this.ckbKatPers.AutoSize = true;
            this.ckbKatPers.Location = new System.Drawing.Point(6, 111);
            this.ckbKatPers.Name = "ckbKatPers";
            this.ckbKatPers.Size = new System.Drawing.Size(168, 17);
            this.ckbKatPers.TabIndex = 2;
            this.ckbKatPers.Text = "Длъжности и кат. персонал";
            this.ckbKatPers.UseVisualStyleBackColor = true;
            // 
            // bPrehvarli
            // 
            this.bPrehvarli.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bPrehvarli.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bPrehvarli.Location = new System.Drawing.Point(282, 179);
            this.bPrehvarli.Name = "bPrehvarli";
            this.bPrehvarli.Size = new System.Drawing.Size(75, 23);
            this.bPrehvarli.TabIndex = 4;
            this.bPrehvarli.Text = "Прехвърли";
            this.bPrehvarli.UseVisualStyleBackColor = true;
            this.bPrehvarli.Click += new System.EventHandler(this.bPrehvarli_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(363, 179);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 5;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bVsichki
            // 
            this.bVsichki.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bVsichki.Location = new System.Drawing.Point(201, 179);
            this.bVsichki.Name = "bVsichki";
            this.bVsichki.Size = new System.Drawing.Size(75, 23);
            this.bVsichki.TabIndex = 3;
            this.bVsichki.Text = "Всички";
            this.bVsichki.UseVisualStyleBackColor = true;
            this.bVsichki.Click += new System.EventHandler(this.bVsichki_Click);
            // 
            // lInfo
            // 
            this.lInfo.Location = new System.Drawing.Point(41, 184);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(154, 13);
            this.lInfo.TabIndex = 6;
            // 
            // dtpMesec
            // 
            this.dtpMesec.CustomFormat = "MM-yyyy";
            this.dtpMesec.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpMesec.Location = new System.Drawing.Point(335, 11);
            this.dtpMesec.Name = "dtpMesec";
            this.dtpMesec.ShowUpDown = true;
            this.dtpMesec.Size = new System.Drawing.Size(103, 20);
            this.dtpMesec.TabIndex = 8;
            // 
            // hlpKopiraneNastr
            // 
            this.hlpKopiraneNastr.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new System.Drawing.Point(12, 179);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 9;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmKopiraneNastroiki
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(450, 214);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.dtpMesec);
            this.Controls.Add(label2);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.bVsichki);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bPrehvarli);
            this.Controls.Add(this.grpCheck);
            this.Controls.Add(this.cbPredpriqtie);
            this.Controls.Add(label1);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpKopiraneNastr.SetHelpKeyword(this, "1150");
            this.hlpKopiraneNastr.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmKopiraneNastroiki";
            this.hlpKopiraneNastr.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Прехвърляне на настройки";
            this.Load += new System.EventHandler(this.FrmKopiraneNastroiki_Load);
            this.grpCheck.ResumeLayout(false);
            this.grpCheck.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
