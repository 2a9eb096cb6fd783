/*
 * Edits an existing report schedule in place. The handler loads the schedule with its template and
 * checks the request's parameter values against the template layout. If the name changed, it
 * rejects a name already used by another schedule of the same template, and it resolves an
 * optional parameter set. It serializes the parameter values, the frequency as a cron expression
 * and the recipients. It then diffs old and new recipients and applies everything through the
 * entity's Rename, SetDescription, UpdateConfiguration and ChangeReportParameterSet methods. The
 * validator requires exactly one of ParameterSetId and ParameterValues.
 */
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.Values;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Cronos;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.CommonRules;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.CommonRules;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Commands.EditReportSchedule;

/// <summary>
/// Edit report schedule command
/// </summary>
public class EditReportScheduleCommand : ICommand
{
    /// <summary>
    /// The report schedule id
    /// </summary>
    public Guid Id { get; init; }

    /// <summary>
    /// The report schedule name
    /// </summary>
    public required string Name { get; init; }

    /// <summary>
    /// The report schedule description
    /// </summary>
    public required string Description { get; init; }

    /// <summary>
    /// The report parameter set id
    /// </summary>
    public required Guid? ParameterSetId { get; init; }

    /// <summary>
    /// The report schedule's parameter values
    /// </summary>
    public required ReportParameterDto[]? ParameterValues { get; init; }

    /// <summary>
    /// The report schedule frequency
    /// </summary>
    public required ReportFrequencyDto Frequency { get; set; }

    /// <summary>
    /// The report schedule recipient
    /// </summary>
    public required ReportRecipient Recipient { get; init; }

    /// <summary>
    /// The report schedule a start date
    /// </summary>
    public required DateTime StartDate { get; init; }

    /// <summary>
    /// The report file format
    /// </summary>
    public required ReportFileFormat FileFormat { get; init; }
}

