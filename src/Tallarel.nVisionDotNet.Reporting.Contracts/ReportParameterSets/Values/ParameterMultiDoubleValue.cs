namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiDoubleValue: ParameterMultiValue
{
  public ParameterMultiDoubleValue() : base(ReportParameterValueType.Double)
  {
  }

  public required double[] Value { get; init; } = [];
}
