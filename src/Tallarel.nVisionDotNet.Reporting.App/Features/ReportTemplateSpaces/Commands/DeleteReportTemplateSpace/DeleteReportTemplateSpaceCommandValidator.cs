/*
 * Rejects a delete command with an empty Id, so a command built without an id fails validation
 * before the handler runs.
 */
using FluentValidation;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.CommonRules;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.DeleteReportTemplateSpace;

public class DeleteReportTemplateSpaceCommandValidator : AbstractValidator<DeleteReportTemplateSpaceCommand>
{
    public DeleteReportTemplateSpaceCommandValidator()
    {
        RuleFor(x => x.Id).NotEmpty();
    }
}
