// Stands in for SQL Server's data types: declared types (int, decimal(18,2), nvarchar(50), ...),
// their TDS encoding in COLMETADATA/ROW/RETURNVALUE, and the conversions between them.
using System;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn
{
    class SqlType
    {
        public string Name;          // lower-case base name: int, bigint, decimal, nvarchar, datetime ...
        public int Length = -1;      // characters or bytes; -1 = max / not given
        public int Precision = 18, Scale = 0;

        public static readonly SqlType Int = new SqlType { Name = "int" };
        public static readonly SqlType BigInt = new SqlType { Name = "bigint" };
        public static readonly SqlType Bit = new SqlType { Name = "bit" };
        public static readonly SqlType Float = new SqlType { Name = "float" };
        public static readonly SqlType DateTime = new SqlType { Name = "datetime" };
        public static readonly SqlType NVarCharMax = new SqlType { Name = "nvarchar", Length = 4000 };
        public static readonly SqlType VarBinary = new SqlType { Name = "varbinary", Length = 8000 };
        public static readonly SqlType Money = new SqlType { Name = "money", Precision = 19, Scale = 4 };

        public static SqlType Dec(int p, int s) => new SqlType { Name = "decimal", Precision = p, Scale = s };
        public static SqlType NVarChar(int n) => new SqlType { Name = "nvarchar", Length = n };
        public static SqlType VarChar(int n) => new SqlType { Name = "varchar", Length = n };

        public SqlType Clone() => (SqlType)MemberwiseClone();

        public static SqlType Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            s = s.Trim().ToLowerInvariant().Replace("[", "").Replace("]", "");
            int p = s.IndexOf('(');
            string name = (p < 0 ? s : s.Substring(0, p)).Trim();
            if (name.StartsWith("dbo.")) name = name.Substring(4);
            var t = new SqlType { Name = name };
            switch (name)
            {
                case "integer": t.Name = "int"; break;
                case "numeric": case "decimal": t.Name = "decimal"; t.Precision = 18; t.Scale = 0; break;
                case "money": t.Precision = 19; t.Scale = 4; break;
                case "smallmoney": t.Precision = 10; t.Scale = 4; break;
                case "double": case "double precision": t.Name = "float"; break;
                case "text": case "ntext": case "image": break;
                case "char": case "nchar": case "binary": t.Length = 1; break;
                case "varchar": case "nvarchar": case "varbinary": t.Length = 1; break;
                case "sysname": t.Name = "nvarchar"; t.Length = 128; break;
                case "real": case "float": case "int": case "bigint": case "smallint": case "tinyint": case "bit":
                case "datetime": case "smalldatetime": case "date": case "datetime2": case "uniqueidentifier": case "time":
                    break;
                default:
                    // Any other name that contains "int" becomes int, and one that contains "char"
                    // or "text" becomes nvarchar. SQL Server instead rejects a data type name it
                    // does not know.
                    if (name.Contains("int")) t.Name = "int";
                    else if (name.Contains("char") || name.Contains("text")) t.Name = "nvarchar";
                    else return null;
                    break;
            }
            if (p >= 0)
            {
                string args = s.Substring(p + 1).TrimEnd(')', ' ');
                var parts = args.Split(',');
                // Decimal reads its precision and scale from the arguments. For float the argument
                // is ignored, so float(24) stays an 8-byte float, whereas SQL Server treats
                // float(1) through float(24) as real.
                if (t.Name == "decimal")
                {
                    int.TryParse(parts[0].Trim(), out t.Precision);
                    if (parts.Length > 1) int.TryParse(parts[1].Trim(), out t.Scale);
                }
                else if (t.Name == "float" || t.Name == "real" || t.Name == "datetime2" || t.Name == "time") { }
                else if (parts[0].Trim() == "max") t.Length = -1;
                else int.TryParse(parts[0].Trim(), out t.Length);
            }
            return t;
        }

        public bool IsInteger => Name == "int" || Name == "bigint" || Name == "smallint" || Name == "tinyint";
        public bool IsNumeric => IsInteger || Name == "bit" || Name == "decimal" || Name == "money" || Name == "smallmoney" || Name == "float" || Name == "real";
        public bool IsString => Name == "varchar" || Name == "nvarchar" || Name == "char" || Name == "nchar" || Name == "text" || Name == "ntext";
        public bool IsUnicode => Name == "nvarchar" || Name == "nchar" || Name == "ntext";
        public bool IsDate => Name == "datetime" || Name == "smalldatetime" || Name == "date" || Name == "datetime2";
        public bool IsBinary => Name == "varbinary" || Name == "binary" || Name == "image";

        public override string ToString()
        {
            if (Name == "decimal") return "decimal(" + Precision + "," + Scale + ")";
            if (IsString || IsBinary) return Name == "text" || Name == "ntext" || Name == "image" ? Name : Name + "(" + (Length < 0 ? "max" : Length.ToString()) + ")";
            return Name;
        }

        // ---------------- conversions ----------------

        public static readonly string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public static string DateToText(System.DateTime d) => d.ToString(DateFormat, CultureInfo.InvariantCulture);

        static readonly string[] DateFormats = {
            "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff",
            "yyyy-MM-dd HH:mm", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.fff",
            "MM-dd-yyyy", "M-d-yyyy", "MM/dd/yyyy", "M/d/yyyy", "MM-dd-yyyy HH:mm:ss", "M-d-yyyy HH:mm:ss", "M/d/yyyy HH:mm:ss",
            "M/d/yyyy h:mm:ss tt", "M-d-yyyy H:mm:ss", "MM.dd.yyyy", "M.d.yyyy", "yyyy/MM/dd", "yyyy.MM.dd",
            "yyyy-MM-dd HH:mm:ss.ff", "yyyy-MM-dd HH:mm:ss.f", "yyyy-MM-ddTHH:mm:ss.fffffff", "yyyy-M-d", "MMM d yyyy", "MMM d yyyy h:mmtt",
            "yyyyMMdd HH:mm", "MM-dd-yy", "M/d/yy", "yyyy-MM-dd HH:mm:ss.fffffff"
        };

        /// <summary>
        /// Only the fixed list of layouts below is accepted, and each is read the same way whatever
        /// the session's SET DATEFORMAT or language. SQL Server reads an ambiguous date such as
        /// 03/04/2020 according to that setting.
        /// </summary>
        public static bool TryParseDate(string s, out System.DateTime d)
        {
            s = s.Trim();
            return System.DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d);
        }

        /// <summary>Canonical sortable text of a date value, or null when it is not one.</summary>
        public static string NormalizeDate(object v)
        {
            if (v == null || v is DBNull) return null;
            if (v is System.DateTime dt) return DateToText(dt);
            if (v is string s)
            {
                if (TryParseDate(s, out var d)) return DateToText(d);
                return null;
            }
            if (v is long || v is double || v is decimal || v is int)
            {
                double days = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                return DateToText(new System.DateTime(1900, 1, 1).AddDays(days));
            }
            return null;
        }

        public static System.DateTime ToDate(object v)
        {
            if (v is System.DateTime d) return d;
            if (v is string s)
            {
                if (TryParseDate(s, out var r)) return r;
                if (System.DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out r)) return r;
                throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
            }
            if (v is long || v is double || v is decimal || v is int)
                return new System.DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v, CultureInfo.InvariantCulture));
            throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
        }

        public static bool IsNull(object v) => v == null || v is DBNull;

        public static decimal ToDecimal(object v)
        {
            switch (v)
            {
                case decimal m: return m;
                case long l: return l;
                case int i: return i;
                case double d: return (decimal)d;
                case bool b: return b ? 1 : 0;
                case string s:
                    if (decimal.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var r)) return r;
                    throw new SqlError(8114, "Error converting data type nvarchar to numeric.");
                default: return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
            }
        }

        public static long ToLong(object v)
        {
            switch (v)
            {
                case long l: return l;
                case int i: return i;
                case double d: return (long)Math.Truncate(d);
                case decimal m: return (long)Math.Truncate(m);
                case bool b: return b ? 1 : 0;
                case string s:
                    s = s.Trim();
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var r)) return r;
                    if (s == "") return 0;
                    throw new SqlError(245, "Conversion failed when converting the nvarchar value '" + s + "' to data type int.");
                default: return Convert.ToInt64(v, CultureInfo.InvariantCulture);
            }
        }

        public static double ToDouble(object v)
        {
            switch (v)
            {
                case double d: return d;
                case string s:
                    if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var r)) return r;
                    throw new SqlError(8114, "Error converting data type nvarchar to float.");
                default: return Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
        }

        public static string ToText(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return s;
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case decimal m: return m.ToString(CultureInfo.InvariantCulture);
                case System.DateTime dt: return DateToText(dt);
                case bool b: return b ? "1" : "0";
                case byte[] bb: return Encoding.Unicode.GetString(bb);
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Converts an engine value (as SQLite or a client gives it) into the storage form for
        /// this type: long for integers and bit, double for float, decimal-as-double for decimals,
        /// canonical text for dates, string for text, byte[] for binary.</summary>
        public object ToStorage(object v)
        {
            if (IsNull(v)) return null;
            if (IsInteger) return ToLong(v);
            if (Name == "bit")
            {
                if (v is string s) { s = s.Trim(); if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return 1L; if (s.Equals("false", StringComparison.OrdinalIgnoreCase)) return 0L; }
                return ToDouble(v) != 0 ? 1L : 0L;
            }
            if (Name == "float" || Name == "real") return ToDouble(v);
            if (Name == "decimal" || Name == "money" || Name == "smallmoney")
            {
                var m = Math.Round(ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                // Decimal, money and smallmoney values are kept as long when they are whole and as
                // double otherwise. A value that needs more significant digits than a double holds
                // loses exactness, unlike SQL Server's decimal, which is exact up to 38 digits.
                if (m == Math.Truncate(m) && Math.Abs(m) < long.MaxValue) return (long)m;
                return (double)m;
            }
            if (IsDate)
            {
                var d = ToDate(v);
                if (Name == "date") d = d.Date;
                if (Name == "smalldatetime") d = new System.DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0).AddMinutes(d.Second >= 30 ? 1 : 0);
                return DateToText(d);
            }
            if (IsString)
            {
                var s = ToText(v);
                if (Length > 0 && s.Length > Length && (Name == "char" || Name == "nchar" || Name == "varchar" || Name == "nvarchar")) s = s.Substring(0, Length);
                return s;
            }
            if (IsBinary) return v is byte[] ? v : Encoding.Unicode.GetBytes(ToText(v));
            if (Name == "uniqueidentifier") return v is Guid g ? g.ToString() : ToText(v);
            return v;
        }

        // ---------------- TDS encoding ----------------

        public static readonly byte[] Collation = { 0x02, 0x04, 0xD0, 0x00, 0x00 };  // Cyrillic_General_CI_AS
        public static readonly Encoding AnsiEncoding;

        static SqlType()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            AnsiEncoding = Encoding.GetEncoding(1251);
        }

        /// <summary>The TDS form this type is sent in (some types are sent as a near one).</summary>
        public SqlType Wire()
        {
            // Date and datetime2 are sent as datetime, and time and uniqueidentifier are sent as
            // nvarchar. SQL Server sends date, datetime2 and time with their own TDS types to
            // clients of TDS 7.3 and later, and sends uniqueidentifier with its GUID type, so a
            // client here sees datetime or string columns instead.
            switch (Name)
            {
                case "date": case "datetime2": return DateTime;
                case "time": return NVarChar(16);
                case "uniqueidentifier": return NVarChar(36);
                default: return this;
            }
        }

        public void WriteTypeInfo(TokenWriter w)
        {
            switch (Name)
            {
                case "int": w.Byte(TdsType.IntN); w.Byte(4); break;
                case "bigint": w.Byte(TdsType.IntN); w.Byte(8); break;
                case "smallint": w.Byte(TdsType.IntN); w.Byte(2); break;
                case "tinyint": w.Byte(TdsType.IntN); w.Byte(1); break;
                case "bit": w.Byte(TdsType.BitN); w.Byte(1); break;
                case "float": w.Byte(TdsType.FltN); w.Byte(8); break;
                case "real": w.Byte(TdsType.FltN); w.Byte(4); break;
                case "money": w.Byte(TdsType.MoneyN); w.Byte(8); break;
                case "smallmoney": w.Byte(TdsType.MoneyN); w.Byte(4); break;
                case "decimal": w.Byte(TdsType.DecimalN); w.Byte(17); w.Byte((byte)Math.Max(1, Math.Min(38, Precision))); w.Byte((byte)Scale); break;
                case "datetime": w.Byte(TdsType.DateTimeN); w.Byte(8); break;
                case "smalldatetime": w.Byte(TdsType.DateTimeN); w.Byte(4); break;
                case "varchar": case "char":
                    w.Byte(Name == "char" ? TdsType.BigChar : TdsType.BigVarChar);
                    w.UShort(Length < 0 || Length > 8000 ? 0xFFFF : Length); w.Bytes(Collation); break;
                case "nvarchar": case "nchar":
                    w.Byte(Name == "nchar" ? TdsType.NChar : TdsType.NVarChar);
                    w.UShort(Length < 0 || Length > 4000 ? 0xFFFF : Length * 2); w.Bytes(Collation); break;
                // Text, ntext and image metadata name the table as the single part "t", and their
                // row values carry a zeroed text pointer and timestamp. SQL Server sends the real
                // table name and pointer.
                case "text": case "ntext":
                    w.Byte(Name == "text" ? TdsType.Text : TdsType.NText); w.Int(int.MaxValue); w.Bytes(Collation);
                    w.Byte(1); w.UsVarChar("t"); break;
                case "image":
                    w.Byte(TdsType.Image); w.Int(int.MaxValue); w.Byte(1); w.UsVarChar("t"); break;
                case "varbinary": case "binary":
                    w.Byte(Name == "binary" ? TdsType.BigBinary : TdsType.BigVarBinary);
                    w.UShort(Length < 0 || Length > 8000 ? 0xFFFF : Length); break;
                default: throw new InvalidOperationException("type " + Name);
            }
        }

        bool IsPlp => ((Name == "varchar" || Name == "varbinary") && (Length < 0 || Length > 8000)) || (Name == "nvarchar" && (Length < 0 || Length > 4000));

        static readonly System.DateTime Epoch = new System.DateTime(1900, 1, 1);

        public void WriteValue(TokenWriter w, object v)
        {
            bool nul = IsNull(v);
            switch (Name)
            {
                case "int": case "bigint": case "smallint": case "tinyint":
                    {
                        if (nul) { w.Byte(0); break; }
                        long l = ToLong(v);
                        switch (Name)
                        {
                            case "int": w.Byte(4); w.Int((int)l); break;
                            case "bigint": w.Byte(8); w.Long(l); break;
                            case "smallint": w.Byte(2); w.UShort((short)l); break;
                            default: w.Byte(1); w.Byte((byte)l); break;
                        }
                        break;
                    }
                case "bit": if (nul) w.Byte(0); else { w.Byte(1); w.Byte((byte)(ToDouble(v is string s0 ? (s0.Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : s0.Equals("false", StringComparison.OrdinalIgnoreCase) ? 0 : (object)s0) : v) != 0 ? 1 : 0)); } break;
                case "float": if (nul) w.Byte(0); else { w.Byte(8); w.Bytes(BitConverter.GetBytes(ToDouble(v))); } break;
                case "real": if (nul) w.Byte(0); else { w.Byte(4); w.Bytes(BitConverter.GetBytes((float)ToDouble(v))); } break;
                case "money": case "smallmoney":
                    {
                        if (nul) { w.Byte(0); break; }
                        long m = (long)Math.Round(ToDecimal(v) * 10000m, MidpointRounding.AwayFromZero);
                        if (Name == "money") { w.Byte(8); w.Int((int)(m >> 32)); w.Int((int)m); }
                        else { w.Byte(4); w.Int((int)m); }
                        break;
                    }
                case "decimal":
                    {
                        if (nul) { w.Byte(0); break; }
                        decimal m = Math.Round(ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                        w.Byte(17);
                        w.Byte((byte)(m < 0 ? 0 : 1));
                        decimal a = Math.Abs(m);
                        for (int i = 0; i < Scale; i++) a *= 10;
                        a = Math.Truncate(a);
                        var bi = new System.Numerics.BigInteger(a);
                        var bytes = bi.ToByteArray();
                        var outb = new byte[16];
                        Array.Copy(bytes, outb, Math.Min(16, bytes.Length));
                        w.Bytes(outb);
                        break;
                    }
                case "datetime":
                    {
                        if (nul) { w.Byte(0); break; }
                        var d = ToDate(v);
                        int days = (int)Math.Floor((d - Epoch).TotalDays);
                        var tod = d - Epoch.AddDays(days);
                        uint ticks = (uint)Math.Round(tod.TotalMilliseconds * 0.3);
                        w.Byte(8); w.Int(days); w.UInt(ticks);
                        break;
                    }
                case "smalldatetime":
                    {
                        if (nul) { w.Byte(0); break; }
                        var d = ToDate(v);
                        int days = (int)Math.Floor((d - Epoch).TotalDays);
                        var tod = d - Epoch.AddDays(days);
                        w.Byte(4); w.UShort(days); w.UShort((int)tod.TotalMinutes);
                        break;
                    }
                case "varchar": case "char": case "nvarchar": case "nchar":
                    {
                        byte[] data = null;
                        if (!nul)
                        {
                            string s = ToText(v);
                            if ((Name == "char" || Name == "nchar") && Length > 0 && s.Length < Length) s = s.PadRight(Length);
                            data = IsUnicode ? Encoding.Unicode.GetBytes(s) : AnsiEncoding.GetBytes(s);
                        }
                        WriteVarBytes(w, data);
                        break;
                    }
                case "varbinary": case "binary":
                    WriteVarBytes(w, nul ? null : (v is byte[] b ? b : Encoding.Unicode.GetBytes(ToText(v))));
                    break;
                case "text": case "ntext": case "image":
                    {
                        if (nul) { w.Byte(0); break; }
                        byte[] data = Name == "image" ? (v is byte[] b2 ? b2 : Encoding.Unicode.GetBytes(ToText(v)))
                            : Name == "ntext" ? Encoding.Unicode.GetBytes(ToText(v)) : AnsiEncoding.GetBytes(ToText(v));
                        w.Byte(16); w.Bytes(new byte[16]); w.Bytes(new byte[8]);
                        w.Int(data.Length); w.Bytes(data);
                        break;
                    }
                default: throw new InvalidOperationException("type " + Name);
            }
        }

        void WriteVarBytes(TokenWriter w, byte[] data)
        {
            if (IsPlp)
            {
                if (data == null) { w.Long(-1); return; }
                w.Long(data.Length);
                if (data.Length > 0) { w.Int(data.Length); w.Bytes(data); }
                w.Int(0);
                return;
            }
            if (data == null) { w.UShort(0xFFFF); return; }
            w.UShort(data.Length); w.Bytes(data);
        }

        // ---------------- reading client parameters ----------------

        /// <summary>Reads a TYPE_INFO as a client sends it in RPC parameters.</summary>
        public static SqlType ReadTypeInfo(TdsReader r, out byte tdsType, out int maxLen, out Encoding enc)
        {
            tdsType = r.Byte();
            maxLen = 0; enc = null;
            SqlType t;
            switch (tdsType)
            {
                case TdsType.IntN: maxLen = r.Byte(); t = new SqlType { Name = maxLen == 8 ? "bigint" : maxLen == 2 ? "smallint" : maxLen == 1 ? "tinyint" : "int" }; break;
                case TdsType.Int1: maxLen = 1; t = new SqlType { Name = "tinyint" }; break;
                case TdsType.Int2: maxLen = 2; t = new SqlType { Name = "smallint" }; break;
                case TdsType.Int4: maxLen = 4; t = new SqlType { Name = "int" }; break;
                case TdsType.Int8: maxLen = 8; t = new SqlType { Name = "bigint" }; break;
                case TdsType.BitN: maxLen = r.Byte(); t = new SqlType { Name = "bit" }; break;
                case TdsType.Bit: maxLen = 1; t = new SqlType { Name = "bit" }; break;
                case TdsType.FltN: maxLen = r.Byte(); t = new SqlType { Name = maxLen == 4 ? "real" : "float" }; break;
                case TdsType.Flt8: maxLen = 8; t = new SqlType { Name = "float" }; break;
                case TdsType.Flt4: maxLen = 4; t = new SqlType { Name = "real" }; break;
                case TdsType.MoneyN: maxLen = r.Byte(); t = new SqlType { Name = maxLen == 4 ? "smallmoney" : "money", Precision = 19, Scale = 4 }; break;
                case TdsType.DateTimeN: maxLen = r.Byte(); t = new SqlType { Name = maxLen == 4 ? "smalldatetime" : "datetime" }; break;
                case TdsType.DecimalN: case TdsType.NumericN:
                    maxLen = r.Byte(); t = new SqlType { Name = "decimal", Precision = r.Byte(), Scale = r.Byte() }; break;
                case TdsType.Guid: maxLen = r.Byte(); t = new SqlType { Name = "uniqueidentifier" }; break;
                case TdsType.Date: t = new SqlType { Name = "date" }; break;
                case TdsType.Time: case TdsType.DateTime2: case TdsType.DateTimeOffset:
                    // A time parameter is typed time, but ReadValue returns its value as text.
                    // Datetimeoffset is typed datetime2, and its trailing offset bytes are
                    // skipped. SQL Server keeps both as their own types, with the offset.
                    maxLen = r.Byte(); t = new SqlType { Name = tdsType == TdsType.Time ? "time" : "datetime2", Scale = maxLen }; break;
                case TdsType.BigVarChar: case TdsType.BigChar: case TdsType.NVarChar: case TdsType.NChar:
                    {
                        maxLen = r.UShort();
                        var coll = r.Bytes(5);
                        bool uni = tdsType == TdsType.NVarChar || tdsType == TdsType.NChar;
                        enc = uni ? Encoding.Unicode : EncodingOf(coll);
                        int len = maxLen == 0xFFFF ? -1 : (uni ? maxLen / 2 : maxLen);
                        t = new SqlType { Name = (tdsType == TdsType.BigChar ? "char" : tdsType == TdsType.NChar ? "nchar" : uni ? "nvarchar" : "varchar"), Length = len };
                        break;
                    }
                case TdsType.BigVarBinary: case TdsType.BigBinary:
                    // A binary parameter is read as varbinary, so its fixed length and padding are
                    // not kept, unlike SQL Server's binary(n).
                    maxLen = r.UShort(); t = new SqlType { Name = "varbinary", Length = maxLen == 0xFFFF ? -1 : maxLen }; break;
                case TdsType.Text: case TdsType.NText:
                    {
                        maxLen = r.Int(); var coll = r.Bytes(5);
                        enc = tdsType == TdsType.NText ? Encoding.Unicode : EncodingOf(coll);
                        t = new SqlType { Name = tdsType == TdsType.NText ? "ntext" : "text" };
                        break;
                    }
                case TdsType.Image: maxLen = r.Int(); t = new SqlType { Name = "image" }; break;
                default: throw new SqlError(8000, "Unsupported parameter type 0x" + tdsType.ToString("X2"));
            }
            return t;
        }

        static Encoding EncodingOf(byte[] coll)
        {
            int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
            byte sortId = coll[4];
            try
            {
                if (sortId == 52 || sortId == 51 || sortId == 54) return Encoding.GetEncoding(1252);
                if (lcid == 0 || lcid == 0x0409) return Encoding.GetEncoding(1252);
                var ci = CultureInfo.GetCultureInfo(lcid);
                return Encoding.GetEncoding(ci.TextInfo.ANSICodePage);
            }
            catch { return AnsiEncoding; }
        }

        public static object ReadValue(TdsReader r, SqlType t, byte tdsType, int maxLen, Encoding enc)
        {
            switch (tdsType)
            {
                case TdsType.IntN: case TdsType.BitN: case TdsType.FltN: case TdsType.MoneyN: case TdsType.DateTimeN: case TdsType.Guid:
                    {
                        int len = r.Byte();
                        if (len == 0) return null;
                        return ReadFixed(r, tdsType, len);
                    }
                case TdsType.Int1: case TdsType.Int2: case TdsType.Int4: case TdsType.Int8: case TdsType.Bit: case TdsType.Flt4: case TdsType.Flt8:
                    return ReadFixed(r, tdsType, maxLen);
                case TdsType.DecimalN: case TdsType.NumericN:
                    {
                        int len = r.Byte();
                        if (len == 0) return null;
                        int sign = r.Byte();
                        var mag = r.Bytes(len - 1);
                        var bi = new System.Numerics.BigInteger(mag, isUnsigned: true);
                        decimal m = (decimal)bi;
                        for (int i = 0; i < t.Scale; i++) m /= 10;
                        return sign == 0 ? -m : m;
                    }
                case TdsType.Date:
                    {
                        int len = r.Byte(); if (len == 0) return null;
                        var b = r.Bytes(3); int days = b[0] | (b[1] << 8) | (b[2] << 16);
                        return new System.DateTime(1, 1, 1).AddDays(days);
                    }
                case TdsType.Time: case TdsType.DateTime2: case TdsType.DateTimeOffset:
                    {
                        int len = r.Byte(); if (len == 0) return null;
                        var b = r.Bytes(len);
                        int tlen = t.Scale <= 2 ? 3 : t.Scale <= 4 ? 4 : 5;
                        ulong tv = 0; for (int i = tlen - 1; i >= 0; i--) tv = (tv << 8) | b[i];
                        for (int i = t.Scale; i < 7; i++) tv *= 10;
                        var time = new TimeSpan((long)tv);
                        if (tdsType == TdsType.Time) return time.ToString();
                        int days = b[tlen] | (b[tlen + 1] << 8) | (b[tlen + 2] << 16);
                        return new System.DateTime(1, 1, 1).AddDays(days).Add(time);
                    }
                case TdsType.BigVarChar: case TdsType.BigChar: case TdsType.NVarChar: case TdsType.NChar: case TdsType.BigVarBinary: case TdsType.BigBinary:
                    {
                        byte[] data;
                        if (maxLen == 0xFFFF) data = ReadPlp(r);
                        else
                        {
                            int len = r.UShort();
                            if (len == 0xFFFF) return null;
                            data = r.Bytes(len);
                        }
                        if (data == null) return null;
                        if (tdsType == TdsType.BigVarBinary || tdsType == TdsType.BigBinary) return data;
                        return enc.GetString(data);
                    }
                case TdsType.Text: case TdsType.NText: case TdsType.Image:
                    {
                        int len = r.Int();
                        if (len == -1) return null;
                        var data = r.Bytes(len);
                        return tdsType == TdsType.Image ? (object)data : enc.GetString(data);
                    }
            }
            throw new SqlError(8000, "Unsupported parameter type");
        }

        static byte[] ReadPlp(TdsReader r)
        {
            ulong total = r.ULong();
            if (total == ulong.MaxValue) return null;
            var ms = new System.IO.MemoryStream();
            while (true)
            {
                int chunk = r.Int();
                if (chunk == 0) break;
                ms.Write(r.B, r.Pos, chunk); r.Pos += chunk;
            }
            return ms.ToArray();
        }

        static object ReadFixed(TdsReader r, byte tdsType, int len)
        {
            switch (tdsType)
            {
                case TdsType.IntN: case TdsType.Int1: case TdsType.Int2: case TdsType.Int4: case TdsType.Int8:
                    switch (len) { case 1: return (long)r.Byte(); case 2: return (long)(short)r.UShort(); case 4: return (long)r.Int(); default: return r.Long(); }
                case TdsType.BitN: case TdsType.Bit: return r.Byte() != 0 ? 1L : 0L;
                case TdsType.FltN: case TdsType.Flt4: case TdsType.Flt8:
                    if (len == 4) { var f = BitConverter.ToSingle(r.B, r.Pos); r.Pos += 4; return (double)f; }
                    { var d = BitConverter.ToDouble(r.B, r.Pos); r.Pos += 8; return d; }
                case TdsType.MoneyN:
                    if (len == 4) return r.Int() / 10000m;
                    { long hi = r.Int(); long lo = r.UInt(); return ((hi << 32) | lo) / 10000m; }
                case TdsType.DateTimeN:
                    if (len == 4) { int days = r.UShort(); int mins = r.UShort(); return Epoch.AddDays(days).AddMinutes(mins); }
                    { int days = r.Int(); uint ticks = r.UInt(); return Epoch.AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3)); }
                case TdsType.Guid: return new Guid(r.Bytes(16)).ToString();
            }
            throw new SqlError(8000, "Unsupported parameter type");
        }
    }

    /// <summary>An error that goes back to the client as an ERROR token.</summary>
    class SqlError : Exception
    {
        public int Number; public byte Class = 16; public byte State = 1; public bool StatementLevel;
        public SqlError(int number, string msg, byte cls = 16) : base(msg) { Number = number; Class = cls; }
    }
}
