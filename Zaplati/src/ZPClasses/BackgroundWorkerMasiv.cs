using System;
using System.ComponentModel;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// BackgroundWorker на FrmInfoEkran: една от нишките, между които се разделя справката. Носи
    /// номера си, параметрите на своята част и предава съобщенията към формата.
    /// </summary>
    public class BackgroundWorkerMasiv : BackgroundWorker
    {
        private int iIndex;
        private FrmInfoEkran frmInfo;
        private object[] arrParametri;

        public BackgroundWorkerMasiv(FrmInfoEkran info)
            : this(0, info)
        {
        }

        public BackgroundWorkerMasiv(int index, FrmInfoEkran info)
        {
            iIndex = index;
            frmInfo = info;
        }

        /// <summary>
        /// Поредност на нишката в масива на FrmInfoEkran
        /// </summary>
        public int index
        {
            get { return iIndex; }
        }

        /// <summary>
        /// Параметрите, с които нишката вика метода на справката
        /// </summary>
        public object[] parametri
        {
            get { return arrParametri; }
            set { arrParametri = value; }
        }

        public void DobaviSaobstenie(string mes)
        {
            frmInfo.DobaviSaobstenie(mes);
        }

        /// <summary>
        /// Съобщение за служител: служебен номер, име и текст
        /// </summary>
        public void DobaviSaobstenie(string slNo, string ime, string mes)
        {
            frmInfo.DobaviSaobstenie(slNo + " " + ime + ": " + mes);
        }
    }

    /// <summary>
    /// Метод на справка, чиято работа FrmInfoEkran може да раздели по нишки: paramIx е мястото в
    /// параметрите на колекцията, която се разделя.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class RazdelqneSpravkaAttribute : Attribute
    {
        private int iParamIx;

        public int paramIx
        {
            get { return iParamIx; }
            set { iParamIx = value; }
        }
    }
}
