// A small replacement EF6 provider for PostgreSQL, because no EF6 provider for PostgreSQL is served here.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace Stubs.PostgresEF
{
    /// <summary>One output column: its path in the (possibly nested) row type, its SQL and its alias.</summary>
    sealed class Col
    {
        public string Path, Expr, Alias;
        public Col(string path, string expr, string alias = null) { Path = path; Expr = expr; Alias = alias; }
    }

    /// <summary>A SELECT being built. Row describes its rows while it has no explicit select list.</summary>
    sealed class Sel
    {
        public string From, Where, GroupBy, OrderBy, Limit, Offset;
        public List<Col> Row, Select;
        public bool Distinct, IsJoin, WithTies;
        public bool Plain
        {
            get { return From != null && Select == null && Where == null && GroupBy == null && OrderBy == null && Limit == null && Offset == null && !Distinct; }
        }
    }

    /// <summary>Turns EF command trees into PostgreSQL. Every relational node becomes a SELECT that is
    /// merged into its input when the SQL clause order allows it, else the input is nested as a subquery.</summary>
    sealed class SqlGenerator
    {
        readonly List<KeyValuePair<string, List<Col>>> scope = new List<KeyValuePair<string, List<Col>>>();
        public readonly List<NpgsqlParameter> Parameters = new List<NpgsqlParameter>();
        int aliases;
        bool dml;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static string Q(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }
        static IEnumerable<EdmProperty> Props(EntitySetBase set) { return set.ElementType.Members.OfType<EdmProperty>(); }
        public static string Table(EntitySetBase set) { return Q(set.Schema ?? "dbo") + "." + Q(set.Table ?? set.Name); }

        public string Generate(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree) return Render(Rel(((DbQueryCommandTree)tree).Query));
            dml = true;
            var ins = tree as DbInsertCommandTree;
            if (ins != null)
            {
                var alias = Bind(ins.Target);
                var sql = "INSERT INTO " + Table(((DbScanExpression)ins.Target.Expression).Target) + " AS " + alias;
                sql += ins.SetClauses.Count == 0 ? " DEFAULT VALUES"
                    : " (" + string.Join(", ", ins.SetClauses.Cast<DbSetClause>().Select(c => Q(((DbPropertyExpression)c.Property).Property.Name))) +
                      ") VALUES (" + string.Join(", ", ins.SetClauses.Cast<DbSetClause>().Select(c => Sql(c.Value))) + ")";
                return sql + Returning(ins.Returning);
            }
            var upd = tree as DbUpdateCommandTree;
            if (upd != null)
            {
                var alias = Bind(upd.Target);
                var sets = upd.SetClauses.Cast<DbSetClause>().Select(c => Q(((DbPropertyExpression)c.Property).Property.Name) + " = " + Sql(c.Value)).ToList();
                if (sets.Count == 0)
                {
                    var first = Props(((DbScanExpression)upd.Target.Expression).Target).First().Name;
                    sets.Add(Q(first) + " = " + alias + "." + Q(first));
                }
                return "UPDATE " + Table(((DbScanExpression)upd.Target.Expression).Target) + " AS " + alias + " SET " + string.Join(", ", sets)
                    + " WHERE " + Sql(upd.Predicate) + Returning(upd.Returning);
            }
            var del = tree as DbDeleteCommandTree;
            if (del != null)
            {
                var alias = Bind(del.Target);
                return "DELETE FROM " + Table(((DbScanExpression)del.Target.Expression).Target) + " AS " + alias + " WHERE " + Sql(del.Predicate);
            }
            throw new NotSupportedException("Command tree " + tree.CommandTreeKind + " is not supported.");
        }

        /// <summary>Binds the target of a modification command to a table alias.</summary>
        string Bind(DbExpressionBinding target)
        {
            var alias = Q("t" + ++aliases);
            var set = ((DbScanExpression)target.Expression).Target;
            Push(target.VariableName, Props(set).Select(p => new Col(p.Name, alias + "." + Q(p.Name))).ToList());
            return alias;
        }

        string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + string.Join(", ", Flatten(returning, "").Select(c => c.Expr + " AS " + Q(c.Path)));
        }

        // ---------------------------------------------------------------- scopes and rows

        void Push(string name, List<Col> row) { scope.Add(new KeyValuePair<string, List<Col>>(name, row)); }
        void Pop() { scope.RemoveAt(scope.Count - 1); }

        List<Col> Lookup(string name)
        {
            for (var i = scope.Count - 1; i >= 0; i--)
                if (scope[i].Key == name) return scope[i].Value;
            throw new InvalidOperationException("Unknown variable " + name);
        }

        static string Join(string a, string b) { return a == "" ? b : b == "" ? a : a + "." + b; }

        static List<Col> Prefix(string name, List<Col> row) { return row.Select(c => new Col(Join(name, c.Path), c.Expr)).ToList(); }

        /// <summary>The columns of a variable or of a property chain on one, with paths relative to it; null otherwise.</summary>
        List<Col> Resolve(DbExpression e)
        {
            var v = e as DbVariableReferenceExpression;
            if (v != null) return Lookup(v.VariableName);
            var p = e as DbPropertyExpression;
            if (p == null) return null;
            var ni = p.Instance as DbNewInstanceExpression;
            if (ni != null)
            {
                var members = ((StructuralType)ni.ResultType.EdmType).Members.OfType<EdmProperty>().ToList();
                return Flatten(ni.Arguments[members.FindIndex(m => m.Name == p.Property.Name)], "");
            }
            var inner = Resolve(p.Instance);
            if (inner == null) throw new NotSupportedException("Property access on " + p.Instance.ExpressionKind + " is not supported.");
            var name = p.Property.Name;
            var res = inner.Where(c => c.Path == name || c.Path.StartsWith(name + ".", StringComparison.Ordinal))
                .Select(c => new Col(c.Path == name ? "" : c.Path.Substring(name.Length + 1), c.Expr)).ToList();
            if (res.Count == 0) throw new InvalidOperationException("Unknown property " + name);
            return res;
        }

        /// <summary>The leaf columns of a value, row-typed or not.</summary>
        List<Col> Flatten(DbExpression e, string path)
        {
            var ni = e as DbNewInstanceExpression;
            if (ni != null && ni.ResultType.EdmType is StructuralType)
            {
                var members = ((StructuralType)ni.ResultType.EdmType).Members.OfType<EdmProperty>().ToList();
                var list = new List<Col>();
                for (var i = 0; i < members.Count; i++) list.AddRange(Flatten(ni.Arguments[i], Join(path, members[i].Name)));
                return list;
            }
            var r = Resolve(e);
            if (r != null) return Prefix(path, r);
            return new List<Col> { new Col(path, Sql(e)) };
        }

        static List<Col> Aliased(List<Col> cols)
        {
            var used = new HashSet<string>();
            var res = new List<Col>();
            for (var i = 0; i < cols.Count; i++)
            {
                var name = cols[i].Path.Substring(cols[i].Path.LastIndexOf('.') + 1);
                if (name == "" || name.Length > 60 || used.Contains(name))
                {
                    var n = i + 1;
                    while (used.Contains("C" + n)) n++;
                    name = "C" + n;
                }
                used.Add(name);
                res.Add(new Col(cols[i].Path, cols[i].Expr, name));
            }
            return res;
        }

        // ---------------------------------------------------------------- relational nodes

        static List<Col> Output(Sel s)
        {
            if (s.Select == null) s.Select = Aliased(s.Row);
            return s.Select;
        }

        string Render(Sel s)
        {
            var cols = Output(s);
            var sb = new StringBuilder("SELECT ");
            if (s.Distinct) sb.Append("DISTINCT ");
            sb.Append(cols.Count == 0 ? "1" : string.Join(", ", cols.Select(c => c.Expr + " AS " + Q(c.Alias))));
            if (s.From != null) sb.Append(" FROM ").Append(s.From);
            if (s.Where != null) sb.Append(" WHERE ").Append(s.Where);
            if (s.GroupBy != null) sb.Append(" GROUP BY ").Append(s.GroupBy);
            if (s.OrderBy != null) sb.Append(" ORDER BY ").Append(s.OrderBy);
            if (s.Offset != null) sb.Append(" OFFSET ").Append(s.Offset);
            if (s.Limit != null)
                sb.Append(s.WithTies && s.OrderBy != null ? " FETCH FIRST (" + s.Limit + ") ROWS WITH TIES" : " LIMIT " + s.Limit);
            return sb.ToString();
        }

        Sel Wrap(Sel s)
        {
            var alias = Q("t" + ++aliases);
            var sql = Render(s);
            return new Sel { From = "(" + sql + ") AS " + alias, Row = s.Select.Select(c => new Col(c.Path, alias + "." + Q(c.Alias))).ToList() };
        }

        Sel Input(DbExpression e, Func<Sel, bool> canMerge)
        {
            var s = Rel(e);
            return canMerge(s) ? s : Wrap(s);
        }

        static bool Unlimited(Sel s) { return s.Select == null && s.Limit == null && s.Offset == null && !s.Distinct; }
        static string JoinItem(Sel s) { return s.IsJoin ? "(" + s.From + ")" : s.From; }

        string Keys(IList<DbSortClause> keys)
        {
            return string.Join(", ", keys.Select(k => Sql(k.Expression) + (k.Ascending ? " ASC" : " DESC") + (k.Ascending ? " NULLS FIRST" : " NULLS LAST")));
        }

        Sel Rel(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                {
                    var set = ((DbScanExpression)e).Target;
                    var alias = Q("t" + ++aliases);
                    var from = set.DefiningQuery != null ? "(" + set.DefiningQuery + ")" : Table(set);
                    return new Sel { From = from + " AS " + alias, Row = Props(set).Select(p => new Col(p.Name, alias + "." + Q(p.Name))).ToList() };
                }
                case DbExpressionKind.Filter:
                {
                    var f = (DbFilterExpression)e;
                    var s = Input(f.Input.Expression, Unlimited);
                    Push(f.Input.VariableName, s.Row);
                    var p = Sql(f.Predicate);
                    Pop();
                    s.Where = s.Where == null ? p : "(" + s.Where + ") AND (" + p + ")";
                    return s;
                }
                case DbExpressionKind.Project:
                {
                    var p = (DbProjectExpression)e;
                    var s = Input(p.Input.Expression, x => x.Select == null && !x.Distinct);
                    Push(p.Input.VariableName, s.Row);
                    s.Select = Aliased(Flatten(p.Projection, ""));
                    Pop();
                    return s;
                }
                case DbExpressionKind.Sort:
                {
                    var so = (DbSortExpression)e;
                    var s = Input(so.Input.Expression, x => Unlimited(x) && x.OrderBy == null);
                    Push(so.Input.VariableName, s.Row);
                    s.OrderBy = Keys(so.SortOrder);
                    Pop();
                    return s;
                }
                case DbExpressionKind.Skip:
                {
                    var sk = (DbSkipExpression)e;
                    var s = Input(sk.Input.Expression, x => Unlimited(x) && x.OrderBy == null);
                    Push(sk.Input.VariableName, s.Row);
                    s.OrderBy = Keys(sk.SortOrder);
                    Pop();
                    s.Offset = Sql(sk.Count);
                    return s;
                }
                case DbExpressionKind.Limit:
                {
                    var l = (DbLimitExpression)e;
                    var s = Rel(l.Argument);
                    if (s.Limit != null) s = Wrap(s);
                    s.Limit = Sql(l.Limit);
                    s.WithTies = l.WithTies;
                    return s;
                }
                case DbExpressionKind.Distinct:
                {
                    var s = Rel(((DbDistinctExpression)e).Argument);
                    if (s.Distinct || s.OrderBy != null || s.Limit != null || s.Offset != null) s = Wrap(s);
                    s.Distinct = true;
                    return s;
                }
                case DbExpressionKind.GroupBy:
                {
                    var g = (DbGroupByExpression)e;
                    var s = Input(g.Input.Expression, x => Unlimited(x) && x.OrderBy == null);
                    Push(g.Input.VariableName, s.Row);
                    Push(g.Input.GroupVariableName, s.Row);
                    var props = ((RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType).Properties;
                    var cols = new List<Col>();
                    var keys = new List<string>();
                    foreach (var k in g.Keys)
                    {
                        var sql = Sql(k);
                        cols.Add(new Col(props[cols.Count].Name, sql));
                        keys.Add(k is DbConstantExpression ? "CAST(" + sql + " AS " + PgType(k.ResultType) + ")" : sql);
                    }
                    foreach (var a in g.Aggregates) cols.Add(new Col(props[cols.Count].Name, Aggregate(a)));
                    Pop();
                    Pop();
                    s.Select = Aliased(cols);
                    if (keys.Count > 0) s.GroupBy = string.Join(", ", keys);
                    return s;
                }
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                {
                    var j = (DbJoinExpression)e;
                    var l = Input(j.Left.Expression, x => x.Plain);
                    Push(j.Left.VariableName, l.Row);
                    var r = Input(j.Right.Expression, x => x.Plain);
                    Push(j.Right.VariableName, r.Row);
                    var cond = Sql(j.JoinCondition);
                    Pop();
                    Pop();
                    var op = e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : e.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                    return new Sel { From = JoinItem(l) + op + JoinItem(r) + " ON " + cond, IsJoin = true, Row = Prefix(j.Left.VariableName, l.Row).Concat(Prefix(j.Right.VariableName, r.Row)).ToList() };
                }
                case DbExpressionKind.CrossJoin:
                {
                    var from = new List<string>();
                    var row = new List<Col>();
                    foreach (var b in ((DbCrossJoinExpression)e).Inputs)
                    {
                        var s = Input(b.Expression, x => x.Plain);
                        from.Add(JoinItem(s));
                        row.AddRange(Prefix(b.VariableName, s.Row));
                    }
                    return new Sel { From = string.Join(" CROSS JOIN ", from), IsJoin = true, Row = row };
                }
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                {
                    var a = (DbApplyExpression)e;
                    var l = Input(a.Input.Expression, x => x.Plain);
                    Push(a.Input.VariableName, l.Row);
                    var r = Wrap(Rel(a.Apply.Expression));
                    Pop();
                    var from = JoinItem(l) + (e.ExpressionKind == DbExpressionKind.CrossApply ? " CROSS JOIN LATERAL " + r.From : " LEFT OUTER JOIN LATERAL " + r.From + " ON TRUE");
                    return new Sel { From = from, IsJoin = true, Row = Prefix(a.Input.VariableName, l.Row).Concat(Prefix(a.Apply.VariableName, r.Row)).ToList() };
                }
                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Intersect:
                case DbExpressionKind.Except:
                {
                    var b = (DbBinaryExpression)e;
                    var l = Rel(b.Left);
                    var r = Rel(b.Right);
                    var op = e.ExpressionKind == DbExpressionKind.UnionAll ? " UNION ALL " : e.ExpressionKind == DbExpressionKind.Intersect ? " INTERSECT " : " EXCEPT ";
                    var alias = Q("t" + ++aliases);
                    var sql = "((" + Render(l) + ")" + op + "(" + Render(r) + ")) AS " + alias;
                    return new Sel { From = sql, Row = l.Select.Select(c => new Col(c.Path, alias + "." + Q(c.Alias))).ToList() };
                }
                case DbExpressionKind.NewInstance:
                {
                    var ni = (DbNewInstanceExpression)e;
                    var elem = ((CollectionType)ni.ResultType.EdmType).TypeUsage;
                    var rows = ni.Arguments.Select(a => new Sel { Select = Aliased(Flatten(a, "")) }).ToList();
                    if (rows.Count == 0)
                        rows.Add(new Sel { Select = Aliased(NullRow(elem, "")), Where = "FALSE" });
                    if (rows.Count == 1) return rows[0];
                    var alias = Q("t" + ++aliases);
                    return new Sel
                    {
                        From = "(" + string.Join(" UNION ALL ", rows.Select(Render)) + ") AS " + alias,
                        Row = rows[0].Select.Select(c => new Col(c.Path, alias + "." + Q(c.Alias))).ToList()
                    };
                }
                default:
                    throw new NotSupportedException("Expression " + e.ExpressionKind + " is not supported as a relation.");
            }
        }

        static List<Col> NullRow(TypeUsage t, string path)
        {
            var st = t.EdmType as StructuralType;
            if (st == null) return new List<Col> { new Col(path, "CAST(NULL AS " + PgType(t) + ")") };
            return st.Members.OfType<EdmProperty>().SelectMany(m => NullRow(m.TypeUsage, Join(path, m.Name))).ToList();
        }

        string Aggregate(DbAggregate a)
        {
            var fa = a as DbFunctionAggregate;
            if (fa == null) throw new NotSupportedException("Aggregate " + a.GetType().Name + " is not supported.");
            return Aggregate(fa.Function.Name, fa.Distinct, fa.Arguments.Select(Sql).ToList(), fa.ResultType);
        }

        static string Aggregate(string name, bool distinct, List<string> args, TypeUsage result)
        {
            string f;
            switch (name)
            {
                case "Count": case "BigCount": f = "COUNT"; break;
                case "Sum": f = "SUM"; break;
                case "Max": f = "MAX"; break;
                case "Min": f = "MIN"; break;
                case "Avg": f = "AVG"; break;
                case "StDev": f = "stddev_samp"; break;
                case "StDevP": f = "stddev_pop"; break;
                case "Var": f = "var_samp"; break;
                case "VarP": f = "var_pop"; break;
                default: throw new NotSupportedException("Aggregate " + name + " is not supported.");
            }
            return "CAST(" + f + "(" + (distinct ? "DISTINCT " : "") + string.Join(", ", args) + ") AS " + PgType(result) + ")";
        }

        // ---------------------------------------------------------------- scalar expressions

        string Sql(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                {
                    var c = (DbConstantExpression)e;
                    return dml ? Param(c.Value, c.ResultType) : Literal(c.Value, c.ResultType);
                }
                case DbExpressionKind.Null:
                    return "CAST(NULL AS " + PgType(e.ResultType) + ")";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                case DbExpressionKind.VariableReference:
                {
                    var r = Resolve(e);
                    if (r.Count != 1 || r[0].Path != "") throw new NotSupportedException("A row value is used where a single value is expected.");
                    return r[0].Expr;
                }
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Not: return "(NOT " + Sql(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                {
                    var arg = ((DbIsNullExpression)e).Argument;
                    var cols = Flatten(arg, "");
                    if (cols.Count != 1) throw new NotSupportedException("IS NULL on a row value is not supported.");
                    return "(" + cols[0].Expr + " IS NULL)";
                }
                case DbExpressionKind.Plus: return Arith(e, " + ");
                case DbExpressionKind.Minus: return Arith(e, " - ");
                case DbExpressionKind.Multiply: return Arith(e, " * ");
                case DbExpressionKind.Divide: return Arith(e, " / ");
                case DbExpressionKind.Modulo: return Arith(e, " % ");
                case DbExpressionKind.UnaryMinus: return "(-" + Sql(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.Like:
                {
                    var l = (DbLikeExpression)e;
                    // ILIKE makes every LIKE predicate case-insensitive, where Npgsql's EF6
                    // provider emits LIKE, which is case-sensitive in PostgreSQL.
                    return "(" + Sql(l.Argument) + " ILIKE " + Sql(l.Pattern) + (l.Escape.ExpressionKind == DbExpressionKind.Null ? "" : " ESCAPE " + Sql(l.Escape)) + ")";
                }
                case DbExpressionKind.Case:
                {
                    var c = (DbCaseExpression)e;
                    var sb = new StringBuilder("CASE");
                    for (var i = 0; i < c.When.Count; i++) sb.Append(" WHEN ").Append(Sql(c.When[i])).Append(" THEN ").Append(Sql(c.Then[i]));
                    return sb.Append(" ELSE ").Append(Sql(c.Else)).Append(" END").ToString();
                }
                case DbExpressionKind.Cast:
                    return "CAST(" + Sql(((DbCastExpression)e).Argument) + " AS " + PgType(e.ResultType) + ")";
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
                case DbExpressionKind.Element:
                    return "(" + Render(Rel(((DbElementExpression)e).Argument)) + ")";
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Render(Rel(((DbIsEmptyExpression)e).Argument)) + "))";
                case DbExpressionKind.In:
                {
                    var i = (DbInExpression)e;
                    return i.List.Count == 0 ? "FALSE" : "(" + Sql(i.Item) + " IN (" + string.Join(", ", i.List.Select(Sql)) + "))";
                }
                case DbExpressionKind.Any:
                case DbExpressionKind.All:
                {
                    var q = (DbQuantifierExpression)e;
                    var s = Input(q.Input.Expression, Unlimited);
                    Push(q.Input.VariableName, s.Row);
                    var p = Sql(q.Predicate);
                    Pop();
                    var any = e.ExpressionKind == DbExpressionKind.Any;
                    p = any ? p : "(" + p + ") IS NOT TRUE";
                    s.Where = s.Where == null ? p : "(" + s.Where + ") AND (" + p + ")";
                    return any ? "(EXISTS (" + Render(s) + "))" : "(NOT EXISTS (" + Render(s) + "))";
                }
                default:
                    throw new NotSupportedException("Expression " + e.ExpressionKind + " is not supported.");
            }
        }

        string Binary(DbExpression e, string op)
        {
            var b = (DbBinaryExpression)e;
            return "(" + Sql(b.Left) + op + Sql(b.Right) + ")";
        }

        string Arith(DbExpression e, string op)
        {
            var a = ((DbArithmeticExpression)e).Arguments;
            return "(" + Sql(a[0]) + op + Sql(a[1]) + ")";
        }

        string Function(DbFunctionExpression f)
        {
            var fn = f.Function;
            if (fn.AggregateAttribute && f.Arguments.Count == 1 && f.Arguments[0].ResultType.EdmType is CollectionType)
            {
                // An aggregate over a collection: aggregate its single column in a subquery.
                var s = Wrap(Rel(f.Arguments[0]));
                return "(SELECT " + Aggregate(fn.Name, false, new List<string> { s.Row[0].Expr }, f.ResultType) + " FROM " + s.From + ")";
            }
            var a = f.Arguments.Select(Sql).ToList();
            if (fn.NamespaceName != "Edm")
                return (fn.BuiltInAttribute ? fn.Name : Q(fn.Schema ?? "dbo") + "." + Q(fn.Name)) + "(" + string.Join(", ", a) + ")";
            var type = f.ResultType;
            switch (fn.Name)
            {
                case "Year": case "Month": case "Day": case "Hour": case "Minute": return Int("EXTRACT(" + fn.Name.ToUpperInvariant() + " FROM " + a[0] + ")");
                case "DayOfYear": return Int("EXTRACT(DOY FROM " + a[0] + ")");
                case "Second": return Int("floor(EXTRACT(SECOND FROM " + a[0] + "))");
                case "Millisecond": return "(" + Int("floor(EXTRACT(MILLISECONDS FROM " + a[0] + "))") + " % 1000)";
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "(now() AT TIME ZONE 'UTC')";
                case "CurrentDateTimeOffset": return "now()";
                case "TruncateTime": return "date_trunc('day', " + a[0] + ")";
                case "CreateDateTime": return "make_timestamp(" + string.Join(", ", a) + ")";
                case "AddYears": return Add(a, "1 year");
                case "AddMonths": return Add(a, "1 month");
                case "AddDays": return Add(a, "1 day");
                case "AddHours": return Add(a, "1 hour");
                case "AddMinutes": return Add(a, "1 minute");
                case "AddSeconds": return Add(a, "1 second");
                case "AddMilliseconds": return Add(a, "1 millisecond");
                case "AddMicroseconds": return Add(a, "1 microsecond");
                case "DiffYears": return Int("EXTRACT(YEAR FROM " + a[1] + ") - EXTRACT(YEAR FROM " + a[0] + ")");
                case "DiffMonths":
                    return Int("(EXTRACT(YEAR FROM " + a[1] + ") - EXTRACT(YEAR FROM " + a[0] + ")) * 12 + EXTRACT(MONTH FROM " + a[1] + ") - EXTRACT(MONTH FROM " + a[0] + ")");
                case "DiffDays": return Int("CAST(" + a[1] + " AS date) - CAST(" + a[0] + " AS date)");
                case "DiffHours": return Diff(a, "hour", 3600);
                case "DiffMinutes": return Diff(a, "minute", 60);
                case "DiffSeconds": return Diff(a, "second", 1);
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Length": return Int("length(" + a[0] + ")");
                case "ToUpper": return "upper(" + a[0] + ")";
                case "ToLower": return "lower(" + a[0] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "Substring": return "substr(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Left": return "left(" + a[0] + ", " + a[1] + ")";
                case "Right": return "right(" + a[0] + ", " + a[1] + ")";
                case "Replace": return "replace(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                case "IndexOf": return Int("strpos(" + a[1] + ", " + a[0] + ")");
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "StartsWith": return "(strpos(" + a[0] + ", " + a[1] + ") = 1)";
                case "EndsWith": return "(right(" + a[0] + ", length(" + a[1] + ")) = " + a[1] + ")";
                case "Abs": return Cast("abs(" + a[0] + ")", type);
                case "Ceiling": return Cast("ceil(" + a[0] + ")", type);
                case "Floor": return Cast("floor(" + a[0] + ")", type);
                case "Power": return Cast("power(" + a[0] + ", " + a[1] + ")", type);
                case "Round": return Cast(a.Count == 1 ? "round(" + a[0] + ")" : "round(CAST(" + a[0] + " AS numeric), " + a[1] + ")", type);
                case "Truncate": return Cast(a.Count == 1 ? "trunc(" + a[0] + ")" : "trunc(CAST(" + a[0] + " AS numeric), " + a[1] + ")", type);
                case "NewGuid": return "gen_random_uuid()";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " # " + a[1] + ")";
                case "BitwiseNot": return "(~" + a[0] + ")";
                default: throw new NotSupportedException("Function Edm." + fn.Name + " is not supported.");
            }
        }

        static string Int(string sql) { return "CAST(" + sql + " AS int4)"; }
        static string Cast(string sql, TypeUsage t) { return "CAST(" + sql + " AS " + PgType(t) + ")"; }
        static string Add(List<string> a, string unit) { return "(" + a[0] + " + (" + a[1] + ") * INTERVAL '" + unit + "')"; }
        static string Diff(List<string> a, string unit, int seconds)
        {
            return Int("floor(EXTRACT(EPOCH FROM date_trunc('" + unit + "', " + a[1] + ") - date_trunc('" + unit + "', " + a[0] + ")) / " + seconds + ")");
        }

        // ---------------------------------------------------------------- constants, parameters, types

        string Param(object value, TypeUsage type)
        {
            var name = "p" + Parameters.Count;
            if (value is byte || value is sbyte) value = Convert.ToInt16(value);
            Parameters.Add(new NpgsqlParameter(name, NpgType(type)) { Value = value ?? DBNull.Value });
            return "@" + name;
        }

        static string Literal(object v, TypeUsage type)
        {
            if (v == null || v is DBNull) return "CAST(NULL AS " + PgType(type) + ")";
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            if (v is string) return "'" + ((string)v).Replace("'", "''") + "'";
            if (v is int) return ((int)v).ToString(Inv);
            if (v is short || v is byte || v is sbyte) return "CAST(" + Convert.ToString(v, Inv) + " AS int2)";
            if (v is long) return "CAST(" + ((long)v).ToString(Inv) + " AS int8)";
            if (v is double || v is float)
            {
                var d = Convert.ToDouble(v, Inv);
                var s = double.IsNaN(d) ? "'NaN'" : double.IsPositiveInfinity(d) ? "'Infinity'" : double.IsNegativeInfinity(d) ? "'-Infinity'" : d.ToString("R", Inv);
                return "CAST(" + s + " AS " + (v is float ? "float4" : "float8") + ")";
            }
            if (v is decimal) return "CAST(" + ((decimal)v).ToString(Inv) + " AS numeric)";
            if (v is DateTime) return "CAST('" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.ffffff", Inv) + "' AS timestamp)";
            if (v is DateTimeOffset) return "CAST('" + ((DateTimeOffset)v).ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", Inv) + "' AS timestamptz)";
            if (v is Guid) return "CAST('" + v + "' AS uuid)";
            if (v is TimeSpan) return "CAST('" + (((TimeSpan)v).Ticks / 10).ToString(Inv) + " microseconds' AS interval)";
            if (v is byte[]) return "CAST('\\x" + BitConverter.ToString((byte[])v).Replace("-", "") + "' AS bytea)";
            throw new NotSupportedException("Constant of type " + v.GetType() + " is not supported.");
        }

        static PrimitiveTypeKind Kind(TypeUsage t)
        {
            var p = t.EdmType as PrimitiveType;
            if (p == null) throw new NotSupportedException("Type " + t + " is not a primitive type.");
            return p.PrimitiveTypeKind;
        }

        public static string PgType(TypeUsage t) { return PgType(Kind(t)); }

        public static string PgType(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "interval";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.Binary: return "bytea";
                default: throw new NotSupportedException("Type " + kind + " is not supported.");
            }
        }

        public static NpgsqlDbType NpgType(TypeUsage t)
        {
            switch (Kind(t))
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                default: throw new NotSupportedException("Parameter type " + t + " is not supported.");
            }
        }
    }
}
