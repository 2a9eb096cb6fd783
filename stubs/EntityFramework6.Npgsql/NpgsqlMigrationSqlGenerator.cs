// Stand-in for EntityFramework6.Npgsql (not served): PostgreSQL DDL for the Entity Framework 6 migration
// operations. Identity int columns become serial, Guid identities default to uuid_generate_v4(), index
// names are "{Table}_{Index}" (PostgreSQL index names share the schema) and every name is cut to the
// 63 bytes PostgreSQL keeps.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Npgsql
{
    public class NpgsqlMigrationSqlGenerator : MigrationSqlGenerator
    {
        private List<MigrationStatement> _statements;
        private HashSet<string> _schemas;

        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            _statements = new List<MigrationStatement>();
            _schemas = new HashSet<string>();
            var operations = migrationOperations.ToList();
            // The library passes foreign key names on unchanged; this stub may cut and number some
            // of them, and does so before any statement is written.
            DistinguishCutNames(operations.OfType<AddForeignKeyOperation>());
            foreach (var operation in operations)
                Generate(operation);
            return _statements;
        }

        /// <summary>
        /// Two foreign keys of one table whose names differ only past the 61st byte could meet in
        /// one name once cut or numbered; the later ones are cut shorter and numbered ("..._2"), as the given
        /// migrations name such keys by hand.
        /// </summary>
        private static void DistinguishCutNames(IEnumerable<AddForeignKeyOperation> foreignKeys)
        {
            foreach (var group in foreignKeys.GroupBy(fk => fk.DependentTable + "|" + Cut(fk.Name.Length > 61 ? fk.Name.Substring(0, 61) : fk.Name)))
            {
                var number = 1;
                foreach (var fk in group.Skip(1))
                    fk.Name = Cut(fk.Name.Substring(0, 61)) + "_" + (++number).ToString(CultureInfo.InvariantCulture);
            }
        }

        protected virtual void Generate(MigrationOperation operation)
        {
            // xmin is PostgreSQL's own row version column, present in every table.
            if ((operation as AddColumnOperation)?.Column.Name == "xmin" || (operation as DropColumnOperation)?.Name == "xmin"
                || (operation as AlterColumnOperation)?.Column.Name == "xmin")
                return;
            switch (operation)
            {
                case CreateTableOperation o: Generate(o); break;
                case AddColumnOperation o: Generate(o); break;
                case AlterColumnOperation o: Generate(o); break;
                case DropColumnOperation o: Statement("ALTER TABLE " + Table(o.Table) + " DROP COLUMN " + Quote(o.Name)); break;
                case RenameColumnOperation o: Statement("ALTER TABLE " + Table(o.Table) + " RENAME COLUMN " + Quote(o.Name) + " TO " + Quote(o.NewName)); break;
                case CreateIndexOperation o: Generate(o); break;
                case DropIndexOperation o: Statement("DROP INDEX IF EXISTS " + SchemaPrefix(o.Table) + Quote(IndexName(o.Table, o.Name))); break;
                case RenameIndexOperation o:
                    Statement("ALTER INDEX " + SchemaPrefix(o.Table) + Quote(IndexName(o.Table, o.Name)) + " RENAME TO " + Quote(IndexName(o.Table, o.NewName)));
                    break;
                case AddForeignKeyOperation o: Generate(o); break;
                // The library drops a foreign key by its name alone; this stub finds a long-named
                // key by its columns instead.
                case DropForeignKeyOperation o when Encoding.UTF8.GetByteCount(o.Name) > 63 && o.DependentColumns.Any():
                    // A cut name may have been numbered apart from another; the key is found by its columns.
                    var table = Table(o.DependentTable).Replace("'", "''");
                    Statement("DO $$DECLARE c name; BEGIN FOR c IN SELECT conname FROM pg_constraint, (SELECT ARRAY(SELECT attnum FROM pg_attribute WHERE attrelid = to_regclass('"
                              + table + "') AND attname IN (" + string.Join(", ", o.DependentColumns.Select(c => "'" + c.Replace("'", "''") + "'")) + "))::int2[] AS k) keys"
                              + " WHERE contype = 'f' AND conrelid = to_regclass('" + table + "') AND conkey @> k AND conkey <@ k"
                              + " LOOP EXECUTE 'ALTER TABLE " + table.Replace("'", "''") + " DROP CONSTRAINT ' || quote_ident(c); END LOOP; END$$");
                    break;
                case DropForeignKeyOperation o: Statement("ALTER TABLE " + Table(o.DependentTable) + " DROP CONSTRAINT IF EXISTS " + Quote(Cut(o.Name))); break;
                case AddPrimaryKeyOperation o:
                    Statement("ALTER TABLE " + Table(o.Table) + " ADD CONSTRAINT " + Quote(Cut(o.Name)) + " PRIMARY KEY (" + Columns(o.Columns) + ")");
                    break;
                case DropPrimaryKeyOperation o: Statement("ALTER TABLE " + Table(o.Table) + " DROP CONSTRAINT " + Quote(Cut(o.Name))); break;
                case RenameTableOperation o: Generate(o); break;
                case MoveTableOperation o:
                    EnsureSchema(o.NewSchema);
                    Statement("ALTER TABLE " + Table(o.Name) + " SET SCHEMA " + Quote(o.NewSchema));
                    break;
                case DropTableOperation o: Statement("DROP TABLE " + Table(o.Name)); break;
                case SqlOperation o: Statement(o.Sql, o.SuppressTransaction); break;
                case HistoryOperation o:
                    foreach (var tree in o.CommandTrees)
                        Statement(new DmlSqlGenerator(null).Generate(tree));
                    break;
                case AlterTableOperation _:
                case UpdateDatabaseOperation _:
                    break;
                default:
                    throw new NotSupportedException("PostgreSQL migrations cannot run " + operation.GetType().Name);
            }
        }

        protected virtual void Generate(CreateTableOperation operation)
        {
            EnsureSchema(Parse(operation.Name).Schema);
            var sql = new StringBuilder("CREATE TABLE ").Append(Table(operation.Name)).Append(" (");
            sql.Append(string.Join(", ", operation.Columns.Where(c => c.Name != "xmin").Select(ColumnDefinition)));
            if (operation.PrimaryKey != null)
                sql.Append(", CONSTRAINT ").Append(Quote(Cut(operation.PrimaryKey.Name))).Append(" PRIMARY KEY (").Append(Columns(operation.PrimaryKey.Columns)).Append(")");
            Statement(sql.Append(")").ToString());
        }

        protected virtual void Generate(AddColumnOperation operation)
        {
            var column = operation.Column;
            // A new NOT NULL column needs a value for the rows already there.
            if (!(column.IsNullable ?? true) && column.DefaultValue == null && string.IsNullOrWhiteSpace(column.DefaultValueSql) && !column.IsIdentity && !column.IsTimestamp)
                column.DefaultValue = column.ClrDefaultValue;
            Statement("ALTER TABLE " + Table(operation.Table) + " ADD " + ColumnDefinition(column));
        }

        protected virtual void Generate(AlterColumnOperation operation)
        {
            var column = operation.Column;
            var table = Table(operation.Table);
            var name = Quote(column.Name);
            var type = ColumnType(column);
            Statement("ALTER TABLE " + table + " ALTER COLUMN " + name + " TYPE " + type + " USING CAST(" + name + " AS " + type + ")");
            Statement("ALTER TABLE " + table + " ALTER COLUMN " + name + ((column.IsNullable ?? true) ? " DROP NOT NULL" : " SET NOT NULL"));
            var defaultValue = DefaultValue(column);
            if (defaultValue != null)
                Statement("ALTER TABLE " + table + " ALTER COLUMN " + name + " SET DEFAULT " + defaultValue);
            else if (!column.IsIdentity)
                Statement("ALTER TABLE " + table + " ALTER COLUMN " + name + " DROP DEFAULT");
        }

        protected virtual void Generate(CreateIndexOperation operation)
        {
            Statement("CREATE " + (operation.IsUnique ? "UNIQUE " : "") + "INDEX " + Quote(IndexName(operation.Table, operation.Name))
                      + " ON " + Table(operation.Table) + " (" + Columns(operation.Columns) + ")");
        }

        protected virtual void Generate(AddForeignKeyOperation operation)
        {
            Statement("ALTER TABLE " + Table(operation.DependentTable) + " ADD CONSTRAINT " + Quote(Cut(operation.Name))
                      + " FOREIGN KEY (" + Columns(operation.DependentColumns) + ") REFERENCES " + Table(operation.PrincipalTable)
                      + " (" + Columns(operation.PrincipalColumns) + ")" + (operation.CascadeDelete ? " ON DELETE CASCADE" : ""));
        }

        protected virtual void Generate(RenameTableOperation operation)
        {
            var name = Parse(operation.Name);
            Statement("ALTER TABLE " + Table(operation.Name) + " RENAME TO " + Quote(operation.NewName));
            // The primary key follows the table's name, as the model differ expects it later.
            var oldKey = Cut("PK_" + operation.Name);
            var newKey = Cut("PK_" + (name.Schema == null ? "" : name.Schema + ".") + operation.NewName);
            Statement("ALTER INDEX IF EXISTS " + SchemaPrefix(operation.Name) + Quote(oldKey) + " RENAME TO " + Quote(newKey));
        }

        protected void Statement(string sql, bool suppressTransaction = false)
        {
            _statements.Add(new MigrationStatement { Sql = sql, SuppressTransaction = suppressTransaction });
        }

        private void EnsureSchema(string schema)
        {
            if (!string.IsNullOrEmpty(schema) && _schemas.Add(schema))
                Statement("CREATE SCHEMA IF NOT EXISTS " + Quote(schema));
        }

        protected virtual string ColumnDefinition(ColumnModel column)
        {
            var sql = new StringBuilder(Quote(column.Name)).Append(' ');
            var integer = column.Type == PrimitiveTypeKind.Int32 || column.Type == PrimitiveTypeKind.Int64 || column.Type == PrimitiveTypeKind.Int16;
            if (column.IsIdentity && integer && string.IsNullOrEmpty(column.StoreType))
                sql.Append(column.Type == PrimitiveTypeKind.Int64 ? "bigserial" : column.Type == PrimitiveTypeKind.Int16 ? "smallserial" : "serial");
            else
                sql.Append(ColumnType(column));
            if (!(column.IsNullable ?? true))
                sql.Append(" NOT NULL");
            var defaultValue = DefaultValue(column);
            if (defaultValue != null)
                sql.Append(" DEFAULT ").Append(defaultValue);
            return sql.ToString();
        }

        private static string DefaultValue(ColumnModel column)
        {
            if (!string.IsNullOrWhiteSpace(column.DefaultValueSql))
                return column.DefaultValueSql;
            if (column.DefaultValue != null)
                return SqlGenerator.Literal(column.DefaultValue, null);
            if (column.IsIdentity && column.Type == PrimitiveTypeKind.Guid)
                return "uuid_generate_v4()";
            return null;
        }

        protected virtual string ColumnType(ColumnModel column)
        {
            if (!string.IsNullOrEmpty(column.StoreType))
            {
                var store = column.StoreType;
                if ((store == "varchar" || store == "bpchar") && column.MaxLength.HasValue)
                    return store + "(" + column.MaxLength.Value.ToString(CultureInfo.InvariantCulture) + ")";
                return store;
            }
            switch (column.Type)
            {
                case PrimitiveTypeKind.String:
                    if (column.MaxLength.HasValue)
                        return ((column.IsFixedLength ?? false) ? "bpchar(" : "varchar(") + column.MaxLength.Value.ToString(CultureInfo.InvariantCulture) + ")";
                    return "text";
                case PrimitiveTypeKind.Decimal:
                    return "numeric(" + (column.Precision ?? 18).ToString(CultureInfo.InvariantCulture) + "," + (column.Scale ?? 2).ToString(CultureInfo.InvariantCulture) + ")";
                default:
                    return NpgsqlProviderManifest.StoreTypeName(column.Type);
            }
        }

        #region Names

        private struct Name
        {
            public string Schema, Table;
        }

        private static Name Parse(string name)
        {
            var dot = name.IndexOf('.');
            return dot < 0 ? new Name { Table = name } : new Name { Schema = name.Substring(0, dot), Table = name.Substring(dot + 1) };
        }

        protected static string Quote(string name) => SqlGenerator.Quote(name);

        /// <summary>A name as PostgreSQL keeps it: at most 63 bytes.</summary>
        protected static string Cut(string name)
        {
            if (Encoding.UTF8.GetByteCount(name) <= 63)
                return name;
            var length = name.Length;
            while (Encoding.UTF8.GetByteCount(name.Substring(0, length)) > 63)
                length--;
            return name.Substring(0, length);
        }

        protected static string Table(string name)
        {
            var n = Parse(name);
            return n.Schema == null ? Quote(n.Table) : Quote(n.Schema) + "." + Quote(n.Table);
        }

        private static string SchemaPrefix(string table)
        {
            var schema = Parse(table).Schema;
            return schema == null ? "" : Quote(schema) + ".";
        }

        /// <summary>Index names are unique per schema in PostgreSQL, so the table's name goes before the index's.</summary>
        protected static string IndexName(string table, string index) => Cut(Parse(table).Table + "_" + index);

        private static string Columns(IEnumerable<string> columns) => string.Join(", ", columns.Select(Quote));

        #endregion
    }
}
