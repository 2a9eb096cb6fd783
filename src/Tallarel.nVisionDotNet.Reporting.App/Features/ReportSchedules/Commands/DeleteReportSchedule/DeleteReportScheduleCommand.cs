/*
 * Deletes a report schedule by id. It either calls the schedule's own Delete method or removes the
 * row from the context, depending on whether the schedule still has reports that have not
 * succeeded. The handler loads the schedule with its template and throws NotFoundException when no
 * row matches. On the removal path it also queues an occurrence sync for the id and writes a
 * deletion entry to the event log. The validator only rejects an empty Guid.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Domain.ReportSchedules.Events;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.AsyncCommands.SyncReportScheduleOccurrence;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Cronos;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Commands.DeleteReportSchedule;

/// <summary>
/// Report schedule delete command
/// </summary>
/// <param name="Id">The report schedule id</param>
public record DeleteReportScheduleCommand(Guid Id) : ICommand;

/// <summary>
/// The report schedule delete command handler
/// </summary>
public sealed class DeleteReportScheduleCommandHandler(INVisionDbContext dbContext, IEventLogService eventLogService,ICommandScheduler commandScheduler) : ICommandHandler<DeleteReportScheduleCommand>
{
    private INVisionDbContext _dbContext = dbContext;
    private IEventLogService _eventLogService = eventLogService;
    private ICommandScheduler _commandScheduler=commandScheduler;

    public async Task Handle(DeleteReportScheduleCommand command, CancellationToken cancellationToken)
    {
        // Template is included because the deletion event built in the removal branch reads
        // Template.Name.
        var reportSchedule = await _dbContext.ReportSchedules
            .Include(x=>x.Template)
            .FirstOrDefaultAsync(x => x.Id == command.Id, cancellationToken);

        if (reportSchedule is null)
        {
            throw new NotFoundException(command.Id, ErrorCode.ReportScheduleNotFound, $"Report schedule with ID {command.Id} not found.");
        }

        // A report for this schedule counts here if its status is anything other than Succeeded,
        // whatever that status is. One such report is enough to send the handler down the Delete
        // branch.
        var existsReportsInProgress = await _dbContext.Reports
            .AnyAsync(x => x.ScheduleId == command.Id && x.GenerationStatus != ReportStatus.Succeeded, cancellationToken);

        if (existsReportsInProgress)
        {
            // Only the entity's own Delete method is called on this path; no sync is queued and no
            // event log entry is written here.
            reportSchedule.Delete();
        }
        else
        {
            _dbContext.ReportSchedules.Remove(reportSchedule);

            // The sync command carries only the schedule id, so it does not depend on the entity
            // object, which has been marked for removal.
            await _commandScheduler.ScheduleAsync(new SyncReportScheduleOccurrenceAsyncCommand
            {
                ReportScheduleId = reportSchedule.Id
            });

            await _eventLogService.AddAsync(
                new ReportScheduleDeletedEvent(reportSchedule.Id, reportSchedule.Name, reportSchedule.Template.Name, reportSchedule.CreatedBy),
                cancellationToken);
        }
    }
}

/// <summary>
/// Only checks that Id is not Guid.Empty; whether the schedule exists is checked by the handler.
/// </summary>
public class DeleteReportScheduleCommandValidator : AbstractValidator<DeleteReportScheduleCommand>
{
    public DeleteReportScheduleCommandValidator()
    {
        RuleFor(x => x.Id)
            .NotEmpty();
    }
}
