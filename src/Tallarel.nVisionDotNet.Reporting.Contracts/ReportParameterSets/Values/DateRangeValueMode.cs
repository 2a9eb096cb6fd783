/*
 * Sets how a date-range parameter is given: as null, a fixed value or range, or a relative period
 * such as Today or PreviousMonth.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public enum DateRangeValueMode
{
    Null,
    Value,
    DateRange,

    Today,
    Yesterday,
    Last7Days,
    Last14Days,
    Last30Days,
    CurrentMonth,
    PreviousMonth
}
