using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;

[JsonPolymorphic(TypeDiscriminatorPropertyName = "type")]
[JsonDerivedType(typeof(ParameterSingleStringValueSnapshot), "String")]
[JsonDerivedType(typeof(ParameterSingleDateTimeValueSnapshot), "DateTime")]
[JsonDerivedType(typeof(ParameterSingleDateTimeRangeValueSnapshot), "DateTimeRange")]
[JsonDerivedType(typeof(ParameterSingleTimeSpanValueSnapshot), "TimeSpan")]
[JsonDerivedType(typeof(ParameterSingleInt32ValueSnapshot), "Int32")]
[JsonDerivedType(typeof(ParameterSingleInt64ValueSnapshot), "Int64")]
[JsonDerivedType(typeof(ParameterSingleFloatValueSnapshot), "Single")]
[JsonDerivedType(typeof(ParameterSingleDoubleValueSnapshot), "Double")]
[JsonDerivedType(typeof(ParameterSingleDecimalValueSnapshot), "Decimal")]
[JsonDerivedType(typeof(ParameterSingleBoolValueSnapshot), "Boolean")]
[JsonDerivedType(typeof(ParameterSingleGuidValueSnapshot), "Guid")]
public abstract class ParameterSingleValueSnapshot
{
  public abstract void Visit(string key, IParameterVisitor visitor);

  protected ParameterSingleValueSnapshot(ReportParameterValueType type)
  {
    Type = type;
  }

  [JsonIgnore]
  public ReportParameterValueType Type { get; }
  
  public bool NullValue { get; init; }
}

public class ParameterSingleStringValueSnapshot : ParameterSingleValueSnapshot
{
  public ParameterSingleStringValueSnapshot() : base(ReportParameterValueType.String)
  {
  }

  public required string Value { get; init; }

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleDateTimeValueSnapshot : ParameterSingleValueSnapshot
{
  public ParameterSingleDateTimeValueSnapshot() : base(ReportParameterValueType.DateTime)
  {
  }

  public required DateTime? Value { get; init; }
  
  public override void Visit(string key, IParameterVisitor visitor)
  {
    if (NullValue)
    {
      visitor.SetNullValue(key);
      return;
    }

    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleDateTimeRangeValueSnapshot: ParameterSingleValueSnapshot
{
  public ParameterSingleDateTimeRangeValueSnapshot() : base(ReportParameterValueType.DateTimeRange)
  {
  }

  public required DateTime? From { get; init; }
  public required DateTime? To { get; init; }

  public override void Visit(string key, IParameterVisitor visitor)
  {
    if (NullValue || From == null || To == null)
    {
      visitor.SetNullValue(key);
      return;
    }

    visitor.SetRange(key, From.Value, To.Value);
  }
}

public class ParameterSingleTimeSpanValueSnapshot: ParameterSingleValueSnapshot
{
  public ParameterSingleTimeSpanValueSnapshot() : base(ReportParameterValueType.TimeSpan)
  {
  }

  public required TimeSpan? Value { get; init; }
  
  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleInt32ValueSnapshot : ParameterSingleValueSnapshot
{
  public ParameterSingleInt32ValueSnapshot() : base(ReportParameterValueType.Int32)
  {
  }

  public required int? Value { get; init; }
  
  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleInt64ValueSnapshot : ParameterSingleValueSnapshot
{
  public ParameterSingleInt64ValueSnapshot() : base(ReportParameterValueType.Int64)
  {
  }

  public required long? Value { get; init; }
  
  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleFloatValueSnapshot : ParameterSingleValueSnapshot
{
  public ParameterSingleFloatValueSnapshot() : base(ReportParameterValueType.Single)
  {
  }

  public required float? Value { get; init; }
  
  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleDoubleValueSnapshot: ParameterSingleValueSnapshot
{
  public ParameterSingleDoubleValueSnapshot() : base(ReportParameterValueType.Double)
  {
  }

  public required double? Value { get; init; }
  
  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleDecimalValueSnapshot: ParameterSingleValueSnapshot
{
  public ParameterSingleDecimalValueSnapshot() : base(ReportParameterValueType.Decimal)
  {
  }

  public required decimal? Value { get; init; }
  
  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleBoolValueSnapshot: ParameterSingleValueSnapshot
{
  public ParameterSingleBoolValueSnapshot() : base(ReportParameterValueType.Boolean)
  {
  }

  public required bool? Value { get; init; }

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterSingleGuidValueSnapshot: ParameterSingleValueSnapshot
{
  public ParameterSingleGuidValueSnapshot() : base(ReportParameterValueType.Guid)
  {
  }

  public required Guid? Value { get; init; }

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}
