/*
 * Chooses the connection and write context for the migration from a connection string and a
 * WriteModelMode fixed at construction. Callers read Connection, then pass that connection with a
 * transaction and a schema name to GetWriteModelContext. Both members switch on the same mode, so
 * the connection and the context they return belong to the same mode.
 */
namespace Tallarel.Helpdesk.InitialMigration.DataAccess
{
    public class WriteModelFacade
    {
        private string _connectionString;
        private WriteModelMode _writeModelMode;

        public WriteModelFacade(string connectionString, WriteModelMode writeModelMode)
        {
            _connectionString = connectionString;
            _writeModelMode = writeModelMode;
        }

        /// <summary>
        /// Each read builds a new connection object and nothing is cached, so the caller owns every
        /// connection it gets and must dispose of it.
        /// </summary>
        public System.Data.IDbConnection Connection
        {
            get
            {
                switch (_writeModelMode)
                {
                    case WriteModelMode.None:
                        return new BlankWriteModelConnection();
                    case WriteModelMode.Database:
                        return new global::Npgsql.NpgsqlConnection(_connectionString);
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        public IWriteModelContext GetWriteModelContext(
            System.Data.IDbConnection outConnection,
            System.Data.IDbTransaction transaction,
            string outputSchemaName)
        {
            switch (_writeModelMode)
            {
                case WriteModelMode.None:
                    return new BlankWriteModelContext();
                case WriteModelMode.Database:
                    // The as casts yield null instead of throwing when the connection or
                    // transaction is not an Npgsql type, so in Database mode they should come from
                    // this facade's Connection.
                    return new WriteModelContext(outConnection as global::Npgsql.NpgsqlConnection, transaction as global::Npgsql.NpgsqlTransaction, outputSchemaName);
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
