/*
 * Creates a report schedule for an existing template. It checks the parameter values against the
 * template layout, rejects a name already used under the same template, and resolves an optional
 * parameter set. It then converts the frequency to a cron expression and serializes the recipient
 * before building the schedule. The handler adds the schedule to the context without calling save
 * and returns its ID.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Commands.AddReportSchedule;

public sealed class AddReportScheduleCommandHandler(
    INVisionDbContext dbContext,
    ILayoutService layoutService)
    : ICommandHandler<AddReportScheduleCommand, Guid>
{
    public async Task<Guid> Handle(AddReportScheduleCommand request, CancellationToken cancellationToken)
    {
        var template = await dbContext.ReportTemplates
            .FirstOrDefaultAsync(x => x.Id == request.TemplateId, cancellationToken);

        if (template is null)
        {
            throw new ApplicationRuleException(ErrorCode.ReportTemplateNotFound, $"Report template with ID {request.TemplateId} not found.");
        }

        // This runs before the name and parameter set checks, so a layout mismatch is reported
        // first. ParameterValues can be null here when the request names a parameter set instead.
        layoutService.ValidateParameters(template.LayoutData, request.ParameterValues);

        // Name uniqueness is scoped to the template, so the same name under a different template
        // passes this check.
        var exists = await dbContext.ReportSchedules
            .AnyAsync(x => x.TemplateId == request.TemplateId && x.Name == request.Name, cancellationToken);
        if (exists)
        {
            throw new ApplicationRuleException(ErrorCode.ReportScheduleNameAlreadyExists, "Name already exists");
        }

        ReportParameterSet? parameters = null;
        // The parameter set ID is optional, but when one is given it must exist, or the request
        // fails.
        if (request.ParameterSetId != null)
        {
            parameters = await dbContext.ReportParameterSets
                .FirstOrDefaultAsync(x => x.Id == request.ParameterSetId, cancellationToken);

            if (parameters is null)
            {
                throw new ApplicationRuleException(ErrorCode.ReportParameterSetNotFound, $"Report parameter set with ID {request.ParameterSetId} not found.");
            }
        }

        // This stays null when only a parameter set is given, which is the case the validator
        // allows.
        string? parameterValues = null;
        if (request.ParameterValues != null)
        {
            parameterValues = request.ParameterValues.SerializeParameter();
        }

        var repeat = request.Frequency.ToCronExpression();

        var recipient = request.Recipient.SerializeRecipient();

        ReportSchedule schedule;
        // The parameter set overload wins whenever a set was found. The validator keeps the
        // request from carrying both a set and parameter values.
        if (parameters is not null)
        {
            // A missing start date falls back to the current UTC time, so the schedule starts from
            // now.
            schedule = ReportSchedule.Create(
                template,
                parameters, 
                request.Name,
                request.Description,
                request.FileFormat,
                repeat,
                request.StartDate?.ToUtc() ?? DateTime.UtcNow,
                recipient);
        }
        else
        {
            schedule = ReportSchedule.Create(
                template,
                parameterValues,
                request.Name,
                request.Description,
                request.FileFormat,
                repeat,
                request.StartDate?.ToUtc() ?? DateTime.UtcNow,
                recipient);
        }

        // Add only tracks the new entity; no save happens in this handler.
        dbContext.ReportSchedules.Add(schedule);

        return schedule.Id;
    }
}
