/*
 * Deletes a report template by id, after checking that no schedule references it and that it is
 * not predefined. If no template has the id, the handler returns without error and logs nothing.
 * If reports still reference the template, the row is kept and the entity's own Delete method is
 * called. Otherwise the entity is removed from the context and a deleted event is written to the
 * event log here. The validator rejects an empty id.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using FluentValidation;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.DeleteReportTemplate;

public sealed record DeleteReportTemplateCommand(Guid Id) : ICommand;

public sealed class DeleteReportTemplateCommandHandler : ICommandHandler<DeleteReportTemplateCommand>
{
    private INVisionDbContext _dbContext;
    private IEventLogService _eventLogService;

    public DeleteReportTemplateCommandHandler(INVisionDbContext dbContext, IEventLogService eventLogService)
    {
        _dbContext = dbContext;
        _eventLogService = eventLogService;
    }

    public async Task Handle(DeleteReportTemplateCommand command, CancellationToken cancellationToken)
    {
        // The schedule check runs before the lookup, so an id that has schedules but no template
        // still throws instead of returning silently.
        if (await _dbContext.ReportSchedules.AnyAsync(x => x.TemplateId == command.Id, cancellationToken))
        {
            throw new ApplicationRuleException(ErrorCode.CannotDeleteTemplateBecauseItHasActiveSchedules,
                $"Cannot delete template with ID {command.Id} because it has active schedules.");
        }

        var reportTemplate = await _dbContext.ReportTemplates.FirstOrDefaultAsync(x => x.Id == command.Id,
            cancellationToken);

        // A missing template is treated as already gone, so no exception is thrown and no event is
        // logged.
        if (reportTemplate == null)
        {
            return;
        }

        if (reportTemplate.IsPredefined)
        {
            throw new ApplicationRuleException(ErrorCode.CannotDeletePredefinedTemplate,
                $"Cannot delete predefined template with ID {command.Id}.");
        }

        var reportTemplateUsedByAnyReports =
            await _dbContext.Reports.AnyAsync(x => x.TemplateId == command.Id, cancellationToken);

        // When any report points at the template, removing the row is skipped and the entity's
        // Delete method runs instead. Only the else branch removes the row and logs the deleted
        // event.
        if (reportTemplateUsedByAnyReports)
        {
            reportTemplate.Delete();
        }
        else
        {
            _dbContext.ReportTemplates.Remove(reportTemplate);
            await _eventLogService.AddAsync(
                new ReportTemplateDeletedEvent(reportTemplate.Id, reportTemplate.Name, reportTemplate.Url),
                cancellationToken);
        }
    }
}

public sealed class DeleteReportTemplateCommandValidator : AbstractValidator<DeleteReportTemplateCommand>
{
    public DeleteReportTemplateCommandValidator()
    {
        // For a Guid, NotEmpty rejects Guid.Empty.
        RuleFor(x => x.Id)
            .NotEmpty();
    }
}
