/*
 * Deletes one report parameter set by ID. The handler builds a query that only report admins can
 * run unfiltered, loads the set and marks it for removal.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.DeleteReportParameterSet;
using System.Linq;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;

public record DeleteReportParameterSetCommand(Guid Id) : ICommand;

public sealed class DeleteReportParameterSetCommandHandler :
    ICommandHandler<DeleteReportParameterSetCommand>
{
    private readonly INVisionDbContext dbContext;
    private readonly CallContext callContext;

    public DeleteReportParameterSetCommandHandler(
        INVisionDbContext dbContext,
        CallContext callContext)
    {
        this.dbContext = dbContext;
        this.callContext = callContext;
    }

    public async Task Handle(DeleteReportParameterSetCommand request, CancellationToken cancellationToken)
    {
        var query = this.dbContext.ReportParameterSets
            .AsQueryable();

        // Users without the report admin role are limited to sets they created, so another user's
        // set is reported as not found rather than forbidden.
        if (!this.callContext.HasRole(NVisionRoles.ReportAdmin))
        {
            query = query.Where(x => x.CreatedBy == this.callContext.GetUserId());
        }

        var parameterSet = await query
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        // A missing ID and a set owned by someone else both end here.
        if (parameterSet is null)
        {
            throw new NotFoundException(
                request.Id,
                ErrorCode.ReportParameterSetNotFound,
                $"Report parameter set with ID {request.Id} not found.");
        }

        // This only marks the entity as removed in the context; no save is issued in this handler.
        this.dbContext.ReportParameterSets.Remove(parameterSet);
    }
}
