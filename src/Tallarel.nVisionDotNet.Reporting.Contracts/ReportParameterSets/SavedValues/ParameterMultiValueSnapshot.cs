using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;
using Tallarel.nVisionDotNet.Reporting.Contracts.Users;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;

[JsonPolymorphic(TypeDiscriminatorPropertyName = "type")]
[JsonDerivedType(typeof(ParameterMultiStringValueSnapshot), "String")]
[JsonDerivedType(typeof(ParameterMultiDateTimeValueSnapshot), "DateTime")]
[JsonDerivedType(typeof(ParameterMultiDateTimeRangeValueSnapshot), "DateTimeRange")]
[JsonDerivedType(typeof(ParameterMultiTimeSpanValueSnapshot), "TimeSpan")]
[JsonDerivedType(typeof(ParameterMultiInt32ValueSnapshot), "Int32")]
[JsonDerivedType(typeof(ParameterMultiInt64ValueSnapshot), "Int64")]
[JsonDerivedType(typeof(ParameterMultiFloatValueSnapshot), "Single")]
[JsonDerivedType(typeof(ParameterMultiDoubleValueSnapshot), "Double")]
[JsonDerivedType(typeof(ParameterMultiDecimalValueSnapshot), "Decimal")]
[JsonDerivedType(typeof(ParameterMultiBoolValueSnapshot), "Boolean")]
[JsonDerivedType(typeof(ParameterMultiGuidValueSnapshot), "Guid")]
public abstract class ParameterMultiValueSnapshot
{
  public abstract void Visit(string key, IParameterVisitor visitor);

  protected ParameterMultiValueSnapshot(ReportParameterValueType type)
  {
    Type = type;
  }

  [JsonIgnore]
  public ReportParameterValueType Type { get; }
}

public class ParameterMultiStringValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiStringValueSnapshot() : base(ReportParameterValueType.String)
  {
  }

  public required string[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiDateTimeValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiDateTimeValueSnapshot() : base(ReportParameterValueType.DateTime)
  {
  }

  public required DateTime[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiDateTimeRangeValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiDateTimeRangeValueSnapshot() : base(ReportParameterValueType.DateTimeRange)
  {
  }
  
  public required ParameterMultiDateTimeRangeValue.DateTimeRange[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetRange(key, Value.Select(x => (x.From, x.To)));
  }
}
public class ParameterMultiTimeSpanValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiTimeSpanValueSnapshot() : base(ReportParameterValueType.TimeSpan)
  {
  }

  public required TimeSpan[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiInt32ValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiInt32ValueSnapshot() : base(ReportParameterValueType.Int32)
  {
  }

  public required int[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiInt64ValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiInt64ValueSnapshot() : base(ReportParameterValueType.Int64)
  {
  }

  public required long[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiFloatValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiFloatValueSnapshot() : base(ReportParameterValueType.Single)
  {
  }

  public required float[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiDoubleValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiDoubleValueSnapshot() : base(ReportParameterValueType.Double)
  {
  }

  public required double[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiDecimalValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiDecimalValueSnapshot() : base(ReportParameterValueType.Decimal)
  {
  }

  public required decimal[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiBoolValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiBoolValueSnapshot() : base(ReportParameterValueType.Boolean)
  {
  }

  public required bool[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}

public class ParameterMultiGuidValueSnapshot: ParameterMultiValueSnapshot
{
  public ParameterMultiGuidValueSnapshot() : base(ReportParameterValueType.Guid)
  {
  }

  public required Guid[] Value { get; init; } = [];

  public override void Visit(string key, IParameterVisitor visitor)
  {
    visitor.SetValue(key, Value);
  }
}
