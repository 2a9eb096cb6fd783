namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiInt32Value: ParameterMultiValue
{
  public ParameterMultiInt32Value() : base(ReportParameterValueType.Int32)
  {
  }

  public required int[] Value { get; init; } = [];
}
