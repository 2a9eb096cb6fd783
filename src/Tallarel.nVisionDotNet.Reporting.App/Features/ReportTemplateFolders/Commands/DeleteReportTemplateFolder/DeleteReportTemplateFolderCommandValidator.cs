/*
 * Rejects a delete command whose Id is Guid.Empty, the only Guid value that NotEmpty fails on.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.DeleteReportTemplateFolder;

public class DeleteReportTemplateFolderCommandValidator : AbstractValidator<DeleteReportTemplateFolderCommand>
{
    public DeleteReportTemplateFolderCommandValidator()
    {
        RuleFor(x => x.Id).NotEmpty();
    }
}
