// Stands in for the local report processing of Microsoft.Reporting.WinForms: reads an .rdlc (RDL
// 2005/2008/2010 definition), and for each item of the bound dataset lays out the body's text boxes
// with their values: literal text, or expressions made of Fields!Name.Value and "text" joined by &.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    internal class RdlcBox
    {
        public string Name;
        public RectangleF Bounds;
        public string Text;
        public float FontSize = 10f;
        public bool Bold;
        public bool Border;
        public string Align;
    }

    internal class RdlcPage
    {
        public SizeF Size;
        public List<RdlcBox> Boxes = new List<RdlcBox>();
    }

    internal class RdlcReport
    {
        public List<RdlcPage> Pages = new List<RdlcPage>();

        private class BoxDef
        {
            public string Name, Value, Format, Align;
            public RectangleF Bounds;
            public float FontSize = 10f;
            public bool Bold, Border;
        }

        public static RdlcReport Render(Stream definition, ReportDataSourceCollection sources)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(definition);
            XmlElement root = doc.DocumentElement;

            // The first dataset names the data source the report reads, and maps fields to properties.
            string dataSetName = null;
            Dictionary<string, string> fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlElement ds in Children(Child(root, "DataSets"), "DataSet"))
            {
                dataSetName = ds.GetAttribute("Name");
                foreach (XmlElement f in Children(Child(ds, "Fields"), "Field"))
                {
                    XmlElement df = Child(f, "DataField");
                    fields[f.GetAttribute("Name")] = df != null ? df.InnerText : f.GetAttribute("Name");
                }
                // Only the first DataSet is read and bound here, so a report that declares several
                // datasets sees just one, while the real processor binds each dataset the
                // definition declares.
                break;
            }

            XmlElement body = Child(root, "Body");
            if (body == null)
                foreach (XmlElement rs in Children(Child(root, "ReportSections"), "ReportSection"))
                {
                    body = Child(rs, "Body");
                    break;
                }
            if (body == null) throw new InvalidOperationException("The report definition has no Body.");

            List<BoxDef> defs = new List<BoxDef>();
            Collect(Child(body, "ReportItems"), PointF.Empty, defs);

            XmlElement page = Child(root, "Page");
            float width = Size(Child(page ?? root, "PageWidth"), 0);
            if (width == 0) width = Size(Child(root, "Width"), 0);
            // The page is sized from the body height and the page or report width, grown to fit
            // every box, and nothing is ever split across pages, unlike the real renderer, which
            // paginates content by the page size.
            float height = Size(Child(body, "Height"), 0);
            foreach (BoxDef d in defs)
            {
                width = Math.Max(width, d.Bounds.Right);
                height = Math.Max(height, d.Bounds.Bottom);
            }

            RdlcReport report = new RdlcReport();
            IEnumerable items;
            if (dataSetName == null) items = new object[] { null };
            else
            {
                ReportDataSource source = sources[dataSetName];
                if (source == null)
                    throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + dataSetName + "'.");
                items = source.Items;
            }
            // Every item of the dataset gets a page of its own holding all the body's text boxes,
            // whereas the real processor repeats rows only inside data regions such as a tablix
            // and lays out the rest of the body once.
            foreach (object item in items)
            {
                RdlcPage p = new RdlcPage();
                p.Size = new SizeF(width, height);
                foreach (BoxDef d in defs)
                {
                    RdlcBox b = new RdlcBox();
                    b.Name = d.Name;
                    b.Bounds = d.Bounds;
                    b.FontSize = d.FontSize;
                    b.Bold = d.Bold;
                    b.Border = d.Border;
                    b.Align = d.Align;
                    b.Text = Evaluate(d.Value, d.Format, item, fields);
                    p.Boxes.Add(b);
                }
                report.Pages.Add(p);
            }
            return report;
        }

        /// <summary>Text boxes anywhere under the items, placed by adding up their containers' offsets.</summary>
        private static void Collect(XmlElement reportItems, PointF origin, List<BoxDef> defs)
        {
            if (reportItems == null) return;
            foreach (XmlNode n in reportItems.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null) continue;
                PointF at = new PointF(origin.X + Size(Child(e, "Left"), 0), origin.Y + Size(Child(e, "Top"), 0));
                if (e.LocalName == "Textbox")
                {
                    BoxDef d = new BoxDef();
                    d.Name = e.GetAttribute("Name");
                    d.Bounds = new RectangleF(at, new SizeF(Size(Child(e, "Width"), 100), Size(Child(e, "Height"), 20)));
                    StringBuilder value = new StringBuilder();
                    XmlElement direct = Child(e, "Value");
                    if (direct != null) value.Append(direct.InnerText);
                    XmlElement style = Child(e, "Style");
                    foreach (XmlElement p in Children(Child(e, "Paragraphs"), "Paragraph"))
                    {
                        XmlElement pStyle = Child(p, "Style");
                        if (pStyle != null && Child(pStyle, "TextAlign") != null) d.Align = Child(pStyle, "TextAlign").InnerText;
                        foreach (XmlElement run in Children(Child(p, "TextRuns"), "TextRun"))
                        {
                            if (value.Length > 0) value.Append("\n");
                            value.Append(Child(run, "Value") == null ? "" : Child(run, "Value").InnerText);
                            ReadStyle(Child(run, "Style"), d);
                        }
                    }
                    ReadStyle(style, d);
                    d.Value = value.ToString();
                    defs.Add(d);
                }
                // Rectangles, lists and tablix cells hold further items.
                foreach (XmlElement inner in e.GetElementsByTagName("ReportItems", e.NamespaceURI))
                    if (inner.ParentNode == e || NearestItem(inner) == e)
                        Collect(inner, at, defs);
            }
        }

        /// <summary>The report item that owns a ReportItems element (skipping tablix cell structure).</summary>
        private static XmlElement NearestItem(XmlElement reportItems)
        {
            for (XmlNode n = reportItems.ParentNode; n != null; n = n.ParentNode)
                if (n.ParentNode != null && n.ParentNode.LocalName == "ReportItems") return (XmlElement)n;
            return null;
        }

        private static void ReadStyle(XmlElement style, BoxDef d)
        {
            if (style == null) return;
            foreach (XmlNode n in style.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null) continue;
                switch (e.LocalName)
                {
                    case "FontSize": d.FontSize = Size(e, 10) * 72f / 96f; break;
                    case "FontWeight": d.Bold = e.InnerText == "Bold" || e.InnerText == "Bolder"; break;
                    case "Format": d.Format = e.InnerText; break;
                    case "TextAlign": d.Align = e.InnerText; break;
                    case "Border":
                    case "BorderStyle":
                        XmlElement s = Child(e, "Style") ?? Child(e, "Default") ?? e;
                        d.Border = s.InnerText.Trim() != "" && s.InnerText.Trim() != "None";
                        break;
                }
            }
        }

        /// <summary>
        /// A value is literal text, or "=" and an expression of Fields!Name.Value and "string"
        /// parts joined by &amp;. Anything else shows as #Error, as the report processor does.
        /// </summary>
        internal static string Evaluate(string value, string format, object item, Dictionary<string, string> fields)
        {
            if (value == null || !value.StartsWith("=")) return value ?? "";
            string expr = value.Substring(1).Trim();
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < expr.Length)
            {
                if (char.IsWhiteSpace(expr[i])) { i++; continue; }
                if (expr[i] == '&') { i++; continue; }
                if (expr[i] == '"')
                {
                    int j = i + 1;
                    StringBuilder lit = new StringBuilder();
                    while (j < expr.Length)
                    {
                        if (expr[j] == '"')
                        {
                            if (j + 1 < expr.Length && expr[j + 1] == '"') { lit.Append('"'); j += 2; continue; }
                            break;
                        }
                        lit.Append(expr[j++]);
                    }
                    if (j >= expr.Length) return "#Error";
                    sb.Append(lit);
                    i = j + 1;
                    continue;
                }
                if (string.Compare(expr, i, "Fields!", 0, 7, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    int j = i + 7;
                    while (j < expr.Length && (char.IsLetterOrDigit(expr[j]) || expr[j] == '_')) j++;
                    string name = expr.Substring(i + 7, j - i - 7);
                    if (string.Compare(expr, j, ".Value", 0, 6, StringComparison.OrdinalIgnoreCase) != 0) return "#Error";
                    i = j + 6;
                    string property;
                    if (!fields.TryGetValue(name, out property)) return "#Error";
                    object v = null;
                    if (item != null)
                    {
                        PropertyDescriptor pd = TypeDescriptor.GetProperties(item).Find(property, true);
                        if (pd == null) return "#Error";
                        v = pd.GetValue(item);
                    }
                    IFormattable f = v as IFormattable;
                    sb.Append(f != null && !string.IsNullOrEmpty(format) ? f.ToString(format, CultureInfo.CurrentCulture)
                        : Convert.ToString(v, CultureInfo.CurrentCulture));
                    continue;
                }
                // Function calls, aggregates, arithmetic, Parameters! and Globals! all end here as
                // #Error, while the real processor evaluates full Visual Basic expressions.
                return "#Error";
            }
            return sb.ToString();
        }

        internal static float Size(XmlElement e, float deflt)
        {
            if (e == null) return deflt;
            string s = e.InnerText.Trim();
            int k = s.Length;
            while (k > 0 && char.IsLetter(s[k - 1])) k--;
            float n;
            if (!float.TryParse(s.Substring(0, k), NumberStyles.Float, CultureInfo.InvariantCulture, out n)) return deflt;
            switch (s.Substring(k).ToLowerInvariant())
            {
                case "in": return n * 96f;
                case "cm": return n * 96f / 2.54f;
                case "mm": return n * 96f / 25.4f;
                case "pt": return n * 96f / 72f;
                case "pc": return n * 16f;
                default: return n;
            }
        }

        private static XmlElement Child(XmlElement e, string name)
        {
            if (e == null) return null;
            foreach (XmlNode n in e.ChildNodes)
                if (n is XmlElement && n.LocalName == name) return (XmlElement)n;
            return null;
        }

        private static IEnumerable<XmlElement> Children(XmlElement e, string name)
        {
            if (e == null) yield break;
            foreach (XmlNode n in e.ChildNodes)
                if (n is XmlElement && n.LocalName == name) yield return (XmlElement)n;
        }
    }
}
