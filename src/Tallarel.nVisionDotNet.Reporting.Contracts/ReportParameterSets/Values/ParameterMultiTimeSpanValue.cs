namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiTimeSpanValue: ParameterMultiValue
{
  public ParameterMultiTimeSpanValue() : base(ReportParameterValueType.TimeSpan)
  {
  }

  public required TimeSpan[] Value { get; init; } = [];
}
