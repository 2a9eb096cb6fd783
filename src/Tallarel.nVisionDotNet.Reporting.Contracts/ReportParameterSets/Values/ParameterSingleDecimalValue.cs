namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleDecimalValue: ParameterSingleValue
{
  public ParameterSingleDecimalValue() : base(ReportParameterValueType.Decimal)
  {
  }

  public required decimal? Value { get; set; }

  public bool NullValue { get; set; }
}
