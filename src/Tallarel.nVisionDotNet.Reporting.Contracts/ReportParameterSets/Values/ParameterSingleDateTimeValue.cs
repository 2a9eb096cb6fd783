namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleDateTimeValue: ParameterSingleValue
{
  public ParameterSingleDateTimeValue() : base(ReportParameterValueType.DateTime)
  {
  }

  public required DateTimeValueMode ValueMode { get; init; }
  public required DateTime? Value { get; init; }
}
