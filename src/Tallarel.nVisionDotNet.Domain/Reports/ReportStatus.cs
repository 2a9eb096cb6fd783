/*
 * Gives the lifecycle states of a report run, numbered 0 to 7 in the order declared.
 */
namespace Tallarel.nVisionDotNet.Domain.Reports;

public enum ReportStatus
{
    Planned,
    Pending,
    Running,
    Succeeded,
    GenerationFailed,
    TimedOut,
    Cancelled,
    Failed
}
