/*
 * Base Entity Framework context for the modules' data contexts, adding the request culture and raw
 * SQL over Npgsql parameters. Only the connection-string constructor sets CultureContext and the
 * database config; on contexts built by the other constructors both stay null, so
 * SetRawCommandTimeout then does nothing.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.CultureContext;

namespace Tallarel.Core.DataContext
{
    /// <summary>
    /// The base of every module's RdbmsDataContext: the culture of the current request, and plain
    /// SQL on the context's own connection.
    /// </summary>
    public abstract class BaseDataContext : DbContext, IRawSqlContext
    {
        private readonly IRdbmsConfig _rdbmsConfig;

        /// <summary>Only for migration tooling: the connection string named "RdbmsDataContext" in the config file.</summary>
        protected BaseDataContext() : base("RdbmsDataContext")
        {
        }

        /// <summary>
        /// false: the caller keeps owning the connection, so disposing the context does not dispose
        /// it.
        /// </summary>
        protected BaseDataContext(DbConnection connection) : base(connection, false)
        {
        }

        protected BaseDataContext(DbConnection connection, bool contextOwnsConnection) : base(connection, contextOwnsConnection)
        {
        }

        protected BaseDataContext(string connectionString, ICultureContext cultureContext, IRdbmsConfig rdbmsConfig)
            : base(connectionString)
        {
            CultureContext = cultureContext;
            _rdbmsConfig = rdbmsConfig;
        }

        public ICultureContext CultureContext { get; }

        public void SetRawCommandTimeout()
        {
            // Without a config the context keeps its current command timeout; with one, a
            // RawCommandTimeout of 2.5 minutes becomes 150 seconds.
            if (_rdbmsConfig != null)
                Database.CommandTimeout = (int)_rdbmsConfig.RawCommandTimeout.TotalSeconds;
        }

        /// <summary>
        /// A null list becomes an empty array, so the SQL runs with no parameters; GetReader does
        /// the same.
        /// </summary>
        public int ExecuteSqlCommand(string sql, List<NpgsqlParameter> parameters = null) =>
            Database.ExecuteSqlCommand(sql, (parameters ?? new List<NpgsqlParameter>()).Cast<object>().ToArray());

        public DbRawSqlQuery<T> GetReader<T>(string sql, List<NpgsqlParameter> parameters) =>
            Database.SqlQuery<T>(sql, (parameters ?? new List<NpgsqlParameter>()).Cast<object>().ToArray());

        public async Task<IEnumerable<T>> RawSqlQueryAsync<T>(string sql) => await Database.SqlQuery<T>(sql).ToListAsync();
    }
}
