// Stands in for SQL Server's query compiler: turns the T-SQL syntax tree (ScriptDom) of a query or
// DML statement into SQLite SQL, keeping the declared SQL Server types of the columns so that the
// results go back typed as SQL Server would type them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    class ColumnInfo
    {
        public string Name, Decl, Default;
        public SqlType Type;
        public bool NotNull, Pk, Identity;
    }

    class TableSchema
    {
        public string Name, Schema;
        public List<ColumnInfo> Columns = new List<ColumnInfo>();
        public ColumnInfo Find(string n) => Columns.FirstOrDefault(c => c.Name.Equals(n, StringComparison.OrdinalIgnoreCase));
    }

    class OutCol { public string Name; public SqlType Type; public string AssignVar; public bool Accumulate; }

    class Source
    {
        public string Alias, Schema, Table;
        public List<OutCol> Cols = new List<OutCol>();
        public OutCol Find(string n) => Cols.FirstOrDefault(c => c.Name != null && c.Name.Equals(n, StringComparison.OrdinalIgnoreCase));
    }

    class Translator
    {
        readonly Session s;
        readonly Scope scope;
        public bool NoQualify;
        readonly List<List<Source>> scopes = new List<List<Source>>();
        Dictionary<string, string> paramNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        List<OutCol> orderAliases;

        public Translator(Session s, Scope scope) { this.s = s; this.scope = scope; }

        static string Q(string n) => "\"" + n.Replace("\"", "\"\"") + "\"";
        static string Lit(string v) => "'" + v.Replace("'", "''") + "'";

        public void Bind(SqliteCommand cmd)
        {
            foreach (var kv in paramNames)
            {
                var v = scope.Vars[kv.Key];
                object val = v.Value;
                // Decimal variables are bound to SQLite as double, so they keep only double
                // precision. SQL Server keeps them as exact decimals.
                if (val is decimal m) val = (double)m;
                cmd.Parameters.AddWithValue(kv.Value, val ?? DBNull.Value);
            }
        }

        // ---------------- names ----------------

        static readonly HashSet<string> CatalogNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "sysobjects", "syslogins", "sysdatabases", "sysusers", "sysprocesses", "syscolumns", "sysfiles", "sysmembers", "sql_logins"
        };

        public (string, string) TargetName(SchemaObjectName so)
        {
            string b = so.BaseIdentifier.Value;
            if (b.StartsWith("#")) return ("temp", b);
            string db = so.DatabaseIdentifier?.Value;
            if (db == "") db = null;
            // The schema part of the name is never read, so any two names that differ only in
            // schema map to one table. The database part alone picks the SQLite schema. In SQL
            // Server, each schema is a separate namespace.
            return (s.Schema(db), b);
        }

        Source FindSource(string qual)
        {
            for (int i = scopes.Count - 1; i >= 0; i--)
            {
                // a table with an alias is known only by its alias
                var src = scopes[i].FirstOrDefault(x => x.Alias != null && x.Alias.Equals(qual, StringComparison.OrdinalIgnoreCase));
                if (src != null) return src;
            }
            return null;
        }

        (Source, OutCol) FindColumn(string col)
        {
            // An unqualified name takes the first match, searching from the innermost scope
            // outward and then in source order. SQL Server instead raises error 209 when two
            // sources in one scope both have the column.
            for (int i = scopes.Count - 1; i >= 0; i--)
                foreach (var src in scopes[i])
                {
                    var c = src.Find(col);
                    if (c != null) return (src, c);
                }
            return (null, null);
        }

        string Column(ColumnReferenceExpression c, out SqlType type, out string name)
        {
            type = null; name = null;
            if (c.ColumnType == ColumnType.Wildcard) return c.MultiPartIdentifier == null ? "*" : Q(c.MultiPartIdentifier.Identifiers.Last().Value) + ".*";
            var ids = c.MultiPartIdentifier.Identifiers;
            string col = ids.Last().Value;
            name = col;
            if (ids.Count >= 2)
            {
                string qual = ids[ids.Count - 2].Value;
                var src = FindSource(qual);
                if (src != null)
                {
                    var oc = src.Find(col);
                    if (oc != null) { type = oc.Type; name = oc.Name; col = oc.Name; }
                    return Q(src.Alias) + "." + Q(col);
                }
                return Q(qual) + "." + Q(col);
            }
            if (orderAliases != null)
            {
                var oa = orderAliases.FirstOrDefault(o => o.Name != null && o.Name.Equals(col, StringComparison.OrdinalIgnoreCase));
                if (oa != null) { type = oa.Type; return Q(oa.Name); }
            }
            var (s2, c2) = FindColumn(col);
            if (c2 != null) { type = c2.Type; name = c2.Name; return Q(s2.Alias) + "." + Q(c2.Name); }
            return Q(col);
        }

        // ---------------- catalog views ----------------

        bool IsCatalog(SchemaObjectName so, out string key)
        {
            string sch = so.SchemaIdentifier?.Value;
            string b = so.BaseIdentifier.Value;
            key = null;
            if (sch != null && (sch.Equals("sys", StringComparison.OrdinalIgnoreCase) || sch.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)))
            { key = sch.ToLowerInvariant() + "." + b.ToLowerInvariant(); return true; }
            if (CatalogNames.Contains(b)) { key = "sys." + b.ToLowerInvariant(); return true; }
            return false;
        }

        // ---------------- FROM ----------------

        string TableRef(TableReference tr)
        {
            switch (tr)
            {
                case NamedTableReference nt:
                    {
                        var so = nt.SchemaObject;
                        string alias = nt.Alias?.Value;
                        if (IsCatalog(so, out var key))
                        {
                            string db = so.DatabaseIdentifier?.Value;
                            string tname = Catalog.Build(s, db ?? s.CurrentDb, key);
                            var src = new Source { Alias = alias ?? so.BaseIdentifier.Value, Schema = "temp", Table = so.BaseIdentifier.Value };
                            var ts = s.GetSchema("temp", tname);
                            if (ts != null) foreach (var c in ts.Columns) src.Cols.Add(new OutCol { Name = c.Name, Type = c.Type });
                            scopes.Last().Add(src);
                            return "temp." + Q(tname) + " AS " + Q(src.Alias);
                        }
                        var (sch, t) = TargetName(so);
                        var schema = s.GetSchema(sch, t);
                        var source = new Source { Alias = alias ?? t, Schema = sch, Table = t };
                        if (schema != null) foreach (var c in schema.Columns) source.Cols.Add(new OutCol { Name = c.Name, Type = c.Type });
                        scopes.Last().Add(source);
                        string head = NoQualify || sch == "temp" ? (sch == "temp" ? "temp." : "") + Q(t) : Q(sch) + "." + Q(t);
                        return head + " AS " + Q(source.Alias);
                    }
                case VariableTableReference vt:
                    {
                        string vn = vt.Variable.Name;
                        if (!scope.TableVars.TryGetValue(vn, out var tname)) throw new SqlError(1087, "Must declare the table variable \"" + vn + "\".");
                        string alias = vt.Alias?.Value ?? tname;
                        var src = new Source { Alias = alias, Schema = "temp", Table = vn };
                        var ts = s.GetSchema("temp", tname);
                        if (ts != null) foreach (var c in ts.Columns) src.Cols.Add(new OutCol { Name = c.Name, Type = c.Type });
                        scopes.Last().Add(src);
                        return "temp." + Q(tname) + " AS " + Q(alias);
                    }
                case QueryDerivedTable qd:
                    {
                        var sub = new Translator(s, scope) { NoQualify = NoQualify, paramNames = paramNames };
                        sub.scopes.AddRange(scopes.Take(scopes.Count - 1));
                        string q = sub.Query(qd.QueryExpression, out var cols, null);
                        MergeParams(sub);
                        var src = new Source { Alias = qd.Alias?.Value ?? "_dt" };
                        src.Cols.AddRange(cols);
                        if (qd.Columns != null) for (int i = 0; i < qd.Columns.Count && i < src.Cols.Count; i++) src.Cols[i] = new OutCol { Name = qd.Columns[i].Value, Type = src.Cols[i].Type };
                        scopes.Last().Add(src);
                        if (qd.Columns != null && qd.Columns.Count > 0)
                            q = "SELECT * FROM (" + q + ")";
                        return "(" + q + ") AS " + Q(src.Alias);
                    }
                case QualifiedJoin qj:
                    {
                        string a = TableRef(qj.FirstTableReference);
                        string b = TableRef(qj.SecondTableReference);
                        string kind = qj.QualifiedJoinType switch
                        {
                            QualifiedJoinType.Inner => " INNER JOIN ",
                            QualifiedJoinType.LeftOuter => " LEFT JOIN ",
                            QualifiedJoinType.RightOuter => " RIGHT JOIN ",
                            _ => " FULL JOIN "
                        };
                        return a + kind + b + " ON " + Bool(qj.SearchCondition);
                    }
                case UnqualifiedJoin uj:
                    {
                        // CROSS APPLY and OUTER APPLY raise error 50000 here, although SQL Server
                        // runs both.
                        if (uj.UnqualifiedJoinType != UnqualifiedJoinType.CrossJoin) throw new SqlError(50000, "APPLY is not supported by the stand-in.");
                        return TableRef(uj.FirstTableReference) + " CROSS JOIN " + TableRef(uj.SecondTableReference);
                    }
                case JoinParenthesisTableReference jp:
                    return "(" + TableRef(jp.Join) + ")";
                default:
                    throw new SqlError(50000, "Table source not supported by the stand-in: " + tr.GetType().Name);
            }
        }

        void MergeParams(Translator sub)
        {
            foreach (var kv in sub.paramNames) if (!paramNames.ContainsKey(kv.Key)) paramNames[kv.Key] = kv.Value;
        }

        // ---------------- queries ----------------

        /// <summary>Translates a query; coerce gives target types for its output columns (INSERT ... SELECT).</summary>
        public string Query(QueryExpression q, out List<OutCol> cols, List<SqlType> coerce)
        {
            switch (q)
            {
                case QuerySpecification qs: return QuerySpec(qs, out cols, coerce);
                case QueryParenthesisExpression qp:
                    {
                        string inner = Query(qp.QueryExpression, out cols, coerce);
                        if (qp.OrderByClause != null) inner = "SELECT * FROM (" + inner + ")" + OrderByOver(qp.OrderByClause, cols);
                        return inner;
                    }
                case BinaryQueryExpression bq:
                    {
                        string a = Member(bq.FirstQueryExpression, out cols, coerce);
                        string b = Member(bq.SecondQueryExpression, out var cols2, coerce);
                        // Each output column takes the first query's type and falls back to the
                        // second query's type only when the first has none. SQL Server gives the
                        // column whichever of the two types has higher precedence.
                        for (int i = 0; i < cols.Count && i < cols2.Count; i++) if (cols[i].Type == null) cols[i].Type = cols2[i].Type;
                        string op = bq.BinaryQueryExpressionType switch
                        {
                            BinaryQueryExpressionType.Union => bq.All ? " UNION ALL " : " UNION ",
                            BinaryQueryExpressionType.Except => " EXCEPT ",
                            _ => " INTERSECT "
                        };
                        string sql = a + op + b;
                        if (bq.OrderByClause != null) sql += OrderByOver(bq.OrderByClause, cols);
                        return sql;
                    }
            }
            throw new SqlError(50000, "Query form not supported by the stand-in: " + q.GetType().Name);
        }

        string Member(QueryExpression q, out List<OutCol> cols, List<SqlType> coerce)
        {
            string sql = Query(q is QueryParenthesisExpression qp ? qp.QueryExpression : q, out cols, coerce);
            bool needsWrap = sql.Contains(" ORDER BY ") || sql.Contains(" LIMIT ");
            return needsWrap ? "SELECT * FROM (" + sql + ")" : sql;
        }

        string OrderByOver(OrderByClause ob, List<OutCol> cols)
        {
            var parts = new List<string>();
            foreach (var el in ob.OrderByElements)
            {
                string e;
                if (el.Expression is ColumnReferenceExpression cr && cr.MultiPartIdentifier != null)
                    e = Q(cr.MultiPartIdentifier.Identifiers.Last().Value);
                else if (el.Expression is IntegerLiteral il) e = il.Value;
                else e = Expr(el.Expression);
                parts.Add(e + (el.SortOrder == SortOrder.Descending ? " DESC" : ""));
            }
            return " ORDER BY " + string.Join(", ", parts);
        }

        string QuerySpec(QuerySpecification qs, out List<OutCol> cols, List<SqlType> coerce)
        {
            scopes.Add(new List<Source>());
            try
            {
                var sb = new StringBuilder("SELECT ");
                string from = null;
                if (qs.FromClause != null)
                    from = string.Join(", ", qs.FromClause.TableReferences.Select(TableRef));
                if (qs.UniqueRowFilter == UniqueRowFilter.Distinct) sb.Append("DISTINCT ");
                cols = new List<OutCol>();
                var items = new List<string>();
                foreach (var el in qs.SelectElements)
                {
                    switch (el)
                    {
                        case SelectStarExpression star:
                            {
                                IEnumerable<Source> srcs = scopes.Last();
                                if (star.Qualifier != null)
                                {
                                    var src = FindSource(star.Qualifier.Identifiers.Last().Value);
                                    srcs = src == null ? Enumerable.Empty<Source>() : new[] { src };
                                }
                                bool any = false;
                                foreach (var src in srcs)
                                    foreach (var c in src.Cols)
                                    {
                                        items.Add(Q(src.Alias) + "." + Q(c.Name));
                                        cols.Add(new OutCol { Name = c.Name, Type = c.Type });
                                        any = true;
                                    }
                                if (!any) { items.Add(star.Qualifier == null ? "*" : Q(star.Qualifier.Identifiers.Last().Value) + ".*"); cols.Add(new OutCol()); }
                                break;
                            }
                        case SelectScalarExpression sse:
                            {
                                string e = Expr(sse.Expression);
                                var t = TypeOf(sse.Expression);
                                string name = sse.ColumnName?.Value;
                                if (name == null && sse.Expression is ColumnReferenceExpression cr && cr.ColumnType == ColumnType.Regular)
                                {
                                    Column(cr, out _, out var nm);
                                    name = nm;
                                }
                                int idx = cols.Count;
                                if (coerce != null && idx < coerce.Count && coerce[idx] != null) e = Coerce(e, sse.Expression, t, coerce[idx]);
                                items.Add(e + (sse.ColumnName != null ? " AS " + Q(name) : ""));
                                cols.Add(new OutCol { Name = name ?? "", Type = t });
                                break;
                            }
                        case SelectSetVariable ssv:
                            {
                                // SELECT @v = @v + x ... adds x of every row: the rows give x, the engine adds
                                var ops = new List<ScalarExpression>();
                                AddChain(ssv.Expression, ops);
                                if (ssv.AssignmentKind == AssignmentKind.Equals && ops.Count > 1 && ops[0] is VariableReference vr0 && vr0.Name.Equals(ssv.Variable.Name, StringComparison.OrdinalIgnoreCase))
                                {
                                    string acc = Expr(ops[1]); SqlType at = TypeOf(ops[1]);
                                    for (int k = 2; k < ops.Count; k++)
                                    {
                                        var tk = TypeOf(ops[k]);
                                        acc = IsStr(at) && IsStr(tk) ? "(" + acc + " || " + Expr(ops[k]) + ")" : IsNum(at) && IsNum(tk) ? "(" + acc + " + " + Expr(ops[k]) + ")" : "tsql_add(" + acc + ", " + Expr(ops[k]) + ")";
                                        if (!IsStr(at)) at = tk;
                                    }
                                    items.Add(acc);
                                    cols.Add(new OutCol { Name = "", Type = at, AssignVar = ssv.Variable.Name, Accumulate = true });
                                    break;
                                }
                                if (ssv.AssignmentKind != AssignmentKind.Equals)
                                {
                                    items.Add(Expr(ssv.Expression));
                                    cols.Add(new OutCol { Name = "", Type = TypeOf(ssv.Expression), AssignVar = ssv.Variable.Name, Accumulate = true });
                                    break;
                                }
                                items.Add(Expr(ssv.Expression));
                                cols.Add(new OutCol { Name = "", Type = TypeOf(ssv.Expression), AssignVar = ssv.Variable.Name });
                                break;
                            }
                    }
                }
                sb.Append(string.Join(", ", items));
                if (from != null) sb.Append(" FROM ").Append(from);
                if (qs.WhereClause != null) sb.Append(" WHERE ").Append(Bool(qs.WhereClause.SearchCondition));
                // Only plain expressions are accepted in GROUP BY. ROLLUP, CUBE and GROUPING SETS
                // raise error 50000 here, though SQL Server accepts them.
                if (qs.GroupByClause != null)
                    sb.Append(" GROUP BY ").Append(string.Join(", ", qs.GroupByClause.GroupingSpecifications.Select(g =>
                        g is ExpressionGroupingSpecification eg ? Expr(eg.Expression) : throw new SqlError(50000, "GROUP BY form not supported"))));
                if (qs.HavingClause != null) sb.Append(" HAVING ").Append(Bool(qs.HavingClause.SearchCondition));
                if (qs.OrderByClause != null)
                {
                    orderAliases = cols.Where(c => c.Name != null).ToList();
                    // only aliases that are not also source columns take precedence
                    orderAliases = orderAliases.Where(c => FindColumn(c.Name).Item2 == null || qs.SelectElements.OfType<SelectScalarExpression>().Any(x => x.ColumnName?.Value == c.Name)).ToList();
                    var parts = new List<string>();
                    foreach (var el in qs.OrderByClause.OrderByElements)
                        parts.Add((el.Expression is IntegerLiteral il ? il.Value : Expr(el.Expression)) + (el.SortOrder == SortOrder.Descending ? " DESC" : ""));
                    orderAliases = null;
                    sb.Append(" ORDER BY ").Append(string.Join(", ", parts));
                }
                if (qs.TopRowFilter != null)
                {
                    string n = Expr(qs.TopRowFilter.Expression);
                    if (qs.TopRowFilter.Percent)
                        sb.Append(" LIMIT (SELECT CAST((COUNT(*) * (" + n + ") + 99) / 100 AS INTEGER) FROM (" + sb + "))");
                    else sb.Append(" LIMIT ").Append(n);
                }
                if (qs.OffsetClause != null)
                    sb.Append(qs.TopRowFilter == null ? " LIMIT " + Expr(qs.OffsetClause.FetchExpression) : "").Append(" OFFSET ").Append(Expr(qs.OffsetClause.OffsetExpression));
                return sb.ToString();
            }
            finally { scopes.RemoveAt(scopes.Count - 1); }
        }

        static void AddChain(ScalarExpression e, List<ScalarExpression> ops)
        {
            while (e is ParenthesisExpression pe) e = pe.Expression;
            if (e is BinaryExpression b && b.BinaryExpressionType == BinaryExpressionType.Add)
            {
                AddChain(b.FirstExpression, ops);
                ops.Add(b.SecondExpression);
            }
            else ops.Add(e);
        }

        string Subquery(QueryExpression q, out List<OutCol> cols)
        {
            var sub = new Translator(s, scope) { NoQualify = NoQualify, paramNames = paramNames };
            sub.scopes.AddRange(scopes);
            string sql = sub.Query(q, out cols, null);
            MergeParams(sub);
            return "(" + sql + ")";
        }

        // ---------------- types ----------------

        static int Rank(SqlType t)
        {
            if (t == null) return -1;
            switch (t.Name)
            {
                case "datetime": case "smalldatetime": case "date": case "datetime2": return 100;
                case "float": return 90;
                case "real": return 85;
                case "decimal": return 80;
                case "money": return 75;
                case "smallmoney": return 74;
                case "bigint": return 70;
                case "int": return 60;
                case "smallint": return 50;
                case "tinyint": return 40;
                case "bit": return 30;
                case "ntext": return 25;
                case "text": return 24;
                case "nvarchar": return 20;
                case "nchar": return 19;
                case "varchar": return 18;
                case "char": return 17;
                default: return 0;
            }
        }

        static SqlType Higher(SqlType a, SqlType b) => Rank(a) >= Rank(b) ? a : b;

        public SqlType TypeOf(ScalarExpression e)
        {
            switch (e)
            {
                case null: return null;
                case ColumnReferenceExpression c: Column(c, out var t, out _); return t;
                case StringLiteral sl: return sl.IsNational ? SqlType.NVarChar(Math.Max(1, sl.Value.Length)) : SqlType.VarChar(Math.Max(1, sl.Value.Length));
                case IntegerLiteral il: return long.TryParse(il.Value, out var l) && (l > int.MaxValue || l < int.MinValue) ? SqlType.Dec(19, 0) : SqlType.Int;
                case NumericLiteral nl:
                    {
                        int dot = nl.Value.IndexOf('.');
                        int sc = dot < 0 ? 0 : nl.Value.Length - dot - 1;
                        return SqlType.Dec(Math.Max(nl.Value.Replace(".", "").TrimStart('-').Length, 1), sc);
                    }
                case RealLiteral _: return SqlType.Float;
                case MoneyLiteral _: return SqlType.Money;
                case NullLiteral _: return null;
                case BinaryLiteral _: return SqlType.VarBinary;
                case VariableReference v: return scope.Vars.TryGetValue(v.Name, out var vv) ? vv.Type : null;
                case GlobalVariableExpression g:
                    switch (g.Name.ToUpperInvariant())
                    {
                        case "@@IDENTITY": return SqlType.Dec(38, 0);
                        case "@@VERSION": case "@@SERVERNAME": case "@@SERVICENAME": case "@@LANGUAGE": return SqlType.NVarChar(256);
                        default: return SqlType.Int;
                    }
                case ParenthesisExpression p: return TypeOf(p.Expression);
                case UnaryExpression u: return TypeOf(u.Expression);
                case BinaryExpression b:
                    {
                        var ta = TypeOf(b.FirstExpression); var tb = TypeOf(b.SecondExpression);
                        if (b.BinaryExpressionType == BinaryExpressionType.Add && (IsStr(ta) || IsStr(tb)) && !(IsNum(ta) || IsNum(tb)))
                            return ta != null && ta.IsUnicode || tb != null && tb.IsUnicode ? SqlType.NVarChar(4000) : SqlType.VarChar(8000);
                        if (ta != null && ta.IsDate || tb != null && tb.IsDate) return SqlType.DateTime;
                        var h = Higher(ta, tb);
                        if (h == null) return null;
                        if (h.IsString) return Higher(IsNum(ta) ? ta : null, IsNum(tb) ? tb : null) ?? SqlType.Int;
                        if (h.Name == "bit") return SqlType.Int;
                        if (h.Name == "decimal" || h.Name == "money")
                        {
                            int sa = Scale(ta), sb2 = Scale(tb);
                            // These scale rules are simplified: precision is always 38 and scale
                            // is capped at 12. Multiplying decimal(10,4) by decimal(10,4) gives
                            // decimal(38,8), and dividing gives decimal(38,10). SQL Server derives
                            // both precision and scale from the operands' precisions as well as
                            // their scales.
                            switch (b.BinaryExpressionType)
                            {
                                case BinaryExpressionType.Multiply: return SqlType.Dec(38, Math.Min(sa + sb2, 12));
                                case BinaryExpressionType.Divide: return SqlType.Dec(38, Math.Max(6, Math.Min(sa + 6, 12)));
                                default: return SqlType.Dec(38, Math.Max(sa, sb2));
                            }
                        }
                        return h;
                    }
                case FunctionCall f: return FuncType(f);
                case LeftFunctionCall lf: return StrType(TypeOf(lf.Parameters[0]));
                case RightFunctionCall rf: return StrType(TypeOf(rf.Parameters[0]));
                case CastCall cc: return SqlType.Parse(Session.TextOf(cc.DataType));
                case ConvertCall cv: return SqlType.Parse(Session.TextOf(cv.DataType));
                case TryCastCall tc: return SqlType.Parse(Session.TextOf(tc.DataType));
                case TryConvertCall tv: return SqlType.Parse(Session.TextOf(tv.DataType));
                case SearchedCaseExpression sc:
                    {
                        SqlType r = null;
                        foreach (var w in sc.WhenClauses) r = Higher(r, TypeOf(w.ThenExpression));
                        return Higher(r, TypeOf(sc.ElseExpression));
                    }
                case SimpleCaseExpression sc2:
                    {
                        SqlType r = null;
                        foreach (var w in sc2.WhenClauses) r = Higher(r, TypeOf(w.ThenExpression));
                        return Higher(r, TypeOf(sc2.ElseExpression));
                    }
                case CoalesceExpression co:
                    {
                        SqlType r = null;
                        foreach (var x in co.Expressions) r = Higher(r, TypeOf(x));
                        return r;
                    }
                case NullIfExpression ni: return TypeOf(ni.FirstExpression);
                case IIfCall ii: return Higher(TypeOf(ii.ThenExpression), TypeOf(ii.ElseExpression));
                case ScalarSubquery sq:
                    {
                        var sub = new Translator(s, scope) { NoQualify = NoQualify, paramNames = paramNames };
                        sub.scopes.AddRange(scopes);
                        sub.Query(sq.QueryExpression, out var cols, null);
                        return cols.Count > 0 ? cols[0].Type : null;
                    }
                case ParameterlessCall pc:
                    return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? SqlType.DateTime : SqlType.NVarChar(128);
            }
            return null;
        }

        static bool IsStr(SqlType t) => t != null && t.IsString;
        static bool IsNum(SqlType t) => t != null && t.IsNumeric;
        static int Scale(SqlType t) => t == null ? 0 : t.Name == "decimal" || t.Name == "money" ? t.Scale : 0;
        static SqlType StrType(SqlType t) => t != null && t.IsUnicode ? SqlType.NVarChar(4000) : SqlType.VarChar(8000);

        SqlType FuncType(FunctionCall f)
        {
            string n = f.FunctionName.Value.ToUpperInvariant();
            var ps = f.Parameters;
            SqlType P(int i) => i < ps.Count ? TypeOf(ps[i]) : null;
            switch (n)
            {
                case "COUNT": case "YEAR": case "MONTH": case "DAY": case "DATEPART": case "DATEDIFF": case "LEN": case "DATALENGTH":
                case "CHARINDEX": case "PATINDEX": case "OBJECT_ID": case "DB_ID": case "ROW_NUMBER": case "RANK": case "DENSE_RANK":
                case "ISNUMERIC": case "ISDATE": case "ASCII": case "UNICODE": case "SIGN": case "HAS_DBACCESS": case "IS_SRVROLEMEMBER": case "IS_MEMBER":
                case "@@ROWCOUNT": case "USER_ID": case "SUSER_ID": case "DATABASEPROPERTYEX": case "ERROR_NUMBER": case "ERROR_SEVERITY": case "ERROR_STATE": case "ERROR_LINE":
                    return SqlType.Int;
                case "COUNT_BIG": return SqlType.BigInt;
                case "SUM":
                    {
                        var t = P(0);
                        if (t == null) return null;
                        if (t.Name == "decimal") return SqlType.Dec(38, t.Scale);
                        if (t.Name == "bit" || t.Name == "smallint" || t.Name == "tinyint") return SqlType.Int;
                        if (t.Name == "real") return SqlType.Float;
                        return t;
                    }
                case "AVG":
                    {
                        var t = P(0);
                        if (t == null) return null;
                        if (t.Name == "decimal") return SqlType.Dec(38, Math.Max(6, t.Scale));
                        // AVG of any integer type, bigint included, is typed int here. SQL Server
                        // types AVG of a bigint as bigint.
                        if (t.IsInteger || t.Name == "bit") return SqlType.Int;
                        return t;
                    }
                case "MIN": case "MAX": case "ISNULL": case "ABS": case "FLOOR": case "CEILING": case "FIRST_VALUE": case "LAST_VALUE": case "LAG": case "LEAD":
                    return P(0);
                case "ROUND":
                    {
                        var t = P(0);
                        if (t != null && t.IsInteger) return t;
                        return t;
                    }
                // SYSDATETIME is typed (and computed, in Func) like GETDATE as datetime. SQL
                // Server returns datetime2(7) for it.
                case "GETDATE": case "GETUTCDATE": case "SYSDATETIME": case "DATEADD": case "EOMONTH": case "DATEFROMPARTS": case "SMALLDATETIMEFROMPARTS":
                    return SqlType.DateTime;
                case "SCOPE_IDENTITY": case "IDENT_CURRENT": return SqlType.Dec(38, 0);
                case "SUBSTRING": case "UPPER": case "LOWER": case "LTRIM": case "RTRIM": case "TRIM": case "REPLACE": case "STUFF": case "REVERSE": case "REPLICATE":
                    return StrType(P(0));
                case "STR": case "SPACE": case "CHAR": return SqlType.VarChar(8000);
                case "POWER": case "SQRT": case "EXP": case "LOG": case "LOG10": case "PI": case "RAND": return SqlType.Float;
                case "NEWID": return new SqlType { Name = "uniqueidentifier" };
                case "DATENAME": case "QUOTENAME": case "DB_NAME": case "SUSER_SNAME": case "SUSER_NAME": case "USER_NAME": case "HOST_NAME": case "APP_NAME":
                case "ERROR_MESSAGE": case "ERROR_PROCEDURE":
                case "OBJECT_NAME": case "NCHAR": case "FORMAT": case "CONCAT": case "SERVERPROPERTY": case "TYPE_NAME": case "COL_NAME":
                    return SqlType.NVarChar(4000);
            }
            return null;
        }

        // ---------------- expressions ----------------

        string Param(string varName)
        {
            if (!scope.Vars.ContainsKey(varName)) throw new SqlError(137, "Must declare the scalar variable \"" + varName + "\".");
            if (!paramNames.TryGetValue(varName, out var p)) { p = "@p" + paramNames.Count + "_"; paramNames[varName] = p; }
            return p;
        }

        public string Expr(ScalarExpression e)
        {
            switch (e)
            {
                case ColumnReferenceExpression c: return Column(c, out _, out _);
                case StringLiteral sl: return Lit(sl.Value);
                case IntegerLiteral il: return il.Value;
                case NumericLiteral nl: return nl.Value.StartsWith(".") ? "0" + nl.Value : nl.Value;
                case RealLiteral rl: return rl.Value;
                case MoneyLiteral ml: return ml.Value.TrimStart('$');
                case NullLiteral _: return "NULL";
                case DefaultLiteral _: return "NULL";
                case BinaryLiteral bl: return bl.Value.Length <= 2 ? "X''" : "X'" + bl.Value.Substring(2) + (bl.Value.Length % 2 == 1 ? "0" : "") + "'";
                case VariableReference v: return Param(v.Name);
                case GlobalVariableExpression g: return Global(g.Name);
                case ParenthesisExpression p: return "(" + Expr(p.Expression) + ")";
                case UnaryExpression u:
                    return u.UnaryExpressionType == UnaryExpressionType.Negative ? "(-" + Expr(u.Expression) + ")"
                        : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "(~" + Expr(u.Expression) + ")" : Expr(u.Expression);
                case BinaryExpression b: return Binary(b);
                case FunctionCall f: return Func(f);
                case LeftFunctionCall lf: return "tsql_left(" + Expr(lf.Parameters[0]) + ", " + Expr(lf.Parameters[1]) + ")";
                case RightFunctionCall rf: return "tsql_right(" + Expr(rf.Parameters[0]) + ", " + Expr(rf.Parameters[1]) + ")";
                case CastCall cc: return Conv(cc.DataType, cc.Parameter, null);
                case ConvertCall cv: return Conv(cv.DataType, cv.Parameter, cv.Style);
                case TryCastCall tc: return Conv(tc.DataType, tc.Parameter, null, true);
                case TryConvertCall tv: return Conv(tv.DataType, tv.Parameter, tv.Style, true);
                case SearchedCaseExpression sc:
                    {
                        var t = TypeOf(sc);
                        var sb = new StringBuilder("CASE");
                        foreach (var w in sc.WhenClauses) sb.Append(" WHEN ").Append(Bool(w.WhenExpression)).Append(" THEN ").Append(CoerceTo(w.ThenExpression, t));
                        if (sc.ElseExpression != null) sb.Append(" ELSE ").Append(CoerceTo(sc.ElseExpression, t));
                        return sb.Append(" END").ToString();
                    }
                case SimpleCaseExpression sc2:
                    {
                        var t = TypeOf(sc2);
                        var it = TypeOf(sc2.InputExpression);
                        var sb = new StringBuilder("CASE ").Append(Expr(sc2.InputExpression));
                        foreach (var w in sc2.WhenClauses) sb.Append(" WHEN ").Append(CoerceTo(w.WhenExpression, it)).Append(" THEN ").Append(CoerceTo(w.ThenExpression, t));
                        if (sc2.ElseExpression != null) sb.Append(" ELSE ").Append(CoerceTo(sc2.ElseExpression, t));
                        return sb.Append(" END").ToString();
                    }
                case CoalesceExpression co:
                    {
                        var t = TypeOf(co);
                        return "coalesce(" + string.Join(", ", co.Expressions.Select(x => CoerceTo(x, t))) + ")";
                    }
                case NullIfExpression ni: return "nullif(" + Expr(ni.FirstExpression) + ", " + CoerceTo(ni.SecondExpression, TypeOf(ni.FirstExpression)) + ")";
                case IIfCall ii: return "CASE WHEN " + Bool(ii.Predicate) + " THEN " + Expr(ii.ThenExpression) + " ELSE " + Expr(ii.ElseExpression) + " END";
                case ScalarSubquery sq: return Subquery(sq.QueryExpression, out _);
                case ParameterlessCall pc:
                    return pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp ? "tsql_getdate()" : Lit(UserName());
            }
            throw new SqlError(50000, "Expression not supported by the stand-in: " + e.GetType().Name);
        }

        /// <summary>
        /// The login "sa" and every login containing a backslash are reported as dbo, and any other
        /// login is reported under its own name. No per-database user mapping is consulted, unlike
        /// in SQL Server.
        /// </summary>
        string UserName() => s.Login.Equals("sa", StringComparison.OrdinalIgnoreCase) || s.Login.Contains("\\") ? "dbo" : s.Login;

        string Global(string name)
        {
            switch (name.ToUpperInvariant())
            {
                // A last identity of 0 is rendered as NULL, here and for SCOPE_IDENTITY. A row
                // that really received identity value 0 therefore reads as if none had been
                // inserted.
                case "@@IDENTITY": return s.LastIdentity == 0 ? "NULL" : s.LastIdentity.ToString(CultureInfo.InvariantCulture);
                case "@@ROWCOUNT": return s.RowCount.ToString(CultureInfo.InvariantCulture);
                case "@@ERROR": return s.ErrorVar.ToString(CultureInfo.InvariantCulture);
                case "@@TRANCOUNT": return s.TranCount.ToString(CultureInfo.InvariantCulture);
                case "@@FETCH_STATUS": return s.FetchStatus.ToString(CultureInfo.InvariantCulture);
                case "@@SPID": return s.Spid.ToString(CultureInfo.InvariantCulture);
                // @@DATEFIRST is always 7 and @@NESTLEVEL always 0. SQL Server reflects SET
                // DATEFIRST and the current procedure nesting depth.
                case "@@DATEFIRST": return "7";
                case "@@NESTLEVEL": return "0";
                case "@@VERSION": return Lit("Microsoft SQL Server 2022 (stand-in on SQLite) - 16.0.1000.6 Express Edition");
                case "@@SERVERNAME": return Lit(Environment.MachineName + "\\SQLEXPRESS");
                case "@@SERVICENAME": return Lit("SQLEXPRESS");
                case "@@LANGUAGE": return Lit("us_english");
                case "@@MICROSOFTVERSION": return "268435456";
            }
            // Global variables not listed above, such as @@OPTIONS or @@LOCK_TIMEOUT, raise error
            // 50000 here. SQL Server returns values for them.
            throw new SqlError(50000, "Global variable not supported by the stand-in: " + name);
        }

        // a binary literal (0x02) in arithmetic is a number
        string NumExpr(ScalarExpression e)
        {
            if (e is BinaryLiteral bl && bl.Value.Length > 2 && bl.Value.Length <= 18)
                return long.Parse(bl.Value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            return Expr(e);
        }

        string Binary(BinaryExpression b)
        {
            var ta = TypeOf(b.FirstExpression); var tb = TypeOf(b.SecondExpression);
            if (b.FirstExpression is BinaryLiteral) ta = SqlType.Int;
            if (b.SecondExpression is BinaryLiteral) tb = SqlType.Int;
            string a = NumExpr(b.FirstExpression), c = NumExpr(b.SecondExpression);
            switch (b.BinaryExpressionType)
            {
                case BinaryExpressionType.Add:
                    if (ta != null && ta.IsDate && !(tb != null && tb.IsDate)) return "tsql_dateadd('day', " + c + ", " + a + ")";
                    if (tb != null && tb.IsDate && !(ta != null && ta.IsDate)) return "tsql_dateadd('day', " + a + ", " + c + ")";
                    if (IsStr(ta) && IsStr(tb)) return "(" + a + " || " + c + ")";
                    if (IsNum(ta) && IsNum(tb)) return "(" + a + " + " + c + ")";
                    return "tsql_add(" + a + ", " + c + ")";
                case BinaryExpressionType.Subtract:
                    if (ta != null && ta.IsDate && !(tb != null && tb.IsDate)) return "tsql_dateadd('day', -(" + c + "), " + a + ")";
                    if (ta != null && ta.IsDate && tb != null && tb.IsDate) return "tsql_datediff('day', " + c + ", " + a + ")";
                    return "(" + a + " - " + c + ")";
                case BinaryExpressionType.Multiply: return "(" + a + " * " + c + ")";
                case BinaryExpressionType.Divide:
                    if ((ta != null && (ta.IsInteger || ta.Name == "bit")) && (tb != null && (tb.IsInteger || tb.Name == "bit"))) return "tsql_idiv(" + a + ", " + c + ")";
                    return "tsql_div(" + a + ", " + c + ")";
                case BinaryExpressionType.Modulo: return "(" + a + " % " + c + ")";
                case BinaryExpressionType.BitwiseAnd: return "(" + a + " & " + c + ")";
                case BinaryExpressionType.BitwiseOr: return "(" + a + " | " + c + ")";
                case BinaryExpressionType.BitwiseXor: return "((" + a + " | " + c + ") - (" + a + " & " + c + "))";
            }
            throw new SqlError(50000, "Operator not supported by the stand-in: " + b.BinaryExpressionType);
        }

        string Conv(DataTypeReference dt, ScalarExpression p, ScalarExpression style, bool tryConv = false)
        {
            var target = SqlType.Parse(Session.TextOf(dt));
            string tname = target == null ? Session.TextOf(dt) : target.ToString();
            var st = TypeOf(p);
            return (tryConv ? "tsql_tryconv(" : "tsql_conv(") + Lit(tname) + ", " + Expr(p) + ", " + (style == null ? "NULL" : Expr(style)) + ", " + Lit(st?.ToString() ?? "") + ")";
        }

        static string Part(ScalarExpression e)
        {
            string p = e is ColumnReferenceExpression c ? c.MultiPartIdentifier.Identifiers.Last().Value : e is StringLiteral sl ? sl.Value : Session.TextOf(e);
            switch (p.ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return "year";
                case "qq": case "q": case "quarter": return "quarter";
                case "mm": case "m": case "month": return "month";
                case "dy": case "y": case "dayofyear": return "dayofyear";
                case "dd": case "d": case "day": return "day";
                case "wk": case "ww": case "week": return "week";
                case "dw": case "w": case "weekday": return "weekday";
                case "hh": case "hour": return "hour";
                case "mi": case "n": case "minute": return "minute";
                case "ss": case "s": case "second": return "second";
                case "ms": case "millisecond": return "millisecond";
            }
            // Dateparts such as microsecond, nanosecond, iso_week and tzoffset fall through to
            // error 155 here. SQL Server accepts them.
            throw new SqlError(155, "'" + p + "' is not a recognized datepart option.");
        }

        string Func(FunctionCall f)
        {
            string n = f.FunctionName.Value.ToUpperInvariant();
            var ps = f.Parameters;
            string A(int i) => i < ps.Count ? Expr(ps[i]) : "NULL";
            string All() => string.Join(", ", ps.Select(Expr));
            if (f.CallTarget != null && !(f.CallTarget is MultiPartIdentifierCallTarget)) throw new SqlError(50000, "Function call form not supported by the stand-in.");
            switch (n)
            {
                case "ISNULL": return "ifnull(" + A(0) + ", " + CoerceTo(ps[1], TypeOf(ps[0])) + ")";
                case "GETDATE": case "SYSDATETIME": case "CURRENT_TIMESTAMP": return "tsql_getdate()";
                case "GETUTCDATE": case "SYSUTCDATETIME": return "tsql_getutcdate()";
                case "YEAR": return "tsql_datepart('year', " + A(0) + ")";
                case "MONTH": return "tsql_datepart('month', " + A(0) + ")";
                case "DAY": return "tsql_datepart('day', " + A(0) + ")";
                case "DATEPART": return "tsql_datepart('" + Part(ps[0]) + "', " + A(1) + ")";
                case "DATENAME": return "tsql_datename('" + Part(ps[0]) + "', " + A(1) + ")";
                case "DATEADD": return "tsql_dateadd('" + Part(ps[0]) + "', " + A(1) + ", " + A(2) + ")";
                case "DATEDIFF": return "tsql_datediff('" + Part(ps[0]) + "', " + A(1) + ", " + A(2) + ")";
                case "EOMONTH": return "tsql_eomonth(" + A(0) + ", " + (ps.Count > 1 ? A(1) : "0") + ")";
                case "DATEFROMPARTS": return "tsql_datefromparts(" + All() + ")";
                case "LEN": return "tsql_len(" + A(0) + ")";
                // SQLite's length() counts characters for text, so an nvarchar value of 3
                // characters gives 3. SQL Server's DATALENGTH gives 6, the byte count.
                case "DATALENGTH": return "length(" + A(0) + ")";
                case "SUBSTRING": return "substr(" + A(0) + ", " + A(1) + ", " + A(2) + ")";
                case "LEFT": return "tsql_left(" + A(0) + ", " + A(1) + ")";
                case "RIGHT": return "tsql_right(" + A(0) + ", " + A(1) + ")";
                case "UPPER": return "tsql_upper(" + A(0) + ")";
                case "LOWER": return "tsql_lower(" + A(0) + ")";
                case "LTRIM": return "ltrim(" + A(0) + ", ' ')";
                case "RTRIM": return "rtrim(" + A(0) + ", ' ')";
                case "TRIM": return "trim(" + A(0) + ", ' ')";
                case "REPLACE": return "tsql_replace(" + A(0) + ", " + A(1) + ", " + A(2) + ")";
                case "CHARINDEX": return "tsql_charindex(" + A(0) + ", " + A(1) + ", " + (ps.Count > 2 ? A(2) : "1") + ")";
                case "PATINDEX": return "tsql_patindex(" + A(0) + ", " + A(1) + ")";
                case "REPLICATE": return "tsql_replicate(" + A(0) + ", " + A(1) + ")";
                case "SPACE": return "tsql_replicate(' ', " + A(0) + ")";
                case "STUFF": return "tsql_stuff(" + All() + ")";
                case "REVERSE": return "tsql_reverse(" + A(0) + ")";
                case "STR": return "tsql_str(" + A(0) + ", " + (ps.Count > 1 ? A(1) : "10") + ", " + (ps.Count > 2 ? A(2) : "0") + ")";
                case "ROUND": return "tsql_round(" + A(0) + ", " + A(1) + ", " + (ps.Count > 2 ? A(2) : "0") + ")";
                case "FLOOR": return "tsql_floor(" + A(0) + ")";
                case "CEILING": return "tsql_ceiling(" + A(0) + ")";
                case "POWER": return "tsql_power(" + A(0) + ", " + A(1) + ")";
                case "SQRT": return "tsql_power(" + A(0) + ", 0.5)";
                case "ABS": return "abs(" + A(0) + ")";
                case "SIGN": return "tsql_sign(" + A(0) + ")";
                // SQLite's char() and unicode() work on Unicode code points. SQL Server's CHAR
                // returns NULL outside 0 to 255, and its ASCII returns the code-page byte rather
                // than the code point.
                case "CHAR": case "NCHAR": return "char(" + A(0) + ")";
                case "ASCII": case "UNICODE": return "unicode(" + A(0) + ")";
                case "ISNUMERIC": return "tsql_isnumeric(" + A(0) + ")";
                case "ISDATE": return "tsql_isdate(" + A(0) + ")";
                case "QUOTENAME": return "tsql_quotename(" + A(0) + ", " + (ps.Count > 1 ? A(1) : "'['") + ")";
                case "NEWID": return "tsql_newid()";
                case "CONCAT": return "(" + string.Join(" || ", ps.Select(x => "ifnull(tsql_conv('nvarchar(max)', " + Expr(x) + ", NULL, ''), '')")) + ")";
                // SCOPE_IDENTITY is inlined as the session's last identity, the same value
                // @@IDENTITY gives, with no separate tracking of scope.
                case "SCOPE_IDENTITY": return s.LastIdentity == 0 ? "NULL" : s.LastIdentity.ToString(CultureInfo.InvariantCulture);
                case "IDENT_CURRENT": return IdentCurrent(ps[0]);
                case "OBJECT_ID": return ObjectId(ps);
                case "OBJECT_NAME": return Catalog.ObjectNameSql(s, A(0));
                case "DB_NAME":
                    if (ps.Count == 0) return Lit(s.CurrentDb);
                    return "(SELECT name FROM temp." + Q(Catalog.Build(s, s.CurrentDb, "sys.databases")) + " WHERE database_id = " + A(0) + ")";
                case "DB_ID":
                    if (ps.Count == 0) return s.CurrentDbId().ToString(CultureInfo.InvariantCulture);
                    return "(SELECT database_id FROM temp." + Q(Catalog.Build(s, s.CurrentDb, "sys.databases")) + " WHERE name = " + A(0) + ")";
                case "SUSER_SNAME": case "SUSER_NAME": case "SYSTEM_USER": return Lit(s.Login);
                case "USER_NAME": case "CURRENT_USER": case "SESSION_USER": case "USER": return Lit(UserName());
                case "HOST_NAME": return Lit(Environment.MachineName);
                // APP_NAME is always an empty string. SQL Server returns the application name the
                // client sent at login.
                case "APP_NAME": return "''";
                // Every access and role-membership check answers 1, whatever the login or role
                // named. SQL Server checks actual permissions and membership.
                case "HAS_DBACCESS": case "IS_MEMBER": return "1";
                case "IS_SRVROLEMEMBER": return "1";
                case "SERVERPROPERTY":
                    {
                        // Only a string literal argument is recognized here. A variable or any
                        // other expression becomes "" and yields NULL, where SQL Server would
                        // evaluate it.
                        string prop = ps[0] is StringLiteral sl ? sl.Value : "";
                        switch (prop.ToLowerInvariant())
                        {
                            case "productversion": return "'16.0.1000.6'";
                            case "edition": return "'Express Edition (64-bit)'";
                            case "engineedition": return "4";
                            case "instancename": return "'SQLEXPRESS'";
                            case "machinename": return Lit(Environment.MachineName);
                            case "servername": return Lit(Environment.MachineName + "\\SQLEXPRESS");
                            case "collation": return "'Cyrillic_General_CI_AS'";
                            case "productlevel": return "'RTM'";
                            case "isintegratedsecurityonly": return "0";
                            default: return "NULL";
                        }
                    }
                // DATABASEPROPERTYEX is always NULL, whatever property is asked for.
                case "DATABASEPROPERTYEX": return "NULL";
                case "ERROR_NUMBER": return s.LastError == null ? "NULL" : s.LastError.Number.ToString(CultureInfo.InvariantCulture);
                case "ERROR_MESSAGE": return s.LastError == null ? "NULL" : Lit(s.LastError.Message);
                case "ERROR_SEVERITY": return s.LastError == null ? "NULL" : s.LastError.Class.ToString(CultureInfo.InvariantCulture);
                case "ERROR_STATE": return s.LastError == null ? "NULL" : s.LastError.State.ToString(CultureInfo.InvariantCulture);
                // ERROR_LINE is 1 whenever an error is recorded, and ERROR_PROCEDURE is always
                // NULL, rather than the actual line and procedure.
                case "ERROR_LINE": return s.LastError == null ? "NULL" : "1";
                case "ERROR_PROCEDURE": return "NULL";
                case "TYPE_NAME": return "(SELECT name FROM temp." + Q(Catalog.Build(s, s.CurrentDb, "sys.types")) + " WHERE user_type_id = " + A(0) + ")";
                case "COL_NAME": return "(SELECT name FROM temp." + Q(Catalog.Build(s, s.CurrentDb, "sys.columns")) + " WHERE object_id = " + A(0) + " AND column_id = " + A(1) + ")";
                case "COUNT": case "COUNT_BIG":
                    {
                        string inner = ps.Count == 1 && ps[0] is ColumnReferenceExpression cw && cw.ColumnType == ColumnType.Wildcard ? "*" : A(0);
                        return Over(f, "count(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + inner + ")");
                    }
                case "SUM": case "MIN": case "MAX":
                    {
                        var t = TypeOf(ps[0]);
                        string inner = A(0);
                        if (n == "SUM" && t != null && t.Name == "decimal") return Over(f, "tsql_round(sum(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + inner + "), " + t.Scale + ", 0)");
                        return Over(f, n.ToLowerInvariant() + "(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + inner + ")");
                    }
                case "AVG":
                    {
                        var t = TypeOf(ps[0]);
                        string r = "avg(" + (f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + A(0) + ")";
                        if (t != null && (t.IsInteger || t.Name == "bit")) r = "CAST(" + r + " AS INTEGER)";
                        return Over(f, r);
                    }
                case "ROW_NUMBER": case "RANK": case "DENSE_RANK": return Over(f, n.ToLowerInvariant() + "()");
            }
            return Over(f, f.FunctionName.Value + "(" + All() + ")");
        }

        string Over(FunctionCall f, string call)
        {
            if (f.OverClause == null) return call;
            var parts = new List<string>();
            if (f.OverClause.Partitions != null && f.OverClause.Partitions.Count > 0)
                parts.Add("PARTITION BY " + string.Join(", ", f.OverClause.Partitions.Select(Expr)));
            if (f.OverClause.OrderByClause != null)
                parts.Add("ORDER BY " + string.Join(", ", f.OverClause.OrderByClause.OrderByElements.Select(el => Expr(el.Expression) + (el.SortOrder == SortOrder.Descending ? " DESC" : ""))));
            return call + " OVER (" + string.Join(" ", parts) + ")";
        }

        string IdentCurrent(ScalarExpression e)
        {
            // The table name is evaluated once, while the SQL text is built, and the result is
            // inlined as a constant. An argument that refers to row values is therefore not
            // evaluated per row.
            string name = SqlType.ToText(s.Eval(e, scope, out _)) ?? "";
            var parts = name.Replace("[", "").Replace("]", "").Split('.');
            string t = parts.Last();
            string sch = parts.Length >= 3 && parts[0] != "" ? s.Schema(parts[0]) : s.Schema(null);
            try
            {
                var v = Server.Scalar(s.Conn, "SELECT seq FROM " + Q(sch) + ".sqlite_sequence WHERE name = @p0 COLLATE NOCASE", t);
                if (v != null) return Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture);
            }
            catch (SqliteException) { }
            // A table with no sqlite_sequence entry yields 1 whatever its declared seed. SQL
            // Server returns the seed for a table that has had no identity inserts.
            return s.GetSchema(sch, t) != null ? "1" : "NULL";
        }

        string ObjectId(IList<ScalarExpression> ps)
        {
            // Both arguments are evaluated once during translation, and the resulting id is
            // inlined as a literal rather than looked up per row.
            string name = SqlType.ToText(s.Eval(ps[0], scope, out _));
            string type = ps.Count > 1 ? SqlType.ToText(s.Eval(ps[1], scope, out _)) : null;
            var id = Catalog.ObjectId(s, name, type);
            return id == null ? "NULL" : id.Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Expression text, converted to the given type when it is a date (literals at once).</summary>
        string CoerceTo(ScalarExpression e, SqlType target)
        {
            if (target == null) return Expr(e);
            if (target.IsDate) return DateValue(e);
            var from = TypeOf(e);
            if (from != null && from.IsString && target.IsNumeric && !(e is NullLiteral)) return Coerce(Expr(e), e, from, target);
            return Expr(e);
        }

        string DateValue(ScalarExpression e)
        {
            if (e is StringLiteral sl)
            {
                var d = SqlType.NormalizeDate(sl.Value);
                if (d == null) throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
                return Lit(d);
            }
            var t = TypeOf(e);
            if (t != null && t.IsDate) return Expr(e);
            if (e is NullLiteral) return "NULL";
            return "tsql_dt(" + Expr(e) + ")";
        }

        string Coerce(string exprSql, ScalarExpression e, SqlType from, SqlType target)
        {
            if (target.IsDate) return DateValue(e);
            if (from == null || e is NullLiteral) return exprSql;
            if (target.Name == "bit" && (from.IsString || (from.IsNumeric && from.Name != "bit"))) return "tsql_conv('bit', " + exprSql + ", NULL, '')";
            bool fractional = from.Name == "float" || from.Name == "real" || from.Name == "decimal" || from.Name == "money" || from.Name == "smallmoney";
            if (target.IsInteger && (fractional || from.IsString)) return "tsql_conv(" + Lit(target.ToString()) + ", " + exprSql + ", NULL, " + Lit(from.ToString()) + ")";
            if ((target.Name == "decimal" || target.Name == "money" || target.Name == "smallmoney") && (from.Name == "float" || from.Name == "real" || from.IsString || (fractional && Scale(from) > target.Scale)))
                return "tsql_conv(" + Lit(target.ToString()) + ", " + exprSql + ", NULL, " + Lit(from.ToString()) + ")";
            return exprSql;
        }

        // ---------------- predicates ----------------

        public string Bool(BooleanExpression b)
        {
            switch (b)
            {
                case BooleanComparisonExpression c:
                    {
                        var ta = TypeOf(c.FirstExpression); var tb = TypeOf(c.SecondExpression);
                        string l, r;
                        if (ta != null && ta.IsDate && !(tb != null && tb.IsDate)) { l = Expr(c.FirstExpression); r = DateValue(c.SecondExpression); }
                        else if (tb != null && tb.IsDate && !(ta != null && ta.IsDate)) { l = DateValue(c.FirstExpression); r = Expr(c.SecondExpression); }
                        else { l = Expr(c.FirstExpression); r = Expr(c.SecondExpression); }
                        if (ta != null && ta.IsString && tb != null && tb.IsString && !(c.FirstExpression is ColumnReferenceExpression) && !(c.SecondExpression is ColumnReferenceExpression))
                            r = r + " COLLATE tsqlci";
                        string op = c.ComparisonType switch
                        {
                            BooleanComparisonType.Equals => " = ",
                            BooleanComparisonType.GreaterThan => " > ",
                            BooleanComparisonType.LessThan => " < ",
                            BooleanComparisonType.GreaterThanOrEqualTo => " >= ",
                            BooleanComparisonType.LessThanOrEqualTo => " <= ",
                            BooleanComparisonType.NotEqualToBrackets => " <> ",
                            BooleanComparisonType.NotEqualToExclamation => " <> ",
                            BooleanComparisonType.NotLessThan => " >= ",
                            BooleanComparisonType.NotGreaterThan => " <= ",
                            _ => throw new SqlError(50000, "Comparison not supported")
                        };
                        return l + op + r;
                    }
                case BooleanBinaryExpression bb:
                    return "(" + Bool(bb.FirstExpression) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression) + ")";
                case BooleanNotExpression bn: return "NOT (" + Bool(bn.Expression) + ")";
                case BooleanParenthesisExpression bp: return "(" + Bool(bp.Expression) + ")";
                case BooleanIsNullExpression bi: return Expr(bi.Expression) + (bi.IsNot ? " IS NOT NULL" : " IS NULL");
                case LikePredicate lp:
                    return (lp.NotDefined ? "NOT " : "") + "tsql_like(" + Expr(lp.SecondExpression) + ", " + Expr(lp.FirstExpression) + ", " + (lp.EscapeExpression == null ? "NULL" : Expr(lp.EscapeExpression)) + ")";
                case InPredicate ip:
                    {
                        var t = TypeOf(ip.Expression);
                        string x = Expr(ip.Expression);
                        if (ip.Subquery != null) return x + (ip.NotDefined ? " NOT IN " : " IN ") + Subquery(ip.Subquery.QueryExpression, out _);
                        return x + (ip.NotDefined ? " NOT IN (" : " IN (") + string.Join(", ", ip.Values.Select(v => CoerceTo(v, t))) + ")";
                    }
                case ExistsPredicate ep: return "EXISTS " + Subquery(ep.Subquery.QueryExpression, out _);
                case BooleanTernaryExpression bt:
                    {
                        var t = Higher(Higher(TypeOf(bt.FirstExpression), TypeOf(bt.SecondExpression)), TypeOf(bt.ThirdExpression));
                        string x = CoerceTo(bt.FirstExpression, t);
                        string lo = CoerceTo(bt.SecondExpression, t), hi = CoerceTo(bt.ThirdExpression, t);
                        return x + (bt.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ") + lo + " AND " + hi;
                    }
                case SubqueryComparisonPredicate sp:
                    {
                        string x = Expr(sp.Expression);
                        string op = sp.ComparisonType switch
                        {
                            BooleanComparisonType.Equals => "=", BooleanComparisonType.GreaterThan => ">", BooleanComparisonType.LessThan => "<",
                            BooleanComparisonType.GreaterThanOrEqualTo => ">=", BooleanComparisonType.LessThanOrEqualTo => "<=", _ => "<>"
                        };
                        string sub = Subquery(sp.Subquery.QueryExpression, out _);
                        if (sp.SubqueryComparisonPredicateType == SubqueryComparisonPredicateType.All)
                            return "NOT EXISTS (SELECT 1 FROM " + sub + " AS _s(v) WHERE NOT (" + x + " " + op + " _s.v))";
                        return "EXISTS (SELECT 1 FROM " + sub + " AS _s WHERE " + x + " " + op + " _s.\"1\")";
                    }
            }
            throw new SqlError(50000, "Predicate not supported by the stand-in: " + b.GetType().Name);
        }

        // ---------------- DML ----------------

        (string sch, string table, string alias, TableSchema ts) Target(TableReference t, FromClause from)
        {
            if (t is VariableTableReference vt)
            {
                if (!scope.TableVars.TryGetValue(vt.Variable.Name, out var tn)) throw new SqlError(1087, "Must declare the table variable \"" + vt.Variable.Name + "\".");
                return ("temp", tn, null, s.GetSchema("temp", tn));
            }
            if (!(t is NamedTableReference nt)) throw new SqlError(50000, "DML target not supported by the stand-in.");
            var so = nt.SchemaObject;
            // the target may name an alias of the FROM clause
            if (from != null && so.SchemaIdentifier == null && so.DatabaseIdentifier == null)
            {
                foreach (var r in Flatten(from.TableReferences))
                    if (r is NamedTableReference fr && fr.Alias != null && fr.Alias.Value.Equals(so.BaseIdentifier.Value, StringComparison.OrdinalIgnoreCase))
                    {
                        var (sch2, t2) = TargetName(fr.SchemaObject);
                        return (sch2, t2, fr.Alias.Value, s.GetSchema(sch2, t2));
                    }
            }
            var (sch, tn2) = TargetName(so);
            var ts = s.GetSchema(sch, tn2);
            if (ts == null) throw new SqlError(208, "Invalid object name '" + tn2 + "'.");
            return (sch, tn2, null, ts);
        }

        static IEnumerable<TableReference> Flatten(IEnumerable<TableReference> refs)
        {
            foreach (var r in refs)
            {
                switch (r)
                {
                    case QualifiedJoin qj: foreach (var x in Flatten(new[] { qj.FirstTableReference, qj.SecondTableReference })) yield return x; break;
                    case UnqualifiedJoin uj: foreach (var x in Flatten(new[] { uj.FirstTableReference, uj.SecondTableReference })) yield return x; break;
                    case JoinParenthesisTableReference jp: foreach (var x in Flatten(new[] { jp.Join })) yield return x; break;
                    default: yield return r; break;
                }
            }
        }

        string TableSql(string sch, string t) => sch == "temp" ? "temp." + Q(t) : NoQualify ? Q(t) : Q(sch) + "." + Q(t);

        public string InsertHead(InsertSpecification ins, out List<ColumnInfo> cols, out TableSchema target)
        {
            var (sch, t, _, ts) = Target(ins.Target, null);
            target = ts;
            cols = new List<ColumnInfo>();
            if (ins.Columns != null && ins.Columns.Count > 0)
                foreach (var c in ins.Columns)
                {
                    string cn = c.MultiPartIdentifier.Identifiers.Last().Value;
                    cols.Add(ts.Find(cn) ?? throw new SqlError(207, "Invalid column name '" + cn + "'."));
                }
            else cols.AddRange(ts.Columns.Where(c => !c.Identity));
            return "INSERT INTO " + TableSql(sch, t) + " (" + string.Join(", ", cols.Select(c => Q(c.Name))) + ")";
        }

        public string Insert(InsertSpecification ins, out TableSchema target)
        {
            var (sch, t, _, ts) = Target(ins.Target, null);
            target = ts;
            var cols = new List<ColumnInfo>();
            bool explicitCols = ins.Columns != null && ins.Columns.Count > 0;
            if (explicitCols)
                foreach (var c in ins.Columns)
                {
                    string cn = c.MultiPartIdentifier.Identifiers.Last().Value;
                    cols.Add(ts.Find(cn) ?? throw new SqlError(207, "Invalid column name '" + cn + "'."));
                }
            else cols.AddRange(ts.Columns.Where(c => !c.Identity));
            var defaults = ts.Columns.Where(c => c.Default != null && !cols.Contains(c)).ToList();
            var allCols = cols.Concat(defaults).ToList();
            var dfltSql = defaults.Select(c => DefaultSql(c)).ToList();
            string head = "INSERT INTO " + TableSql(sch, t);
            switch (ins.InsertSource)
            {
                case ValuesInsertSource vs when vs.IsDefaultValues:
                    if (defaults.Count == 0) return head + " DEFAULT VALUES";
                    return head + " (" + string.Join(", ", defaults.Select(c => Q(c.Name))) + ") VALUES (" + string.Join(", ", dfltSql) + ")";
                case ValuesInsertSource vs:
                    {
                        var rows = new List<string>();
                        foreach (var row in vs.RowValues)
                        {
                            if (row.ColumnValues.Count != cols.Count)
                                throw new SqlError(213, "Column name or number of supplied values does not match table definition.");
                            var vals = new List<string>();
                            for (int i = 0; i < cols.Count; i++)
                            {
                                var v = row.ColumnValues[i];
                                if (v is DefaultLiteral) vals.Add(cols[i].Default != null ? DefaultSql(cols[i]) : "NULL");
                                else vals.Add(Coerce(Expr(v), v, TypeOf(v), cols[i].Type ?? SqlType.NVarCharMax));
                            }
                            vals.AddRange(dfltSql);
                            rows.Add("(" + string.Join(", ", vals) + ")");
                        }
                        return head + " (" + string.Join(", ", allCols.Select(c => Q(c.Name))) + ") VALUES " + string.Join(", ", rows);
                    }
                case SelectInsertSource ss:
                    {
                        string q = Query(ss.Select, out var qcols, cols.Select(c => c.Type).ToList());
                        if (defaults.Count > 0)
                            q = "SELECT _q.*, " + string.Join(", ", dfltSql) + " FROM (" + q + ") AS _q";
                        return head + " (" + string.Join(", ", allCols.Select(c => Q(c.Name))) + ") " + q;
                    }
            }
            throw new SqlError(50000, "INSERT form not supported by the stand-in.");
        }

        string DefaultSql(ColumnInfo c)
        {
            var frag = s.Parse("SELECT " + c.Default);
            var se = (SelectScalarExpression)((QuerySpecification)((SelectStatement)((TSqlScript)frag).Batches[0].Statements[0]).QueryExpression).SelectElements[0];
            return Coerce(Expr(se.Expression), se.Expression, TypeOf(se.Expression), c.Type ?? SqlType.NVarCharMax);
        }

        public string Update(UpdateSpecification u, out TableSchema target)
        {
            var (sch, t, alias, ts) = Target(u.Target, u.FromClause);
            target = ts;
            if (u.FromClause == null)
            {
                scopes.Add(new List<Source>());
                var src = new Source { Alias = t, Schema = sch, Table = t };
                foreach (var c in ts.Columns) src.Cols.Add(new OutCol { Name = c.Name, Type = c.Type });
                scopes.Last().Add(src);
                var sets = SetClauses(u.SetClauses, ts);
                string sql = "UPDATE " + TableSql(sch, t) + " AS " + Q(t) + " SET " + sets;
                if (u.WhereClause != null) sql += " WHERE " + Bool(u.WhereClause.SearchCondition);
                if (u.TopRowFilter != null) sql = "UPDATE " + TableSql(sch, t) + " AS " + Q(t) + " SET " + sets + " WHERE rowid IN (SELECT rowid FROM " + TableSql(sch, t) + " AS " + Q(t) + (u.WhereClause != null ? " WHERE " + Bool(u.WhereClause.SearchCondition) : "") + " LIMIT " + Expr(u.TopRowFilter.Expression) + ")";
                scopes.RemoveAt(scopes.Count - 1);
                return sql;
            }
            else
            {
                // UPDATE ... FROM: each new value and the row choice come from the joined FROM, row by row
                string srcAlias = alias ?? t;
                scopes.Add(new List<Source>());
                string from = string.Join(", ", u.FromClause.TableReferences.Select(TableRef));
                string where = u.WhereClause != null ? " AND (" + Bool(u.WhereClause.SearchCondition) + ")" : "";
                var parts = new List<string>();
                foreach (var sc in u.SetClauses)
                {
                    if (!(sc is AssignmentSetClause a) || a.Column == null) throw new SqlError(50000, "SET form not supported by the stand-in.");
                    string cn = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
                    var col = ts.Find(cn) ?? throw new SqlError(207, "Invalid column name '" + cn + "'.");
                    string val = Coerce(Expr(a.NewValue), a.NewValue, TypeOf(a.NewValue), col.Type ?? SqlType.NVarCharMax);
                    parts.Add(Q(col.Name) + " = (SELECT " + val + " FROM " + from + " WHERE " + Q(srcAlias) + ".rowid = \"__u\".rowid" + where + " LIMIT 1)");
                }
                string sql = "UPDATE " + TableSql(sch, t) + " AS \"__u\" SET " + string.Join(", ", parts) +
                    " WHERE \"__u\".rowid IN (SELECT " + Q(srcAlias) + ".rowid FROM " + from + " WHERE 1=1" + where + ")";
                scopes.RemoveAt(scopes.Count - 1);
                return sql;
            }
        }

        string SetClauses(IList<SetClause> clauses, TableSchema ts)
        {
            var parts = new List<string>();
            foreach (var sc in clauses)
            {
                if (!(sc is AssignmentSetClause a) || a.Column == null) throw new SqlError(50000, "SET form not supported by the stand-in.");
                string cn = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
                var col = ts.Find(cn) ?? throw new SqlError(207, "Invalid column name '" + cn + "'.");
                string val = Coerce(Expr(a.NewValue), a.NewValue, TypeOf(a.NewValue), col.Type ?? SqlType.NVarCharMax);
                switch (a.AssignmentKind)
                {
                    case AssignmentKind.AddEquals: val = (col.Type != null && col.Type.IsString ? Q(col.Name) + " || " : Q(col.Name) + " + ") + val; break;
                    case AssignmentKind.SubtractEquals: val = Q(col.Name) + " - " + val; break;
                    case AssignmentKind.MultiplyEquals: val = Q(col.Name) + " * " + val; break;
                    case AssignmentKind.DivideEquals: val = "tsql_div(" + Q(col.Name) + ", " + val + ")"; break;
                }
                parts.Add(Q(col.Name) + " = " + val);
            }
            return string.Join(", ", parts);
        }

        public string Delete(DeleteSpecification d, out TableSchema target)
        {
            var (sch, t, alias, ts) = Target(d.Target, d.FromClause);
            target = ts;
            if (d.FromClause == null)
            {
                scopes.Add(new List<Source>());
                var src = new Source { Alias = t, Schema = sch, Table = t };
                foreach (var c in ts.Columns) src.Cols.Add(new OutCol { Name = c.Name, Type = c.Type });
                scopes.Last().Add(src);
                string sql = "DELETE FROM " + TableSql(sch, t) + " AS " + Q(t);
                if (d.WhereClause != null) sql += " WHERE " + Bool(d.WhereClause.SearchCondition);
                if (d.TopRowFilter != null) sql = "DELETE FROM " + TableSql(sch, t) + " WHERE rowid IN (SELECT rowid FROM " + TableSql(sch, t) + " AS " + Q(t) + (d.WhereClause != null ? " WHERE " + Bool(d.WhereClause.SearchCondition) : "") + " LIMIT " + Expr(d.TopRowFilter.Expression) + ")";
                scopes.RemoveAt(scopes.Count - 1);
                return sql;
            }
            scopes.Add(new List<Source>());
            string from = string.Join(", ", d.FromClause.TableReferences.Select(TableRef));
            string srcAlias = alias ?? t;
            string sql2 = "DELETE FROM " + TableSql(sch, t) + " WHERE rowid IN (SELECT " + Q(srcAlias) + ".rowid FROM " + from +
                (d.WhereClause != null ? " WHERE " + Bool(d.WhereClause.SearchCondition) : "") + ")";
            scopes.RemoveAt(scopes.Count - 1);
            return sql2;
        }

        // ---------------- DDL ----------------

        public string ColumnDef(ColumnDefinition cd, out string defaultExpr, out bool identity, bool forAlter = false)
        {
            string name = cd.ColumnIdentifier.Value;
            defaultExpr = cd.DefaultConstraint != null ? Session.TextOf(cd.DefaultConstraint.Expression) : null;
            identity = cd.IdentityOptions != null;
            // IDENTITY becomes SQLite AUTOINCREMENT, and the increment is never read. Values
            // therefore always step by one, even where SQL Server would honor IDENTITY(seed, 5) or
            // a negative step.
            if (identity && !forAlter) return Q(name) + " INTEGER PRIMARY KEY AUTOINCREMENT";
            SqlType t = cd.DataType == null ? null : SqlType.Parse(Session.TextOf(cd.DataType));
            string decl = t == null ? (cd.DataType == null ? "" : Session.TextOf(cd.DataType).Replace("[", "").Replace("]", "")) : DeclText(t);
            var sb = new StringBuilder(Q(name) + " " + decl);
            if (t != null && t.IsString) sb.Append(" COLLATE tsqlci");
            foreach (var c in cd.Constraints)
            {
                // When altering (forAlter), NOT NULL, PRIMARY KEY and UNIQUE are all dropped from
                // the column. The added column is therefore not constrained as SQL Server would
                // constrain it.
                if (c is NullableConstraintDefinition nc && !nc.Nullable && !forAlter) sb.Append(" NOT NULL");
                if (c is UniqueConstraintDefinition uc && !forAlter) sb.Append(uc.IsPrimaryKey ? " PRIMARY KEY" : " UNIQUE");
            }
            if (defaultExpr != null)
            {
                var lit = ConstantDefault(defaultExpr, t);
                if (lit != null) sb.Append(" DEFAULT " + lit);
            }
            return sb.ToString();
        }

        string ConstantDefault(string expr, SqlType t)
        {
            string e = expr.Trim();
            while (e.StartsWith("(") && e.EndsWith(")")) e = e.Substring(1, e.Length - 2).Trim();
            if (decimal.TryParse(e, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) return e;
            if (e.StartsWith("N'")) e = e.Substring(1);
            if (e.StartsWith("'") && e.EndsWith("'"))
            {
                string v = e.Substring(1, e.Length - 2).Replace("''", "'");
                if (t != null && t.IsDate) v = SqlType.NormalizeDate(v) ?? v;
                return Lit(v);
            }
            return null;
        }

        public static string DeclText(SqlType t)
        {
            if (t.Name == "decimal") return "decimal(" + t.Precision + "," + t.Scale + ")";
            if (t.Name == "money" || t.Name == "smallmoney") return t.Name;
            if ((t.IsString || t.IsBinary) && t.Name != "text" && t.Name != "ntext" && t.Name != "image") return t.Name + "(" + t.Length + ")";
            return t.Name;
        }

        public string CreateTable(string sch, string t, TableDefinition def, out List<(string, string)> defaults)
            => CreateTable(sch, t, def, out defaults, out _);

        public string CreateTable(string sch, string t, TableDefinition def, out List<(string, string)> defaults, out (string col, string type, long seed)? identity)
        {
            defaults = new List<(string, string)>();
            identity = null;
            var parts = new List<string>();
            string identityCol = null;
            foreach (var cd in def.ColumnDefinitions)
            {
                parts.Add(ColumnDef(cd, out var dflt, out var ident));
                if (ident)
                {
                    identityCol = cd.ColumnIdentifier.Value;
                    var it = cd.DataType == null ? SqlType.Int : SqlType.Parse(Session.TextOf(cd.DataType)) ?? SqlType.Int;
                    long seed = 1;
                    if (cd.IdentityOptions.IdentitySeed != null) long.TryParse(Session.TextOf(cd.IdentityOptions.IdentitySeed).Trim('(', ')', ' '), out seed);
                    identity = (identityCol, it.Name == "decimal" ? "bigint" : it.Name, seed);
                }
                if (dflt != null) defaults.Add((cd.ColumnIdentifier.Value, dflt));
            }
            foreach (var c in def.TableConstraints)
            {
                if (c is UniqueConstraintDefinition uc)
                {
                    var cols = uc.Columns.Select(x => x.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
                    if (identityCol != null && cols.Count == 1 && cols[0].Equals(identityCol, StringComparison.OrdinalIgnoreCase)) continue;
                    parts.Add((uc.IsPrimaryKey && identityCol == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", cols.Select(Q)) + ")");
                }
                else if (c is DefaultConstraintDefinition dc && dc.Column != null)
                    defaults.Add((dc.Column.Value, Session.TextOf(dc.Expression)));
            }
            // The identity column always becomes the SQLite primary key. Any other PRIMARY KEY is
            // demoted to UNIQUE here, while SQL Server lets a non-identity column be the key.
            if (identityCol != null)
            {
                // a column-level PRIMARY KEY elsewhere would clash with the identity key
                for (int i = 0; i < parts.Count; i++)
                    if (!parts[i].StartsWith(Q(identityCol) + " ") && parts[i].EndsWith(" PRIMARY KEY")) parts[i] = parts[i].Substring(0, parts[i].Length - 12) + " UNIQUE";
            }
            return "CREATE TABLE " + (sch == "temp" ? "temp." + Q(t) : Q(sch) + "." + Q(t)) + " (" + string.Join(", ", parts) + ")";
        }
    }
}
