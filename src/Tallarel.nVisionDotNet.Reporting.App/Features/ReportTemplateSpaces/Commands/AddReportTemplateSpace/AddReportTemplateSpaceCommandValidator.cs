/*
 * Validates the add-space command by applying the shared rules for space names and descriptions.
 * Visibility and user group ids are not checked here.
 */
using FluentValidation;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.CommonRules;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.AddReportTemplateSpace;

public class AddReportTemplateSpaceCommandValidator : AbstractValidator<AddReportTemplateSpaceCommand>
{
    public AddReportTemplateSpaceCommandValidator()
    {
        RuleFor(x => x.Name).ReportTemplateSpaceName();
        RuleFor(x => x.Description).ReportTemplateSpaceDescription();
    }
}
