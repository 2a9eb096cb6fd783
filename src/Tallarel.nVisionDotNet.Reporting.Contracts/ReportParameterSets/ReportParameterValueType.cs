/*
 * Lists the value types a report parameter can hold; DateTimeRange is the only range type among
 * them.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;

public enum ReportParameterValueType
{
    String,
    DateTime,
    DateTimeRange,
    TimeSpan,
    Int32,
    Int64,
    Single,
    Double,
    Decimal,
    Boolean,
    Guid,
}
