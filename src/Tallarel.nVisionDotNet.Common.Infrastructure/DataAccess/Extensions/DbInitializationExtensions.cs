using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;

/// <summary>
/// Provides extensions for managing database schema operations and migrations.
/// </summary>
public static class DbInitializationExtensions
{
    /// <summary>
    /// Represents the name of the last relevant migration associated with the schema before its version upgrade or
    /// schema adjustments.
    /// </summary>
    /// <remarks>
    /// This could be especially useful for managing updates to the legacy schema, including applying modifications,
    /// cleanups, or determining migration progress without affecting recent schema updates.
    /// </remarks>
    public const string LastRelevantLegacyMigrationName = "202504101158470_FileUploadDate";
    /// <summary>
    /// The legacy product keeps its own schema and its own "__MigrationHistory" table, separate
    /// from the EF Core history table in the application's default schema.
    /// </summary>
    private const string LegacySchemaName = "helpdesk";

    /// <summary>
    /// Ensures the database migrations are applied in a manner that supports both current and legacy schema setups.
    /// Skips certain migrations for backward compatibility if schema does not exist.
    /// Migrates up to the latest migration that should not be skipped if schema already exists.
    /// </summary>
    /// <param name="database">The database instance to perform the migration on.</param>
    /// <param name="dbContextSchema">The current application schema name.</param>
    /// <param name="migrationsToSkipWhenLegacySchemaExists">The collection of migration names to be skipped when schema already exists.</param>
    /// <param name="migrationsToSkipWhenLegacySchemaNotExists">The collection of migration names to be skipped when schema is not in place.</param>
    /// <param name="cancellationToken">The token to observe for cancellation requests.</param>
    /// <returns>A task representing the asynchronous migration operation.</returns>
    /// <exception cref="InvalidOperationException">Thrown if the database does not exist.</exception>
    public static async Task MigrateWithLegacyNVisionWebSupportAsync(
        this DatabaseFacade database,
        string dbContextSchema,
        string[] migrationsToSkipWhenLegacySchemaExists,
        string[] migrationsToSkipWhenLegacySchemaNotExists,
        CancellationToken cancellationToken)
    {
        if (!await database.DatabaseExistsAsync(cancellationToken))
        {
            throw new InvalidOperationException("Database does not exist.");
        }

        // An existing application schema together with an EF Core history table means this
        // database was set up before, so pending migrations run normally and no migrations are
        // skipped.
        if (await database.SchemaExistsAsync(dbContextSchema, cancellationToken))
        {
            // SKIP INITIALIZATION AS IT'S ALREADY INITIALIZED
            var migrationHistoryRepository = database.GetService<IHistoryRepository>();
            var historyTableExist = await migrationHistoryRepository.ExistsAsync(cancellationToken);
            if (historyTableExist)
            {
                await database.MigrateAsync(cancellationToken);
                return;
            }
        }

        // With no legacy schema, only the migrations listed for that case are recorded as applied
        // without running; every other pending migration runs.
        if (!await database.SchemaExistsAsync(LegacySchemaName, cancellationToken))
        {
            await database.MigrateWithSkippingAsync(migrationsToSkipWhenLegacySchemaNotExists, cancellationToken);
            return;
        }

        // Only an exact match on this migration id in the legacy history counts as complete; an
        // older or partial legacy schema stops startup here rather than continuing past it.
        if (!await database.IsLegacyMigrationAppliedAsync(LastRelevantLegacyMigrationName, LegacySchemaName, cancellationToken))
        {
            // NVision Web legacy schema needs to be migrated first. It's better to fail here than e.g. miss the new license structures.
            throw new InvalidOperationException(
                $"Legacy schema '{LegacySchemaName}' is incomplete. Please complete it before proceeding.");
        }

        // With a complete legacy schema, the listed migrations are recorded as applied, not run,
        // because the legacy schema already contains their objects.
        await database.MigrateWithSkippingAsync(migrationsToSkipWhenLegacySchemaExists, cancellationToken);
    }
}
