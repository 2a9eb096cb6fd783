using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation;

/// <summary>
/// Abstract base class for read-only db synchronization at module startup.
/// A missing database or legacy schema is treated as <see cref="LegacySchemaState.SchemaMissing"/>.
/// If the legacy migration history table does not exist or the last legacy migration has not been applied then an exception is thrown, because nVision Web is not considered complete.
/// </summary>
public abstract class LegacySchemaSubsetExtractorBase<TDbContext>(TDbContext dbContext, ApplicationContext context) : IModuleInitializer where TDbContext : DbContext
{
    private TDbContext _dbContext = dbContext;
    private ApplicationContext _context = context;

    protected abstract string DbSchema { get; }
    protected abstract string LegacyDbSchema { get; }

    protected abstract string LastLegacyMigrationName { get; }

    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // Determine whether the legacy schema is still present or already cut over to the modern product schema.
        var schemaObjectsMissing = !await MigrationExtensions.DatabaseExistsAsync(_dbContext.Database, cancellationToken) || !await MigrationExtensions.SchemaExistsAsync(_dbContext.Database, LegacyDbSchema, cancellationToken);

        // Each query runs only if the previous check succeeded, so a missing database is never
        // queried for tables.
        var legacyMigrationHistoryTableExists = !schemaObjectsMissing && await _dbContext.Database.LegacyMigrationTableExistsAsync(LegacyDbSchema, cancellationToken);

        var lastLegacyMigrationApplied = legacyMigrationHistoryTableExists && await _dbContext.Database.LegacyMigrationAppliedAsync(
            LegacyDbSchema,
            LastLegacyMigrationName,
            cancellationToken);

        // A missing legacy schema lets migrations run in SchemaMissing mode. A schema whose
        // history table is missing, or lacks the last legacy migration, throws. Unlike the
        // initializer, no modern history baseline is written here.
        var legacySchemaState = schemaObjectsMissing
            ? LegacySchemaState.SchemaMissing
            : lastLegacyMigrationApplied
            ? LegacySchemaState.SchemaExists
            : throw new InvalidOperationException(
                "The nVision Web schema is incomplete and has to be completed within nVision Web runtime.");

        using var _ = new MigrationScope(legacySchemaState, _context.ProgramMode);

        await _dbContext.Database.EnsureHistoryTableAndMigrateAsync(cancellationToken);
    }
}
