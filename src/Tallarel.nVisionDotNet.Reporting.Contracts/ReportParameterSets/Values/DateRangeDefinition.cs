namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class DateRangeDefinition
{
    public int PeriodInDays { get; set; }
}
