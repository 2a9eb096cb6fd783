namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Configuration;

/// <summary>
/// Reads report retention from the nSmart database (_configuration), including defaults.
/// </summary>
public interface IReportRetentionSettingsReader
{
    /// <summary>
    /// Gets effective report retention policy.
    /// </summary>
    Task<ReportRetentionSettingsSnapshot> GetAsync(
        CancellationToken cancellationToken = default);
}
