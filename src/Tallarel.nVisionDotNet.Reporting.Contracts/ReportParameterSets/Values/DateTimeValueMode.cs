/*
 * Sets how a date-time parameter is given: as null, a fixed value, Now or Today.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public enum DateTimeValueMode
{
    Null,
    Value,
    Now,
    Today
}
