// Stand-in for EntityFramework6.Npgsql (not served): turns Entity Framework 6 query command trees into
// PostgreSQL SELECT statements. Every relational node becomes one SELECT; a node is merged into the
// SELECT below it while that keeps the meaning (a filter on a plain FROM, a projection, a sort, a
// limit), else the SELECT below becomes a subquery. A binding variable stands for a "shape": the SQL
// expressions of its columns, nested for the rows of joins and applies.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Npgsql
{
    internal class SqlGenerator
    {
        /// <summary>A row: its member names in the type's order and, for each, a SQL expression or a nested Rec.</summary>
        internal sealed class Rec
        {
            public readonly List<string> Names = new List<string>();
            public readonly List<object> Values = new List<object>();

            public void Add(string name, object value)
            {
                Names.Add(name);
                Values.Add(value);
            }

            public object this[string name]
            {
                get
                {
                    var i = Names.IndexOf(name);
                    if (i < 0)
                        throw new InvalidOperationException("No column " + name);
                    return Values[i];
                }
            }
        }

        internal sealed class Env
        {
            private readonly string _name;
            private readonly object _value;
            private readonly Env _next;

            public static readonly Env Empty = new Env(null, null, null);

            private Env(string name, object value, Env next)
            {
                _name = name;
                _value = value;
                _next = next;
            }

            public Env Add(string name, object value) => new Env(name, value, this);

            public object this[string name]
            {
                get
                {
                    for (var e = this; e != null; e = e._next)
                        if (e._name == name)
                            return e._value;
                    throw new InvalidOperationException("Unbound variable " + name);
                }
            }
        }

        private sealed class Stmt
        {
            public string From;
            public readonly List<string> Where = new List<string>();
            public List<string> GroupBy;
            public List<string> OrderBy = new List<string>();
            public string Limit, Offset;
            public bool WithTies, Distinct, IsJoin;
            public bool Plain = true;
            public object Shape;

            public bool Bare => Where.Count == 0 && GroupBy == null && OrderBy.Count == 0 && Limit == null && Offset == null && !Distinct;
        }

        private int _aliasCount;

        /// <summary>Set for modification commands: turns a constant into a parameter name.</summary>
        protected Func<DbConstantExpression, string> ConstantAsParameter;

        public string GenerateQuery(DbQueryCommandTree tree)
        {
            var query = tree.Query;
            if (query.ResultType.EdmType is CollectionType)
                return Render(Rel(query, Env.Empty));
            return "SELECT " + (string)Scalar(query, Env.Empty);
        }

        #region Names and literals

        internal static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        internal static string QuoteTable(EntitySetBase set)
        {
            if (set.DefiningQuery != null)
                return "(" + set.DefiningQuery + ")";
            var table = Quote(set.Table ?? set.Name);
            return string.IsNullOrEmpty(set.Schema) ? table : Quote(set.Schema) + "." + table;
        }

        internal static string FunctionName(EdmFunction function)
        {
            var name = Quote(function.StoreFunctionNameAttribute ?? function.Name);
            return string.IsNullOrEmpty(function.Schema) ? name : Quote(function.Schema) + "." + name;
        }

        /// <summary>The PostgreSQL system column xmin (a concurrency token mapped as text) is read as text.</summary>
        internal static string Column(string qualifier, string name)
        {
            var column = (qualifier == null ? "" : qualifier + ".") + Quote(name);
            return name == "xmin" ? "CAST(" + column + " AS text)" : column;
        }

        internal static string TypeName(TypeUsage type)
        {
            if (type.EdmType is PrimitiveType primitive)
                return primitive.NamespaceName == NpgsqlProviderManifest.StoreNamespace
                    ? primitive.Name
                    : NpgsqlProviderManifest.StoreTypeName(primitive.PrimitiveTypeKind);
            if (type.EdmType is EnumType enumType)
                return NpgsqlProviderManifest.StoreTypeName(enumType.UnderlyingType.PrimitiveTypeKind);
            throw new NotSupportedException("No store type for " + type.EdmType.Name);
        }

        internal static string Literal(object value, TypeUsage type)
        {
            switch (value)
            {
                case null: return "CAST(NULL AS " + TypeName(type) + ")";
                case bool b: return b ? "TRUE" : "FALSE";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case int i: return i.ToString(CultureInfo.InvariantCulture);
                case short s16: return "CAST(" + s16.ToString(CultureInfo.InvariantCulture) + " AS int2)";
                case byte u8: return "CAST(" + u8.ToString(CultureInfo.InvariantCulture) + " AS int2)";
                case sbyte s8: return "CAST(" + s8.ToString(CultureInfo.InvariantCulture) + " AS int2)";
                case long l: return "CAST(" + l.ToString(CultureInfo.InvariantCulture) + " AS int8)";
                case decimal d: return "CAST(" + d.ToString(CultureInfo.InvariantCulture) + " AS numeric)";
                case double d: return "CAST('" + d.ToString("R", CultureInfo.InvariantCulture) + "' AS float8)";
                case float f: return "CAST('" + f.ToString("R", CultureInfo.InvariantCulture) + "' AS float4)";
                case Guid g: return "CAST('" + g.ToString("D") + "' AS uuid)";
                case DateTime dt: return "CAST('" + dt.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "' AS timestamp)";
                case DateTimeOffset dto: return "CAST('" + dto.ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", CultureInfo.InvariantCulture) + "' AS timestamptz)";
                case TimeSpan ts: return "CAST('" + (ts.Ticks / 10).ToString(CultureInfo.InvariantCulture) + " microseconds' AS interval)";
                case byte[] bytes:
                    var hex = new StringBuilder("CAST('\\x", bytes.Length * 2 + 20);
                    foreach (var x in bytes)
                        hex.Append(x.ToString("x2"));
                    return hex.Append("' AS bytea)").ToString();
                default:
                    if (value.GetType().IsEnum)
                        return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
                    throw new NotSupportedException("Constant of type " + value.GetType());
            }
        }

        /// <summary>PostgreSQL reads a bare constant in ORDER BY or GROUP BY as a column position or rejects it; a cast is an expression.</summary>
        private static string NonConstant(string sql, TypeUsage type)
        {
            var bare = sql.Length > 0 && (char.IsDigit(sql[0]) || sql[0] == '-' || sql[0] == '\'' || sql == "TRUE" || sql == "FALSE");
            return bare ? "CAST(" + sql + " AS " + TypeName(type) + ")" : sql;
        }

        private string NewAlias(string hint) => Quote(hint + (++_aliasCount).ToString(CultureInfo.InvariantCulture));

        #endregion

        #region Statements

        private string Render(Stmt s, bool selectOne = false)
        {
            var sql = new StringBuilder("SELECT ");
            if (s.Distinct)
                sql.Append("DISTINCT ");
            if (selectOne)
                sql.Append("1");
            else
                sql.Append(string.Join(", ", Columns(s.Shape).Select(c => c.Key + " AS " + Quote(c.Value))));
            if (s.From != null)
                sql.Append(" FROM ").Append(s.From);
            if (s.Where.Count > 0)
                sql.Append(" WHERE ").Append(string.Join(" AND ", s.Where));
            if (s.GroupBy != null && s.GroupBy.Count > 0)
                sql.Append(" GROUP BY ").Append(string.Join(", ", s.GroupBy));
            if (s.OrderBy.Count > 0)
                sql.Append(" ORDER BY ").Append(string.Join(", ", s.OrderBy));
            if (s.WithTies)
            {
                if (s.Offset != null)
                    sql.Append(" OFFSET ").Append(s.Offset).Append(" ROWS");
                sql.Append(" FETCH FIRST ").Append(s.Limit).Append(" ROWS WITH TIES");
                return sql.ToString();
            }
            if (s.Limit != null)
                sql.Append(" LIMIT ").Append(s.Limit);
            if (s.Offset != null)
                sql.Append(" OFFSET ").Append(s.Offset);
            return sql.ToString();
        }

        /// <summary>The leaves of a shape in order, each with a column name unique in its SELECT.</summary>
        private static List<KeyValuePair<string, string>> Columns(object shape)
        {
            var result = new List<KeyValuePair<string, string>>();
            var used = new HashSet<string>();
            void Walk(object node, string path)
            {
                if (node is Rec rec)
                {
                    for (var i = 0; i < rec.Names.Count; i++)
                        Walk(rec.Values[i], path == null ? rec.Names[i] : path + "_" + rec.Names[i]);
                    return;
                }
                var name = path ?? "C1";
                if (name.Length > 63 || used.Contains(name))
                {
                    var n = result.Count + 1;
                    while (used.Contains("C" + n))
                        n++;
                    name = "C" + n;
                }
                used.Add(name);
                result.Add(new KeyValuePair<string, string>((string)node, name));
            }
            Walk(shape, null);
            return result;
        }

        /// <summary>The same shape, its leaves now the named columns of a subquery alias.</summary>
        private static object Remap(object shape, string alias, List<KeyValuePair<string, string>> columns, ref int index)
        {
            if (shape is Rec rec)
            {
                var result = new Rec();
                for (var i = 0; i < rec.Names.Count; i++)
                    result.Add(rec.Names[i], Remap(rec.Values[i], alias, columns, ref index));
                return result;
            }
            return alias + "." + Quote(columns[index++].Value);
        }

        private Stmt Wrap(Stmt s) => FromSubquery("(" + Render(s) + ")", s.Shape, "Project");

        private Stmt FromSubquery(string subquery, object shape, string hint)
        {
            var alias = NewAlias(hint);
            var index = 0;
            return new Stmt { From = subquery + " AS " + alias, Shape = Remap(shape, alias, Columns(shape), ref index) };
        }

        /// <summary>A FROM item for a join or apply; the nullable side of an outer join keeps computed columns inside a subquery.</summary>
        private Stmt FromItem(Stmt s, bool nullable)
        {
            if (s.Bare && (!nullable || s.Plain))
                return s.IsJoin ? new Stmt { From = "(" + s.From + ")", Shape = s.Shape, Plain = s.Plain } : s;
            return Wrap(s);
        }

        private static object RowShape(StructuralType type, Func<string, string> column)
        {
            var rec = new Rec();
            foreach (var member in type.Members.OfType<EdmProperty>())
                rec.Add(member.Name, column(member.Name));
            return rec;
        }

        private static StructuralType ElementType(TypeUsage collection) =>
            (StructuralType)((CollectionType)collection.EdmType).TypeUsage.EdmType;

        #endregion

        #region Relational expressions

        private Stmt Rel(DbExpression e, Env env)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                {
                    var set = ((DbScanExpression)e).Target;
                    var alias = NewAlias("Extent");
                    return new Stmt { From = QuoteTable(set) + " AS " + alias, Shape = RowShape(set.ElementType, n => Column(alias, n)) };
                }
                case DbExpressionKind.Filter:
                {
                    var f = (DbFilterExpression)e;
                    var s = Rel(f.Input.Expression, env);
                    if (s.GroupBy != null || s.Distinct || s.Limit != null || s.Offset != null)
                        s = Wrap(s);
                    s.Where.Add((string)Scalar(f.Predicate, env.Add(f.Input.VariableName, s.Shape)));
                    return s;
                }
                case DbExpressionKind.Project:
                {
                    var p = (DbProjectExpression)e;
                    var s = Rel(p.Input.Expression, env);
                    if (s.Distinct)
                        s = Wrap(s);
                    s.Shape = Scalar(p.Projection, env.Add(p.Input.VariableName, s.Shape));
                    s.Plain = false;
                    return s;
                }
                case DbExpressionKind.Sort:
                {
                    var sort = (DbSortExpression)e;
                    var s = Rel(sort.Input.Expression, env);
                    if (s.Distinct || s.Limit != null || s.Offset != null)
                        s = Wrap(s);
                    s.OrderBy = SortKeys(sort.SortOrder, env.Add(sort.Input.VariableName, s.Shape));
                    return s;
                }
                case DbExpressionKind.Skip:
                {
                    var skip = (DbSkipExpression)e;
                    var s = Rel(skip.Input.Expression, env);
                    if (s.Distinct || s.Limit != null || s.Offset != null)
                        s = Wrap(s);
                    s.OrderBy = SortKeys(skip.SortOrder, env.Add(skip.Input.VariableName, s.Shape));
                    s.Offset = (string)Scalar(skip.Count, env);
                    return s;
                }
                case DbExpressionKind.Limit:
                {
                    var limit = (DbLimitExpression)e;
                    var s = Rel(limit.Argument, env);
                    if (s.Limit != null)
                        s = Wrap(s);
                    s.Limit = (string)Scalar(limit.Limit, env);
                    s.WithTies = limit.WithTies && s.OrderBy.Count > 0;
                    return s;
                }
                case DbExpressionKind.Distinct:
                {
                    var s = Rel(((DbDistinctExpression)e).Argument, env);
                    if (s.Limit != null || s.Offset != null || s.OrderBy.Count > 0)
                        s = Wrap(s);
                    s.Distinct = true;
                    return s;
                }
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e, env);
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                {
                    var j = (DbJoinExpression)e;
                    var left = FromItem(Rel(j.Left.Expression, env), j.ExpressionKind == DbExpressionKind.FullOuterJoin);
                    var right = FromItem(Rel(j.Right.Expression, env), j.ExpressionKind != DbExpressionKind.InnerJoin);
                    var shape = new Rec();
                    shape.Add(j.Left.VariableName, left.Shape);
                    shape.Add(j.Right.VariableName, right.Shape);
                    var condition = (string)Scalar(j.JoinCondition, env.Add(j.Left.VariableName, left.Shape).Add(j.Right.VariableName, right.Shape));
                    var kind = j.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : j.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                    return new Stmt { From = left.From + kind + right.From + " ON " + condition, Shape = shape, IsJoin = true, Plain = left.Plain && right.Plain };
                }
                case DbExpressionKind.CrossJoin:
                {
                    var c = (DbCrossJoinExpression)e;
                    var shape = new Rec();
                    var from = new List<string>();
                    var plain = true;
                    foreach (var input in c.Inputs)
                    {
                        var item = FromItem(Rel(input.Expression, env), false);
                        from.Add(item.From);
                        shape.Add(input.VariableName, item.Shape);
                        plain &= item.Plain;
                    }
                    return new Stmt { From = string.Join(" CROSS JOIN ", from), Shape = shape, IsJoin = true, Plain = plain };
                }
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                {
                    var a = (DbApplyExpression)e;
                    var left = FromItem(Rel(a.Input.Expression, env), false);
                    var inner = Rel(a.Apply.Expression, env.Add(a.Input.VariableName, left.Shape));
                    var right = FromSubquery("LATERAL (" + Render(inner) + ")", inner.Shape, "Apply");
                    var shape = new Rec();
                    shape.Add(a.Input.VariableName, left.Shape);
                    shape.Add(a.Apply.VariableName, right.Shape);
                    var from = e.ExpressionKind == DbExpressionKind.CrossApply
                        ? left.From + " CROSS JOIN " + right.From
                        : left.From + " LEFT OUTER JOIN " + right.From + " ON TRUE";
                    return new Stmt { From = from, Shape = shape, IsJoin = true, Plain = left.Plain };
                }
                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Intersect:
                case DbExpressionKind.Except:
                {
                    var b = (DbBinaryExpression)e;
                    var left = Rel(b.Left, env);
                    var right = Rel(b.Right, env);
                    var op = e.ExpressionKind == DbExpressionKind.UnionAll ? " UNION ALL " : e.ExpressionKind == DbExpressionKind.Intersect ? " INTERSECT " : " EXCEPT ";
                    return FromSubquery("((" + Render(left) + ")" + op + "(" + Render(right) + "))", left.Shape, "UnionAll");
                }
                case DbExpressionKind.Function:
                {
                    var f = (DbFunctionExpression)e;
                    var alias = NewAlias("Function");
                    var args = string.Join(", ", f.Arguments.Select(x => (string)Scalar(x, env)));
                    var element = ((CollectionType)f.ResultType.EdmType).TypeUsage.EdmType;
                    var shape = element is StructuralType row ? RowShape(row, n => Column(alias, n)) : alias + "." + Quote("C1");
                    var from = FunctionName(f.Function) + "(" + args + ") AS " + alias + (element is StructuralType ? "" : "(" + Quote("C1") + ")");
                    return new Stmt { From = from, Shape = shape };
                }
                case DbExpressionKind.NewInstance:
                {
                    var n = (DbNewInstanceExpression)e;
                    if (n.Arguments.Count == 0)
                    {
                        var element = ((CollectionType)n.ResultType.EdmType).TypeUsage;
                        var nulls = element.EdmType is StructuralType row
                            ? RowShape(row, m => "CAST(NULL AS " + TypeName(((EdmProperty)row.Members[m]).TypeUsage) + ")")
                            : "CAST(NULL AS " + TypeName(element) + ")";
                        var empty = FromSubquery("(" + Render(new Stmt { Shape = nulls }) + ")", nulls, "SingleRowTable");
                        empty.Where.Add("FALSE");
                        return empty;
                    }
                    var rows = n.Arguments.Select(x => new Stmt { Shape = Scalar(x, env) }).Select(s => "(" + Render(s) + ")");
                    var first = new Stmt { Shape = Scalar(n.Arguments[0], env) };
                    return FromSubquery("(" + string.Join(" UNION ALL ", rows) + ")", first.Shape, "SingleRowTable");
                }
                default:
                    throw new NotSupportedException("PostgreSQL provider cannot translate " + e.ExpressionKind + " as a set.");
            }
        }

        private Stmt GroupBy(DbGroupByExpression g, Env env)
        {
            var s = Rel(g.Input.Expression, env);
            if (s.GroupBy != null || s.Distinct || s.Limit != null || s.Offset != null)
                s = Wrap(s);
            s.OrderBy.Clear();
            var inner = env.Add(g.Input.VariableName, s.Shape).Add(g.Input.GroupVariableName, s.Shape);
            var row = ElementType(g.ResultType);
            var names = row.Members.Select(m => m.Name).ToList();
            var shape = new Rec();
            s.GroupBy = new List<string>();
            var i = 0;
            foreach (var key in g.Keys)
            {
                var sql = NonConstant((string)Scalar(key, inner), key.ResultType);
                s.GroupBy.Add(sql);
                shape.Add(names[i++], sql);
            }
            foreach (var aggregate in g.Aggregates)
                shape.Add(names[i++], Aggregate(aggregate, inner));
            s.Shape = shape;
            s.Plain = false;
            return s;
        }

        private string Aggregate(DbAggregate aggregate, Env env)
        {
            if (!(aggregate is DbFunctionAggregate fa))
                throw new NotSupportedException("Group aggregates are not supported by the PostgreSQL provider.");
            var args = string.Join(", ", fa.Arguments.Select(a => (string)Scalar(a, env)));
            var distinct = fa.Distinct ? "DISTINCT " : "";
            var function = fa.Function;
            if (function.NamespaceName != "Edm")
                return FunctionName(function) + "(" + distinct + args + ")";
            switch (function.Name)
            {
                case "Count": return "CAST(COUNT(" + distinct + args + ") AS int4)";
                case "BigCount": return "COUNT(" + distinct + args + ")";
                case "Sum": return "CAST(SUM(" + distinct + args + ") AS " + TypeName(fa.ResultType) + ")";
                case "Avg": return "CAST(AVG(" + distinct + args + ") AS " + TypeName(fa.ResultType) + ")";
                case "Min": return "MIN(" + distinct + args + ")";
                case "Max": return "MAX(" + distinct + args + ")";
                case "StDev": return "stddev_samp(" + distinct + args + ")";
                case "StDevP": return "stddev_pop(" + distinct + args + ")";
                case "Var": return "var_samp(" + distinct + args + ")";
                case "VarP": return "var_pop(" + distinct + args + ")";
                default: throw new NotSupportedException("Aggregate " + function.Name);
            }
        }

        private List<string> SortKeys(IEnumerable<DbSortClause> keys, Env env)
        {
            return keys.Select(k =>
            {
                var sql = NonConstant((string)Scalar(k.Expression, env), k.Expression.ResultType);
                if (!string.IsNullOrEmpty(k.Collation))
                    sql += " COLLATE " + k.Collation;
                return sql + (k.Ascending ? " ASC" : " DESC");
            }).ToList();
        }

        #endregion

        #region Scalar expressions

        protected object Scalar(DbExpression e, Env env)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                {
                    var c = (DbConstantExpression)e;
                    return ConstantAsParameter != null ? ConstantAsParameter(c) : Literal(c.Value, c.ResultType);
                }
                case DbExpressionKind.Null:
                    return "CAST(NULL AS " + TypeName(e.ResultType) + ")";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.VariableReference:
                    return env[((DbVariableReferenceExpression)e).VariableName];
                case DbExpressionKind.Property:
                {
                    var p = (DbPropertyExpression)e;
                    if (Scalar(p.Instance, env) is Rec rec)
                        return rec[p.Property.Name];
                    throw new NotSupportedException("Property " + p.Property.Name + " of a scalar");
                }
                case DbExpressionKind.NewInstance:
                {
                    var n = (DbNewInstanceExpression)e;
                    if (!(n.ResultType.EdmType is StructuralType type))
                        throw new NotSupportedException("Collection constructor in a scalar position");
                    var rec = new Rec();
                    var members = type.Members.ToList();
                    for (var i = 0; i < n.Arguments.Count; i++)
                        rec.Add(members[i].Name, Scalar(n.Arguments[i], env));
                    return rec;
                }
                case DbExpressionKind.Equals: return Binary(e, " = ", env);
                case DbExpressionKind.NotEquals: return Binary(e, " <> ", env);
                case DbExpressionKind.LessThan: return Binary(e, " < ", env);
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ", env);
                case DbExpressionKind.GreaterThan: return Binary(e, " > ", env);
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ", env);
                case DbExpressionKind.Plus: return Arithmetic(e, " + ", env);
                case DbExpressionKind.Minus: return Arithmetic(e, " - ", env);
                case DbExpressionKind.Multiply: return Arithmetic(e, " * ", env);
                case DbExpressionKind.Divide: return Arithmetic(e, " / ", env);
                case DbExpressionKind.Modulo: return Arithmetic(e, " % ", env);
                case DbExpressionKind.UnaryMinus:
                    return "(-" + (string)Scalar(((DbArithmeticExpression)e).Arguments[0], env) + ")";
                case DbExpressionKind.And: return Binary(e, " AND ", env);
                case DbExpressionKind.Or: return Binary(e, " OR ", env);
                case DbExpressionKind.Not:
                    return "(NOT " + (string)Scalar(((DbNotExpression)e).Argument, env) + ")";
                case DbExpressionKind.IsNull:
                {
                    var value = Scalar(((DbIsNullExpression)e).Argument, env);
                    if (value is Rec rec)
                        return "(" + string.Join(" AND ", Columns(rec).Select(c => c.Key + " IS NULL")) + ")";
                    return "(" + (string)value + " IS NULL)";
                }
                case DbExpressionKind.Like:
                {
                    var like = (DbLikeExpression)e;
                    var sql = "(" + (string)Scalar(like.Argument, env) + " LIKE " + (string)Scalar(like.Pattern, env);
                    if (like.Escape.ExpressionKind != DbExpressionKind.Null)
                        sql += " ESCAPE " + (string)Scalar(like.Escape, env);
                    return sql + ")";
                }
                case DbExpressionKind.Case:
                {
                    var c = (DbCaseExpression)e;
                    var sql = new StringBuilder("CASE");
                    for (var i = 0; i < c.When.Count; i++)
                        sql.Append(" WHEN ").Append((string)Scalar(c.When[i], env)).Append(" THEN ").Append((string)Scalar(c.Then[i], env));
                    return sql.Append(" ELSE ").Append((string)Scalar(c.Else, env)).Append(" END").ToString();
                }
                case DbExpressionKind.Cast:
                    return "CAST(" + (string)Scalar(((DbCastExpression)e).Argument, env) + " AS " + TypeName(e.ResultType) + ")";
                case DbExpressionKind.In:
                {
                    var i = (DbInExpression)e;
                    if (i.List.Count == 0)
                        return "FALSE";
                    return "(" + (string)Scalar(i.Item, env) + " IN (" + string.Join(", ", i.List.Select(x => (string)Scalar(x, env))) + "))";
                }
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e, env);
                case DbExpressionKind.Element:
                {
                    var s = Rel(((DbElementExpression)e).Argument, env);
                    if (s.Shape is Rec rec && Columns(rec).Count != 1)
                        throw new NotSupportedException("Element of a row with several columns");
                    return "(" + Render(s) + ")";
                }
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Render(Rel(((DbIsEmptyExpression)e).Argument, env), true) + "))";
                default:
                    throw new NotSupportedException("PostgreSQL provider cannot translate " + e.ExpressionKind);
            }
        }

        private string Binary(DbExpression e, string op, Env env)
        {
            var b = (DbBinaryExpression)e;
            return "(" + (string)Scalar(b.Left, env) + op + (string)Scalar(b.Right, env) + ")";
        }

        private string Arithmetic(DbExpression e, string op, Env env)
        {
            var a = (DbArithmeticExpression)e;
            return "(" + (string)Scalar(a.Arguments[0], env) + op + (string)Scalar(a.Arguments[1], env) + ")";
        }

        private string Function(DbFunctionExpression f, Env env)
        {
            var args = f.Arguments.Select(a => (string)Scalar(a, env)).ToList();
            var function = f.Function;
            if (function.NamespaceName == "Edm")
                return Canonical(function.Name, args, f);
            if (function.NamespaceName == NpgsqlProviderManifest.StoreNamespace && function.BuiltInAttribute)
            {
                switch (function.Name)
                {
                    case "match": return "(" + args[0] + " @@ " + args[1] + ")";
                    case "as_tsquery": return "CAST(" + args[0] + " AS tsquery)";
                    case "as_tsvector": return "CAST(" + args[0] + " AS tsvector)";
                    case "cast":
                    {
                        var type = (f.Arguments[1] as DbConstantExpression)?.Value as string;
                        if (type == null || !type.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == ' ' || ch == '(' || ch == ')' || ch == ','))
                            throw new NotSupportedException("Cast needs a constant type name");
                        return "CAST(" + args[0] + " AS " + type + ")";
                    }
                    case "to_tsvector":
                    case "to_tsquery":
                    case "plainto_tsquery":
                        return args.Count == 2
                            ? function.Name + "(CAST(" + args[0] + " AS regconfig), " + args[1] + ")"
                            : function.Name + "(" + args[0] + ")";
                    default:
                        return function.Name + "(" + string.Join(", ", args) + ")";
                }
            }
            return (function.BuiltInAttribute ? function.Name : FunctionName(function)) + "(" + string.Join(", ", args) + ")";
        }

        private static string DatePart(string part, string arg) => "CAST(date_part('" + part + "', " + arg + ") AS int4)";

        private static string Add(string date, string amount, string unit) => "(" + date + " + " + amount + " * INTERVAL '1 " + unit + "')";

        /// <summary>Whole units between two timestamps counted as boundaries crossed, like DATEDIFF.</summary>
        private static string Diff(string unit, string seconds, string from, string to) =>
            "CAST((date_part('epoch', date_trunc('" + unit + "', " + to + ")) - date_part('epoch', date_trunc('" + unit + "', " + from + "))) / " + seconds + " AS int4)";

        private string Canonical(string name, List<string> a, DbFunctionExpression f)
        {
            switch (name)
            {
                // strings
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "StartsWith": return "(left(" + a[0] + ", char_length(" + a[1] + ")) = " + a[1] + ")";
                case "EndsWith": return "(right(" + a[0] + ", char_length(" + a[1] + ")) = " + a[1] + ")";
                case "IndexOf": return "strpos(" + a[1] + ", " + a[0] + ")";
                case "Left": return "left(" + a[0] + ", " + a[1] + ")";
                case "Right": return "right(" + a[0] + ", " + a[1] + ")";
                case "Length": return "char_length(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "Replace": return "replace(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                case "Substring": return "substr(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "ToLower": return "lower(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                // dates
                case "Year": return DatePart("year", a[0]);
                case "Month": return DatePart("month", a[0]);
                case "Day": return DatePart("day", a[0]);
                case "Hour": return DatePart("hour", a[0]);
                case "Minute": return DatePart("minute", a[0]);
                case "Second": return "CAST(floor(date_part('second', " + a[0] + ")) AS int4)";
                case "Millisecond": return "(CAST(floor(date_part('milliseconds', " + a[0] + ")) AS int4) % 1000)";
                case "DayOfYear": return DatePart("doy", a[0]);
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "(now() AT TIME ZONE 'UTC')";
                case "CurrentDateTimeOffset": return "now()";
                case "TruncateTime": return "date_trunc('day', " + a[0] + ")";
                case "CreateDateTime": return "make_timestamp(" + string.Join(", ", a) + ")";
                case "AddYears": return Add(a[0], a[1], "year");
                case "AddMonths": return Add(a[0], a[1], "month");
                case "AddDays": return Add(a[0], a[1], "day");
                case "AddHours": return Add(a[0], a[1], "hour");
                case "AddMinutes": return Add(a[0], a[1], "minute");
                case "AddSeconds": return Add(a[0], a[1], "second");
                case "AddMilliseconds": return Add(a[0], a[1], "millisecond");
                case "AddMicroseconds": return Add(a[0], a[1], "microsecond");
                case "DiffYears": return "CAST(date_part('year', " + a[1] + ") - date_part('year', " + a[0] + ") AS int4)";
                case "DiffMonths":
                    return "CAST((date_part('year', " + a[1] + ") - date_part('year', " + a[0] + ")) * 12 + date_part('month', " + a[1] + ") - date_part('month', " + a[0] + ") AS int4)";
                case "DiffDays": return "(CAST(" + a[1] + " AS date) - CAST(" + a[0] + " AS date))";
                case "DiffHours": return Diff("hour", "3600", a[0], a[1]);
                case "DiffMinutes": return Diff("minute", "60", a[0], a[1]);
                case "DiffSeconds": return Diff("second", "1", a[0], a[1]);
                case "DiffMilliseconds": return Diff("milliseconds", "0.001", a[0], a[1]);
                // numbers
                case "Abs": return "abs(" + a[0] + ")";
                case "Ceiling": return "ceil(" + a[0] + ")";
                case "Floor": return "floor(" + a[0] + ")";
                case "Power": return "power(" + a[0] + ", " + a[1] + ")";
                case "Round":
                    return a.Count == 1
                        ? "round(" + a[0] + ")"
                        : "CAST(round(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + TypeName(f.ResultType) + ")";
                case "Truncate":
                    return a.Count == 1
                        ? "trunc(" + a[0] + ")"
                        : "CAST(trunc(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + TypeName(f.ResultType) + ")";
                case "BitwiseAnd": return "(" + a[0] + " & " + a[1] + ")";
                case "BitwiseOr": return "(" + a[0] + " | " + a[1] + ")";
                case "BitwiseXor": return "(" + a[0] + " # " + a[1] + ")";
                case "BitwiseNot": return "(~" + a[0] + ")";
                case "NewGuid": return "gen_random_uuid()";
                default: throw new NotSupportedException("Canonical function " + name + " is not supported by the PostgreSQL provider.");
            }
        }

        #endregion
    }
}
