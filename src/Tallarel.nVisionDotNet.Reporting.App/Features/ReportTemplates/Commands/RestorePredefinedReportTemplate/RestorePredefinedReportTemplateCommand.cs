/*
 * Command naming a report template to reset to its predefined content and the folder to place it
 * in.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.RestorePredefinedReportTemplate;

public record RestorePredefinedReportTemplateCommand : ICommand
{
	public Guid ReportTemplateId { get; init; }
	public Guid ReportTemplateFolderId { get; init; }
}
