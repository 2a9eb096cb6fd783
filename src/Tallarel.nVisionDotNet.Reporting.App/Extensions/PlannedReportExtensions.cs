/*
 * Deletes one report directly in the database, but only while its status is still Planned.
 */
using Tallarel.nVisionDotNet.Domain.Reports;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Extensions
{
    public static class PlannedReportExtensions
    {
        public static Task<int> DeletePlannedAsync(this DbSet<Report> reports, Guid reportId, CancellationToken cancellationToken)
        {
            // Ignores global query filters and runs a set-based DELETE that bypasses the change
            // tracker. It returns 0 when the report is absent or no longer Planned.
            return reports
                .IgnoreQueryFilters()
                .Where(x => x.Id == reportId && x.GenerationStatus == ReportStatus.Planned)
                .ExecuteDeleteAsync(cancellationToken);
        }
    }
}
