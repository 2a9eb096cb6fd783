/*
 * Lists the schedules of one template that are not soft-deleted as DTOs, oldest first. Handle
 * drains an async iterator. The iterator runs one database query with the templates included, then
 * maps each entity in turn through the map service and awaits each mapping before it starts the
 * next.
 */
using System.Runtime.CompilerServices;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Queries.GetReportSchedules;

public sealed class GetReportSchedulesQueryHandler(
    INVisionDbContext dbContext,
    IReportScheduleMapService mapper) : IQueryHandler<GetReportSchedulesQuery, IReadOnlyCollection<ReportScheduleDto>>
{
    public async Task<IReadOnlyCollection<ReportScheduleDto>> Handle(
        GetReportSchedulesQuery request,
        CancellationToken cancellationToken)
        => await Enumerate(request, cancellationToken)
            .ToListAsync(cancellationToken);

    private async IAsyncEnumerable<ReportScheduleDto> Enumerate(
        GetReportSchedulesQuery request,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        var query = dbContext.ReportSchedules
            .Include(x => x.Template)
            .Where(x => x.TemplateId == request.TemplateId && !x.SoftDeleted);

        // A null, empty or whitespace name adds no filter. Any other value must equal the stored
        // name as given, with no trimming.
        if (!string.IsNullOrWhiteSpace(request.Name))
        {
            query = query.Where(x => x.Name == request.Name);
        }

        // All rows are loaded before mapping starts, so no database read is still open while
        // MapAsync runs.
        var entities = await query
            .OrderBy(x => x.CreatedDate)
            .ToListAsync(cancellationToken);

        foreach (var entity in entities)
        {
            // Results keep the CreatedDate order, and a template with no matching schedules yields
            // an empty list.
            yield return await mapper.MapAsync(entity, cancellationToken);
        }
    }
}
