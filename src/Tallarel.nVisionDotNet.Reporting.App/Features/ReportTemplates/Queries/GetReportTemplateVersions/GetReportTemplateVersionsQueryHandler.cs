/*
 * Lists the versions of one report template. Each row is mapped to the version DTO inside the
 * database query through Mapster's projection, and the handler returns the materialized list.
 */
using Mapster;

using Microsoft.EntityFrameworkCore;

using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateVersions;

public class GetReportTemplateVersionsQueryHandler : IQueryHandler<GetReportTemplateVersionsQuery, IReadOnlyCollection<ReportTemplateVersionDto>>
{
    private readonly INVisionDbContext _dbContext;

    public GetReportTemplateVersionsQueryHandler(INVisionDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<IReadOnlyCollection<ReportTemplateVersionDto>> Handle(GetReportTemplateVersionsQuery query, CancellationToken cancellationToken)
    {
        // No ordering is applied, so versions come back in whatever order the database returns. An
        // identifier with no versions gives an empty list rather than an error.
        var result = await _dbContext.ReportTemplateVersions
            .Where(version => version.ReportTemplateId == query.ReportTemplateId)
            .ProjectToType<ReportTemplateVersionDto>()
            .ToListAsync(cancellationToken);

        return result;
    }
}
