namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleDateTimeRangeValue : ParameterSingleValue
{
  public ParameterSingleDateTimeRangeValue() : base(ReportParameterValueType.DateTimeRange)
  {
  }

  public required DateRangeValueMode ValueMode { get; init; }
  public required ParameterMultiDateTimeRangeValue.DateTimeRange Value { get; init; }
  public required DateRangeDefinition DateRange { get; init; }
}
