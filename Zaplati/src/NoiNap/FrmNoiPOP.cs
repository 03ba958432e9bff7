/*
 * Collects sickness-benefit records and counts them by type on the form: either a list handed to
 * the constructor, or the records of one unit loaded on each Добави click. On ОК, SazdaiOpisi cuts
 * the records into batches of 50. For each batch it writes a POPO data file and fills six per-type
 * lists; SpravkaOpisi then writes the printable description and sets the broi* totals, which
 * PopalniPrPismo writes into the POPP data file and its template-based .ref. These lists, totals
 * and broiDisketi are shared between the steps, so their per-batch order matters. Finally the .ref
 * files are shown and ZapisNaDisketa copies each batch's data files.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.Pechat;
using System.IO;
using System.Text;
using System.Globalization;
using Zaplati.ZPGlobal;

namespace Zaplati.NoiNap
{
    public partial class FrmNoiPOP : Form, INoiNapFunc
    {
        /// <summary>
        /// Running total of records taken in by every Добави click. bOK_Click reads zero as
        /// "nothing added yet", and the final message reports this total.
        /// </summary>
        private int obstoZapisi;
        /// <summary>
        /// While SazdaiOpisi runs, this is the index put into every file name of the batch being
        /// written. Afterwards it is the number of batches, which bOK_Click and ZapisNaDisketa loop
        /// over.
        /// </summary>
        private int broiDisketi;
        /// <summary>
        /// The patterns take the batch index, so batch 2 gives POPO20072.txt. The .txt files hold
        /// data lines and the .ref files printable text; the names are relative, so the files land
        /// in the current directory.
        /// </summary>
        private string fmtPopo = "POPO2007{0}.txt";
        private string fmtPopp = "POPP2007{0}.txt";
        private string fmtPopoRef = "POPO2007{0}.ref";
        private string fmtPoppRef = "POPP2007{0}.ref";
        /// <summary>
        /// Per-type lists for the batch being written: sick-leave sheets (type 0), types 1, 2 and
        /// 3, then types 6 and 7. SazdaiOpisi fills them and SpravkaOpisi empties them at the end
        /// of each batch.
        /// </summary>
        private List<DnevnikZapis> lstBLOpis;
        private List<DnevnikZapis> lstBremOpis;
        private List<DnevnikZapis> lstDeteOpis;
        private List<DnevnikZapis> lstPromOpis;
        private List<DnevnikZapis> lstBasta15;
        private List<DnevnikZapis> lstBasta410;
        /// <summary>
        /// Every record to export. In diary mode this is the very list the caller passed in, so
        /// sorting it in bDobavi_Click also reorders the caller's list.
        /// </summary>
        private List<DnevnikZapis> zapisi;
        /// <summary>
        /// True when the form was built with a list; bDobavi_Click then counts that list instead of
        /// loading a unit.
        /// </summary>
        private bool bOtDnevnik;
        /// <summary>
        /// Totals for the current batch, set by SpravkaOpisi and written by PopalniPrPismo. Each
        /// count excludes attachment-only records, while each ...Pril total sums broiKodove over
        /// all records of that type, attachment-only ones included.
        /// </summary>
        private int broiBL;
        private int broiBLPril;
        private int broiBrem;
        private int broiBremPril;
        private int broiDete;
        private int broiDetePril;
        private int broiProm;
        private int broiPromPril;
        private int broiBasta15;
        private int broiB15Pril;
        private int broiBasta410;
        private int broiB410Pril;
        /// <summary>
        /// Template read by PopalniPrPismo for the printable letter; the error message there names
        /// the same file.
        /// </summary>
        private string poppTpl = "popp07.tpl";
        /// <summary>
        /// Code page for every file written and shown. NoiNap_Load sets it, so the form must have
        /// loaded before ОК is handled.
        /// </summary>
        private Encoding fileEnc;

        /// <summary>
        /// Employer data, loaded once in the constructor. It supplies the ЕИК at the start of every
        /// data line and the letter's header values.
        /// </summary>
        private DanniRab rab;
        /// <summary>
        /// Cache of bearers by prinID, so DobaviZaNoi reads each one from the database at most once
        /// per form.
        /// </summary>
        private Dictionary<int, Prinositel> dicPrinositeli;

        

        /// <summary>
        /// Default mode starts with an empty record list, which fills unit by unit through Добави.
        /// </summary>
        public FrmNoiPOP()
        {
            InitializeComponent();

            lstBLOpis = new List<DnevnikZapis>();
            lstBremOpis = new List<DnevnikZapis>();
            lstDeteOpis = new List<DnevnikZapis>();
            lstPromOpis = new List<DnevnikZapis>();
            lstBasta15 = new List<DnevnikZapis>();
            lstBasta410 = new List<DnevnikZapis>();
            zapisi = new List<DnevnikZapis>();
            // The employer data are read during construction, so opening the form already touches
            // the database.
            rab = new DanniRab();
            rab.LoadFromDB();
            dicPrinositeli = new Dictionary<int, Prinositel>();
            bOtDnevnik = false;
        }

        /// <summary>
        /// Diary mode exports the given list as it is. The unit radio buttons and the unit box are
        /// disabled, and rbZveno stays checked as set in the designer.
        /// </summary>
        public FrmNoiPOP(List<DnevnikZapis> dnz)
        {
            InitializeComponent();

            lstBLOpis = new List<DnevnikZapis>();
            lstBremOpis = new List<DnevnikZapis>();
            lstDeteOpis = new List<DnevnikZapis>();
            lstPromOpis = new List<DnevnikZapis>();
            lstBasta15 = new List<DnevnikZapis>();
            lstBasta410 = new List<DnevnikZapis>();
            // The reference itself is kept, not a copy, so items counted and sorted here are the
            // caller's items.
            zapisi = dnz;
            rab = new DanniRab();
            rab.LoadFromDB();
            dicPrinositeli = new Dictionary<int, Prinositel>();
            bOtDnevnik = true;
            rbZveno.Enabled = rbEgn.Enabled = eZveno.Enabled = false;
        }

        private void NoiPOP_Load(object sender, EventArgs e)
        {
            // избира данните по подразбиране
            eBulstat.Text = rab.bulstat;
            // The read-only ОИД box shows the code built from the working month; the Булстат box
            // beside it comes from the employer data.
            eOid.Text = new Oid(Global.rabMesec).kod.ToString();
            // The first bearer and representative are preselected because PopalniPrPismo looks
            // both up by the combo text.
            Prinositel.PopylniSpisak(cbPrin);
            if (cbPrin.Items.Count > 0)
            {
                cbPrin.SelectedIndex = 0;
            }
            
            Predstavliavasht.PopylniSpisak(cbPredst);
            if (cbPredst.Items.Count > 0)
            {
                cbPredst.SelectedIndex = 0;
            }
            // The filing date defaults to today; the designer leaves the picker disabled.
            edtpDataPodavane.data = DateTime.Today;

            // A "NoiEncoding" value of "ANSI" selects code page 1251 (Windows Cyrillic). Any other
            // value selects 866 (DOS Cyrillic), and all files use that choice.
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
            {
                fileEnc = Encoding.GetEncoding(1251);
            }
            else
            {
                fileEnc = Encoding.GetEncoding(866);   
            }
        }

        /// <summary>
        /// Only rbZveno has this handler. The pair raises it too when rbEgn is picked, because
        /// rbZveno then unchecks. Unit mode uses the typed unit; ЕГН mode hides that box and shows
        /// cbZveno, which eEgn_TextChanged fills.
        /// </summary>
        private void rbZveno_CheckedChanged(object sender, EventArgs e)
        {
            if (rbZveno.Checked)
            {
                eEgn.Enabled = false;
                eZveno.Visible = true;
                // Clearing the input of the mode being left keeps an old value from being used
                // after switching back.
                eEgn.Text = "";
                cbZveno.Visible = false;
            }
            else
            {
                eZveno.Text = "";
                eEgn.Enabled = true;
                eZveno.Visible = false; 
                // With the list emptied, bDobavi_Click returns early until a full ЕГН is typed
                // again.
                cbZveno.Items.Clear();
                cbZveno.Visible = true;
            }
        }

        /// <summary>
        /// намира звената на служителя по ЕГН
        /// </summary>
        private void eEgn_TextChanged(object sender, EventArgs e)
        {
            // The lookup runs only once the text reaches 10 characters, which is also the box's
            // MaxLength; shorter text leaves the list as it is.
            if (eEgn.Text.Length < 10)
            {
                return;
            }
            cbZveno.Items.Clear();
            DateTime rm = Global.rabMesec;
            SqlConnection con = new SqlConnection(Global.strPredprConn);
            SqlCommand com = new SqlCommand();
            com.Connection = con;
            // The ЕГН is passed as a parameter. The date window runs from Global.rabMesec to the
            // last day of its month, written as MM-dd-yyyy literals; a working month in April ends
            // the range at 04-30 of that year.
            com.CommandText = 
                String.Format("select kad_id, k_slno from kadri where k_egn = @egn " + 
                              "and k_data_promqna between '{0}' and '{1}' " +
                              "order by kad_id, k_data_promqna desc", 
                              rm.ToString("MM-dd-yyyy"),
                              new DateTime(rm.Year, rm.Month, DateTime.DaysInMonth(rm.Year, rm.Month))
                              .ToString("MM-dd-yyyy"));
            com.Parameters.AddWithValue("@egn", eEgn.Text);
            try
            {
                con.Open();
                SqlDataReader read = com.ExecuteReader();
                List<int> list = new List<int>();
                while (read.Read())
                {
                    // Rows come ordered by kad_id and then newest change first, so only the first
                    // row of each kad_id is kept, giving its latest unit. For example, rows (5, A
                    // newest), (5, B), (7, C) yield units A and C.
                    if (!list.Contains((int)read[0]))
                    {
                        list.Add((int)read[0]);
                        cbZveno.Items.Add(read[1].ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                // A failing query is reported, and any units read before the failure stay in the
                // list.
                MessageBox.Show(this, exc.Message, this.Text, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }

            // Units found for an earlier ID are cleared before each lookup.
            if (cbZveno.Items.Count > 0)
            {
                // Preselecting the first unit gives bDobavi_Click a unit in cbZveno.Text.
                cbZveno.SelectedIndex = 0;
            }
        }

        // добавя служители и записи със съответните болнични листове в броячите от формата
        private void bDobavi_Click(object sender, EventArgs e)
        {
            DnevnikZapisCollection colZap;
            int brZapisi = 0;

            // Unit mode loads the typed unit for the working month. ЕГН mode loads the unit chosen
            // in cbZveno, and with no unit found the click does nothing.
            if (rbZveno.Checked)
                colZap = new DnevnikZapisCollection(eZveno.Text, Global.rabMesec);
            else
            {
                if (cbZveno.Items.Count == 0)
                    return;
                colZap = new DnevnikZapisCollection(cbZveno.Text, Global.rabMesec);
            }
            // Diary mode counts the whole passed list. Otherwise the unit's records are sorted
            // here and appended below, and brZapisi is how many items the loop walks.
            if (bOtDnevnik)
            {
                zapisi.Sort();
                brZapisi = zapisi.Count;
            }
            else
            {
                colZap.Sort();
                brZapisi = colZap.Count;
            }
            // This is where the new items start in zapisi: 0 in diary mode, otherwise the old
            // length, so zapisi[nachalo + i] is the item just appended. With 3 records held and 2
            // loaded, the loop reads indices 3 and 4.
            int nachalo = bOtDnevnik ? 0 : zapisi.Count;
            for (int i = 0; i < brZapisi; i++)
            {
                if (!bOtDnevnik)
                    zapisi.Add(colZap[i]);

                obstoZapisi++;

                // Attachment-only records go to the Доп. прил. counter whatever their type. Other
                // records are counted by type: 1, 6 and 7 share one label, and any other type adds
                // only to obstoZapisi. Each label parses its own text, so it is a running total
                // over all clicks.
                if (zapisi[nachalo + i].samoPril)
                {
                    lDopPril.Text = (int.Parse(lDopPril.Text) + 1).ToString();
                }
                else switch (zapisi[nachalo + i].tipDokument.tip)
                    {
                        case 0:
                            lBoln.Text = (int.Parse(lBoln.Text) + 1).ToString();
                            break;

                        case 1:
                        case 6:
                        case 7:
                            lBrRajdane.Text = (int.Parse(lBrRajdane.Text) + 1).ToString();
                            break;

                        case 2:
                            lGlDete.Text = (int.Parse(lGlDete.Text) + 1).ToString();
                            break;

                        case 3:
                            lPromeni.Text = (int.Parse(lPromeni.Text) + 1).ToString();
                            break;
                    }

                // Letting queued events run allows the labels to repaint while a large unit is
                // being counted.
                Application.DoEvents();
            }

            // The bold caption shows that records are already held, so ОК will not load the
            // current input again.
            if (obstoZapisi > 0)
            {
                bDobavi.Font = new System.Drawing.Font(bDobavi.Font, System.Drawing.FontStyle.Bold);
            }
        }

        // сглобява документите
        private void bOK_Click(object sender, EventArgs e)
        {
            // bOK carries DialogResult.OK. If nothing was added yet, the current input is tried
            // once; if that still yields no records, the result is reset to None so the form stays
            // open.
            if (obstoZapisi == 0)
            {
                bDobavi_Click(sender, e);
                if (obstoZapisi == 0)
                {
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }            

            // SazdaiOpisi sets DialogResult to None when the template cannot be read; in that case
            // no document is shown and nothing is saved.
            SazdaiOpisi();

            if (DialogResult == DialogResult.None)
                return;

            // Each batch's two printable .ref files open as child windows of the owner form,
            // decoded with the same code page they were written in.
            for (int i = 0; i < broiDisketi; i++)
            {
                string filename = String.Format(this.fmtPopoRef, i);
                FrmDocument frmDoc = new FrmDocument(filename, fileEnc);
                frmDoc.MdiParent = this.Owner;
                frmDoc.Text = filename;
                frmDoc.Show();
                filename = String.Format(this.fmtPoppRef, i);
                frmDoc = new FrmDocument(filename, fileEnc);
                frmDoc.MdiParent = this.Owner;
                frmDoc.Text = filename;
                frmDoc.Show();
            }

            MessageBox.Show(this, "Брой записи = " + obstoZapisi,
                this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // The form closes only after every batch's data files were copied. A cancelled or
            // failed save leaves it open, with the working files already on disk.
            if (ZapisNaDisketa())
            {
                this.Close();
            }
        }

        /// <summary>
        /// Writes up to 50 records per POPO file. For example, 120 records give batches 0, 1 and 2
        /// holding 50, 50 and 20, and broiDisketi ends at 3; with no records, no file is written.
        /// </summary>
        private void SazdaiOpisi()
        {
            int index = 0;
            broiDisketi = 0;
            while (index < zapisi.Count)
            {
                using (StreamWriter write = new StreamWriter(String.Format(this.fmtPopo, broiDisketi), false, 
                    fileEnc))
                {
                    // Each record gets its data line and goes into its type list. A type other
                    // than 0, 1, 2, 3, 6 or 7 gets a data line but no place in the description or
                    // the totals.
                    for (int i = index; i < zapisi.Count && i < index + 50; i++)
                    {                        
                        DobaviZaNoi(write, zapisi[i]);
                        switch (zapisi[i].tipDokument.tip)
                        {
                            case 0:
                                lstBLOpis.Add(zapisi[i]);
                                break;
                            case 1:
                                lstBremOpis.Add(zapisi[i]);
                                break;
                            case 2:
                                lstDeteOpis.Add(zapisi[i]);
                                break;
                            case 3:
                                lstPromOpis.Add(zapisi[i]);
                                break;
                            case 6:
                                lstBasta15.Add(zapisi[i]);
                                break;
                            case 7:
                                lstBasta410.Add(zapisi[i]);
                                break;
                        }
                    }
                }

                // The description must come before the letter: SpravkaOpisi sets the broi* totals
                // that PopalniPrPismo writes, and empties the type lists so the next batch starts
                // fresh.
                this.SpravkaOpisi();
                // A missing template stops the whole run, and batches already written stay on
                // disk.
                if (!PopalniPrPismo())
                {
                    DialogResult = DialogResult.None;
                    return;
                }
                // index and broiDisketi advance together, so file n holds records 50n to 50n+49.
                index += 50;
                broiDisketi++;
            }
        }
        
        /// <summary>
        /// Writes one record as a single comma-separated line: text fields in quotes, numbers bare,
        /// empty fields as nothing between commas, and CRLF at the end. Each pair of alternative
        /// branches writes the same number of fields, so a blank alternative must stay as long as
        /// its filled form.
        /// </summary>
        private void DobaviZaNoi(StreamWriter write, DnevnikZapis zapis)
        {
            int kso = 0;
            
            string egn, ime, noibic, noiiban;
            int lnch, noidekl;

            // Personnel data come from the newest kadri row in the record's month. If that lookup
            // fails, nothing at all is written for this record.
            if (!DanniKadar(zapis.kadID, zapis.mesec, out egn, out ime, out noibic, out noiiban, out lnch, out noidekl))
            {
                return;
            }
            
            // идентификатор на данъчно задължено лице, в случая ЕИК
            write.Write("\"" + rab.bulstat + "\",");
            
            // код на данъчно задължено лице
            write.Write("0,");
            
            // This position is written as an empty quoted text for every record.
            write.Write("\"\",");
            
            // ЕГН на служителя
            write.Write("\"" + egn + "\",");
            
            // код за титуляр на НОИ-удостоверение
            write.Write(lnch + ",");
            
            // собствено име на служителя
            write.Write("\"" + Kadar.MalkoIme(ime) + "\",");
             
            // Презиме на служителя
            write.Write("\"" + Kadar.Prezime(ime) + "\",");
             
            // Фамилия на служителя
            write.Write("\"" + Kadar.Familia(ime) + "\",");
            
            // Вид на документа, по който се плащат обезщетения
            write.Write(zapis.tipDokument.tip + ",");

            // Плащане само на приложенията
            write.Write("\"" + (zapis.samoPril ? 'A' : ' ' ) + "\",");
            
            // бл.номер в XXXXXXXXXX формат
            if(zapis.tipDokument.tip != 0 || zapis.blGodina == 0 || zapis.blNomer == 0 || zapis.blSeriq == 0)
            {
                // Without a complete number (type 0 and non-zero series, year and number), the
                // field is 12 spaces in quotes. Otherwise series, year and the number padded to
                // seven digits are joined: series 1, year 13 and number 4567 give "1130004567".
                write.Write("\"{0, 12}\"," , "");                
            }
            else
            {
                write.Write("\"" + zapis.blSeriq.ToString() + zapis.blGodina.ToString() +
                    zapis.blNomer.ToString("0000000") + "\",");
            }

            // начален период на отпуска
            if (zapis.tipDokument.tip == 0 && zapis.nachalo != Konstanti.NullDate)
            {
                write.Write(zapis.nachalo.Day + ",");
                write.Write(zapis.nachalo.Month + ",");
                write.Write(zapis.nachalo.Year + ",");
                // краен период на отпуска
                write.Write(zapis.krai.Day + ",");
                write.Write(zapis.krai.Month + ",");
                write.Write(zapis.krai.Year + ",");
            }
            else
            {
                // The leave period is written only for type 0 with a set start; otherwise the six
                // fields are zeros, not empty.
                write.Write("0,0,0,0,0,0,");
            }

            // брой кодове на които е съставен
            write.Write(zapis.broiKodove + ",");

            // кодове на приложенията
            write.Write("\"" + zapis.prilKodove + "\",");

            // noidekl is 2 when the kadri flag is 1, and 0 otherwise. Only at 0 are the BIC and
            // IBAN written, right-aligned in 8 and 22 characters; otherwise both fields hold that
            // many spaces.
            write.Write(noidekl + ",");

            // BIC код на банката за превеждане на осигурителни обезщетения, алфа-8 
            // (само ако ПИН е равен на 0)
            write.Write("\"{0,8}\"," , noidekl == 0 ? noibic : "");

            // IBAN на банковата сметка, алфа-22 
            // (само ако ПИН е равен на 0)
            write.Write("\"{0,22}\"," , noidekl == 0 ? noiiban : "");
            
            // Without a sick date these three date fields are empty, and the long block further
            // down is replaced by empty fields as well.
            if (zapis.dataBoln == Konstanti.NullDate)
            {
                write.Write(",,,");
            }
            else
            {
                write.Write(zapis.dataBoln.Day + ",");
                write.Write(zapis.dataBoln.Month + ",");
                write.Write(zapis.dataBoln.Year + ",");
            }
            
            // вх.номер в УП-2, попълва се при предаване на електронен документ
            write.Write("\"" + zapis.vhNomer + "\",");
            
            // дата на подаване на документа в НОИ,</br> 
            // попълва се при предаване на електронен докумет
            write.Write(zapis.dataZapis.Day + ",");
            write.Write(zapis.dataZapis.Month + ",");
            write.Write(zapis.dataZapis.Year + ",");
            
                // Fields 11 onward carry content only when a sick date is set. The else branch
                // writes the same 18 single fields, 8 empty periods and 9 invalidity fields.
                if (zapis.dataBoln != Konstanti.NullDate)
                {
                    // 11
                    // Пор/ден – номер на случая в календарната година в повече от 1 часть
                    write.Write(zapis.broiPravootn + ",");                                
                    // 12                                
                    // Пор/бр - пореден бр. на документа с един и същи пор/ден
                    write.Write(zapis.poredenNomer + ",");
                                
                    // The KSO code is looked up for the start of leave. Code 16 switches the
                    // periods from days to hours and sets the flag in the invalidity block.
                    Kadar.KadKSO(zapis.kadID, zapis.nachalo, out kso);
                    
                    // 13
                    // код кодиране на рисковете и социалните случайи
                    write.Write(kso + ",");

                    // 14
                    // осигуреност «Да» - БД
                    write.Write(zapis.osiguren ? "1," : "0,");
                                
                    // 15
                    // основание за признаване на обезщетения по чл.33 от КСО - код
                    write.Write((zapis.bremBoln ? 99 : (zapis.osSt6 ? 1 : 0) )+ ",");

                    // 16
                    // Дата на сключване/увеличаване на осигуряването по чл.6 – ГГГГ
                    if(zapis.bremBoln || zapis.osSt6 || zapis.dataOsSt6 == Konstanti.NullDate)
                    {
                        // Field 16 stays empty when bremBoln or osSt6 is set or no date is known,
                        // so a date appears only next to code 0 in field 15.
                        write.Write(",,,");    
                    }
                    else
                    {
                        write.Write("{0},{1},{2},",zapis.dataOsSt6.Day,zapis.dataOsSt6.Month,zapis.dataOsSt6.Year );
                    }
                    
                    // 17
                    // легитимация за осигуреност по чл.12  ИЗБРАНО «ДА» по Чл.99 – код
                    write.Write((zapis.bremBoln ? (zapis.osSt12 ? 1 : 0) : 99)+ ",");

                    // 18
                    // Дата на сключване/увеличаване на осигуряването по чл.12– ГГГГ
                    if(!zapis.bremBoln ||zapis.osSt12 || zapis.dataOsSt12 == Konstanti.NullDate)                                
                    {
                        // This mirrors fields 15–16 for the bremBoln case. Field 17 is 99 without
                        // bremBoln, or 1/0 from osSt12 with it; field 18 gets a date only with
                        // bremBoln set, osSt12 false and a known date.
                        write.Write(",,,");
                    }
                    else
                    {
                        write.Write("{0},{1},{2},", 
                            zapis.dataOsSt12.Day, zapis.dataOsSt12.Month, zapis.dataOsSt12.Year);    
                    }

                    // 19
                    // дата на прекратяване на трудово/служебно правоотношение - <ДД>,<ММ>,<ГГГГ>
                    if (zapis.dataPrekratqvane == Konstanti.NullDate)
                    {
                        write.Write(",,,");
                    }
                    else
                    {
                        write.Write("{0},{1},{2},", zapis.dataPrekratqvane.Day,
                            zapis.dataPrekratqvane.Month, zapis.dataPrekratqvane.Year);
                    }
                    // дата на прекъсване - <ДД>,<ММ>,<ГГГГ>
                    if (zapis.dataPrekasvane == Konstanti.NullDate)
                    {
                        write.Write(",,,");
                    }
                    else
                    {
                        write.Write("{0},{1},{2},", zapis.dataPrekasvane.Day, zapis.dataPrekasvane.Month,
                            zapis.dataPrekasvane.Year);
                    }

                    // At most eight periods are written, with seven fields each: month, year, from
                    // day, to day, days, hours and working time. With kso 16 and rabChasove 6, the
                    // days field is left empty and 6 goes in the hours field; otherwise days are
                    // written and hours left empty.
                    for (int k = 0; k < zapis.danniPeriod.Count && k < 8; k++)
                    {
                        if (kso == 16 && zapis.danniPeriod[k].rabChasove > 0)
                        {
                            write.Write("{0},{1},{2},{3},{4},{5},{6},", zapis.danniPeriod[k].mesec.Month,
                                zapis.danniPeriod[k].mesec.Year, zapis.danniPeriod[k].otDen,
                                zapis.danniPeriod[k].doDen, "", zapis.danniPeriod[k].rabChasove,
                                zapis.danniPeriod[k].rabVreme );
                        }
                        else
                        {
                            write.Write("{0},{1},{2},{3},{4},{5},{6},", zapis.danniPeriod[k].mesec.Month,
                                zapis.danniPeriod[k].mesec.Year, zapis.danniPeriod[k].otDen,
                                zapis.danniPeriod[k].doDen, zapis.danniPeriod[k].rabDni,
                                "", zapis.danniPeriod[k].rabVreme);
                        }
                    }
                    
                    // оставащите периоди попълваме с празно, за да допълним реда
                    for (int k = zapis.danniPeriod.Count; k < 8; k++)
                    {
                        // Padding keeps eight period slots on every line; with eight or more
                        // periods this loop does not run.
                        write.Write(",,,,,,,");
                    }
                                // 41
                    // ДАТА НА ИЗДАВАНЕ НА МЕДИЦИНСКИЯ ДОКУМЕНТ – от дата
                    if(zapis.zapInvN == "")
                    {
                        // With no invalidity number, nine empty fields are written, one of them an
                        // empty quoted text, to match the nine fields of the filled form.
                        write.Write(",,,\"\",,,,,,");
                    }
                    else
                    {
                        write.Write(zapis.invOtData.Day + ",");                                // ДД
                        write.Write(zapis.invOtData.Month + ",");                                    // MM
                        write.Write(zapis.invOtData.Year + ",");                                    // YYYY
                        write.Write("\"" + zapis.zapInvN + "\",");                              // INVALIDEN_NOMER text
                                                                                                // дата за края на инвалидността или изтичания срок на инвалидност
                                                                                                // ДД
                        write.Write(zapis.zapInvData.Day + ",");
                        // MM
                        write.Write(zapis.zapInvData.Month + ",");
                        // YYYY
                        write.Write(zapis.zapInvData.Year + ",");
                        write.Write((kso == 16 ? 1 : 0) + ",");                                    // за код 16
                        // The invariant culture keeps a point as the decimal separator in this value.
                        write.Write(zapis.srednoVazn.ToString("0.00", CultureInfo.InvariantCulture) + ",");                // за код 16
                    }
                }
            
                else
                {
                    // Blank form of fields 11–19 and the interruption date: five single fields,
                    // then groups of 3, 1, 3, 3 and 3. This keeps the column count equal to that
                    // of a record with a sick date.
                    write.Write(",");
                    write.Write(",");
                    write.Write(",");
                    write.Write(",");
                    write.Write(",");
                    write.Write(",,,");
                    write.Write(",");
                    write.Write(",,,");
                    write.Write(",,,");
                    write.Write(",,,");
                    for (int k = 0; k < 8; k++)
                    {
                        write.Write(",,,,,,,");
                    }

                    write.Write(",,,\"\",,,,,,");
                }

            
            // имената и длъжността на приносителя
            if(!dicPrinositeli.ContainsKey(zapis.prinID))
            {
                // The bearer is looked up by a two-digit ID, so prinID 5 becomes "05", and the
                // result is cached for the rest of the form's life.
                Prinositel p = new Prinositel();
                p.getObj(zapis.prinID.ToString("00"));
                dicPrinositeli.Add(zapis.prinID, p);
            }
                                    
            // Only the first name, family name and position of the bearer are written, not the
            // three name parts used for the employee.
            write.Write("\"{0}\",\"{1}\",\"{2}\",",                 
                Kadar.MalkoIme(dicPrinositeli[zapis.prinID].ime),
                Kadar.Familia(dicPrinositeli[zapis.prinID].ime),
                dicPrinositeli[zapis.prinID].dlajnost);
            
            // Every data line ends with this fixed quoted value and CRLF, the same ending as the
            // POPP line.
            write.Write("\"121277044\"\r\n");

       }

        /// <summary>
        /// Writes the current batch's printable description to its .ref file. For each of the six
        /// type lists, attachment-only records are first moved into dopPril, then main documents
        /// and supplementary attachments are printed in separate sections. Empty sections are left
        /// out, and records whose personnel lookup fails are missing from the printout but still
        /// counted.
        /// </summary>
        private void SpravkaOpisi()
        {
            using (StreamWriter wref = new StreamWriter(
                String.Format(this.fmtPopoRef, broiDisketi), false, fileEnc))
            {
                // Both headings are centred on a width of 80 characters.
                wref.WriteLine(ObstiFunkcii.CenterText("ОПИС НА ДОКУМЕНТИТЕ", 80));
                wref.WriteLine(ObstiFunkcii.CenterText("по чл. 3 – 5 и 14 от наредбата", 80));
                wref.WriteLine("\r\n");
                int brPril = 0, brdpril = 0;
                List<DnevnikZapis> dopPril = new List<DnevnikZapis>();
                // Removing while walking forward needs the i--, or the item that slides into
                // position i would be skipped. With [A attachment-only, B], A is removed at i=0, i
                // becomes -1, and the loop then reads B at 0.
                for (int i = 0; i < lstBLOpis.Count; i++)
                {
                    if (lstBLOpis[i].samoPril)
                    {
                        brdpril += lstBLOpis[i].broiKodove;
                        dopPril.Add(lstBLOpis[i]);
                        lstBLOpis.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        brPril += lstBLOpis[i].broiKodove;
                    }
                }
                // Example: two sheets with 1 and 2 codes plus one attachment-only record with 3
                // codes give broiBL 2 and broiBLPril 6, while the heading below prints 3
                // attachments.
                broiBL = lstBLOpis.Count;
                broiBLPril = brPril + brdpril;
                if (lstBLOpis.Count > 0)
                {
                    wref.WriteLine("\tI. Болнични листове {0} броя; приложения {1} броя:\r\n", lstBLOpis.Count, brPril);
                }
                for (int i = 0; i < lstBLOpis.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(lstBLOpis[i].kadID, lstBLOpis[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. Б.л. № {1} серия {2} - {3} г., на {4} ЕГН/ЛНЧ {5}",
                            lstBLOpis[i].vhNomer, lstBLOpis[i].blNomer.ToString("0000000"),
                            lstBLOpis[i].blSeriq, lstBLOpis[i].blGodina, ime, egn);
                        wref.WriteLine("в отпуск от {0}, в отпуск до {1}",
                            lstBLOpis[i].nachalo.ToString("dd.MM.yyyy г."),
                            lstBLOpis[i].krai.ToString("dd.MM.yyyy г."));
                        wref.WriteLine("приложения {0} бр. - код {1}", lstBLOpis[i].broiKodove, lstBLOpis[i].prilKodove);
                    }
                }
                if (dopPril.Count > 0)
                {
                    wref.WriteLine("\r\n\tI. A. Допълнително представени приложения към болнични листове{0} броя:\r\n",
                        brdpril);
                }
                for (int i = 0; i < dopPril.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(dopPril[i].kadID, dopPril[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. Към б.л. № {1}, серия {2} - {3} г., на {4}",
                            dopPril[i].vhNomer, dopPril[i].blNomer.ToString("0000000"),
                            dopPril[i].blSeriq, dopPril[i].blGodina, ime);
                        wref.WriteLine("ЕГН/ЛНЧ {0}, приложения {1} бр. - код {2}",
                            egn, dopPril[i].broiKodove, dopPril[i].prilKodove);
                    }
                    
                }
                // The same split, count and print pass repeats for each type in turn: section II
                // for type 1, III for 2, IV for 3, V for 6 and VI for 7. Each pass resets dopPril
                // and both sums first.
                dopPril.Clear();
                brPril = brdpril = 0;
                for (int i = 0; i < lstBremOpis.Count; i++)
                {
                    if (lstBremOpis[i].samoPril)
                    {
                        brdpril += lstBremOpis[i].broiKodove;
                        dopPril.Add(lstBremOpis[i]);
                        lstBremOpis.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        brPril += lstBremOpis[i].broiKodove;
                    }
                }
                broiBrem = lstBremOpis.Count;
                broiBremPril = brPril + brdpril;
                if (lstBremOpis.Count > 0)
                {
                    wref.WriteLine("\r\n\tII. Заявления-декларации за изплащане на парично обезщетение\r\n" +
                        "при бременност и раждане за остатъка от 135 до 410 календарни дни и\r\n" +
                        "при осиновяване на дете от 2- до 5-годишна възраст {0} броя;\r\n" +
                        "приложения {1} броя:", lstBremOpis.Count, brPril);
                }
                for (int i = 0; i < lstBremOpis.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(lstBremOpis[i].kadID, lstBremOpis[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}", lstBremOpis[i].vhNomer, ime, egn);
                        wref.WriteLine("приложения {0} бр. - код {1}", lstBremOpis[i].broiKodove,
                            lstBremOpis[i].prilKodove);
                    }
                    
                }
                if (dopPril.Count > 0)
                {
                    wref.WriteLine("\r\n\tII. A. Допълнително представени приложения към заявления-\r\n" +
                        "декларации за изплащане на парично обезщетение при бременност и\r\n" +
                        "раждане за остатъка от 135 до 410 календарни дни и при осиновяване на\r\n" +
                        "дете от 2- до 5-годишна възраст {0} броя:\r\n", brdpril);
                }
                for (int i = 0; i < dopPril.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(dopPril[i].kadID, dopPril[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}\r\nприложения {3} бр. - код {4}",
                            dopPril[i].vhNomer, ime, egn, dopPril[i].broiKodove, dopPril[i].prilKodove);
                    }
                }
                dopPril.Clear();
                brPril = brdpril = 0;
                for (int i = 0; i < lstDeteOpis.Count; i++)
                {
                    if (lstDeteOpis[i].samoPril)
                    {
                        brdpril += lstDeteOpis[i].broiKodove;
                        dopPril.Add(lstDeteOpis[i]);
                        lstDeteOpis.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        brPril += lstDeteOpis[i].broiKodove;
                    }
                }
                broiDete = lstDeteOpis.Count;
                broiDetePril = brPril + brdpril;
                if (lstDeteOpis.Count > 0)
                {
                    wref.WriteLine("\r\n\tIII. Заявления-декларации за изплащане на парично\r\n" +
                        "обезщетение за отглеждане на малко дете {0} броя;\r\n" +
                        "приложения {1} броя:", lstDeteOpis.Count, brPril);
                }

                for (int i = 0; i < lstDeteOpis.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(lstDeteOpis[i].kadID, lstDeteOpis[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}", lstDeteOpis[i].vhNomer, ime, egn);
                        wref.WriteLine("приложения {0} бр. - код {1}", lstDeteOpis[i].broiKodove,
                            lstDeteOpis[i].prilKodove);
                    }                    
                }
                if (dopPril.Count > 0)
                {
                    wref.WriteLine("\r\n\tIII. A. Допълнително представени приложения към заявления-\r\n" +
                        "декларации за изплащане на парично обезщетение за отглеждане на\r\n" +
                        "малко дете {0} броя:\r\n", brdpril);
                }
                for (int i = 0; i < dopPril.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(dopPril[i].kadID, dopPril[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}\r\nприложения {3} бр. - код {4}",
                            dopPril[i].vhNomer, ime, egn, dopPril[i].broiKodove, dopPril[i].prilKodove);
                    }
                }
                dopPril.Clear();
                brPril = brdpril = 0;
                for (int i = 0; i < lstPromOpis.Count; i++)
                {
                    if (lstPromOpis[i].samoPril)
                    {
                        brdpril += lstPromOpis[i].broiKodove;
                        dopPril.Add(lstPromOpis[i]);
                        lstPromOpis.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        brPril += lstPromOpis[i].broiKodove;
                    }
                }
                broiProm = lstPromOpis.Count;
                broiPromPril = brPril + brdpril;
                if (lstPromOpis.Count > 0)
                {
                    wref.WriteLine("\r\n\tIV. Декларации за промяна на обстоятелствата за изплащане на\r\n" +
                        "парични обезщетения и/или помощи от държавното обществено\r\n" +
                        "осигуряване {0} броя; приложения {1} броя:", lstPromOpis.Count, brPril);
                }
                for (int i = 0; i < lstPromOpis.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(lstPromOpis[i].kadID, lstPromOpis[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}", lstPromOpis[i].vhNomer, ime, egn);

                        wref.WriteLine("приложения {0} бр. - код {1}", lstPromOpis[i].broiKodove, lstPromOpis[i].prilKodove);
                    }

                }
                if (dopPril.Count > 0)
                {
                    wref.WriteLine("\r\n\tIV. A. Допълнително представени приложения към декларации\r\n" +
                        "за промяна на обстоятелствата за изплащане на парични обезщетения\r\n" +
                        "и/или помощи от държавното обществено осигуряване {0} броя:\r\n", brdpril);
                }
                for (int i = 0; i < dopPril.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(dopPril[i].kadID, dopPril[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}\r\nприложения {3} бр. - код {4}",
                            dopPril[i].vhNomer, ime, egn, dopPril[i].broiKodove, dopPril[i].prilKodove);
                    }
                    
                }
                dopPril.Clear();

                brPril = brdpril = 0;
                for (int i = 0; i < lstBasta15.Count; i++)
                {
                    if (lstBasta15[i].samoPril)
                    {
                        brdpril += lstBasta15[i].broiKodove;
                        dopPril.Add(lstBasta15[i]);
                        lstBasta15.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        brPril += lstBasta15[i].broiKodove;
                    }
                }

                broiBasta15 = lstBasta15.Count;
                broiB15Pril = brPril + brdpril;

                if (lstBasta15.Count > 0)
                {
                    wref.WriteLine("\r\n\tV. Заявления-декларации за изплащане на парично обезщетение\r\n" +
                        "при раждане на дете до 15 календарни дни {0} броя;\r\n" +
                        "приложения {1} броя:\r\n", lstBasta15.Count, brPril);
                }

                for (int i = 0; i < lstBasta15.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(lstBasta15[i].kadID, lstBasta15[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}", lstBasta15[i].vhNomer, ime, egn);
                        wref.WriteLine("приложения: {0} бр. - код {1}",
                            lstBasta15[i].broiKodove, lstBasta15[i].prilKodove);
                    }                    
                }

                if (dopPril.Count > 0)
                {
                    wref.WriteLine("\r\n\tV А. Допълнително представени приложения към заявления-\r\n" +
                        "декларации за изплащане на парично обезщетение при раждане на дете\r\n" +
                        "до 15 календарни дни {0} броя:\r\n", brdpril);
                }
                for (int i = 0; i < dopPril.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(dopPril[i].kadID, dopPril[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}", dopPril[i].vhNomer, ime, egn);

                        wref.WriteLine("приложения: {0} бр. - код {1}", dopPril[i].broiKodove, dopPril[i].prilKodove);
                    }                    
                }
                dopPril.Clear();

                brPril = brdpril = 0;
                for (int i = 0; i < lstBasta410.Count; i++)
                {
                    if (lstBasta410[i].samoPril)
                    {
                        brdpril += lstBasta410[i].broiKodove;
                        dopPril.Add(lstBasta410[i]);
                        lstBasta410.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        brPril += lstBasta410[i].broiKodove;
                    }
                }

                broiBasta410 = lstBasta410.Count;
                broiB410Pril = brPril + brdpril;

                if (lstBasta410.Count > 0)
                {
                    wref.WriteLine("\r\n\tVІ. Заявления-декларации за изплащане на парично\r\n" +
                        "обезщетение при раждане на дете след навършване на 6-месечна възраст\r\n" +
                        "на детето за остатъка до 410 календарни дни и при осиновяване на дете\r\n" +
                        "от 2- до 5-годишна възраст след изтичане на 6 месеца от деня на {0} броя;\r\n" +
                        "предаване на детето за осиновяване за остатъка до 365 дни\r\n" +
                        "приложения {1} броя:\r\n", lstBasta410.Count, brPril);
                }
                for (int i = 0; i < lstBasta410.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(lstBasta410[i].kadID, lstBasta410[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}", lstBasta410[i].vhNomer, ime, egn);
                        wref.WriteLine("приложения: {0} бр. - код {1}",
                            lstBasta410[i].broiKodove, lstBasta410[i].prilKodove);
                    }
                    
                }

                if (dopPril.Count > 0)
                {
                    wref.WriteLine("\r\n\tVІ А. Допълнително представени приложения към заявления-\r\n" +
                        "декларации за изплащане на парично обезщетение при раждане на дете\r\n" +
                        "след навършване на 6-месечна възраст на детето за остатъка до 410\r\n" +
                        "календарни дни и при осиновяване на дете от 2- до 5-годишна възраст\r\n" +
                        "след изтичане на 6 месеца от деня на предаване на детето за осиновяване\r\n" +
                        "за остатъка до 365 дни {0} броя:\r\n", brdpril);
                }
                for (int i = 0; i < dopPril.Count; i++)
                {
                    string egn, ime;
                    if (DanniKadar(dopPril[i].kadID, dopPril[i].mesec, out egn, out ime))
                    {
                        wref.WriteLine("{0}. {1} ЕГН/ЛНЧ {2}", dopPril[i].vhNomer, ime, egn);
                        wref.WriteLine("приложения: {0} бр. - код {1}",
                            dopPril[i].broiKodove, dopPril[i].prilKodove);
                    }
                }
                // The lists are emptied so the next batch starts clean, while the broi* totals
                // keep their values for PopalniPrPismo.
                wref.Close();
                lstBLOpis.Clear();
                lstBremOpis.Clear();
                lstDeteOpis.Clear();
                lstPromOpis.Clear();
                lstBasta15.Clear();
                lstBasta410.Clear();
            }            
        }
#region Методи за комуникацията на НОИ
        
        /// <summary>
        /// връща името на файла с данните, изпращани до НОИ (POPO2007XX.txt)
        /// </summary>
        /// <returns>името на файла, в който се съхраняват данните</returns>
        public string FileSpravka()
        {
            // This is only the name suggested in the save dialog. It carries no batch index, so
            // with several batches the user must pick a different target each time, or the earlier
            // copy is overwritten.
            return "popo2007.txt";
        }
                
        /// <summary>
        /// връща името на файла с данните за допълнителното справочно писмо (POPP2007XX.txt)
        /// </summary>
        /// <returns>името на файла, в който се съхраняват данните</returns>
        public string FileProtokol()
        {
            // The name suggested when saving each batch's POPP file; like the POPO name, it is the
            // same for every batch.
            return "popp2007.txt";
        }

        /// <summary>
        /// Попълва и запазва във файла popp.ref, данните, необходими за допълнтелното справочно письмо 
        /// от предварително приетия образец 'popp07.tpl'
        /// </summary>
        /// <returns></returns>
        public bool PopalniPrPismo()
        {
            // Bearer and representative are loaded by the text in their combo boxes, and their
            // names are uppercased. Both objects feed the POPP data line and the .ref letter.
            Prinositel prin = new Prinositel();            
            prin.getObj(cbPrin.Text);
            prin.ime = prin.ime.ToUpper();
            Predstavliavasht pred = new Predstavliavasht();                      
            pred.getObj(cbPredst.Text);
            pred.ime = pred.ime.ToUpper();
            new DatiPlastane(Global.rabMesec);
            // The POPP data file of the current batch holds one line, with the bearer and
            // representative details first and the batch totals after them.
            using (StreamWriter write = new StreamWriter(String.Format(this.fmtPopp, broiDisketi), false, fileEnc))
            {
                // Идентификатор на данъчно задължено лице, в случая ЕИК
                write.Write("\"" + rab.bulstat + "\",");

                // код на данъчно задългено лице - 0
                write.Write("0,");

                // Собствено, бащино и фамилно име на представителя
                write.Write("\"" + Kadar.MalkoIme(pred.ime) + "\",");
                write.Write("\"" + Kadar.Prezime(pred.ime) + "\",");
                write.Write("\"" + Kadar.Familia(pred.ime) + "\",");

                // качествто на представителя
                write.Write("\"" + pred.kachestvo.ToUpper() + "\",");

                // ЕГН на представителя
                write.Write("\"" + pred.egn + "\",");

                // Код на титуляра, 0-егн, 2-лнч
                write.Write((pred.lnch ? "2," : "0,"));

                // номер на документ за самоличност
                write.Write("\"" + pred.lkn + "\",");

                // дата на издаване на документ за самоличност
                if (pred.lkIzdNa > Konstanti.NullDate)
                {
                    // Issue dates are written with two-digit day and month (day 5 as 05), unlike
                    // the unpadded dates in the POPO lines. A date not later than NullDate becomes
                    // 0,0,0.
                    write.Write(pred.lkIzdNa.Day.ToString("00") + ",");
                    write.Write(pred.lkIzdNa.Month.ToString("00") + ",");
                    write.Write(pred.lkIzdNa.Year + ",");
                }
                else
                {
                    write.Write("0,0,0,");
                }

                // издаден от
                write.Write("\"" + pred.lkIzdOt.ToUpper() + "\",");

                // ЕГН на приносителя
                write.Write("\"" + prin.egn + "\",");

                // Код на титуляра, 0-егн, 2-лнч
                write.Write((prin.lnch ? "2," : "0,"));

                // Собствено, бащино и фамилно име на приносителя
                write.Write("\"" + Kadar.MalkoIme(prin.ime) + "\",");
                write.Write("\"" + Kadar.Prezime(prin.ime) + "\",");
                write.Write("\"" + Kadar.Familia(prin.ime) + "\",");

                // номер на документ за самоличност
                write.Write("\"" + prin.lkn + "\",");

                // дата на издаване на документ за самоличност
                if (prin.lkIzdNa > Konstanti.NullDate)
                {
                    write.Write(prin.lkIzdNa.Day.ToString("00") + ",");
                    write.Write(prin.lkIzdNa.Month.ToString("00") + ",");
                    write.Write(prin.lkIzdNa.Year + ",");
                }
                else
                {
                    write.Write("0,0,0,");
                }

                // издаден от
                write.Write("\"" + prin.lkIzdOt.ToUpper() + "\",");


                // попълва се при предаване по интернет (име файл, CRC)
                write.Write(",,,,,,,,,");

                //брой болнични листове
                write.Write(broiBL + ",");

                // брой приложения в болнични листове
                write.Write(broiBLPril + ",");

                // брой размер за бременност и раждане
                write.Write(broiBrem + ",");

                // брой приложения към размер за бременност и раждане
                write.Write(broiBremPril + ",");

                // брой на малко дете
                write.Write(broiDete + ",");

                // брой приложения към размер за малко дете
                write.Write(broiDetePril + ",");

                // брой промени
                write.Write(broiProm + ",");

                // брой приложения към промени
                write.Write(broiPromPril + ",");

                // брой бащинство 15
                write.Write(broiBasta15 + ",");

                // брой приложения към 15
                write.Write(broiB15Pril + ",");

                // брой бащинство 410
                write.Write(broiBasta410 + ",");

                // брой приложения към 410
                write.Write(broiB410Pril + ",");

                // The twelve totals before this ending come in document/attachment pairs for types
                // 0, 1, 2, 3, 6 and 7, all from the last SpravkaOpisi run.
                write.Write("\"121277044\"\r\n");
            }


            // The template is opened only after the data line is written, so a missing template
            // still leaves this batch's POPP file on disk. KraiNaFile being true right after
            // opening is treated as a missing file.
            Zaplati.ZPClasses.TplFile tpl = new TplFile(poppTpl);
            if (tpl.KraiNaFile)
            {
                MessageBox.Show("Файлът 'popp07.tpl' не беше намерен!", "Грешка при отваряне на файл",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                tpl.Close();
                return false;
            }
            
            StreamWriter wRef;

            // Each SledvastFormat(wRef) call yields the next format string, which is filled and
            // written. The calls must follow the template's slot order, which here puts the 15-
            // and 410-day totals before the child and change totals, unlike the POPP line.
            using (wRef = new StreamWriter(String.Format(this.fmtPoppRef, broiDisketi), false, fileEnc))
            {
                string format;
                // име на осигурителя
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, rab.companyName);

                // ЕИК
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, rab.bulstat);

                // адрес
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, rab.addressCor);

                // телефон
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, rab.phone);

                // GSM и e-mail
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, rab.gsm, rab.email);

                // име на представителя на осигуреното лице, качество на длъжност              *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, pred.ime, pred.kachestvo);

                // ЕГН, номер на лична карта, дата на издаване, кем е издадена за представителя     *
                format = tpl.SledvastFormat(wRef);
                // Dates in the letter are printed as dd.MM.yyyy with "г." appended.
                wRef.WriteLine(format, pred.egn, pred.lkn, pred.lkIzdNa.ToString("dd.MM.yyyy г."),
                    pred.lkIzdOt);

                // брой болнични листове                                                            *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiBL);

                // брой приложения към болнични листове                                             *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiBLPril);

                // брой заявления за бременност и раждане                                           *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiBrem);

                // брой приложения към заявления за бременност и раждане                            *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiBremPril);

                // брой заявления за раждане до 15 дни                                              *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiBasta15);

                // брой приложения към заявления за раждане до 15 дни                              *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiB15Pril);

                // брой заявления за бащинство 410                                                  *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiBasta410);

                // брой приложения към заявления за бащинство 410                                   *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiB410Pril);

                // брой заявления за дете                                                           *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiDete);

                // брой приложения към заявления за дете                                            *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiDetePril);

                // брой промени                                                                     *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiProm);

                // брой приложения към промени                                                      *
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, broiPromPril);

                // Име на приносителя
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, prin.ime);

                // ЕГН, номер на документ за самоличност, дата на издаване и кем е издаден
                format = tpl.SledvastFormat(wRef);
                wRef.WriteLine(format, prin.egn, prin.lkn, 
                    prin.lkIzdNa.ToString("dd.MM.yyyy г."), prin.lkIzdOt.ToUpper());

                // The last call takes no writer, and its result is written as it is, with no
                // values filled in.
                wRef.Write(tpl.SledvastFormat());
                tpl.Close();  
            }

            return true;
        }
        
        /// <summary>
        /// Записва файловете на избрано от потребителя място
        /// </summary>
        public bool ZapisNaDisketa()
        {

            // Asks twice per batch, first for the POPO target and then for the POPP target, and
            // copies batch i's files over any existing file. Cancelling either dialog or any copy
            // error stops at once and returns false, so later batches are not saved.
            for (int i = 0; i < broiDisketi; i++)
            {
                SaveFileDialog saveFile = new SaveFileDialog();
                saveFile.RestoreDirectory = true;
                saveFile.Title = "Изберете къде да бъде записан файлът.";

                try
                {
                    saveFile.FileName = this.FileSpravka();

                    if (saveFile.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    File.Copy(String.Format(this.fmtPopo, i), saveFile.FileName, true);
                    
                    saveFile.FileName = this.FileProtokol();

                    if (saveFile.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    File.Copy(String.Format(this.fmtPopp, i), saveFile.FileName, true);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return true;
        }
#endregion

        /// <summary>
        /// затваря формата
        /// </summary>
        private void bZatvori_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reads ЕГН, name, bank details and two flags for kadID from the newest kadri row whose
        /// change date lies in mes's month. A flag of 1 becomes 2 and anything else becomes 0; lnch
        /// comes from a byte column and noidekl from an int column. Any error, including no
        /// matching row, is shown with the kad_id and makes the result false.
        /// </summary>
        private bool DanniKadar(int kadID, DateTime mes, out string egn, out string ime, out string noibic,
            out string noiiban, out int lnch, out int noidekl)
        {
            // Outputs start empty or zero, but after a failure they may already hold columns read
            // before it.
            egn = ime = noibic = noiiban = "";
            lnch = noidekl = 0;
            SqlConnection con = new SqlConnection(Global.strPredprConn);
            SqlCommand com = new SqlCommand();
            com.Connection = con;
            // The date bounds are built as in eEgn_TextChanged, from mes to the last day of its
            // month.
            com.CommandText =
                "select k_egn, k_lnch, k_ime, k_noibic, k_noiiban, k_noidekl from kadri where kad_id = " + kadID +
                " and k_data_promqna between '" + mes.ToString("MM-dd-yyyy") + "' and '" + 
                (new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month))).ToString("MM-dd-yyyy") + 
                "' order by k_data_promqna desc";
            try
            {
                con.Open();
                SqlDataReader read = com.ExecuteReader();
                // Only the first row is read, which the descending order makes the newest change
                // in the month; with no row, the next column read throws and is caught below.
                read.Read();
                egn = read[0].ToString();
                lnch = ((byte)read[1] == 1) ? 2 : 0;
                ime = read[2].ToString().ToUpper();
                noibic = read[3].ToString();
                noiiban = read[4].ToString();
                noidekl = ((int)read[5] == 1) ? 2 : 0;
                read.Close();                
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message + "\r\nkad_id = " + kadID, "Описи", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                con.Close();
            }
            return true;
        }

        /// <summary>
        /// Short form used by SpravkaOpisi: the same lookup, returning only the ЕГН and the
        /// uppercased name.
        /// </summary>
        private bool DanniKadar(int kadID, DateTime mes, out string egn, out string ime)
        {
            egn = ime = "";
            SqlConnection con = new SqlConnection(Global.strPredprConn);
            SqlCommand com = new SqlCommand();
            com.Connection = con;
            com.CommandText =
                "select k_egn, k_ime from kadri where kad_id = " + kadID +
                " and k_data_promqna between '" + mes.ToString("MM-dd-yyyy") + "' and '" + 
                (new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month))).ToString("MM-dd-yyyy") + 
                    "' order by k_data_promqna desc";
            try
            {
                con.Open();
                SqlDataReader read = com.ExecuteReader();
                read.Read();
                egn = read[0].ToString();
                ime = read[1].ToString().ToUpper();
                read.Close();                
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message + "\r\nkad_id = " + kadID, "Описи", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                con.Close();
            }
            return true;
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens topic 306 of the help file named in hlpPop, the same topic the designer links
            // to F1 on this form.
            Help.ShowHelp(this, hlpPop.HelpNamespace, HelpNavigator.TopicId, "306");
        }
    }
}
