// Stand-in for DevExpress DataAccess and XPO (not served): SQL and object data sources, their
// connections and schema, the SQL scanner the query validator reads, custom criteria functions, and
// the SQL log transport. SQL runs on PostgreSQL through Npgsql.
using System.Collections;
using System.Data.Common;
using System.Reflection;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Xpo.DB;
using Npgsql;

namespace DevExpress.DataAccess.ConnectionParameters
{
    public abstract class DataConnectionParametersBase
    {
    }

    public class CustomStringConnectionParameters(string connectionString) : DataConnectionParametersBase
    {
        public string ConnectionString { get; } = connectionString;
    }
}

namespace DevExpress.DataAccess.Sql
{
    /// <summary>
    /// A named connection; its custom string may start with "XpoProvider=...;", which names the
    /// provider and is not passed to PostgreSQL.
    /// </summary>
    public class SqlDataConnection(string name, DataConnectionParametersBase connectionParameters)
    {
        public string Name { get; } = name;
        public DataConnectionParametersBase ConnectionParameters { get; } = connectionParameters;

        internal NpgsqlConnection CreateConnection()
        {
            // Parameters that are not a custom connection string give an empty connection string
            // in this stub; DevExpress also builds connections from its typed provider parameter
            // classes.
            var text = (ConnectionParameters as CustomStringConnectionParameters)?.ConnectionString ?? "";
            var parts = text.Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Where(x => !x.TrimStart().StartsWith("XpoProvider=", StringComparison.OrdinalIgnoreCase));
            return new NpgsqlConnection(string.Join(';', parts));
        }
    }

    /// <summary>
    /// A value computed when the query runs: "?Name" reads the report parameter Name, "?Name.Start"
    /// and "?Name.End" the bounds of a range parameter.
    /// </summary>
    public class Expression(string expressionString)
    {
        public string ExpressionString { get; } = expressionString;
    }

    public class QueryParameter
    {
        public string Name { get; set; } = "";
        public Type Type { get; set; } = typeof(string);
        public object? Value { get; set; }

        internal static QueryParameter Read(System.Xml.Linq.XElement element)
        {
            var type = DevExpress.XtraReports.UI.TypeNames.Resolve((string?)element.Attribute("Type"));
            var expression = (string?)element.Attribute("Expression");
            return new QueryParameter
            {
                Name = (string?)element.Attribute("Name") ?? "",
                Type = type,
                Value = expression is not null ? new Expression(expression) : DevExpress.XtraReports.UI.TypeNames.Parse((string?)element.Attribute("Value"), type)
            };
        }

        internal System.Xml.Linq.XElement Write() => new("Parameter",
            new System.Xml.Linq.XAttribute("Name", Name),
            new System.Xml.Linq.XAttribute("Type", Type.FullName!),
            Value is Expression expression
                ? new System.Xml.Linq.XAttribute("Expression", expression.ExpressionString)
                : new System.Xml.Linq.XAttribute("Value", DevExpress.XtraReports.UI.TypeNames.Format(Value) ?? ""));
    }

    public abstract class SqlQuery
    {
        public string Name { get; set; } = "";
        public List<QueryParameter> Parameters { get; } = [];
        public abstract string Sql { get; }
    }

    public class CustomSqlQuery : SqlQuery
    {
        public CustomSqlQuery(string name, string sql)
        {
            Name = name;
            Sql = sql;
        }

        public override string Sql { get; }
    }

    public class SqlDataSource(string connectionName)
    {
        /// <summary>
        /// Process-wide switch the module sets; the stand-in runs only what the layout holds.
        /// </summary>
        public static bool DisableCustomQueryValidation { get; set; }

        private IConnectionProviderService? _connectionProvider;

        public string Name { get; set; } = "";
        public string ConnectionName { get; set; } = connectionName;
        public List<SqlQuery> Queries { get; } = [];

