// Stands in for SQL Server's built-in functions and its case-insensitive collation, given to
// SQLite as functions (GETDATE, DATEADD, DATEDIFF, DATEPART, CONVERT, LEN, CHARINDEX, ROUND, LIKE
// patterns, ...) and the collation tsqlci.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class SqlFunctions
    {
        static readonly CompareInfo Cmp = CultureInfo.InvariantCulture.CompareInfo;

        public static void Register(SqliteConnection c, Session s)
        {
            c.CreateCollation("tsqlci", (a, b) => Cmp.Compare(a.TrimEnd(' '), b.TrimEnd(' '), CompareOptions.IgnoreCase));
            c.CreateFunction("tsql_add", (object a, object b) => Add(a, b));
            c.CreateFunction("tsql_dt", (object a) => a == null || a is DBNull ? null : (object)(SqlType.NormalizeDate(a) ?? throw new SqlError(241, "Conversion failed when converting date and/or time from character string.")));
            c.CreateFunction("tsql_getdate", () => SqlType.DateToText(DateTime.Now), false);
            c.CreateFunction("tsql_getutcdate", () => SqlType.DateToText(DateTime.UtcNow), false);
            c.CreateFunction("tsql_datepart", (string part, object d) => IsNull(d) ? null : (object)DatePart(part, SqlType.ToDate(d)));
            c.CreateFunction("tsql_datename", (string part, object d) => IsNull(d) ? null : (object)DateName(part, SqlType.ToDate(d)));
            c.CreateFunction("tsql_dateadd", (string part, object n, object d) => IsNull(d) || IsNull(n) ? null : (object)SqlType.DateToText(DateAdd(part, SqlType.ToDouble(n), SqlType.ToDate(d))));
            c.CreateFunction("tsql_datediff", (string part, object a, object b) => IsNull(a) || IsNull(b) ? null : (object)DateDiff(part, SqlType.ToDate(a), SqlType.ToDate(b)));
            c.CreateFunction("tsql_eomonth", (object d, object add) =>
            {
                if (IsNull(d)) return null;
                var x = SqlType.ToDate(d).AddMonths((int)SqlType.ToLong(add ?? 0L));
                return (object)SqlType.DateToText(new DateTime(x.Year, x.Month, DateTime.DaysInMonth(x.Year, x.Month)));
            });
            c.CreateFunction("tsql_datefromparts", (object y, object m, object d) => IsNull(y) || IsNull(m) || IsNull(d) ? null : (object)SqlType.DateToText(new DateTime((int)SqlType.ToLong(y), (int)SqlType.ToLong(m), (int)SqlType.ToLong(d))));
            c.CreateFunction("tsql_len", (object v) => IsNull(v) ? null : (object)(long)SqlType.ToText(v).TrimEnd(' ').Length);
            // A negative count gives an empty string here, unlike SQL Server, where LEFT with a
            // negative length raises an error.
            c.CreateFunction("tsql_left", (object v, object n) => IsNull(v) || IsNull(n) ? null : (object)Left(SqlType.ToText(v), (int)SqlType.ToLong(n)));
            c.CreateFunction("tsql_right", (object v, object n) =>
            {
                if (IsNull(v) || IsNull(n)) return null;
                string s2 = SqlType.ToText(v); int k = (int)Math.Max(0, SqlType.ToLong(n));
                return (object)(k >= s2.Length ? s2 : s2.Substring(s2.Length - k));
            });
            c.CreateFunction("tsql_upper", (object v) => IsNull(v) ? null : (object)SqlType.ToText(v).ToUpperInvariant());
            c.CreateFunction("tsql_lower", (object v) => IsNull(v) ? null : (object)SqlType.ToText(v).ToLowerInvariant());
            c.CreateFunction("tsql_replace", (object v, object f, object r) =>
            {
                if (IsNull(v) || IsNull(f) || IsNull(r)) return null;
                string ff = SqlType.ToText(f);
                if (ff.Length == 0) return SqlType.ToText(v);
                return (object)Regex.Replace(SqlType.ToText(v), Regex.Escape(ff), SqlType.ToText(r).Replace("$", "$$"), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            });
            c.CreateFunction("tsql_charindex", (object f, object v, object start) =>
            {
                if (IsNull(f) || IsNull(v)) return null;
                string s2 = SqlType.ToText(v); int st = Math.Max(1, (int)SqlType.ToLong(start ?? 1L));
                if (st > s2.Length + 1) return (object)0L;
                // This search ignores case whatever the collation, unlike SQL Server, where
                // CHARINDEX follows the collation of its inputs.
                return (object)(long)(Cmp.IndexOf(s2, SqlType.ToText(f), st - 1, CompareOptions.IgnoreCase) + 1);
            });
            c.CreateFunction("tsql_patindex", (object p, object v) =>
            {
                if (IsNull(p) || IsNull(v)) return null;
                string pat = SqlType.ToText(p);
                // Percent signs are cut from both ends and the regex is unanchored, so 'abc%'
                // matches 'xabc' at 2 here, unlike SQL Server, where PATINDEX returns 0 unless a
                // pattern without a leading % matches from the start.
                var m = Regex.Match(SqlType.ToText(v), LikeToRegex(pat.Trim('%'), null, false), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                return (object)(long)(m.Success ? m.Index + 1 : 0);
            });
            // A negative count gives an empty string here, unlike SQL Server, where REPLICATE
            // returns NULL.
            c.CreateFunction("tsql_replicate", (object v, object n) => IsNull(v) || IsNull(n) ? null : (object)string.Concat(Enumerable.Repeat(SqlType.ToText(v), (int)Math.Max(0, SqlType.ToLong(n)))));
            c.CreateFunction("tsql_stuff", (object v, object st, object len, object ins) =>
            {
                if (IsNull(v) || IsNull(st) || IsNull(len)) return null;
                string s2 = SqlType.ToText(v); int a = (int)SqlType.ToLong(st) - 1, l = (int)SqlType.ToLong(len);
                if (a < 0 || a > s2.Length) return null;
                l = Math.Min(l, s2.Length - a);
                return (object)(s2.Substring(0, a) + (SqlType.ToText(ins) ?? "") + s2.Substring(a + l));
            });
            c.CreateFunction("tsql_reverse", (object v) => IsNull(v) ? null : (object)new string(SqlType.ToText(v).Reverse().ToArray()));
            c.CreateFunction("tsql_str", (object v, object len, object dec) =>
            {
                if (IsNull(v)) return null;
                int l = (int)SqlType.ToLong(len ?? 10L), d = (int)SqlType.ToLong(dec ?? 0L);
                string r = Math.Round(SqlType.ToDecimal(v), d, MidpointRounding.AwayFromZero).ToString("F" + d, CultureInfo.InvariantCulture);
                return (object)(r.Length > l ? new string('*', l) : r.PadLeft(l));
            });
            c.CreateFunction("tsql_round", (object v, object n, object trunc) =>
            {
                if (IsNull(v) || IsNull(n)) return null;
                int d = (int)SqlType.ToLong(n);
                bool t = !IsNull(trunc) && SqlType.ToLong(trunc) != 0;
                if (v is long l)
                {
                    if (d >= 0) return (object)l;
                    long f = (long)Math.Pow(10, -d);
                    return (object)(t ? l / f * f : (long)Math.Round((decimal)l / f, MidpointRounding.AwayFromZero) * f);
                }
                decimal m = SqlType.ToDecimal(v);
                decimal r;
                if (d >= 0) r = t ? Math.Truncate(m * Pow10(d)) / Pow10(d) : Math.Round(m, Math.Min(d, 28), MidpointRounding.AwayFromZero);
                else { decimal f = Pow10(-d); r = (t ? Math.Truncate(m / f) : Math.Round(m / f, MidpointRounding.AwayFromZero)) * f; }
                // Non-integer input always comes back as a double here, unlike SQL Server, where
                // ROUND returns the type of its input, such as decimal.
                return (object)(double)r;
            });
            // Non-integer input gives an integer here, unlike SQL Server, where FLOOR and CEILING
            // keep the input's type, such as float.
            c.CreateFunction("tsql_floor", (object v) => IsNull(v) ? null : v is long ? v : (object)(long)Math.Floor(SqlType.ToDouble(v)));
            c.CreateFunction("tsql_ceiling", (object v) => IsNull(v) ? null : v is long ? v : (object)(long)Math.Ceiling(SqlType.ToDouble(v)));
            c.CreateFunction("tsql_power", (object a, object b) => IsNull(a) || IsNull(b) ? null : (object)Math.Pow(SqlType.ToDouble(a), SqlType.ToDouble(b)));
            // The sign is always returned as an integer here, unlike SQL Server, where SIGN
            // returns the input's type.
            c.CreateFunction("tsql_sign", (object a) => IsNull(a) ? null : (object)(long)Math.Sign(SqlType.ToDouble(a)));
            c.CreateFunction("tsql_idiv", (object a, object b) =>
            {
                if (IsNull(a) || IsNull(b)) return null;
                long y = SqlType.ToLong(b);
                if (y == 0) throw new SqlError(8134, "Divide by zero error encountered.");
                return (object)(SqlType.ToLong(a) / y);
            });
            c.CreateFunction("tsql_div", (object a, object b) =>
            {
                if (IsNull(a) || IsNull(b)) return null;
                double y = SqlType.ToDouble(b);
                if (y == 0) throw new SqlError(8134, "Divide by zero error encountered.");
                return (object)(SqlType.ToDouble(a) / y);
            });
            c.CreateFunction("tsql_isnumeric", (object v) => IsNull(v) ? 0L : v is long || v is double ? 1L : double.TryParse(SqlType.ToText(v).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? 1L : 0L);
            c.CreateFunction("tsql_isdate", (object v) => IsNull(v) ? 0L : SqlType.NormalizeDate(v is string ? v : SqlType.ToText(v)) != null ? 1L : 0L);
            c.CreateFunction("tsql_quotename", (object v, object q) =>
            {
                if (IsNull(v)) return null;
                string s2 = SqlType.ToText(v); string qc = IsNull(q) ? "[" : SqlType.ToText(q);
                if (s2.Length > 128) return null;
                switch (qc)
                {
                    case "'": return (object)("'" + s2.Replace("'", "''") + "'");
                    case "\"": return "\"" + s2.Replace("\"", "\"\"") + "\"";
                    case "(": case ")": return "(" + s2 + ")";
                    // Any other quote character falls back to brackets here, unlike SQL Server,
                    // which returns NULL for characters it does not accept and also takes
                    // characters such as '<' and '{'.
                    default: return "[" + s2.Replace("]", "]]") + "]";
                }
            });
            c.CreateFunction("tsql_newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
            c.CreateFunction("tsql_like", (object p, object v, object esc) =>
            {
                if (IsNull(p) || IsNull(v)) return null;
                string e = IsNull(esc) ? null : SqlType.ToText(esc);
                return (object)(Regex.IsMatch(SqlType.ToText(v), "^" + LikeToRegex(SqlType.ToText(p), e, true) + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant) ? 1L : 0L);
            });
            c.CreateFunction("tsql_conv", (string type, object v, object style, string from) => Convert(type, v, style, from, false));
            c.CreateFunction("tsql_tryconv", (string type, object v, object style, string from) => Convert(type, v, style, from, true));
        }

        static bool IsNull(object v) => v == null || v is DBNull;
        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }
        static string Left(string s, int n) => n >= s.Length ? s : s.Substring(0, Math.Max(0, n));

        static object Add(object a, object b)
        {
            if (IsNull(a) || IsNull(b)) return null;
            bool sa = a is string, sb = b is string;
            if (sa && sb) return (string)a + (string)b;
            if (!sa && !sb)
            {
                if (a is long la && b is long lb) return la + lb;
                return SqlType.ToDouble(a) + SqlType.ToDouble(b);
            }
            // a number and a string: the string converts to the number's type
            var s = (string)(sa ? a : b);
            var n = sa ? b : a;
            // With an integer and a string such as '1.5', this falls through to the double parse
            // and returns 2.5, unlike SQL Server, which raises conversion error 245.
            if (n is long l && long.TryParse(s.Trim(), out var ls)) return l + ls;
            if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var ds)) return SqlType.ToDouble(n) + ds;
            throw new SqlError(245, "Conversion failed when converting the varchar value '" + s + "' to data type int.");
        }

        public static string LikeToRegex(string p, string esc, bool anchored)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < p.Length; i++)
            {
                char ch = p[i];
                if (esc != null && esc.Length > 0 && ch == esc[0] && i + 1 < p.Length) { sb.Append(Regex.Escape(p[++i].ToString())); continue; }
                switch (ch)
                {
                    case '%': sb.Append(".*"); break;
                    case '_': sb.Append('.'); break;
                    case '[':
                        {
                            int end = p.IndexOf(']', i + 1);
                            if (end < 0) { sb.Append("\\["); break; }
                            string cls = p.Substring(i + 1, end - i - 1);
                            if (cls.StartsWith("^")) sb.Append("[^").Append(cls.Substring(1).Replace("\\", "\\\\")).Append(']');
                            else sb.Append('[').Append(cls.Replace("\\", "\\\\")).Append(']');
                            i = end;
                            break;
                        }
                    default: sb.Append(Regex.Escape(ch.ToString())); break;
                }
            }
            return sb.ToString();
        }

        static long DatePart(string part, DateTime d)
        {
            switch (part)
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "day": return d.Day;
                case "week": return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                // The week always starts on Sunday here, unlike SQL Server, where WEEKDAY follows
                // SET DATEFIRST.
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                case "millisecond": return d.Millisecond;
            }
            throw new SqlError(155, "'" + part + "' is not a recognized datepart option.");
        }

        static string DateName(string part, DateTime d)
        {
            if (part == "month") return d.ToString("MMMM", CultureInfo.InvariantCulture);
            if (part == "weekday") return d.DayOfWeek.ToString();
            return DatePart(part, d).ToString(CultureInfo.InvariantCulture);
        }

        static DateTime DateAdd(string part, double n, DateTime d)
        {
            int i = (int)Math.Truncate(n);
            switch (part)
            {
                case "year": return d.AddYears(i);
                case "quarter": return d.AddMonths(3 * i);
                case "month": return d.AddMonths(i);
                // With "day", a fractional count such as 1.5 adds a day and a half here, unlike
                // SQL Server, where DATEADD truncates the count for every datepart.
                case "dayofyear": case "day": case "weekday": return d.AddDays(part == "day" && n != i ? n : i);
                case "week": return d.AddDays(7 * i);
                case "hour": return d.AddHours(i);
                case "minute": return d.AddMinutes(i);
                case "second": return d.AddSeconds(i);
                case "millisecond": return d.AddMilliseconds(i);
            }
            throw new SqlError(155, "'" + part + "' is not a recognized datepart option.");
        }

        static long DateDiff(string part, DateTime a, DateTime b)
        {
            switch (part)
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3);
                case "month": return (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month);
                case "dayofyear": case "day": case "weekday": return (long)(b.Date - a.Date).TotalDays;
                case "week": return (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                case "hour": return (long)Math.Floor((new DateTime(b.Year, b.Month, b.Day, b.Hour, 0, 0) - new DateTime(a.Year, a.Month, a.Day, a.Hour, 0, 0)).TotalHours);
                case "minute": return (long)Math.Floor((b.AddSeconds(-b.Second).AddMilliseconds(-b.Millisecond) - a.AddSeconds(-a.Second).AddMilliseconds(-a.Millisecond)).TotalMinutes);
                case "second": return (long)Math.Floor((b.AddMilliseconds(-b.Millisecond) - a.AddMilliseconds(-a.Millisecond)).TotalSeconds);
                case "millisecond": return (long)(b - a).TotalMilliseconds;
            }
            throw new SqlError(155, "'" + part + "' is not a recognized datepart option.");
        }

        static string DateStyle(DateTime d, int style)
        {
            var ci = CultureInfo.InvariantCulture;
            switch (style)
            {
                case 1: return d.ToString("MM/dd/yy", ci);
                case 101: return d.ToString("MM/dd/yyyy", ci);
                case 2: return d.ToString("yy.MM.dd", ci);
                case 102: return d.ToString("yyyy.MM.dd", ci);
                case 3: return d.ToString("dd/MM/yy", ci);
                case 103: return d.ToString("dd/MM/yyyy", ci);
                case 4: return d.ToString("dd.MM.yy", ci);
                case 104: return d.ToString("dd.MM.yyyy", ci);
                case 5: return d.ToString("dd-MM-yy", ci);
                case 105: return d.ToString("dd-MM-yyyy", ci);
                case 10: return d.ToString("MM-dd-yy", ci);
                case 110: return d.ToString("MM-dd-yyyy", ci);
                case 11: return d.ToString("yy/MM/dd", ci);
                case 111: return d.ToString("yyyy/MM/dd", ci);
                case 12: return d.ToString("yyMMdd", ci);
                case 112: return d.ToString("yyyyMMdd", ci);
                case 8: case 108: return d.ToString("HH:mm:ss", ci);
                case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", ci);
                case 21: case 121: return d.ToString("yyyy-MM-dd HH:mm:ss.fff", ci);
                case 23: return d.ToString("yyyy-MM-dd", ci);
                // Milliseconds are always written here, unlike SQL Server, where style 126 leaves
                // out the fraction when it is zero.
                case 126: case 127: return d.ToString("yyyy-MM-ddTHH:mm:ss.fff", ci);
                case 9: case 109: return d.ToString("MMM", ci) + " " + d.Day.ToString().PadLeft(2) + " " + d.ToString("yyyy", ci) + " " + d.ToString("h", ci).PadLeft(2) + d.ToString(":mm:ss:ffftt", ci);
                default: return d.ToString("MMM", ci) + " " + d.Day.ToString().PadLeft(2) + " " + d.ToString("yyyy", ci) + " " + d.ToString("h", ci).PadLeft(2) + d.ToString(":mmtt", ci);
            }
        }

        static object Convert(string type, object v, object style, string from, bool tryConv)
        {
            if (IsNull(v)) return null;
            var t = SqlType.Parse(type);
            // A type name that does not parse returns the value unchanged here, unlike SQL Server,
            // which rejects an unknown type.
            if (t == null) return v;
            try
            {
                var ft = SqlType.Parse(from);
                if (t.IsString)
                {
                    string r;
                    int st = IsNull(style) ? 0 : (int)SqlType.ToLong(style);
                    if (v is byte[] bytes)
                        r = st == 1 ? "0x" + System.Convert.ToHexString(bytes) : st == 2 ? System.Convert.ToHexString(bytes) : (t.IsUnicode ? Encoding.Unicode.GetString(bytes) : SqlType.AnsiEncoding.GetString(bytes));
                    else if (ft != null && (ft.Name == "float" || ft.Name == "real") && (st == 1 || st == 2) && !(v is string))
                        r = SqlType.ToDouble(v).ToString(st == 1 ? "0.0000000e+000" : "0.000000000000000e+000", CultureInfo.InvariantCulture);
                    else if (ft != null && ft.IsDate)
                        r = DateStyle(SqlType.ToDate(v), IsNull(style) ? 0 : (int)SqlType.ToLong(style));
                    else if (ft != null && (ft.Name == "decimal" || ft.Name == "money" || ft.Name == "smallmoney"))
                        r = Math.Round(SqlType.ToDecimal(v), ft.Scale, MidpointRounding.AwayFromZero).ToString("F" + (ft.Name == "decimal" ? ft.Scale : st == 2 ? 4 : 2), CultureInfo.InvariantCulture);
                    else if (v is double d)
                        r = (ft != null && (ft.Name == "float" || ft.Name == "real")) ? d.ToString(Math.Abs(d) >= 1e6 || (d != 0 && Math.Abs(d) < 1e-4) ? "0.#####e+0" : "0.#####", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
                    else r = SqlType.ToText(v);
                    if (t.Length > 0 && r.Length > t.Length) r = r.Substring(0, t.Length);
                    if ((t.Name == "char" || t.Name == "nchar") && t.Length > 0) r = r.PadRight(t.Length);
                    return r;
                }
                if (t.IsDate && v is string ds && !IsNull(style))
                {
                    string[] f = null;
                    switch ((int)SqlType.ToLong(style) % 100)
                    {
                        case 3: f = new[] { "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yy" }; break;
                        case 4: f = new[] { "dd.MM.yyyy", "d.M.yyyy", "dd.MM.yy" }; break;
                        case 5: f = new[] { "dd-MM-yyyy", "d-M-yyyy", "dd-MM-yy" }; break;
                        case 1: f = new[] { "MM/dd/yyyy", "M/d/yyyy", "MM/dd/yy" }; break;
                        case 10: f = new[] { "MM-dd-yyyy", "M-d-yyyy", "MM-dd-yy" }; break;
                        case 12: f = new[] { "yyyyMMdd", "yyMMdd" }; break;
                    }
                    if (f != null && DateTime.TryParseExact(ds.Trim(), f, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var dd))
                        return t.ToStorage(dd);
                }
                if (t.IsInteger && v is string s && s.Trim().Contains('.'))
                    throw new SqlError(245, "Conversion failed when converting the varchar value '" + s + "' to data type int.");
                if (t.IsInteger && (v is double || v is decimal)) return (long)Math.Truncate(SqlType.ToDouble(v));
                return t.ToStorage(v);
            }
            catch (Exception) when (tryConv) { return null; }
        }
    }
}
