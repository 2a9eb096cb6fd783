namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleInt64Value: ParameterSingleValue
{
  public ParameterSingleInt64Value() : base(ReportParameterValueType.Int64)
  {
  }

  public required long? Value { get; set; }

  public bool NullValue { get; set; }
}
