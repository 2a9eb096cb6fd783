/*
 * Records whether a report run was started by hand or by a schedule.
 */
namespace Tallarel.nVisionDotNet.Domain.Reports;

public enum ReportTrigger
{
    Manual,
    Scheduled
}
