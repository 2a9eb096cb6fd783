namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiInt64Value: ParameterMultiValue
{
  public ParameterMultiInt64Value() : base(ReportParameterValueType.Int64)
  {
  }

  public required long[] Value { get; init; } = [];
}
