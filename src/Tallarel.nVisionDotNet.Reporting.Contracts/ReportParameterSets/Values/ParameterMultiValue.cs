using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

[JsonPolymorphic(TypeDiscriminatorPropertyName = "type")]
[JsonDerivedType(typeof(ParameterMultiStringValue), nameof(ReportParameterValueType.String))]
[JsonDerivedType(typeof(ParameterMultiDateTimeValue), nameof(ReportParameterValueType.DateTime))]
[JsonDerivedType(typeof(ParameterMultiDateTimeRangeValue), nameof(ReportParameterValueType.DateTimeRange))]
[JsonDerivedType(typeof(ParameterMultiTimeSpanValue), nameof(ReportParameterValueType.TimeSpan))]
[JsonDerivedType(typeof(ParameterMultiInt32Value), nameof(ReportParameterValueType.Int32))]
[JsonDerivedType(typeof(ParameterMultiInt64Value), nameof(ReportParameterValueType.Int64))]
[JsonDerivedType(typeof(ParameterMultiFloatValue), nameof(ReportParameterValueType.Single))]
[JsonDerivedType(typeof(ParameterMultiDoubleValue), nameof(ReportParameterValueType.Double))]
[JsonDerivedType(typeof(ParameterMultiDecimalValue), nameof(ReportParameterValueType.Decimal))]
[JsonDerivedType(typeof(ParameterMultiBoolValue), nameof(ReportParameterValueType.Boolean))]
[JsonDerivedType(typeof(ParameterMultiGuidValue), nameof(ReportParameterValueType.Guid))]
public abstract class ParameterMultiValue
{
    protected ParameterMultiValue(ReportParameterValueType type)
    {
        Type = type;
    }

    [JsonIgnore]
    public ReportParameterValueType Type { get; }
}
