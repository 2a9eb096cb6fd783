using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Configuration;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Scheduling.App;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Maintenance.PurgeExpiredReportFiles;

/// <summary>
/// Daily job: marks <see cref="Report"/> rows older than the
/// configured retention policy as soft-deleted.
///
/// Uses ExecuteUpdateAsync so the UPDATE happens server-side in a single
/// SQL statement.
///
/// The retention value is read from <see cref="IReportRetentionSettingsReader"/>
/// on every run.
/// </summary>
public sealed class PurgeExpiredReportFilesJob(
    INVisionDbContext dbContext,
    IReportRetentionSettingsReader retentionSettingsReader,
    ILogger<PurgeExpiredReportFilesJob> logger) : ICronJob
{
    public const string Name = "purge-expired-report-files";
    /// <summary>Daily at 03:00.</summary>
    public const string DefaultCron = "0 3 * * *";

    /// <summary>
    /// Retention is read on every run, so a change applies on the next run without a restart.
    /// </summary>
    public async Task<JobResult> ExecuteAsync(CancellationToken cancellationToken)
    {
        var settings = await retentionSettingsReader.GetAsync();
        // For example, with RetentionDays = 30 and a run at 03:00 on day 31, the cutoff is 03:00
        // on day 1 UTC. Only reports updated strictly before that cutoff are marked.
        var cutoff = DateTime.UtcNow.AddDays(-settings.RetentionDays);

        // Rows with no UpdatedAt are never marked. Rows already soft-deleted are skipped, so the
        // count covers only newly marked rows and the job can safely run again. Filters are
        // ignored so the query can see every row.
        var affected = await dbContext.Reports
            .IgnoreQueryFilters()
            .Where(report => report.CompletedDate.HasValue
                && report.CompletedDate.Value < cutoff
                && !report.SoftDeleted)
            .ExecuteUpdateAsync(setters => setters
                .SetProperty(report => report.SoftDeleted, true),
                cancellationToken);

        logger.LogInformation(
            "Marked {Count} expired reports as soft-deleted (retention {Days} days, cutoff {Cutoff:u}).",
            affected, settings.RetentionDays, cutoff);

        return JobResult.Completed;
    }
}
