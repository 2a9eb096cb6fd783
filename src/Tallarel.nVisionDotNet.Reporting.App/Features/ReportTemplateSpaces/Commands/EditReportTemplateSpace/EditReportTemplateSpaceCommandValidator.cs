/*
 * Validates the edit command. Id must not be empty, and the name and description follow the same
 * shared rules used when adding a space.
 */
using FluentValidation;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.CommonRules;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.EditReportTemplateSpace;

public class EditReportTemplateSpaceCommandValidator : AbstractValidator<EditReportTemplateSpaceCommand>
{
    public EditReportTemplateSpaceCommandValidator()
    {
        RuleFor(x => x.Id).NotEmpty();
        RuleFor(x => x.Name).ReportTemplateSpaceName();
        RuleFor(x => x.Description).ReportTemplateSpaceDescription();
    }
}
