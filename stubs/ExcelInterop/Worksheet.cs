// Stands in for an Excel worksheet (Microsoft.Office.Interop.Excel.Worksheet): its cells, their
// values and number formats and the columns' formats and widths are kept in memory.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        /// <summary>Rows and columns of an .xls sheet.</summary>
        internal const int MaxRows = 65536, MaxColumns = 256;

        private readonly Workbook book;
        internal readonly SortedDictionary<long, Cell> cells = new SortedDictionary<long, Cell>();
        internal readonly SortedDictionary<int, string> columnFormats = new SortedDictionary<int, string>();
        internal readonly SortedDictionary<int, double> columnWidths = new SortedDictionary<int, double>();

        internal class Cell
        {
            public object Value;
            public string NumberFormat;
        }

        internal Worksheet(Workbook book, string name)
        {
            this.book = book;
            Name = name;
        }

        public string Name { get; set; }

        public Workbook Parent { get { return book; } }

        public Range Cells { get { return new Range(this, 1, 1, MaxRows, MaxColumns); } }

        /// <summary>Cell1 is an A1 address or range ("B5", "A1:C3") or a Range; Cell2 likewise.</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            Range r1 = ToRange(Cell1);
            if (Cell2 == null || Cell2 == Type.Missing) return r1;
            Range r2 = ToRange(Cell2);
            return new Range(this, Math.Min(r1.Row, r2.Row), Math.Min(r1.Column, r2.Column),
                Math.Max(r1.LastRow, r2.LastRow), Math.Max(r1.LastColumn, r2.LastColumn));
        }

        private Range ToRange(object cell)
        {
            Range r = cell as Range;
            if (r != null) return r;
            // Only single-cell parts such as B5 parse, so whole columns (A:A), whole rows (1:1),
            // unions, names and R1C1 references throw, where Excel accepts them.
            string s = Convert.ToString(cell).Replace("$", "").Trim();
            string[] parts = s.Split(':');
            int row1, col1, row2, col2;
            ParseA1(parts[0], out row1, out col1);
            if (parts.Length == 1) return new Range(this, row1, col1, row1, col1);
            ParseA1(parts[1], out row2, out col2);
            return new Range(this, Math.Min(row1, row2), Math.Min(col1, col2), Math.Max(row1, row2), Math.Max(col1, col2));
        }

        private static void ParseA1(string a1, out int row, out int col)
        {
            int i = 0;
            col = 0;
            while (i < a1.Length && char.IsLetter(a1[i]))
                col = col * 26 + (char.ToUpperInvariant(a1[i++]) - 'A' + 1);
            if (col == 0 || col > MaxColumns || i == a1.Length || !int.TryParse(a1.Substring(i), out row) || row < 1 || row > MaxRows)
                throw new ArgumentException("Invalid cell reference: " + a1);
        }

        private static long Key(int row, int col)
        {
            return (long)row * (MaxColumns + 1) + col;
        }

        internal Cell GetCell(int row, int col, bool create)
        {
            Cell c;
            if (!cells.TryGetValue(Key(row, col), out c) && create)
            {
                c = new Cell();
                cells.Add(Key(row, col), c);
            }
            return c;
        }

        internal static void FromKey(long key, out int row, out int col)
        {
            row = (int)(key / (MaxColumns + 1));
            col = (int)(key % (MaxColumns + 1));
        }

        /// <summary>The format that applies to a cell: its own, else its column's.</summary>
        internal string FormatOf(int row, int col)
        {
            Cell c = GetCell(row, col, false);
            if (c != null && c.NumberFormat != null) return c.NumberFormat;
            string f;
            return columnFormats.TryGetValue(col, out f) ? f : "General";
        }

        /// <summary>The last row holding a value, 0 when empty.</summary>
        internal int LastUsedRow(int col1, int col2)
        {
            int last = 0;
            foreach (KeyValuePair<long, Cell> kv in cells)
            {
                int r, c;
                FromKey(kv.Key, out r, out c);
                if (c >= col1 && c <= col2 && kv.Value.Value != null && r > last) last = r;
            }
            return last;
        }
    }
}
