// Stands in for an Excel workbook (Microsoft.Office.Interop.Excel.Workbook), kept in memory;
// SaveAs writes it as a SpreadsheetML 2003 XML file.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly Application app;
        private readonly Sheets sheets;

        internal Workbook(Application app, string name)
        {
            this.app = app;
            Name = name;
            FullName = name;
            sheets = new Sheets(this);
        }

        public Application Application { get { return app; } }

        public string Name { get; internal set; }

        public string FullName { get; internal set; }

        public bool ReadOnly { get; internal set; }

        public bool Saved { get; set; }

        public Sheets Worksheets { get { return sheets; } }

        public Sheets Sheets { get { return sheets; } }

        public object ActiveSheet { get { return sheets.Active; } }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, object AccessMode = null,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null,
            object TextVisualLayout = null, object Local = null)
        {
            // FileFormat and every other argument are ignored, so the file is always SpreadsheetML
            // 2003 whatever its extension, where Excel writes the format asked for.
            string path = Path.GetFullPath((string)Filename);
            SpreadsheetMl.Write(this, path);
            FullName = path;
            Name = Path.GetFileName(path);
            ReadOnly = false;
            Saved = true;
        }

        public void Save()
        {
            if (!Path.IsPathRooted(FullName))
                throw new InvalidOperationException("The workbook " + Name + " has no file yet; use SaveAs.");
            if (ReadOnly)
                throw new InvalidOperationException("The workbook " + Name + " is read-only.");
            SaveAs(FullName);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string) SaveAs(Filename);
                else Save();
            }
            app.Workbooks.Remove(this);
        }
    }
}
