/*
 * Classifies a database exception as transient: a PostgreSQL unique-violation SQL state counts as
 * transient, and anything else falls back to the provider's own IsTransient flag.
 */
using Npgsql;

using System.Data.Common;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;

public static class DbExceptionExtensions
{
    private static readonly HashSet<string> TransientSqlStates =
    [
        PostgresErrorCodes.UniqueViolation
    ];

    public static bool IsTransientDbException(this DbException dbException)
    {
        if (dbException.SqlState is not null && TransientSqlStates.Contains(dbException.SqlState))
        {
            return true;
        }

        return dbException.IsTransient;
    }
}
