/*
 * Edits a report template space after loading it together with its user groups. It throws
 * not-found for an unknown id and conflict when another space already has the new name. Otherwise
 * it applies the name, description and visibility through the entity's own methods. The changes
 * stay on the tracked entity and are not saved here.
 */
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.EditReportTemplateSpace;

public sealed class EditReportTemplateSpaceCommandHandler : ICommandHandler<EditReportTemplateSpaceCommand>
{
    private readonly INVisionDbContext dbContext;

    public EditReportTemplateSpaceCommandHandler(INVisionDbContext dbContext)
    {
        this.dbContext = dbContext;
    }

    public async Task Handle(EditReportTemplateSpaceCommand command, CancellationToken cancellationToken)
    {
        // UserGroups are loaded with the space, so the entity's current groups are in memory when
        // ChangeVisibility runs.
        var reportTemplateSpace = await dbContext.ReportTemplateSpaces
            .Include(x => x.UserGroups)
            .FirstOrDefaultAsync(x => x.Id == command.Id, cancellationToken);

        if (reportTemplateSpace is null)
        {
            throw new NotFoundException(command.Id, ErrorCode.ReportTemplateSpaceNotFound, $"Space with id {command.Id} not found.");
        }

        // The uniqueness query runs only when the name actually changes and leaves out this
        // space's own id. Resubmitting the current name skips the query entirely.
        if (reportTemplateSpace.Name != command.Name)
        {
            var userWithSameName = await dbContext.ReportTemplateSpaces
                .AnyAsync(x => x.Name == command.Name && x.Id != reportTemplateSpace.Id, cancellationToken);

            if (userWithSameName)
                throw new ConflictException(ErrorCode.ReportTemplateSpaceNameAlreadyExists, new { command.Name }, $"Space with name {command.Name} already exists.");
        }

        // All three updates run on every edit, even when the name or other values are unchanged.
        reportTemplateSpace.Rename(command.Name);
        reportTemplateSpace.SetDescription(command.Description);
        reportTemplateSpace.ChangeVisibility(command.Visibility, command.UserGroupIds);
    }
}
