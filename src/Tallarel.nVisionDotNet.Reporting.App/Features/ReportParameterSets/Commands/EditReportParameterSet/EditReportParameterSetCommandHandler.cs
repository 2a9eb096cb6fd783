/*
 * Updates the name and parameter values of an existing report parameter set. It finds the set
 * under the same ownership rule as delete, checks that a new name is unique within its template,
 * and validates the parameters against the template layout. Only after all checks pass does it
 * mutate the entity.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.EditReportParameterSet;

using System.Linq;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;

public sealed class EditReportParameterSetCommandHandler :
    ICommandHandler<EditReportParameterSetCommand>
{
    private readonly INVisionDbContext dbContext;
    private readonly ILayoutService layoutService;
    private readonly CallContext callContext;

    public EditReportParameterSetCommandHandler(
        INVisionDbContext dbContext,
        ILayoutService layoutService,
        CallContext callContext)
    {
        this.dbContext = dbContext;
        this.layoutService = layoutService;
        this.callContext = callContext;
    }

    public async Task Handle(
        EditReportParameterSetCommand request,
        CancellationToken cancellationToken)
    {
        // The template is loaded eagerly because its LayoutData is needed for parameter validation
        // below.
        var query = this.dbContext.ReportParameterSets
            .Include(x => x.Template)
            .AsQueryable();

        // Non-admins can only see their own sets, so editing another user's set yields
        // NotFoundException.
        if (!this.callContext.HasRole(NVisionRoles.ReportAdmin))
        {
            query = query.Where(x => x.CreatedBy == this.callContext.GetUserId());
        }

        var parameterSet = await query
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (parameterSet is null)
        {
            throw new NotFoundException(
                request.Id,
                ErrorCode.ReportParameterSetNotFound,
                $"Report parameter set with ID {request.Id} not found.");
        }

        // The uniqueness check runs only when the name changes, so saving a set under its current
        // name never collides with itself.
        if (parameterSet.Name != request.Name)
        {
            // This lookup has no creator filter, so names must be unique per template across all
            // users' sets.
            var isNameInUse = await this.dbContext.ReportParameterSets
            .AnyAsync(x => x.TemplateId == parameterSet.TemplateId && x.Name == request.Name, cancellationToken);

            if (isNameInUse)
            {
                throw new ApplicationRuleException(ErrorCode.ReportParameterSetNameAlreadyExists, "Name already exists");
            }
        }

        // Validation runs before Rename and UpdateParameters, so a rejected request leaves the
        // entity untouched.
        this.layoutService.ValidateParameters(parameterSet.Template.LayoutData, request.Parameters);

        var data = request.Parameters.SerializeParameter();
        parameterSet.Rename(request.Name);
        parameterSet.UpdateParameters(data);
    }
}
