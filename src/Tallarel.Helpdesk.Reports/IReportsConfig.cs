/*
 * Settings for report generation: the number of worker threads and the reports server's time zone
 * string.
 */
namespace Tallarel.Helpdesk.Reports
{
    public interface IReportsConfig
    {
        int ReportGeneratorWorkerThreadCount { get; }
        string ReportsServerTimeZone { get; }
    }
}
