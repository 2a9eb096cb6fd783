/*
 * Runs as a module initializer that brings the reporting database schema up to date through the
 * shared EnsureHistoryTableAndMigrateAsync extension, passing cancellation through.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Common;

/// <summary>
/// Ensures the migrations-history table exists and applies pending migrations.
/// </summary>
public sealed class DatabaseInitializer(NVisionDbContext dbContext) : IModuleInitializer
{
    public async Task InitializeAsync(CancellationToken cancellationToken)
    {
        // Awaited, so initialization completes only after migration does, and a failure propagates
        // to the caller.
        await dbContext.Database.EnsureHistoryTableAndMigrateAsync(cancellationToken);
    }
}
