namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleBoolValue: ParameterSingleValue
{
  public ParameterSingleBoolValue() : base(ReportParameterValueType.Boolean)
  {
  }

  public required bool? Value { get; set; }

  public bool NullValue { get; set; }
}