        public void ReplaceService<T>(T service, bool useAsDefault) where T : class
        {
            if (service is IConnectionProviderService connectionProvider)
                _connectionProvider = connectionProvider;
        }

        /// <summary>
        /// Runs the named query (or the first) with its parameters resolved against the given
        /// resolver, through the connection the provider hands out.
        /// </summary>
        internal async Task<(List<string> Columns, List<Dictionary<string, object?>> Rows)> FetchAsync(
            string? queryName, IConnectionProviderService? fallbackProvider, Func<object?, object?> resolve, CancellationToken cancellationToken)
        {
            var query = Queries.FirstOrDefault(x => x.Name == queryName) ?? Queries.FirstOrDefault();
            if (query is null)
                return ([], []);

            var provider = _connectionProvider ?? fallbackProvider
                ?? throw new InvalidOperationException($"No connection provider for the data source {Name}.");
            await using var connection = provider.LoadConnection(ConnectionName).CreateConnection();
            await connection.OpenAsync(cancellationToken);
            await using var command = connection.CreateCommand();
            command.CommandText = query.Sql;
            foreach (var parameter in query.Parameters)
                command.Parameters.AddWithValue(parameter.Name, resolve(parameter.Value) ?? DBNull.Value);

            try
            {
                await using var reader = await command.ExecuteReaderAsync(cancellationToken);
                return await DataRows.ReadAsync(reader, cancellationToken);
            }
            catch (DbException exception)
            {
                throw new DevExpress.DataAccess.Native.Sql.SqlExecutionException(exception.Message, exception);
            }
        }
    }

    internal static class DataRows
    {
        public static async Task<(List<string>, List<Dictionary<string, object?>>)> ReadAsync(DbDataReader reader, CancellationToken cancellationToken)
        {
            var columns = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
            var rows = new List<Dictionary<string, object?>>();
            while (await reader.ReadAsync(cancellationToken))
                rows.Add(columns.Select((name, i) => (name, value: reader.IsDBNull(i) ? null : reader.GetValue(i)))
                    .ToDictionary(x => x.name, x => x.value));
            return (columns, rows);
        }

        /// <summary>
        /// Rows from objects: each item's public properties are its columns; plain values make one
        /// column named Value.
        /// </summary>
        public static (List<string>, List<Dictionary<string, object?>>) FromObjects(object? result)
        {
            var items = result is IEnumerable enumerable and not string ? enumerable.Cast<object?>().ToList() : [result];
            var first = items.FirstOrDefault(x => x is not null);
            if (first is null)
                return ([], []);
            if (first is string || first.GetType().IsPrimitive || first is decimal or DateTime or Guid or TimeSpan)
                return (["Value"], items.Select(x => new Dictionary<string, object?> { ["Value"] = x }).ToList());
            var properties = first.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToList();
            return (properties.Select(p => p.Name).ToList(),
                items.Select(item => properties.ToDictionary(p => p.Name, p => item is null ? null : p.GetValue(item))).ToList());
        }
    }

    public interface IDBSchemaProviderEx
    {
        DBTable[] GetTables(SqlDataConnection connection, params string[] tableList);
        DBTable[] GetViews(SqlDataConnection connection, params string[] viewList);
        DBStoredProcedure[] GetProcedures(SqlDataConnection connection, params string[] procedureList);
        void LoadColumns(SqlDataConnection connection, params DBTable[] tables);
    }

    /// <summary>
    /// Reads tables, views and their columns from PostgreSQL's information schema.
    /// </summary>
    public class DBSchemaProviderEx : IDBSchemaProviderEx
    {
        public DBTable[] GetTables(SqlDataConnection connection, params string[] tableList) => Read(connection, "BASE TABLE", tableList);

        public DBTable[] GetViews(SqlDataConnection connection, params string[] viewList) => Read(connection, "VIEW", viewList);

