using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

[JsonPolymorphic(TypeDiscriminatorPropertyName = "type")]
[JsonDerivedType(typeof(ParameterSingleStringValue), "String")]
[JsonDerivedType(typeof(ParameterSingleDateTimeValue), "DateTime")]
[JsonDerivedType(typeof(ParameterSingleDateTimeRangeValue), "DateTimeRange")]
[JsonDerivedType(typeof(ParameterSingleTimeSpanValue), "TimeSpan")]
[JsonDerivedType(typeof(ParameterSingleInt32Value), "Int32")]
[JsonDerivedType(typeof(ParameterSingleInt64Value), "Int64")]
[JsonDerivedType(typeof(ParameterSingleFloatValue), "Single")]
[JsonDerivedType(typeof(ParameterSingleDoubleValue), "Double")]
[JsonDerivedType(typeof(ParameterSingleDecimalValue), "Decimal")]
[JsonDerivedType(typeof(ParameterSingleBoolValue), "Boolean")]
[JsonDerivedType(typeof(ParameterSingleGuidValue), "Guid")]
public abstract class ParameterSingleValue
{
  protected ParameterSingleValue(ReportParameterValueType type)
  {
    Type = type;
  }

  [JsonIgnore]
  public ReportParameterValueType Type { get; }
}
