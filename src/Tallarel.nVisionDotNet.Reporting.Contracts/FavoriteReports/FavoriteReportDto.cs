using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.FavoriteReports;

public class FavoriteReportDto
{
  public required ReportTemplateSimpleDto Template { get; init; }
  public required ReportScheduleSimpleDto Schedule { get; init; }
  public required DateTime CreatedDate { get; init; }
}
