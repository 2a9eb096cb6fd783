namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiBoolValue: ParameterMultiValue
{
  public ParameterMultiBoolValue() : base(ReportParameterValueType.Boolean)
  {
  }

  public required bool[] Value { get; init; } = [];
}
