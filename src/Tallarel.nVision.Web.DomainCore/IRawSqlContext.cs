using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Threading.Tasks;
using Npgsql;

namespace Tallarel.nVision.Web.DomainCore
{
    /// <summary>
    /// Plain SQL on the context's own connection and transaction, for bulk work that the entity
    /// sets do not express.
    /// </summary>
    public interface IRawSqlContext
    {
        /// <summary>
        /// Switches the following commands to the long timeout meant for bulk statements.
        /// </summary>
        void SetRawCommandTimeout();

        /// <summary>
        /// Returns the number of rows the command changed; parameters may be null.
        /// </summary>
        int ExecuteSqlCommand(string sql, List<NpgsqlParameter> parameters = null);

        DbRawSqlQuery<T> GetReader<T>(string sql, List<NpgsqlParameter> parameters);

        Task<IEnumerable<T>> RawSqlQueryAsync<T>(string sql);
    }
}
