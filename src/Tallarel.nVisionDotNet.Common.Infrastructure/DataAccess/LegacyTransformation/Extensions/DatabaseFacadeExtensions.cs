/*
 * Extension methods on an EF Core database facade that answer yes/no questions about the database,
 * its schemas and the legacy and modern migration history tables. Each SQL query returns exactly
 * one boolean row in a column named Value, which is the column name the scalar SqlQuery mapping
 * reads.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation.Extensions;

public static class DatabaseFacadeExtensions
{
    /// <summary>
    /// The schema name is spliced into the SQL text, while the migration name is sent as parameter
    /// {0}; the doubled braces survive interpolation as {0}. One matching row gives true and none
    /// gives false.
    /// </summary>
    public static async Task<bool> LegacyMigrationAppliedAsync(this DatabaseFacade database, string legacySchemaName, string legacyMigrationName, CancellationToken cancellationToken)
        => await database.SqlQueryRaw<bool>(
                $"SELECT COUNT(*) = 1 AS \"Value\" FROM {legacySchemaName}.\"__MigrationHistory\" WHERE \"MigrationId\" = {{0}}",
                legacyMigrationName)
            .SingleAsync(cancellationToken);

    /// <summary>
    /// SqlQuery takes a formattable string, so the interpolated schema name becomes a query
    /// parameter rather than SQL text.
    /// </summary>
    public static async Task<bool> SchemaExistsAsync(this DatabaseFacade database, string schemaName, CancellationToken cancellationToken)
        => await database.SqlQuery<bool>(
                $"SELECT COUNT(*) = 1 AS \"Value\" FROM information_schema.schemata WHERE schema_name = {schemaName}")
            .SingleAsync(cancellationToken);

    /// <summary>
    /// Asks the provider's IRelationalDatabaseCreator instead of running SQL; the token defaults,
    /// so callers may omit it.
    /// </summary>
    public static async Task<bool> DatabaseExistsAsync(this DatabaseFacade database, CancellationToken cancellationToken = default)
        => await database.GetService<IRelationalDatabaseCreator>().ExistsAsync(cancellationToken);

    /// <summary>
    /// The constant table name is interpolated as well, so it too is sent as a parameter alongside
    /// the schema name.
    /// </summary>
    public static async Task<bool> LegacyMigrationTableExistsAsync(this DatabaseFacade database, string legacySchemaName, CancellationToken cancellationToken)
        => await database.SqlQuery<bool>(
                $"SELECT COUNT(*) = 1 AS \"Value\" FROM information_schema.tables WHERE table_schema = {legacySchemaName} AND table_name = {"__MigrationHistory"}")
            .SingleAsync(cancellationToken);

    /// <summary>
    /// The same check as above, for EF Core's default history table name in the given schema.
    /// </summary>
    public static async Task<bool> ModernMigrationHistoryTableExistsAsync(this DatabaseFacade database, string schemaName, CancellationToken cancellationToken)
        => await database.SqlQuery<bool>(
                $"SELECT COUNT(*) = 1 AS \"Value\" FROM information_schema.tables WHERE table_schema = {schemaName} AND table_name = {"__EFMigrationsHistory"}")
            .SingleAsync(cancellationToken);
}
