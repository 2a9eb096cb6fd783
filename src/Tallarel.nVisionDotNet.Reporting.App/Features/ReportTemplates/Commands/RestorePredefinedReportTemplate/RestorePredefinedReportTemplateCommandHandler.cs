/*
 * Resets a stored report template to its predefined name, description and layout and moves it into
 * a chosen folder. The handler loads the template and the folder, then maps the template's Url to
 * a predefined definition. It builds localized text and layout bytes from that definition. It then
 * hands everything, with the next version number, to the entity's RestorePredefined method. Any
 * failed lookup stops the command with an exception before the entity is changed.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Services.ReportTemplates.PredefinedReportTemplates;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.RestorePredefinedReportTemplate;

public class RestorePredefinedReportTemplateCommandHandler : ICommandHandler<RestorePredefinedReportTemplateCommand>
{
	private readonly INVisionDbContext _dbContext;
	private readonly IPredefinedReportTemplateService _predefinedReportTemplateService;

	public RestorePredefinedReportTemplateCommandHandler(INVisionDbContext dbContext, IPredefinedReportTemplateService predefinedReportTemplateService)
	{
		_dbContext = dbContext;
		_predefinedReportTemplateService = predefinedReportTemplateService;
	}
	
	public async Task Handle(RestorePredefinedReportTemplateCommand command, CancellationToken cancellationToken)
	{
		// IgnoreQueryFilters lets the lookup find templates that global query filters would hide.
		// The query stays tracked, so RestorePredefined changes the tracked entity.
		var reportTemplate = await _dbContext.ReportTemplates
			.IgnoreQueryFilters()
			.FirstOrDefaultAsync(x=> x.Id == command.ReportTemplateId, cancellationToken);
		
		if (reportTemplate == null)
		{
			throw new NotFoundException<ErrorCode>(command.ReportTemplateId, ErrorCode.ReportTemplateNotFound, $"Report template with id {command.ReportTemplateId} not found.");
		}
		
		// The folder is only read and passed along, so it is loaded without change tracking.
		var folder = await _dbContext.ReportTemplateFolders
			.AsNoTracking()
			.FirstOrDefaultAsync(x=> x.Id == command.ReportTemplateFolderId, cancellationToken);
		
		if (folder == null)
		{
			throw new ApplicationRuleException<ErrorCode>(ErrorCode.ReportTemplateFolderNotFound, new { Id = command.ReportTemplateFolderId }, $"Folder with id {command.ReportTemplateFolderId} not found.");
		}
		
		// A null result means the template's Url matches no predefined definition, so there is
		// nothing to restore from.
		var predefinedReport = PredefinedReportTemplate.Of(reportTemplate.Url);

		if (predefinedReport == null)
		{
			throw new ApplicationRuleException<ErrorCode>(ErrorCode.CannotEditPredefinedTemplate, new { ReportTemplateId = command.ReportTemplateId }, $"Report template with id {command.ReportTemplateId} is not originally predefined.");
		}
		
		var localizedName = _predefinedReportTemplateService.GetLocalizedReportName(predefinedReport);
		var localizedDescription = _predefinedReportTemplateService.GetLocalizedReportDescription(predefinedReport);
		var layoutData = PredefinedReportTemplateService.GetPredefinedXmlLayoutData(reportTemplate.Url, localizedName).ToBytes();
		// The new version number is one past the stored version count, e.g. 3 existing versions
		// give 4.
		var count = await _dbContext.ReportTemplateVersions.CountAsync(x => x.ReportTemplateId == reportTemplate.Id, cancellationToken) + 1;
		
		// The folder's space is taken from the predefined definition, not from the target folder.
		reportTemplate.RestorePredefined(localizedName, localizedDescription, layoutData, count, predefinedReport.Folder.Space.ToEnum(), folder);
	}
}
