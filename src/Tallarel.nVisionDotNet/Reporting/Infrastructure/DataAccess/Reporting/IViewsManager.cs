namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;

/// <summary>
/// Applies report view migrations and tracks each applied version.
/// </summary>
public interface IViewsManager
{
    /// <summary>
    /// Reports whether the current view migration version is already recorded.
    /// </summary>
    Task<bool> CurrentMigrationExistsAsync(CancellationToken cancellationToken = default);

    Task MigrateAsync(CancellationToken cancellationToken = default);
}
