using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.Search;

public class SearchResult
{
    public required ReportTemplateSimpleDto Template { get; init; }
    public required ReportScheduleSimpleDto Schedule { get; init; }
}
