/*
 * Builds the subject and body of a report delivery email from a report and a report schedule.
 */
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Email
{
    public interface IEmailContentProvider
    {
        Task<(string Subject, string Content)> GetReportDeliveryMailAsync(Report report, ReportSchedule reportSchedule);
    }
}
