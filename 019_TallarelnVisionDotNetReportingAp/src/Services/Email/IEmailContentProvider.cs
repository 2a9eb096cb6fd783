using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Email
{
    public interface IEmailContentProvider
    {
        /// <summary>
        /// Builds the HTML body and subject for delivering a generated report under its schedule.
        /// </summary>
        Task<(string htmlBody, string subject)> GetReportDeliveryMailAsync(Report report, ReportSchedule reportSchedule);
    }
}
