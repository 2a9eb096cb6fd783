/*
 * Finds one template version by the template's URL and version number, and loads its stored layout
 * as an XML report. It sets the template's name as the report's display name and returns the
 * serialized bytes. If no row matches, it throws a not-found error.
 */
using Microsoft.EntityFrameworkCore;

using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplateVersionLayout;

public class GetReportTemplateVersionLayoutQueryHandler : IQueryHandler<GetReportTemplateVersionLayoutQuery, byte[]>
{
    private readonly INVisionDbContext _dbContext;

    public GetReportTemplateVersionLayoutQueryHandler(INVisionDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<byte[]> Handle(GetReportTemplateVersionLayoutQuery request, CancellationToken cancellationToken)
    {
        // Query filters are ignored only for the templates side of the join, so the versions set
        // keeps its own filters. Only the name and layout data are fetched. If several rows match,
        // the first one returned is used.
        var reportData = await _dbContext.ReportTemplateVersions
            .Join(_dbContext.ReportTemplates.IgnoreQueryFilters(),
                version => version.ReportTemplateId,
                reportTemplate => reportTemplate.Id,
                (version, reportTemplate) => new { version, reportTemplate })
            .Where(n => n.reportTemplate.Url == request.ReportTemplateUrl && n.version.Number == request.VersionNumber)
            .Select(n => new { n.reportTemplate.Name, n.version.LayoutData })
            .FirstOrDefaultAsync(cancellationToken);

        if (reportData is null)
        {
            // The exception's first argument is the URL alone, even though the message names both
            // the URL and the version number.
            throw new NotFoundException(request.ReportTemplateUrl, ErrorCode.ReportTemplateNotFound, $"Report template version with url {request.ReportTemplateUrl} and version number {request.VersionNumber} not found.");
        }

        // The display name is taken from the template row's current name, so it replaces whatever
        // name the stored layout held.
        var xmlDocument = reportData.LayoutData
            .LoadXmlReport()
            .UpdateDisplayName(reportData.Name);

        return xmlDocument.ToBytes();
    }
}
