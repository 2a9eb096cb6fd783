/*
 * Creates a report template space and returns its id. It first rejects a name that another space
 * already uses, then builds the entity through the domain factory and adds it to the shared
 * context. Nothing is saved here; the new row is only added to the context.
 */
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Commands.AddReportTemplateSpace;

public sealed class AddReportTemplateSpaceCommandHandler : ICommandHandler<AddReportTemplateSpaceCommand, Guid>
{
    private readonly INVisionDbContext dbContext;

    public AddReportTemplateSpaceCommandHandler(INVisionDbContext dbContext)
    {
        this.dbContext = dbContext;
    }

    public async Task<Guid> Handle(AddReportTemplateSpaceCommand request, CancellationToken cancellationToken)
    {
        // The name check compares for equality as the database evaluates it and applies no
        // SoftDeleted filter in this query.
        if (await dbContext.ReportTemplateSpaces.AnyAsync(x => x.Name == request.Name, cancellationToken))
        {
            throw new ConflictException(ErrorCode.ReportTemplateSpaceNameAlreadyExists, $"A report template space with the name '{request.Name}' already exists.");
        }

        var space = ReportTemplateSpace.Create(request.Name, request.Visibility, request.UserGroupIds, request.Description);

        await dbContext.ReportTemplateSpaces.AddAsync(space, cancellationToken);

        // The id is taken straight from the added entity, before any save happens.
        return space.Id;
    }
}
