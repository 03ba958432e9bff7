// Stands in for Excel's own file handling: a workbook is written and read as a SpreadsheetML 2003
// XML file (the "XML Spreadsheet" format, urn:schemas-microsoft-com:office:spreadsheet).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Microsoft.Office.Interop.Excel
{
    internal static class SpreadsheetMl
    {
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>
        /// Only cell values, number formats and column widths are written; Excel's own XML
        /// Spreadsheet output also keeps fonts, alignment, merged cells, row heights and document
        /// properties.
        /// </summary>
        public static void Write(Workbook book, string path)
        {
            // One style per number format in use.
            Dictionary<string, string> styles = new Dictionary<string, string>();
            foreach (Worksheet ws in book.Worksheets)
            {
                foreach (string f in ws.columnFormats.Values) StyleId(styles, f);
                foreach (Worksheet.Cell c in ws.cells.Values) StyleId(styles, c.NumberFormat);
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            settings.NewLineHandling = NewLineHandling.Entitize;
            using (XmlWriter w = XmlWriter.Create(path, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("", "Workbook", Ss);
                w.WriteAttributeString("xmlns", "ss", null, Ss);
                w.WriteStartElement("", "Styles", Ss);
                foreach (KeyValuePair<string, string> st in styles)
                {
                    w.WriteStartElement("", "Style", Ss);
                    w.WriteAttributeString("ss", "ID", Ss, st.Value);
                    w.WriteStartElement("", "NumberFormat", Ss);
                    w.WriteAttributeString("ss", "Format", Ss, st.Key);
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                foreach (Worksheet ws in book.Worksheets)
                {
                    w.WriteStartElement("", "Worksheet", Ss);
                    w.WriteAttributeString("ss", "Name", Ss, ws.Name);
                    w.WriteStartElement("", "Table", Ss);
                    SortedSet<int> cols = new SortedSet<int>(ws.columnFormats.Keys);
                    cols.UnionWith(ws.columnWidths.Keys);
                    foreach (int col in cols)
                    {
                        w.WriteStartElement("", "Column", Ss);
                        w.WriteAttributeString("ss", "Index", Ss, col.ToString(CultureInfo.InvariantCulture));
                        string f;
                        if (ws.columnFormats.TryGetValue(col, out f)) w.WriteAttributeString("ss", "StyleID", Ss, StyleId(styles, f));
                        double width;
                        if (ws.columnWidths.TryGetValue(col, out width)) w.WriteAttributeString("ss", "Width", Ss, width.ToString(CultureInfo.InvariantCulture));
                        w.WriteEndElement();
                    }
                    int openRow = 0;
                    foreach (KeyValuePair<long, Worksheet.Cell> kv in ws.cells)
                    {
                        if (kv.Value.Value == null && kv.Value.NumberFormat == null) continue;
                        int r, c;
                        Worksheet.FromKey(kv.Key, out r, out c);
                        if (r != openRow)
                        {
                            if (openRow != 0) w.WriteEndElement();
                            w.WriteStartElement("", "Row", Ss);
                            w.WriteAttributeString("ss", "Index", Ss, r.ToString(CultureInfo.InvariantCulture));
                            openRow = r;
                        }
                        w.WriteStartElement("", "Cell", Ss);
                        w.WriteAttributeString("ss", "Index", Ss, c.ToString(CultureInfo.InvariantCulture));
                        if (kv.Value.NumberFormat != null) w.WriteAttributeString("ss", "StyleID", Ss, StyleId(styles, kv.Value.NumberFormat));
                        object v = kv.Value.Value;
                        if (v != null)
                        {
                            w.WriteStartElement("", "Data", Ss);
                            // Dates are held as doubles, so they go out as Number with the date
                            // format in the cell's style, where Excel writes a date-formatted cell
                            // as ss:Type DateTime.
                            if (v is double)
                            {
                                w.WriteAttributeString("ss", "Type", Ss, "Number");
                                w.WriteString(((double)v).ToString("R", CultureInfo.InvariantCulture));
                            }
                            else if (v is bool)
                            {
                                w.WriteAttributeString("ss", "Type", Ss, "Boolean");
                                w.WriteString((bool)v ? "1" : "0");
                            }
                            else
                            {
                                w.WriteAttributeString("ss", "Type", Ss, "String");
                                // Line breaks as Excel writes them, &#10;.
                                string[] lines = ((string)v).Split('\n');
                                for (int i = 0; i < lines.Length; i++)
                                {
                                    if (i > 0) w.WriteCharEntity('\n');
                                    w.WriteString(lines[i]);
                                }
                            }
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    if (openRow != 0) w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }

        private static string StyleId(Dictionary<string, string> styles, string format)
        {
            if (format == null) return null;
            string id;
            if (!styles.TryGetValue(format, out id))
            {
                id = "s" + (styles.Count + 21);
                styles.Add(format, id);
            }
            return id;
        }

        public static Workbook Read(Application app, string path)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(path);
            }
            catch (XmlException ex)
            {
                throw new IOException("'" + path + "' is not an XML spreadsheet (SpreadsheetML 2003): " + ex.Message, ex);
            }
            XmlElement root = doc.DocumentElement;
            if (root.LocalName != "Workbook" || root.NamespaceURI != Ss)
                throw new IOException("'" + path + "' is not an XML spreadsheet (SpreadsheetML 2003).");
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", Ss);

            Dictionary<string, string> formats = new Dictionary<string, string>();
            // Only each style's NumberFormat is taken: ss:Parent, the Default style and a Row's
            // StyleID are not applied, though Excel applies them.
            foreach (XmlElement st in root.SelectNodes("ss:Styles/ss:Style", ns))
            {
                XmlElement nf = (XmlElement)st.SelectSingleNode("ss:NumberFormat", ns);
                string f = nf == null ? "" : nf.GetAttribute("Format", Ss);
                if (f != "") formats[st.GetAttribute("ID", Ss)] = f;
            }

            Workbook book = new Workbook(app, Path.GetFileName(path));
            book.FullName = Path.GetFullPath(path);
            foreach (XmlElement wse in root.SelectNodes("ss:Worksheet", ns))
            {
                Worksheet ws = book.Worksheets.AddNamed(wse.GetAttribute("Name", Ss));
                XmlElement table = (XmlElement)wse.SelectSingleNode("ss:Table", ns);
                if (table == null) continue;
                int col = 0;
                foreach (XmlElement ce in table.SelectNodes("ss:Column", ns))
                {
                    col = Index(ce, col + 1);
                    int span = ce.HasAttribute("Span", Ss) ? int.Parse(ce.GetAttribute("Span", Ss), CultureInfo.InvariantCulture) : 0;
                    for (int c = col; c <= col + span; c++)
                    {
                        string f;
                        if (formats.TryGetValue(ce.GetAttribute("StyleID", Ss), out f)) ws.columnFormats[c] = f;
                        if (ce.HasAttribute("Width", Ss)) ws.columnWidths[c] = double.Parse(ce.GetAttribute("Width", Ss), CultureInfo.InvariantCulture);
                    }
                    col += span;
                }
                int row = 0;
                foreach (XmlElement re in table.SelectNodes("ss:Row", ns))
                {
                    row = Index(re, row + 1);
                    col = 0;
                    foreach (XmlElement ce in re.SelectNodes("ss:Cell", ns))
                    {
                        col = Index(ce, col + 1);
                        string f;
                        string format = formats.TryGetValue(ce.GetAttribute("StyleID", Ss), out f) ? f : null;
                        XmlElement data = (XmlElement)ce.SelectSingleNode("ss:Data", ns);
                        if (data != null || format != null)
                        {
                            Worksheet.Cell cell = ws.GetCell(row, col, true);
                            cell.NumberFormat = format;
                            if (data != null) cell.Value = Value(data.GetAttribute("Type", Ss), data.InnerText);
                        }
                        // The merge itself is dropped and only the column count moves on, where
                        // Excel keeps the merged cells.
                        if (ce.HasAttribute("MergeAcross", Ss))
                            col += int.Parse(ce.GetAttribute("MergeAcross", Ss), CultureInfo.InvariantCulture);
                    }
                    if (re.HasAttribute("Span", Ss))
                        row += int.Parse(re.GetAttribute("Span", Ss), CultureInfo.InvariantCulture);
                }
            }
            if (book.Worksheets.Count == 0)
                throw new IOException("'" + path + "' holds no worksheet.");
            book.Saved = true;
            return book;
        }

        private static int Index(XmlElement e, int next)
        {
            return e.HasAttribute("Index", Ss) ? int.Parse(e.GetAttribute("Index", Ss), CultureInfo.InvariantCulture) : next;
        }

        private static object Value(string type, string text)
        {
            // A Data of type Error is kept as its text, where Excel reads it as an error value
            // such as #N/A.
            switch (type)
            {
                case "Number":
                    return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                case "Boolean":
                    return text.Trim() == "1" || string.Compare(text.Trim(), "true", true) == 0;
                case "DateTime":
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToOADate();
                default:
                    return text;
            }
        }
    }
}
