/*
 * Rejects restore commands whose template id or folder id is empty.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.RestorePredefinedReportTemplate;

public class RestorePredefinedReportTemplateCommandValidator : AbstractValidator<RestorePredefinedReportTemplateCommand>
{
	public RestorePredefinedReportTemplateCommandValidator()
	{
		// NotEmpty on a Guid fails for Guid.Empty.
		RuleFor(x=> x.ReportTemplateId)
			.NotEmpty();
		
		RuleFor(x=> x.ReportTemplateFolderId)
			.NotEmpty();
	}
}