        /// <summary>
        /// This stub never lists any procedures, while DevExpress's schema provider reads the
        /// stored procedures from the database.
        /// </summary>
        public DBStoredProcedure[] GetProcedures(SqlDataConnection connection, params string[] procedureList) => [];

        public void LoadColumns(SqlDataConnection connection, params DBTable[] tables)
        {
            using var db = connection.CreateConnection();
            db.Open();
            foreach (var table in tables)
            {
                var dot = table.Name.IndexOf('.');
                using var command = db.CreateCommand();
                command.CommandText = "select column_name, data_type from information_schema.columns where table_schema = @schema and table_name = @name order by ordinal_position";
                command.Parameters.AddWithValue("schema", dot < 0 ? "public" : table.Name[..dot]);
                command.Parameters.AddWithValue("name", dot < 0 ? table.Name : table.Name[(dot + 1)..]);
                using var reader = command.ExecuteReader();
                table.Columns.Clear();
                while (reader.Read())
                    table.Columns.Add(new DBColumn(reader.GetString(0), reader.GetString(1)));
            }
        }

        private static DBTable[] Read(SqlDataConnection connection, string kind, string[] names)
        {
            using var db = connection.CreateConnection();
            db.Open();
            using var command = db.CreateCommand();
            command.CommandText = "select table_schema || '.' || table_name from information_schema.tables where table_type = @kind and table_schema not in ('pg_catalog', 'information_schema') order by 1";
            command.Parameters.AddWithValue("kind", kind);
            using var reader = command.ExecuteReader();
            var tables = new List<DBTable>();
            while (reader.Read())
                tables.Add(new DBTable(reader.GetString(0)) { IsView = kind == "VIEW" });
            return names.Length == 0 ? tables.ToArray() : tables.Where(x => names.Contains(x.Name)).ToArray();
        }
    }
}

namespace DevExpress.Xpo.DB
{
    public class DBColumn(string name, string dbTypeName)
    {
        public string Name { get; } = name;
        public string DBTypeName { get; } = dbTypeName;
    }

    public class DBTable(string name)
    {
        public string Name { get; set; } = name;
        public bool IsView { get; set; }
        public List<DBColumn> Columns { get; } = [];
    }

    public class DBStoredProcedure
    {
        public string Name { get; set; } = "";
    }
}

namespace DevExpress.DataAccess.ObjectBinding
{
    using DevExpress.DataAccess.Sql;

    /// <summary>
    /// A data source read from an object: DataSource holds its type until an instance is put in
    /// its place; DataMember names the method that returns the rows.
    /// </summary>
    public class ObjectDataSource
    {
        public string Name { get; set; } = "";
        public object? DataSource { get; set; }
        public string? DataMember { get; set; }
        public List<QueryParameter> Parameters { get; } = [];

        internal async Task<(List<string>, List<Dictionary<string, object?>>)> FetchAsync(Func<object?, object?> resolve)
        {
            var instance = DataSource is Type type ? Activator.CreateInstance(type) : DataSource;
            if (instance is null)
                return ([], []);
            object? result = instance;
            if (!string.IsNullOrEmpty(DataMember))
            {
                var method = instance.GetType().GetMethods().FirstOrDefault(x => x.Name == DataMember)
                    ?? throw new InvalidOperationException($"{instance.GetType().Name} has no method {DataMember}.");
                var arguments = method.GetParameters().Select(p =>
                {
                    var value = resolve(Parameters.FirstOrDefault(x => x.Name == p.Name)?.Value);
                    return value is null ? (p.HasDefaultValue ? p.DefaultValue : null) : value;
                }).ToArray();
                result = method.Invoke(instance, arguments);
                if (result is Task task)
                {
                    await task;
                    result = task.GetType().GetProperty("Result")?.GetValue(task);
                }
            }
            return DataRows.FromObjects(result);
        }
    }
}

namespace DevExpress.DataAccess.Wizard.Services
{
    using DevExpress.DataAccess.Sql;

    public interface IConnectionProviderService
    {
        SqlDataConnection LoadConnection(string connectionName);
    }

