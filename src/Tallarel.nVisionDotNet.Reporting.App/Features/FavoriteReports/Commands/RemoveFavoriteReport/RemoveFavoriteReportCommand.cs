/*
 * Removes the calling user's favorite that matches either a schedule or a template with no
 * schedule. The handler only marks the found entity for removal in the context. A favorite that
 * does not exist is silently ignored, so removing twice is harmless. The validator enforces the
 * same exactly-one rule as the add command.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
namespace Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports.Commands.RemoveFavoriteReport;

using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Domain.FavoriteReports;
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;


public sealed class RemoveFavoriteReportCommand : ICommand
{
    public Guid? TemplateId { get; init; }
    public Guid? ScheduleId { get; init; }
}

public sealed class RemoveFavoriteReportCommandHandler : ICommandHandler<RemoveFavoriteReportCommand>
{
    private readonly INVisionDbContext _dbContext;
    private readonly CallContext _callContext;

    public RemoveFavoriteReportCommandHandler(INVisionDbContext dbContext, CallContext callContext)
    {
        _dbContext = dbContext;
        _callContext = callContext;
    }

    public async Task Handle(RemoveFavoriteReportCommand request, CancellationToken cancellationToken)
    {
        var userId = _callContext.GetUserId();

        FavoriteReport? favoriteReport;

        // The schedule id is checked first. The template branch matches only favorites without a
        // schedule, so removing by template leaves favorites made through that template's
        // schedules in place.
        if (request.ScheduleId.HasValue)
        {
            favoriteReport = await _dbContext.FavoriteReports
                .FirstOrDefaultAsync(x =>
                    x.UserId == userId &&
                    x.ScheduleId == request.ScheduleId,
                    cancellationToken);
        }
        else
        {
            favoriteReport = await _dbContext.FavoriteReports
                .FirstOrDefaultAsync(x =>
                    x.UserId == userId &&
                    x.TemplateId == request.TemplateId &&
                    !x.ScheduleId.HasValue,
                    cancellationToken);
        }

        // A missing favorite is not an error; the command simply does nothing.
        if (favoriteReport == null)
        {
            return;
        }

        _dbContext.FavoriteReports.Remove(favoriteReport);
    }
}

public sealed class RemoveFavoriteReportCommandValidator : AbstractValidator<RemoveFavoriteReportCommand>
{
    public RemoveFavoriteReportCommandValidator()
    {
        RuleFor(x => x)
            .Must(x => x.TemplateId != null || x.ScheduleId != null)
            .WithMessage("Either 'TemplateId' or 'ScheduleId' must be set.");

        RuleFor(x => x)
            .Must(x => !(x.TemplateId != null && x.ScheduleId != null))
            .WithMessage("Cannot specify both 'TemplateId' and 'ScheduleId'.");
    }
}
