namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterSingleGuidValue: ParameterSingleValue
{
  public ParameterSingleGuidValue() : base(ReportParameterValueType.Guid)
  {
  }

  public required Guid? Value { get; set; }

  public bool NullValue { get; set; }
}
