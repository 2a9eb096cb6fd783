/*
 * Lists the weekdays from Sunday at zero to Saturday at six, the same order and values as
 * System.DayOfWeek.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

public enum ScheduleDayOfWeek
{
    Sunday,
    Monday,
    Tuesday,
    Wednesday,
    Thursday,
    Friday,
    Saturday,
}
