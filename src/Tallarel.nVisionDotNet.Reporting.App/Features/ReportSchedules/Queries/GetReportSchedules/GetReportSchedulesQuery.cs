/*
 * Query message asking for a read-only collection of report schedule DTOs, carrying a template id
 * and an optional name.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Queries.GetReportSchedules;

public class GetReportSchedulesQuery : IQuery<IReadOnlyCollection<ReportScheduleDto>>
{
    public Guid TemplateId { get; init; }

    public string? Name { get; init; }
}
