using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using Npgsql;

namespace Tallarel.Core.DataContext.Configuration
{
    /// <summary>
    /// The migration SQL generator the modules' migration configurations register for "Npgsql".
    /// A NOT NULL timestamp column added to a table with rows gets 0001-01-01 00:00:00 (what
    /// DateTime.MinValue is read back as) rather than -infinity, as NpgSqlDefaultDateTimeFix set.
    /// </summary>
    public class SqlGenerator : NpgsqlMigrationSqlGenerator
    {
        protected override void Generate(AddColumnOperation operation)
        {
            var column = operation.Column;
            if (column.Type == PrimitiveTypeKind.DateTime && !(column.IsNullable ?? true) && column.DefaultValue == null && string.IsNullOrWhiteSpace(column.DefaultValueSql))
                column.DefaultValueSql = "'0001-01-01 00:00:00'::timestamp without time zone";
            base.Generate(operation);
        }
    }
}
