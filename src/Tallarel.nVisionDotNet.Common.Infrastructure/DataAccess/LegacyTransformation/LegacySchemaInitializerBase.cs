/*
 * Runs at module startup to classify the legacy schema, to stop when the last legacy migration is
 * missing, and to seed the modern history table with the first modern migration so EF Core treats
 * that migration as applied. It then publishes the state and program mode through a migration
 * scope and runs migration while that scope is active. Subclasses supply the schema and the two
 * migration names.
 */
using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation;

/// <summary>
/// Abstract base class for db synchronization at module startup.
/// A missing database, schema or legacy migration history table is treated as <see cref="LegacySchemaState.SchemaMissing"/>.
/// If the last legacy migration has not been applied then an exception is thrown, because nVision Web is not considered complete.
/// Otherwise the migration history table is created and initialized with the first modern migration record when that record is missing.
/// </summary>
public abstract class LegacySchemaInitializerBase<TDbContext>(TDbContext dbContext, ApplicationContext context) : IModuleInitializer where TDbContext : DbContext
{
    private TDbContext _dbContext = dbContext;
    private ApplicationContext _context = context;

    protected abstract string DbSchema { get; }
    protected abstract string LastLegacyMigrationName { get; }
    protected abstract string FirstModernMigrationName { get; }

    /// <summary>
    /// Throws before any scope is opened when the legacy history lacks LastLegacyMigrationName, so
    /// no context values are left set.
    /// </summary>
    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // Determine whether the legacy schema is still present or already cut over to the modern product schema.
        bool databaseExists = await MigrationExtensions.DatabaseExistsAsync(_dbContext.Database, cancellationToken);

        // Each check runs only when the previous one was true, through && short-circuiting; with
        // no database, all three are false and the state becomes SchemaMissing without querying
        // the schema.
        bool schemaExists = databaseExists &&
                          await MigrationExtensions.SchemaExistsAsync(_dbContext.Database, DbSchema, cancellationToken);

        bool legacyMigrationHistoryTableExists = schemaExists &&
                           await _dbContext.Database.LegacyMigrationTableExistsAsync(DbSchema, cancellationToken);

        LegacySchemaState legacySchemaState;

        if (!legacyMigrationHistoryTableExists)
        {
            legacySchemaState = LegacySchemaState.SchemaMissing;
        }
        else
        {
            // Reached only when the legacy history table exists, so this lookup has a table to
            // read.
            bool lastLegacyMigrationApplied = await _dbContext.Database.LegacyMigrationAppliedAsync(
                DbSchema,
                LastLegacyMigrationName,
                cancellationToken);

            if (!lastLegacyMigrationApplied)
            {
                throw new InvalidOperationException(
                    "The nVision Web schema is incomplete and has to be completed within nVision Web runtime.");
            }

            var historyRepository = _dbContext.GetService<IHistoryRepository>();

            var modernHistoryTableExists = await _dbContext.Database.ModernMigrationHistoryTableExistsAsync(DbSchema, cancellationToken);

            // Applied migrations are read only when the modern table exists. The table counts as
            // initialized only if it already lists FirstModernMigrationName, so an existing table
            // without that row is still seeded.
            var modernMigrationTableInitialized = modernHistoryTableExists &&
                (await historyRepository.GetAppliedMigrationsAsync(cancellationToken))
                    .Any(m => m.MigrationId == FirstModernMigrationName);

            if (!modernMigrationTableInitialized)
            {
                await CreateHistoryTableWithInitMigrationRecord(historyRepository, cancellationToken);
            }

            // An existing modern table and a freshly seeded one both end as SchemaExists.
            legacySchemaState = LegacySchemaState.SchemaExists;
        }

        // The scope stays set through the migrate call below and is disposed when the method
        // returns or throws.
        using var _ = new MigrationScope(legacySchemaState, _context.ProgramMode);

        await _dbContext.Database.EnsureHistoryTableAndMigrateAsync(cancellationToken);
    }

    /// <summary>
    /// Runs two raw commands through EF Core's command pipeline on the context's connection, tagged
    /// as a migrations source: a create-if-not-exists for the history table, then an insert of the
    /// first modern migration row.
    /// </summary>
    private async Task CreateHistoryTableWithInitMigrationRecord(IHistoryRepository historyRepository, CancellationToken cancellationToken)
    {
        var commandBuilder = _dbContext.GetService<IRawSqlCommandBuilder>();

        var relationalConnection = _dbContext.GetService<IRelationalConnection>();

        var currentContext = _dbContext.GetService<ICurrentDbContext>();

        var logger = _dbContext.GetService<IRelationalCommandDiagnosticsLogger>();

        // The if-not-exists script lets this run when the table already exists but lacks the seed
        // row.
        await commandBuilder
            .Build(historyRepository.GetCreateIfNotExistsScript())
            .ExecuteNonQueryAsync(new RelationalCommandParameterObject(
            relationalConnection,
            null,
            null,
            currentContext.Context,
            logger,
            CommandSource.Migrations),
            cancellationToken);

        var productVersion = typeof(DbContext).Assembly.GetName().Version;

        var productVersionAttribute = productVersion is not null
            ? $"{productVersion.Major}.{productVersion.Minor}.{productVersion.Build}"
            : string.Empty;

        // Inserts the row that marks FirstModernMigrationName as applied, using the repository's
        // own insert script.
        await commandBuilder.Build(
            historyRepository.GetInsertScript(new HistoryRow(FirstModernMigrationName, productVersionAttribute ?? string.Empty)))
                .ExecuteNonQueryAsync(new RelationalCommandParameterObject(
                    relationalConnection,
                    null,
                    null,
                    currentContext.Context,
                    logger,
                    CommandSource.Migrations),
                cancellationToken);
    }
}
