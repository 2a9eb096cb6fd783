namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiGuidValue: ParameterMultiValue
{
  public ParameterMultiGuidValue() : base(ReportParameterValueType.Guid)
  {
  }

  public required Guid[] Value { get; init; } = [];
}
