/*
 * Provides an IDbConnection and an IDbTransaction that touch no database. On the connection, only
 * Open, Dispose and the parameterless BeginTransaction work, and the last returns a transaction
 * whose Commit, Rollback and Dispose do nothing. Every other member of either class throws
 * NotImplementedException.
 */
namespace Tallarel.Helpdesk.InitialMigration.DataAccess
{
    public class BlankWriteModelConnection : System.Data.IDbConnection
    {
        public string ConnectionString { get => throw new System.NotImplementedException(); set => throw new System.NotImplementedException(); }
        public int ConnectionTimeout => throw new System.NotImplementedException();
        public string Database => throw new System.NotImplementedException();

        public System.Data.ConnectionState State => throw new System.NotImplementedException();

        /// <summary>
        /// Each call returns a new transaction, and nothing links it back to this connection; its
        /// Connection property throws.
        /// </summary>
        public System.Data.IDbTransaction BeginTransaction()
        {
            return new BlankWriteModelTransaction();
        }

        /// <summary>
        /// Only the overload without an isolation level can be used.
        /// </summary>
        public System.Data.IDbTransaction BeginTransaction(System.Data.IsolationLevel il)
        {
            throw new System.NotImplementedException();
        }

        public void ChangeDatabase(string databaseName)
        {
            throw new System.NotImplementedException();
        }

        public void Close()
        {
            throw new System.NotImplementedException();
        }

        public System.Data.IDbCommand CreateCommand()
        {
            throw new System.NotImplementedException();
        }

        public void Dispose()
        {
        }

        public void Open()
        {
        }
    }

    public class BlankWriteModelTransaction : System.Data.IDbTransaction
    {
        public System.Data.IDbConnection Connection => throw new System.NotImplementedException();

        public System.Data.IsolationLevel IsolationLevel => throw new System.NotImplementedException();

        public void Commit()
        {
        }

        public void Dispose()
        {
        }

        public void Rollback()
        {
        }
    }
}
