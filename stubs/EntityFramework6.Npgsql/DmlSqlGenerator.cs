// Stand-in for EntityFramework6.Npgsql (not served): INSERT, UPDATE and DELETE for Entity Framework 6
// modification command trees, store-generated values read back with RETURNING.
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Npgsql
{
    internal sealed class DmlSqlGenerator : SqlGenerator
    {
        /// <param name="parameters">Where constants go as parameters; null writes them as literals (migration scripts).</param>
        public DmlSqlGenerator(List<NpgsqlParameter> parameters)
        {
            if (parameters != null)
                ConstantAsParameter = c =>
                {
                    var name = "p" + parameters.Count.ToString(CultureInfo.InvariantCulture);
                    parameters.Add(NpgsqlServices.CreateParameter(name, c.ResultType, c.Value));
                    return "@" + name;
                };
        }

        public string Generate(DbModificationCommandTree tree)
        {
            var set = ((DbScanExpression)tree.Target.Expression).Target;
            var table = QuoteTable(set);
            var target = new Rec();
            foreach (var property in set.ElementType.Members.OfType<EdmProperty>())
                target.Add(property.Name, Column(null, property.Name));
            var env = Env.Empty.Add(tree.Target.VariableName, target);
            var sql = new StringBuilder();
            switch (tree)
            {
                case DbInsertCommandTree insert:
                {
                    var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                    sql.Append("INSERT INTO ").Append(table);
                    if (clauses.Count == 0)
                        sql.Append(" DEFAULT VALUES");
                    else
                        sql.Append(" (").Append(string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))))
                            .Append(") VALUES (").Append(string.Join(", ", clauses.Select(c => (string)Scalar(c.Value, env)))).Append(")");
                    Returning(sql, insert.Returning, env);
                    break;
                }
                case DbUpdateCommandTree update:
                {
                    var clauses = update.SetClauses.Cast<DbSetClause>().ToList();
                    sql.Append("UPDATE ").Append(table).Append(" SET ");
                    if (clauses.Count == 0)
                    {
                        // Only the concurrency check: the row is touched so that its version moves on.
                        var key = Quote(set.ElementType.KeyMembers[0].Name);
                        sql.Append(key).Append(" = ").Append(key);
                    }
                    else
                        sql.Append(string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name) + " = " + (string)Scalar(c.Value, env))));
                    sql.Append(" WHERE ").Append((string)Scalar(update.Predicate, env));
                    Returning(sql, update.Returning, env);
                    break;
                }
                case DbDeleteCommandTree delete:
                    sql.Append("DELETE FROM ").Append(table).Append(" WHERE ").Append((string)Scalar(delete.Predicate, env));
                    break;
            }
            return sql.ToString();
        }

        private void Returning(StringBuilder sql, DbExpression returning, Env env)
        {
            if (returning == null)
                return;
            var columns = ((DbNewInstanceExpression)returning).Arguments.Cast<DbPropertyExpression>()
                .Select(p => (string)Scalar(p, env) + " AS " + Quote(p.Property.Name));
            sql.Append(" RETURNING ").Append(string.Join(", ", columns));
        }
    }
}
