namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiDateTimeRangeValue: ParameterMultiValue
{
  public ParameterMultiDateTimeRangeValue() : base(ReportParameterValueType.DateTimeRange)
  {
  }

  public required DateTimeRange[] Value { get; init; } = [];

  public record DateTimeRange(DateTime From, DateTime To);
}
