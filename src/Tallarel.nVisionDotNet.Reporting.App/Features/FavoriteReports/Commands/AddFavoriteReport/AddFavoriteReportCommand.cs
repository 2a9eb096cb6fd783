/*
 * Records a favorite report for the calling user, pointing either straight at a report template or
 * at a report schedule. The handler first checks that the referenced record exists. If a matching
 * favorite already exists, it returns that favorite's id, so repeating the command creates no
 * duplicate. Otherwise it works out the template id, refuses header and footer templates, and adds
 * the new entity to the context; it makes no save call itself. The validator requires exactly one
 * of TemplateId and ScheduleId.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports.Commands.AddFavoriteReport;

using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Domain.FavoriteReports;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;


public class AddFavoriteReportCommand : ICommand<Guid>
{
    public Guid? TemplateId { get; init; }
    public Guid? ScheduleId { get; init; }
}

public sealed class AddFavoriteReportCommandHandler : ICommandHandler<AddFavoriteReportCommand, Guid>
{
    private readonly INVisionDbContext _dbContext;
    private readonly CallContext _callContext;

    public AddFavoriteReportCommandHandler(INVisionDbContext dbContext, CallContext callContext)
    {
        _dbContext = dbContext;
        _callContext = callContext;
    }

    public async Task<Guid> Handle(AddFavoriteReportCommand request, CancellationToken cancellationToken)
    {
        var userId = _callContext.GetUserId();
        // Only one of the two branches below fills this in; the validator's exactly-one rule is
        // what guarantees that one branch runs.
        var templateId = Guid.Empty;

        if (request.TemplateId.HasValue)
        {
            var templateExists = await _dbContext.ReportTemplates
                .AnyAsync(x => x.Id == request.TemplateId, cancellationToken);

            if (!templateExists)
            {
                throw new Reporting.App.Common.Exceptions.ApplicationRuleException(ErrorCode.ReportTemplateNotFound, $"Report template with ID {request.TemplateId} not found.");
            }

            // A template favorite matches only rows with no schedule, so a favorite made through a
            // schedule for the same template does not count as a duplicate here.
            var fav = await _dbContext.FavoriteReports
                .FirstOrDefaultAsync(x =>
                    x.UserId == userId &&
                    x.TemplateId == request.TemplateId &&
                    x.ScheduleId == null,
                    cancellationToken);
            if (fav != null)
            {
                return fav.Id;
            }

            templateId = request.TemplateId.Value;
        }

        if (request.ScheduleId.HasValue)
        {
            var scheduleExists = await _dbContext.ReportSchedules
                .AnyAsync(x => x.Id == request.ScheduleId, cancellationToken);

            if (!scheduleExists)
            {
                throw new Reporting.App.Common.Exceptions.ApplicationRuleException(ErrorCode.ReportScheduleNotFound, $"Report schedule with ID {request.ScheduleId} not found.");
            }

            // Schedule favorites are matched on the schedule alone, because the template is
            // implied by the schedule.
            var fav = await _dbContext.FavoriteReports
                .FirstOrDefaultAsync(x =>
                    x.UserId == userId &&
                    x.ScheduleId == request.ScheduleId,
                    cancellationToken);
            if (fav != null)
            {
                return fav.Id;
            }

            // The schedule's existence was checked just above, so FirstAsync is expected to find a
            // row; its template becomes the favorite's template.
            templateId = await _dbContext.ReportSchedules
                .Where(x => x.Id == request.ScheduleId)
                .Select(x => x.TemplateId)
                .FirstAsync(cancellationToken);
        }

        // Both paths meet here, so the header and footer check applies whether the template came
        // directly or through a schedule.
        var predefinedSpaceType = await _dbContext.ReportTemplates
            .Where(x => x.Id == templateId)
            .Select(x => x.PredefinedSpaceType)
            .FirstAsync(cancellationToken);

        if (predefinedSpaceType == PredefinedSpaceType.HeadersAndFooters)
        {
            throw new Reporting.App.Common.Exceptions.ApplicationRuleException(ErrorCode.CannotAddHeaderFooterToFavorites, $"Cannot add report template with ID {templateId} to favorites - headers and footers cannot be favorited.");
        }

        // ScheduleId is passed as given, so it stays null for a favorite made directly from a
        // template.
        var favoriteReport = FavoriteReport.Create(userId, templateId, request.ScheduleId);
        _dbContext.FavoriteReports.Add(favoriteReport);

        return favoriteReport.Id;
    }
}

/// <summary>
/// Exactly one id must be set: with neither set the first rule fails, and with both set the second
/// rule fails.
/// </summary>
public sealed class AddFavoriteReportCommandValidator : AbstractValidator<AddFavoriteReportCommand>
{
    public AddFavoriteReportCommandValidator()
    {
        RuleFor(x => x)
            .Must(x => x.TemplateId != null || x.ScheduleId != null)
            .WithMessage("Either 'TemplateId' or 'ScheduleId' must be set.");

        RuleFor(x => x)
            .Must(x => !(x.TemplateId != null && x.ScheduleId != null))
            .WithMessage("Cannot specify both 'TemplateId' and 'ScheduleId'.");
    }
}
