namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleStringValue: ParameterSingleValue
{
  public ParameterSingleStringValue() : base(ReportParameterValueType.String)
  {
  }

  public required string Value { get; set; }

  public bool NullValue { get; set; }
}
