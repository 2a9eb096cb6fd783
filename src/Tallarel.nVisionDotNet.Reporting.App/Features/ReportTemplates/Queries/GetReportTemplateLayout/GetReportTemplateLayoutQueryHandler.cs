/*
 * Looks up a report template by exact Url, bypassing global query filters, and returns its layout
 * bytes. When no row matches or the layout is null, it returns an empty array instead of null.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateLayout;

public sealed class GetReportTemplateLayoutQueryHandler(INVisionDbContext dbContext)
    : IQueryHandler<GetReportTemplateLayoutQuery, byte[]>
{
    private readonly INVisionDbContext _dbContext = dbContext;

    public async Task<byte[]> Handle(GetReportTemplateLayoutQuery request, CancellationToken cancellationToken)
    {
        // Only LayoutData is projected. If several templates share the Url, FirstOrDefaultAsync
        // takes whichever unordered row comes first.
        return await _dbContext.ReportTemplates.IgnoreQueryFilters()
                   .Where(report => report.Url == request.Url)
                   .Select(report => report.LayoutData)
                   .FirstOrDefaultAsync(cancellationToken) ?? Array.Empty<byte>();
    }
}
