/*
 * Lists the predefined report templates that the host may use and that already exist in the
 * database, for a restore choice. Predefined definitions are first filtered by the host's
 * configured modules. Then one current database row is picked per Url. The two sets are joined on
 * Url, localized text is added, and the result is sorted by localized name.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetPredefinedReportTemplatesToRestore;

public class GetPredefinedReportTemplatesToRestoreQueryHandler : IQueryHandler<GetPredefinedReportTemplatesToRestoreQuery, IReadOnlyCollection<PredefinedReportTemplatesToRestoreDto>>
{
	private readonly INVisionDbContext _dbContext;
	private readonly HostSettings _hostSettings;
	private readonly IPredefinedReportTemplateService _predefinedReportTemplateService;

	public GetPredefinedReportTemplatesToRestoreQueryHandler(INVisionDbContext dbContext, IOptions<HostSettings> hostSettings, IPredefinedReportTemplateService predefinedReportTemplateService)
	{
		_dbContext = dbContext;
		_hostSettings = hostSettings.Value;
		_predefinedReportTemplateService = predefinedReportTemplateService;
	}
	
	public async Task<IReadOnlyCollection<PredefinedReportTemplatesToRestoreDto>> Handle(GetPredefinedReportTemplatesToRestoreQuery request, CancellationToken cancellationToken)
	{
		// HasAccess checks each definition's Url against the host's module settings, so
		// definitions from disabled modules never reach the query.
		List<PredefinedReportTemplate> predefinedReports = PredefinedReportTemplate.All.Where(x => PredefinedReportTemplate.HasAccess(_hostSettings.NVisionModules, x.Url)).ToList();
		List<string> urls = predefinedReports.Select(x => x.Url).ToList();

		// Each Url group keeps its most recent row, using UpdatedDate and falling back to
		// CreatedDate when it is null. A row updated after another row's creation wins.
		// Soft-deleted rows are included and flagged.
		var currentReport = await 
		_dbContext.ReportTemplates
		.Where(x => urls.Contains(x.Url))
		.GroupBy(x => x.Url)
		.Select(x => x.OrderByDescending(x => x.UpdatedDate ?? x.CreatedDate).FirstOrDefault())
		.Select(x=> new
		{
			x!.Id,
			x.Url,
			CurrentName =  x.Name,
			x.FolderId,
			x.SoftDeleted
		})
		.ToListAsync(cancellationToken);
		
		// This is an inner join, so predefined definitions with no stored row are left out of the
		// result.
		List<PredefinedReportTemplatesToRestoreDto> reports = predefinedReports
			.Join(currentReport,
				predefinedReport => predefinedReport.Url,
				report => report.Url,
				(predefinedReport, report) => new PredefinedReportTemplatesToRestoreDto
				{
					Id = report.Id,
					Url = predefinedReport.Url,
					Name = _predefinedReportTemplateService.GetLocalizedReportName(predefinedReport),
					CurrentName = report.CurrentName,
					Description = _predefinedReportTemplateService.GetLocalizedReportDescription(predefinedReport),
					FolderId = report.FolderId,
					SoftDeleted = report.SoftDeleted,
					Module = predefinedReport.Module
				})
			.OrderBy(x => x.Name)
			.ToList();

		return reports;
	}
}
