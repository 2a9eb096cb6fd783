namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiStringValue : ParameterMultiValue
{
    public required string[] Value { get; init; } = [];

    public ParameterMultiStringValue() : base(ReportParameterValueType.String)
    {
    }
}
