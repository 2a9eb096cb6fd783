/*
 * Lists how often a report schedule repeats: daily, weekly or monthly.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

public enum ReportScheduleFrequency
{
    Daily,
    Weekly,
    Monthly
}
