namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleFloatValue: ParameterSingleValue
{
  public ParameterSingleFloatValue() : base(ReportParameterValueType.Single)
  {
  }

  public required float? Value { get; set; }

  public bool NullValue { get; set; }
}
