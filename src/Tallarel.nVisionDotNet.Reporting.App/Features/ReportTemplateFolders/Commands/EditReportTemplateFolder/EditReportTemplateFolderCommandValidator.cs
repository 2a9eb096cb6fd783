/*
 * Validates an edit command: Id must not be Guid.Empty, and Name must pass the shared
 * ReportTemplateFolderName rule from CommonRules.
 */
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.CommonRules;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.EditReportTemplateFolder;

public class EditReportTemplateFolderCommandValidator : AbstractValidator<EditReportTemplateFolderCommand>
{
    public EditReportTemplateFolderCommandValidator()
    {
        RuleFor(x => x.Id).NotEmpty();

        RuleFor(x => x.Name).ReportTemplateFolderName();
    }
}
