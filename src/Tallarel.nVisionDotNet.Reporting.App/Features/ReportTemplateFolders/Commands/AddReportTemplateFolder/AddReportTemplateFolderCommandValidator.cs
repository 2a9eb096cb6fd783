/*
 * Rejects malformed add-folder commands. The name goes through the shared folder-name rule,
 * SpaceId must not be the empty Guid, and ParentId may be null but not Guid.Empty.
 */
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.CommonRules;
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.AddReportTemplateFolder;

public class AddReportTemplateFolderCommandValidator : AbstractValidator<AddReportTemplateFolderCommand>
{
    public AddReportTemplateFolderCommandValidator()
    {
        RuleFor(x => x.Name)
            .ReportTemplateFolderName();

        RuleFor(x => x.SpaceId)
            .NotEmpty();

        RuleFor(x => x.ParentId)
            .NotEqual(Guid.Empty);
    }
}
