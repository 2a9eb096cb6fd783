using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;

[JsonPolymorphic(TypeDiscriminatorPropertyName = "mode")]
[JsonDerivedType(typeof(SingleValueReportParameterSnapshot), "Single")]
[JsonDerivedType(typeof(MultiValueReportParameterSnapshot), "Multi")]
public abstract class ReportParameterSnapshot : IParameterOwner
{
  public abstract void Visit(IParameterVisitor visitor);
  
  protected ReportParameterSnapshot(ReportParameterMode mode)
  {
    Mode = mode;
  }

  [JsonIgnore]
  public ReportParameterMode Mode { get; }

  public required string Key { get; init; }
}

public class SingleValueReportParameterSnapshot: ReportParameterSnapshot
{
  public SingleValueReportParameterSnapshot() : base(ReportParameterMode.Single)
  {
  }

  public required ParameterSingleValueSnapshot Data { get; init; }

  public override void Visit(IParameterVisitor visitor)
  {
    Data.Visit(Key, visitor);
  }
}

public class MultiValueReportParameterSnapshot: ReportParameterSnapshot
{
  public MultiValueReportParameterSnapshot() : base(ReportParameterMode.Multi)
  {
  }

  public required ParameterMultiValueSnapshot Data { get; init; }

  public override void Visit(IParameterVisitor visitor)
  {
    Data.Visit(Key, visitor);
  }
}
