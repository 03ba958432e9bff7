// Stands in for Microsoft Excel's Workbooks collection (Microsoft.Office.Interop.Excel.Workbooks):
// Add makes an empty workbook in memory, Open reads a SpreadsheetML 2003 XML file.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks : IEnumerable
    {
        private readonly Application app;
        private readonly List<Workbook> list = new List<Workbook>();
        private int added;

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public Application Application { get { return app; } }

        public int Count { get { return list.Count; } }

        /// <summary>1-based, or by workbook name.</summary>
        public Workbook this[object index]
        {
            get
            {
                string name = index as string;
                if (name != null)
                {
                    foreach (Workbook wb in list)
                        if (string.Compare(wb.Name, name, true) == 0) return wb;
                    throw new System.ArgumentException("No workbook named " + name);
                }
                return list[System.Convert.ToInt32(index) - 1];
            }
        }

        public Workbook Add(object Template = null)
        {
            Workbook wb = new Workbook(app, "Book" + (++added));
            for (int i = 1; i <= (app.SheetsInNewWorkbook < 1 ? 1 : app.SheetsInNewWorkbook); i++)
                wb.Worksheets.AddNamed("Sheet" + i);
            list.Add(wb);
            return wb;
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            // Only SpreadsheetML 2003 is read and ReadOnly is the only option used; Excel's Open
            // also reads .xls, .xlsx and text files.
            Workbook wb = SpreadsheetMl.Read(app, Filename);
            wb.ReadOnly = ReadOnly is bool && (bool)ReadOnly;
            list.Add(wb);
            return wb;
        }

        public void Close()
        {
            list.Clear();
        }

        internal void Remove(Workbook wb)
        {
            list.Remove(wb);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
