/*
 * Validates a move of several folders to a new space and an optional parent. It rejects an empty
 * id list, any Guid.Empty id, and a parent that is one of the folders being moved.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.MoveReportTemplateFolders;

public class MoveReportTemplateFoldersCommandValidator : AbstractValidator<MoveReportTemplateFoldersCommand>
{
    public MoveReportTemplateFoldersCommandValidator()
    {
        RuleFor(x => x.ReportTemplateFolderIds).NotEmpty();
        RuleForEach(x => x.ReportTemplateFolderIds).NotEmpty();
        RuleFor(x => x.NewSpaceId).NotEmpty();
        // NotEqual lets null through, so only an explicit Guid.Empty parent fails here.
        RuleFor(x => x.NewParentId).NotEqual(Guid.Empty);

        // The When guard ensures NewParentId has a value before the Must rule reads
        // parentId!.Value.
        When(command => command.NewParentId is not null, () =>
        {
            RuleFor(x => x.NewParentId)
                .Must((command, parentId) => !command.ReportTemplateFolderIds
                    .ToList()
                    .Contains(parentId!.Value))
                .WithMessage(
                    $"{nameof(MoveReportTemplateFoldersCommand.NewParentId)} cannot be equal to any value in {nameof(MoveReportTemplateFoldersCommand.ReportTemplateFolderIds)}");
        });
    }
}
