/*
 * Creates a report template folder in a space after checking, in order, that the space exists,
 * that any requested parent exists and is itself top-level, and that no sibling already uses the
 * name. A failed check throws an ApplicationRuleException, or a ConflictException for a duplicate
 * name, before the folder is built. Otherwise the folder is added to the context and its Id is
 * returned.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Commands.AddReportTemplateFolder;

public class AddReportTemplateFolderCommandHandler(INVisionDbContext dbContext) : ICommandHandler<AddReportTemplateFolderCommand, Guid>
{
    public async Task<Guid> Handle(AddReportTemplateFolderCommand command, CancellationToken cancellationToken)
    {
        if (await dbContext.ReportTemplateSpaces.AnyAsync(x => x.Id == command.SpaceId, cancellationToken).ConfigureAwait(false) == false)
        {
            throw new ApplicationRuleException(ErrorCode.ReportTemplateSpaceNotFound,
                new { Id = command.SpaceId }, $"Space with id {command.SpaceId} not found.");
        }

        // Nesting stops at two levels. A parent whose own ParentId is null accepts children, but
        // adding under a folder that already has a parent throws.
        if (command.ParentId.HasValue)
        {
            var parentFolder = await dbContext.ReportTemplateFolders
                .Where(x => x.Id == command.ParentId)
                .Select(x => new { x.ParentId })
                .FirstOrDefaultAsync(cancellationToken).ConfigureAwait(false);

            if (parentFolder == null)
            {
                throw new ApplicationRuleException(ErrorCode.ReportTemplateFolderNotFound,
                    new { Id = command.ParentId.Value }, $"Folder with id {command.ParentId.Value} not found.");
            }

            if (parentFolder.ParentId.HasValue)
            {
                throw new ApplicationRuleException(ErrorCode.ReportTemplateFolderCannotBeNestedMore,
                    "Folder can't be nested more");
            }
        }

        // Names are unique per space and parent. A null ParentId matches only root folders, so the
        // same name can exist at the root and inside a folder.
        if (await dbContext.ReportTemplateFolders.AnyAsync(
                x => x.Name == command.Name && x.SpaceId == command.SpaceId && x.ParentId == command.ParentId,
                cancellationToken).ConfigureAwait(false))
        {
            throw new ConflictException(ErrorCode.ReportTemplateFolderNameAlreadyExists, new { command.Name },
                $"Folder with name {command.Name} already exists.");
        }

        var folder = ReportTemplateFolder.Create(command.Name, command.SpaceId, command.ParentId);

        await dbContext.ReportTemplateFolders.AddAsync(folder, cancellationToken).ConfigureAwait(false);

        return folder.Id;
    }
}
