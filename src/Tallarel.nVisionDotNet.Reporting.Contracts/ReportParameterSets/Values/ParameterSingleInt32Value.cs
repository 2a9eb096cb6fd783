namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleInt32Value: ParameterSingleValue
{
  public ParameterSingleInt32Value() : base(ReportParameterValueType.Int32)
  {
  }

  public required int? Value { get; set; }

  public bool NullValue { get; set; }
}