    public interface ICustomQueryValidator
    {
        bool Validate(DataConnectionParametersBase connectionParameters, string sql, ref string message);
    }

    public interface ISqlDataSourceWizardCustomizationService
    {
        ICustomQueryValidator CustomQueryValidator { get; }
        bool IsCustomSqlDisabled { get; }
    }
}

namespace DevExpress.DataAccess.Web
{
    using System.Reflection;
    using DevExpress.DataAccess.Sql;

    public interface IDataSourceWizardDBSchemaProviderExFactory
    {
        IDBSchemaProviderEx Create();
    }

    public interface IObjectDataSourceWizardTypeProvider
    {
        IEnumerable<Type> GetAvailableTypes(string context);
    }

    public interface IObjectDataSourceConstructorFilterService
    {
        IEnumerable<ConstructorInfo> Filter(Type dataSourceType, IEnumerable<ConstructorInfo> constructors);
    }

    public interface IDataSourceWizardConnectionStringsProvider
    {
        Dictionary<string, string> GetConnectionDescriptions();
        DataConnectionParametersBase GetDataConnectionParameters(string name);
    }

    public interface IConnectionProviderFactory
    {
        IConnectionProviderService Create();
    }
}

namespace DevExpress.DataAccess.Localization
{
    public enum DataAccessStringId
    {
        StoredProcedureDesignerText,
        SqlQueryValidationErrorMessage
    }

    public static class DataAccessLocalizer
    {
        /// <summary>
        /// This stub returns fixed English text, and every ID other than the validation message
        /// gives the stored-procedure text; DevExpress looks up the localized string for each ID.
        /// </summary>
        public static string GetString(DataAccessStringId id) => id switch
        {
            DataAccessStringId.SqlQueryValidationErrorMessage => "The query is not valid: only a single SELECT statement is allowed.",
            _ => "Stored procedures cannot be used."
        };
    }
}

namespace DevExpress.DataAccess.Native.Sql
{
    public class SqlExecutionException(string message, Exception? innerException) : Exception(message, innerException)
    {
    }
}

namespace DevExpress.DataAccess.Native.Web
{
    public class FaultException(string? message = null, Exception? innerException = null) : Exception(message, innerException)
    {
    }
}

namespace DevExpress.CodeParser
{
    public sealed class SourceStringReader(string text) : IDisposable
    {
        public string Text { get; } = text;
        public void Dispose() { }
    }
}

namespace DevExpress.DataAccess.Native.Sql.SqlParser
{
    public readonly record struct SqlToken(int Type, string Text);

    /// <summary>
    /// Splits SQL into tokens. Type codes: 0 end of text, 8 whitespace, 24 semicolon, 170 SELECT;
    /// the statements that change data or schema have codes of their own (INSERT 76, MERGE 112,
    /// UPDATE 192, DROP 69, DELETE 56, CREATE 27, ALTER 25, TRUNCATE 187); other words 1, quoted text
    /// 2, numbers 3, any other character 4. Comments count as whitespace.
    /// </summary>
    public sealed class CommonSqlScanner(DevExpress.CodeParser.SourceStringReader reader) : IDisposable
    {
        private static readonly Dictionary<string, int> Keywords = new(StringComparer.OrdinalIgnoreCase)
        {
            ["select"] = 170, ["insert"] = 76, ["merge"] = 112, ["update"] = 192, ["drop"] = 69,
            ["delete"] = 56, ["create"] = 27, ["alter"] = 25, ["truncate"] = 187
        };

        private readonly string _text = reader.Text;
        private int _position;

