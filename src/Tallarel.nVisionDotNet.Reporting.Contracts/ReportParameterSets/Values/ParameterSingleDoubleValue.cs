namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleDoubleValue: ParameterSingleValue
{
  public ParameterSingleDoubleValue() : base(ReportParameterValueType.Double)
  {
  }

  public required double? Value { get; set; }

  public bool NullValue { get; set; }
}
