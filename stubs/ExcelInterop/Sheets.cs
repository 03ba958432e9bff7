// Stands in for Excel's Sheets / Worksheets collection (Microsoft.Office.Interop.Excel.Sheets).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Sheets : IEnumerable
    {
        private readonly Workbook book;
        private readonly List<Worksheet> list = new List<Worksheet>();
        private int named;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        internal Worksheet Active { get; set; }

        public int Count { get { return list.Count; } }

        /// <summary>1-based, or by sheet name (as Excel: not case-sensitive).</summary>
        public object this[object Index]
        {
            get
            {
                string name = Index as string;
                if (name != null)
                {
                    foreach (Worksheet ws in list)
                        if (string.Compare(ws.Name, name, StringComparison.OrdinalIgnoreCase) == 0) return ws;
                    throw new ArgumentException("No sheet named " + name);
                }
                return list[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>
        /// As Excel: without Before and After the new sheets go before the active sheet and the
        /// last one added becomes active and is returned.
        /// </summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Type is not read, so every sheet added is a Worksheet, where Excel adds a chart
            // sheet for xlChart.
            int n = Count == null || Count == System.Type.Missing ? 1 : Convert.ToInt32(Count);
            int pos;
            if (Before is Worksheet) pos = list.IndexOf((Worksheet)Before);
            else if (After is Worksheet) pos = list.IndexOf((Worksheet)After) + 1;
            else pos = Active == null ? list.Count : list.IndexOf(Active);
            Worksheet ws = null;
            for (int i = 0; i < n; i++)
            {
                ws = new Worksheet(book, NextName());
                list.Insert(pos + i, ws);
            }
            Active = ws;
            return ws;
        }

        internal Worksheet AddNamed(string name)
        {
            named++;
            Worksheet ws = new Worksheet(book, name);
            list.Add(ws);
            if (Active == null) Active = ws;
            return ws;
        }

        private string NextName()
        {
            string name;
            do name = "Sheet" + (++named);
            while (list.Exists(w => string.Compare(w.Name, name, StringComparison.OrdinalIgnoreCase) == 0));
            return name;
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