        public SqlToken Scan()
        {
            if (_position >= _text.Length)
                return new SqlToken(0, "");
            var start = _position;
            var c = _text[_position];
            if (char.IsWhiteSpace(c))
            {
                while (_position < _text.Length && char.IsWhiteSpace(_text[_position])) _position++;
                return new SqlToken(8, _text[start.._position]);
            }
            if (c == '-' && Peek(1) == '-')
            {
                while (_position < _text.Length && _text[_position] != '\n') _position++;
                return new SqlToken(8, _text[start.._position]);
            }
            if (c == '/' && Peek(1) == '*')
            {
                var end = _text.IndexOf("*/", _position + 2, StringComparison.Ordinal);
                _position = end < 0 ? _text.Length : end + 2;
                return new SqlToken(8, _text[start.._position]);
            }
            if (c == '\'' || c == '"')
            {
                _position++;
                while (_position < _text.Length && _text[_position] != c) _position++;
                _position = Math.Min(_position + 1, _text.Length);
                return new SqlToken(2, _text[start.._position]);
            }
            if (char.IsLetter(c) || c == '_')
            {
                while (_position < _text.Length && (char.IsLetterOrDigit(_text[_position]) || _text[_position] == '_')) _position++;
                var word = _text[start.._position];
                return new SqlToken(Keywords.GetValueOrDefault(word, 1), word);
            }
            if (char.IsDigit(c))
            {
                while (_position < _text.Length && (char.IsDigit(_text[_position]) || _text[_position] == '.')) _position++;
                return new SqlToken(3, _text[start.._position]);
            }
            _position++;
            return new SqlToken(c == ';' ? 24 : 4, c.ToString());
        }

        private char Peek(int offset) => _position + offset < _text.Length ? _text[_position + offset] : '\0';

        public void Dispose() { }
    }
}

namespace DevExpress.Data.Filtering
{
    public interface ICustomFunctionOperator
    {
        string Name { get; }
        object? Evaluate(params object?[]? operands);
        Type ResultType(params Type[] operands);
    }

    /// <summary>
    /// The registry of custom functions that report expressions may call by name.
    /// </summary>
    public abstract class CriteriaOperator
    {
        private static readonly Dictionary<string, ICustomFunctionOperator> Functions = new(StringComparer.OrdinalIgnoreCase);

        public static void RegisterCustomFunction(ICustomFunctionOperator function)
        {
            lock (Functions) Functions[function.Name] = function;
        }

        public static ICustomFunctionOperator? GetCustomFunction(string name)
        {
            lock (Functions) return Functions.GetValueOrDefault(name);
        }
    }
}

namespace DevExpress.XtraReports.Expressions
{
    using DevExpress.Data.Filtering;

    public abstract class ReportCustomFunctionOperatorBase : ICustomFunctionOperator
    {
        public abstract string Name { get; }
        public abstract string FunctionCategory { get; }
        public abstract string Description { get; }
        public abstract int MaxOperandCount { get; }
        public abstract int MinOperandCount { get; }
        public abstract bool IsValidOperandCount(int count);
        public abstract bool IsValidOperandType(int operandIndex, int operandCount, Type type);
        public abstract object? Evaluate(params object?[]? operands);
        public abstract Type ResultType(params Type[] operands);
    }
}

namespace DevExpress.Xpo.Logger
{
    public class LogMessage(TimeSpan duration, string messageText)
    {
        public TimeSpan Duration { get; } = duration;
        public string MessageText { get; } = messageText;
    }

    public interface ILogger
    {
        bool Enabled { get; set; }
        int Count { get; }
        int LostMessageCount { get; }
        bool IsServerActive { get; }
        int Capacity { get; }
        void ClearLog();
        void Log(LogMessage message);
        void Log(LogMessage[] messages);
    }

    /// <summary>
    /// Where the data layer sends the SQL it ran and how long it took.
    /// </summary>
    public static class LogManager
    {
        public static ILogger? Transport { get; private set; }

        public static void SetTransport(ILogger logger) => Transport = logger;

        internal static void Log(TimeSpan duration, string sql)
        {
            if (Transport is { Enabled: true } transport)
                transport.Log(new LogMessage(duration, sql));
        }
    }
}
