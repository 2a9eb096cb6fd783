using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;

/// <summary>
/// Provides utility methods related to database migrations and schema existence checks.
/// </summary>
public static class MigrationExtensions
{
    /// <summary>
    /// Applies database migrations sequentially while skipping specified migrations that should not be applied.
    /// </summary>
    /// <param name="database">The <see cref="DatabaseFacade"/> instance to apply migrations to.</param>
    /// <param name="migrationsToSkip">An array of migration names that should be skipped during the migration process.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>A task that represents the asynchronous operation of applying migrations with skipped entries.</returns>
    public static async Task MigrateWithSkippingAsync(
        this DatabaseFacade database,
        string[] migrationsToSkip,
        CancellationToken cancellationToken = default)
    {
        var pendingMigrations = (await database.GetPendingMigrationsAsync(cancellationToken)).ToList();

        // Each pass applies the run of pending migrations before the first one to skip, then
        // records that one as applied, then re-reads the pending list. Example: pending A, B, C, D
        // with C to skip gives pass one applying A and B and recording C, and pass two applying D.
        // The loop ends only when nothing is pending.
        while (pendingMigrations.Any())
        {
            var nextSkippedMigrationIndex = 0;
            foreach (var migration in pendingMigrations)
            {
                // Names match case-insensitively, and a skip entry that is not pending has no
                // effect.
                if (migrationsToSkip.Contains(migration, StringComparer.OrdinalIgnoreCase))
                {
                    break;
                }

                nextSkippedMigrationIndex++;
            }

            // migrate all not skipped migrations before skipped one
            if (nextSkippedMigrationIndex > 0)
            {
                var lastMigrationToApply = pendingMigrations.ElementAt(nextSkippedMigrationIndex - 1);
                await database.MigrateUpToAsync(lastMigrationToApply, cancellationToken);
            }

            // migrate skipped if exists
            if (nextSkippedMigrationIndex < pendingMigrations.Count)
            {
                await database.SkipNextMigrationAsync(cancellationToken);
            }

            pendingMigrations = (await database.GetPendingMigrationsAsync(cancellationToken)).ToList();
        }
    }

    private static async Task MigrateUpToAsync(this DatabaseFacade database, string migrationName,
        CancellationToken cancellationToken = default)
    {
        await database.GetService<IMigrator>().MigrateAsync(migrationName, cancellationToken);
    }

    private static async Task SkipNextMigrationAsync(this DatabaseFacade database,
        CancellationToken cancellationToken = default)
    {
        // After MigrateUpToAsync, the first pending migration is the skipped one, which is why the
        // index is not passed in.
        var nextMigration = (await database.GetPendingMigrationsAsync(cancellationToken)).FirstOrDefault();
        if (nextMigration is not null)
        {
            // partial copy of source from efcore
            var assemblyVersion = typeof(DatabaseFacade).Assembly.GetName().Version;
            if (assemblyVersion is null)
            {
                throw new InvalidOperationException("Unable to retrieve the version of the EF Core assembly.");
            }

            var efProductVersion = $"{assemblyVersion.Major}.{assemblyVersion.Minor}.{assemblyVersion.Build}";
            var defaultSchema = database.GetService<IDesignTimeModel>().Model.GetDefaultSchema();
            // Writing only the history row makes EF Core treat the migration as applied without
            // running its Up code. The schema name is placed directly in the SQL text, while the
            // migration id and version are sent as parameters.
            await database.ExecuteSqlRawAsync(
                $"INSERT INTO {defaultSchema}.\"__EFMigrationsHistory\" (\"MigrationId\", \"ProductVersion\") VALUES (@p0, @p1);",
                [nextMigration, efProductVersion], cancellationToken);
        }
        else
        {
            throw new InvalidOperationException("No pending migrations found to skip.");
        }
    }

    /// <summary>
    /// Checks whether a specific migration has been applied in the legacy database schema.
    /// </summary>
    /// <param name="database">The database instance to query for the migration history.</param>
    /// <param name="migrationName">The name of the migration to verify.</param>
    /// <param name="legacySchemaName">The legacy schema name containing the migration history table.</param>
    /// <param name="cancellationToken">A token to observe for cancellation requests.</param>
    /// <returns>A task that returns true if the specified migration is applied to the legacy schema; otherwise, false.</returns>
    public static async Task<bool> IsLegacyMigrationAppliedAsync(this DatabaseFacade database,
        string migrationName, string legacySchemaName,
        CancellationToken cancellationToken)
    {
        // COUNT(*) = 1 is false for zero rows and also false if the id appears more than once. The
        // result column is aliased "Value" because SqlQueryRaw for a scalar type reads a column by
        // that name.
        return await database.SqlQueryRaw<bool>(
                $"SELECT COUNT(*) = 1 AS \"Value\" FROM {legacySchemaName}.\"__MigrationHistory\" WHERE \"MigrationId\" = {{0}}",
                migrationName)
            .SingleAsync(cancellationToken);
    }

    /// <summary>
    /// Checks if a specific schema exists in the database asynchronously.
    /// </summary>
    /// <param name="database">The database instance to query for schema information.</param>
    /// <param name="schemaName">The name of the schema to check for existence.</param>
    /// <param name="cancellationToken">A token to observe for cancellation requests.</param>
    /// <returns>A task that returns true if the specified schema exists in the database; otherwise, false.</returns>
    public static async Task<bool> SchemaExistsAsync(this DatabaseFacade database,
        string schemaName,
        CancellationToken cancellationToken)
    {
        // The interpolated schema name becomes a query parameter, not SQL text. Schema names are
        // compared exactly, so case must match how the schema is stored.
        return await database
            .SqlQuery<bool>(
                $"SELECT COUNT(*) = 1 AS \"Value\" FROM information_schema.schemata WHERE schema_name = {schemaName}")
            .SingleAsync(cancellationToken);
    }

    /// <summary>
    /// Determines whether the database exists asynchronously.
    /// </summary>
    /// <param name="database">The database facade instance.</param>
    /// <param name="cancellationToken">The cancellation token to observe while waiting for the operation to complete.</param>
    /// <returns>
    /// A task that returns true if the database exists, otherwise false.
    /// </returns>
    public static async Task<bool> DatabaseExistsAsync(this DatabaseFacade database,
        CancellationToken cancellationToken = default)
    {
        return await database.GetService<IRelationalDatabaseCreator>().ExistsAsync(cancellationToken);
    }
}
