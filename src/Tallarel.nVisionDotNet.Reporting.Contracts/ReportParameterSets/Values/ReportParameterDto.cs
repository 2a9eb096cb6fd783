using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;

[JsonPolymorphic(TypeDiscriminatorPropertyName = "mode")]
[JsonDerivedType(typeof(SingleValueReportParameterDto), "Single")]
[JsonDerivedType(typeof(MultiValueReportParameterDto), "Multi")]
public abstract class ReportParameterDto
{
  protected ReportParameterDto(ReportParameterMode mode)
  {
    Mode = mode;
  }

  [JsonIgnore]
  public ReportParameterMode Mode { get; }

  public required string Key { get; init; }
}

public class SingleValueReportParameterDto : ReportParameterDto
{
  public SingleValueReportParameterDto() : base(ReportParameterMode.Single)
  {
  }

  public required ParameterSingleValue Data { get; init; }
}

public class MultiValueReportParameterDto : ReportParameterDto
{
  public MultiValueReportParameterDto() : base(ReportParameterMode.Multi)
  {
  }

  public required ParameterMultiValue Data { get; init; }
};
