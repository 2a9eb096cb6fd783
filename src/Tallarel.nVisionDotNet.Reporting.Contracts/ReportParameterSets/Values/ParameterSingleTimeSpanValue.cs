namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleTimeSpanValue: ParameterSingleValue
{
  public ParameterSingleTimeSpanValue() : base(ReportParameterValueType.TimeSpan)
  {
  }

  public required TimeSpan? Value { get; set; }

  public bool NullValue { get; set; }
}
