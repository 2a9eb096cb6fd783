using System;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

public class ParameterMultiDateTimeValue : ParameterMultiValue
{
    public required DateTime[] Value { get; init; } = [];

    public ParameterMultiDateTimeValue() : base(ReportParameterValueType.DateTime)
    {
    }
}
