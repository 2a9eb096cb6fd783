namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiDecimalValue: ParameterMultiValue
{
  public ParameterMultiDecimalValue() : base(ReportParameterValueType.Decimal)
  {
  }

  public required decimal[] Value { get; init; } = [];
}
