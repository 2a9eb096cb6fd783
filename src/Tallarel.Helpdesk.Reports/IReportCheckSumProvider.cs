/*
 * Contract for computing a checksum string from a report type and its request JSON.
 */
using Tallarel.Helpdesk.DomainModel.Reports;

namespace Tallarel.Helpdesk.Reports
{
    public interface IReportCheckSumProvider
    {
        string CalculateCheckSum(ReportType reportType, string requestJson);
    }
}