/// <summary>
/// Edit report schedule command handler
/// </summary>
public sealed class EditReportScheduleCommandHandler(INVisionDbContext dbContext, ILayoutService layoutService) :
    ICommandHandler<EditReportScheduleCommand>
{
    private INVisionDbContext _dbContext = dbContext;
    private ILayoutService _layoutService = layoutService;

    public async Task Handle(EditReportScheduleCommand request, CancellationToken cancellationToken)
    {
        // Template is included because its LayoutData is needed for the parameter check that
        // follows.
        var existingReportSchedule = await _dbContext.ReportSchedules
            .Include(x=>x.Template)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (existingReportSchedule is null)
        {
            throw new NotFoundException(request.Id, ErrorCode.ReportScheduleNotFound, $"Report schedule with ID {request.Id} not found.");
        }

        _layoutService.ValidateParameters(existingReportSchedule.Template.LayoutData, request.ParameterValues);

        // Validate the name uniqueness if it was changed
        if (existingReportSchedule.Name != request.Name)
        {
            // Uniqueness is scoped to the schedule's template, so the same name may exist under
            // another template. The check only runs when the name differs by ordinal string
            // comparison in memory.
            var existingNameCheck = await _dbContext.ReportSchedules
                .AnyAsync(x => x.TemplateId == existingReportSchedule.TemplateId && x.Name == request.Name, cancellationToken);
            if (existingNameCheck)
            {
                throw new ApplicationRuleException(ErrorCode.ReportScheduleNameAlreadyExists, "Name already exists");
            }
        }

        // Retrieve report parameter set
        ReportParameterSet? parameterSet = null;
        if (request.ParameterSetId.HasValue)
        {
            // The set is looked up by id alone, and a missing set raises ApplicationRuleException,
            // not NotFoundException.
            parameterSet = await _dbContext.ReportParameterSets
                .FirstOrDefaultAsync(rps => rps.Id == request.ParameterSetId.Value, cancellationToken);

            if (parameterSet == null)
            {
                throw new ApplicationRuleException(ErrorCode.ReportParameterSetNotFound, $"Report parameter set with ID {request.ParameterSetId} not found.");
            }
        }

        // Serialize report parameter values
        string? parameterValuesJson = null;
        if (request.ParameterValues != null)
        {
            // Values are serialized only when supplied; when they are null, parameterValuesJson
            // stays null and the values update below is skipped.
            parameterValuesJson = request.ParameterValues!.SerializeParameter();
        }

        // Serialize frequency
        string cronExpression = request.Frequency.ToCronExpression();

        // Serialize recipients
        string recipientsJson = request.Recipient.SerializeRecipient();

        // Process recipients
        var existingRecipient = existingReportSchedule.RecipientsJson.DeserializeRecipient(Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance) ?? new ReportRecipient();
        var newRecipient = new ReportRecipient
        {
            EmailAddresses = request.Recipient.EmailAddresses.Except(existingRecipient.EmailAddresses, StringComparer.OrdinalIgnoreCase).ToList(),
            Users = request.Recipient.Users.Except(existingRecipient.Users).ToList()
        };
        var removedRecipient = new ReportRecipient
        {
            EmailAddresses = existingRecipient.EmailAddresses.Except(request.Recipient.EmailAddresses, StringComparer.OrdinalIgnoreCase).ToList(),
            Users = existingRecipient.Users.Except(request.Recipient.Users).ToList()
        };

        // An empty diff leads to null rather than an empty JSON list being passed to
        // UpdateConfiguration for the added or removed recipients.
        bool hasRecipientsAdded = newRecipient.EmailAddresses.Count > 0 || newRecipient.Users.Count > 0;
        bool hasRecipientsRemoved = removedRecipient.EmailAddresses.Count > 0 || removedRecipient.Users.Count > 0;

        // Rename is called even when the name is unchanged; the uniqueness check above only
        // guarded the changed case.
        existingReportSchedule.Rename(request.Name);

        // UpdateConfiguration, which follows, gets StartDate converted with ToUtc, the cron
        // expression, the full recipients JSON, and the added and removed JSON or null for each.
        existingReportSchedule.SetDescription(request.Description);

        // Update schedule configuration
        existingReportSchedule.UpdateConfiguration(
            request.FileFormat,
            cronExpression,
            request.StartDate.ToUtc(),
            recipientsJson,
            hasRecipientsAdded ? newRecipient.SerializeRecipient() : null,
            hasRecipientsRemoved ? removedRecipient.SerializeRecipient() : null);

        // Set or update the parameter set
        if (parameterSet != null)
        {
            // The validator requires exactly one of ParameterSetId and ParameterValues. For a
            // request that passes it, only one of the two ChangeReportParameterSet overloads runs.
            existingReportSchedule.ChangeReportParameterSet(parameterSet);
        }

        // Set or update the parameter values
        if (parameterValuesJson != null)
        {
            existingReportSchedule.ChangeReportParameterSet(parameterValuesJson);
        }
    }
}

public class EditReportScheduleCommandValidator : AbstractValidator<EditReportScheduleCommand>
{
    public EditReportScheduleCommandValidator()
    {
        RuleFor(x => x.Id)
            .NotEmpty();

        // Name must be non-empty and at most 200 characters. Description only has a 1000-character
        // limit, so an empty description is allowed.
        RuleFor(x => x.Name)
            .ReportScheduleName();

        RuleFor(x => x.Description)
            .ReportScheduleDescription();

        // Together with the next rule, this makes ParameterSetId and ParameterValues an exclusive
        // choice: both null fails here, and both set fails below.
        RuleFor(x => x)
            .Must(x => x.ParameterSetId != null || x.ParameterValues != null)
            .WithMessage("Either 'ParameterSetId' or 'ParameterValues' must be set.");

        RuleFor(x => x)
            .Must(x => x.ParameterSetId == null || x.ParameterValues == null)
            .WithMessage("Cannot specify both 'ParameterSetId' and 'ParameterValues'.");

        // Each supplied parameter value is checked with the shared ReportParameter rule.
        RuleForEach(x => x.ParameterValues)
             .ReportParameter();
    }
}
