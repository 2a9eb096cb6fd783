namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiFloatValue: ParameterMultiValue
{
  public ParameterMultiFloatValue() : base(ReportParameterValueType.Single)
  {
  }

  public required float[] Value { get; init; } = [];
}
