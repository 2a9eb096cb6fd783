/*
 * Turns the reports settings fetched through the configuration connector into a retention snapshot
 * of an enabled flag and a day count. It falls back to disabled when the settings are missing or
 * inconsistent.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.Configuration;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Configuration;

public sealed class ReportRetentionSettingsReader(
    IConfigurationConnector configurationConnector,
    ILogger<ReportRetentionSettingsReader> logger)
    : IReportRetentionSettingsReader
{
    /// <summary>
    /// Shared result for missing settings: retention off, zero days.
    /// </summary>
    private static readonly ReportRetentionSettingsSnapshot Disabled = new(false, 0);

    public async Task<ReportRetentionSettingsSnapshot> GetAsync(CancellationToken cancellationToken = default)
    {
        // A null response and a response whose Reports is null both arrive here as null.
        ReportsSettings? reports = (await configurationConnector
            .GetReportsSettingsAsync(cancellationToken))?.Reports;
        if (reports is null)
        {
            logger.LogInformation("nVision returned no report settings; treating report retention as disabled.");
            return Disabled;
        }

        // Example: enabled with 0 or -3 days yields (false, 0) or (false, -3) and logs a warning.
        // Disabled with -3 days skips this branch and passes through as (false, -3).
        if (reports.RetentionEnabled && reports.RetentionDays <= 0)
        {
            logger.LogWarning(
                "Report retention enabled with non-positive RetentionDays ({RetentionDays}); treating as disabled.",
                reports.RetentionDays);
            return new ReportRetentionSettingsSnapshot(false, reports.RetentionDays);
        }

        return new ReportRetentionSettingsSnapshot(reports.RetentionEnabled, reports.RetentionDays);
    }
}
