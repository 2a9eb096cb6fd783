/*
 * Creates a named parameter set for a report template. The handler loads the template and rejects
 * a missing one, then rejects a name already used on that template. It checks the supplied
 * parameters against the template's layout data, serializes them to JSON and adds the new entity
 * to the context. It returns the new entity's id without saving.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Commands.AddReportParameterSet;

using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

public sealed class AddReportParameterSetCommandHandler
    : ICommandHandler<AddReportParameterSetCommand, Guid>
{
    private INVisionDbContext _dbContext;
    private readonly ILayoutService _layoutService;

    public AddReportParameterSetCommandHandler(INVisionDbContext dbContext, ILayoutService layoutService)
    {
        _dbContext = dbContext;
        _layoutService = layoutService;
    }

    public async Task<Guid> Handle(AddReportParameterSetCommand request, CancellationToken cancellationToken)
    {
        // The whole template is loaded, not just checked for existence, because its LayoutData and
        // the entity itself are needed further down.
        var template = await _dbContext.ReportTemplates
            .FirstOrDefaultAsync(x => x.Id == request.TemplateId, cancellationToken);

        if (template == null)
        {
            throw new Reporting.App.Common.Exceptions.ApplicationRuleException(ErrorCode.ReportTemplateNotFound, $"Report template with ID {request.TemplateId} not found.");
        }

        // Names are unique per template only, so the same name may be used on a different
        // template.
        var exists = await _dbContext.ReportParameterSets
            .AnyAsync(x => x.TemplateId == request.TemplateId && x.Name == request.Name, cancellationToken);
        
        if (exists)
        {
            throw new Reporting.App.Common.Exceptions.ApplicationRuleException(ErrorCode.ReportParameterSetNameAlreadyExists, "Name already exists");
        }

        // Validation runs before serialization and creation, so the context is left unchanged if
        // it stops the handler.
        _layoutService.ValidateParameters(template.LayoutData, request.Parameters);

        // The parameters are stored on the entity as a serialized string rather than as separate
        // rows.
        var parametersJson = request.Parameters.SerializeParameter();

        var reportParameterSet = ReportParameterSet.Create(
            template,
            request.Name,
            parametersJson);
        
        _dbContext.ReportParameterSets.Add(reportParameterSet);
        
        return reportParameterSet.Id;
    }
}
