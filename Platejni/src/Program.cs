/*
 * Starts the Windows Forms application. It sets the visual style options, fills one Platejno with
 * sample values and passes it to FrmPlatejnoDanni, the form whose message loop runs until the form
 * is closed.
 */
namespace Platejni
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Both style calls must run before the first window is created;
            // SetCompatibleTextRenderingDefault throws once a window exists.
            Application.SetCompatibleTextRenderingDefault(false);
            // Fields not set below keep the constructor defaults: BGN currency, fee code 2 and
            // document code 9.
            Platejno platejno = new Platejno();
            platejno.bankaIme = "Банка ДСК-ЕАД";
            platejno.bankaKlon = "оф. София";
            platejno.bankaAdres = "кл. Калоян";
            platejno.dataPredstavqne = new DateTime(2013,5,16);
            platejno.poluchatel = "ТД на НАП";
            platejno.poluchatelBanka = "Си Банк АД";
            platejno.poluchatelIBAN = "BG27BUIB98888193944400";
            platejno.poluchatelBIC = "BUIBBGSF";
            platejno.suma = 324.65m;
            platejno.osnovanie = "Осигуровки за м. 04.2013";
            platejno.dataDokument = new DateTime(2013,5,16);
            platejno.periodOt = new DateTime(2013,4,1);
            platejno.periodDo = new DateTime(2013,4,30);
            platejno.zadaljenoLice = "ЕТ \"Примерна Фирма\"";
            platejno.bulstat = "1234567890";
            platejno.nareditel = "ЕТ \"Примерна Фирма\"";
            platejno.nareditelIBAN = "BG00STSA00000000000000";
            platejno.nareditelBIC = "STSABGSF";
            platejno.platejnaSistema = "БИСЕРА";
            platejno.vidPlastane = "111111";
            // Run blocks until this form closes, and Main ends then.
            Application.Run(new FrmPlatejnoDanni(platejno));
        }
    }
}
