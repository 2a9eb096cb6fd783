/*
 * Lists one template's report parameter sets as simple DTOs, ordered by name. The list can be
 * narrowed to an exact name. Callers without the report admin role see only the sets they created.
 * Filters build up on one queryable, and the database runs it once at the end.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using Mapster;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Queries.GetReportParameterSets;

public sealed class GetReportParameterSetsQueryHandler(
    INVisionDbContext dbContext,
    IMapper mapper,
    CallContext callContext)
    : IQueryHandler<GetReportParameterSetsQuery, IReadOnlyCollection<ReportParameterSetSimpleDto>>
{
    public async Task<IReadOnlyCollection<ReportParameterSetSimpleDto>> Handle(
        GetReportParameterSetsQuery request,
        CancellationToken cancellationToken)
    {
        var query = dbContext.ReportParameterSets
            .Where(x => x.TemplateId == request.TemplateId);

        // A null, empty or whitespace name adds no filter; any other value must match exactly.
        if (!string.IsNullOrWhiteSpace(request.Name))
            query = query.Where(x => x.Name == request.Name);

        // Admins skip this filter and see every creator's sets for the template.
        if (!callContext.HasRole(NVisionRoles.ReportAdmin))
            query = query.Where(x => x.CreatedBy == callContext.GetUserId());

        // ProjectToType puts the DTO mapping into the query expression, so it runs before the list
        // is read.
        return await query.OrderBy(x => x.Name).ProjectToType<ReportParameterSetSimpleDto>(mapper.Config).ToListAsync(cancellationToken);
    }
}
