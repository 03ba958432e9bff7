// Stands in for an Excel range (Microsoft.Office.Interop.Excel.Range): a rectangle of cells of a
// worksheet held in memory. Value2 holds numbers as double, text as string, bool as bool, dates as
// their serial number, as Excel does; Text is the value as shown with the cell's number format.
using System;
using System.Globalization;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row1, col1, row2, col2;

        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2)
        {
            this.sheet = sheet;
            this.row1 = row1;
            this.col1 = col1;
            this.row2 = row2;
            this.col2 = col2;
        }

        public Worksheet Worksheet { get { return sheet; } }

        public int Row { get { return row1; } }

        public int Column { get { return col1; } }

        internal int LastRow { get { return row2; } }

        internal int LastColumn { get { return col2; } }

        private bool WholeColumns { get { return row1 == 1 && row2 == Worksheet.MaxRows; } }

        /// <summary>The cell at RowIndex, ColumnIndex counted (1-based) from the range's top-left cell.</summary>
        public object this[object RowIndex, object ColumnIndex = null]
        {
            // With ColumnIndex left out, RowIndex moves down rows only; Excel counts a lone index
            // across each row and then down, so Cells[5] is E1 in Excel but A5 here.
            get
            {
                int r = row1 + Convert.ToInt32(RowIndex) - 1;
                int c = col1 + (ColumnIndex == null || ColumnIndex == Type.Missing ? 0 : Convert.ToInt32(ColumnIndex) - 1);
                if (r < 1 || c < 1 || r > Worksheet.MaxRows || c > Worksheet.MaxColumns)
                    throw new ArgumentException("Cell outside the sheet: " + r + ", " + c);
                return new Range(sheet, r, c, r, c);
            }
        }

        public Range EntireColumn { get { return new Range(sheet, 1, col1, Worksheet.MaxRows, col2); } }

        /// <summary>One cell: its value. Several: an object[,] with 1-based bounds.</summary>
        public object Value2
        {
            get
            {
                if (row1 == row2 && col1 == col2)
                {
                    Worksheet.Cell c = sheet.GetCell(row1, col1, false);
                    return c == null ? null : c.Value;
                }
                // On whole columns the array stops at the last row holding a value, or at row 1 if
                // there is none, where Excel returns every row of the columns.
                int lastRow = WholeColumns ? Math.Max(sheet.LastUsedRow(col1, col2), 1) : row2;
                object[,] values = (object[,])Array.CreateInstance(typeof(object),
                    new int[] { lastRow - row1 + 1, col2 - col1 + 1 }, new int[] { 1, 1 });
                for (int r = row1; r <= lastRow; r++)
                    for (int c = col1; c <= col2; c++)
                    {
                        Worksheet.Cell cell = sheet.GetCell(r, c, false);
                        values[r - row1 + 1, c - col1 + 1] = cell == null ? null : cell.Value;
                    }
                return values;
            }
            set
            {
                object[,] values = value as object[,];
                // On whole columns only rows down to the last one holding a value are written, and
                // cells past a too small array get null; Excel fills the whole columns and puts
                // #N/A past the array.
                int lastRow = WholeColumns ? sheet.LastUsedRow(col1, col2) : row2;
                for (int r = row1; r <= lastRow; r++)
                    for (int c = col1; c <= col2; c++)
                    {
                        object v = value;
                        if (values != null)
                        {
                            int i = r - row1 + values.GetLowerBound(0), j = c - col1 + values.GetLowerBound(1);
                            v = i <= values.GetUpperBound(0) && j <= values.GetUpperBound(1) ? values[i, j] : null;
                        }
                        sheet.GetCell(r, c, true).Value = ToCellValue(v);
                    }
            }
        }

        /// <summary>The top-left cell's value as shown.</summary>
        public object Text
        {
            get { return Show(Cell(row1, col1).Value, sheet.FormatOf(row1, col1)); }
        }

        public object NumberFormat
        {
            get { return sheet.FormatOf(row1, col1); }
            set
            {
                string f = Convert.ToString(value);
                if (WholeColumns)
                {
                    for (int c = col1; c <= col2; c++)
                    {
                        sheet.columnFormats[c] = f;
                        for (int r = 1; r <= sheet.LastUsedRow(c, c); r++)
                        {
                            Worksheet.Cell cell = sheet.GetCell(r, c, false);
                            if (cell != null) cell.NumberFormat = null;
                        }
                    }
                    return;
                }
                for (int r = row1; r <= row2; r++)
                    for (int c = col1; c <= col2; c++)
                        sheet.GetCell(r, c, true).NumberFormat = f;
            }
        }

        /// <summary>Sets each column's width to its longest shown text.</summary>
        public object AutoFit()
        {
            for (int c = col1; c <= col2; c++)
            {
                int longest = 0;
                int last = sheet.LastUsedRow(c, c);
                for (int r = WholeColumns ? 1 : row1; r <= (WholeColumns ? last : Math.Min(row2, last)); r++)
                {
                    Worksheet.Cell cell = sheet.GetCell(r, c, false);
                    if (cell == null || cell.Value == null) continue;
                    foreach (string line in Show(cell.Value, sheet.FormatOf(r, c)).Split('\n'))
                        longest = Math.Max(longest, line.Length);
                }
                // The width is a fixed estimate of seven per character plus 5.25, not measured
                // from the font as in Excel.
                sheet.columnWidths[c] = Math.Max(longest, 1) * 7.0 + 5.25;
            }
            return true;
        }

        private Worksheet.Cell Cell(int r, int c)
        {
            return sheet.GetCell(r, c, false) ?? new Worksheet.Cell();
        }

        internal static object ToCellValue(object v)
        {
            if (v == null || v is DBNull || v == Type.Missing) return null;
            if (v is string || v is bool || v is double) return v;
            if (v is DateTime) return ((DateTime)v).ToOADate();
            if (v is IConvertible && ((IConvertible)v).GetTypeCode() >= TypeCode.SByte && ((IConvertible)v).GetTypeCode() <= TypeCode.Decimal)
                return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        /// <summary>A value as Excel shows it with a number format ("General", "0.00", "@", "dd.mm.yyyy", ...).</summary>
        internal static string Show(object value, string format)
        {
            if (value == null) return "";
            if (value is bool) return (bool)value ? "TRUE" : "FALSE";
            if (!(value is double)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            double d = (double)value;
            if (string.IsNullOrEmpty(format) || format == "General" || format == "@")
                return d.ToString("0.##########", CultureInfo.CurrentCulture);
            string f = format.Replace("\\", "").Replace("\"", "");
            if (f.IndexOfAny(new char[] { 'y', 'd', 'h', 's' }) >= 0)
                return DateTime.FromOADate(d).ToString(f.Replace("m", "M").Replace("hh:MM", "HH:mm").Replace("h:MM", "H:mm"), CultureInfo.CurrentCulture);
            return d.ToString(f, CultureInfo.CurrentCulture);
        }
    }
}
