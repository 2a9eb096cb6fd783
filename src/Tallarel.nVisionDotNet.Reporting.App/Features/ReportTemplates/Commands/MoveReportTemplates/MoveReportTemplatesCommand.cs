/*
 * Moves a set of report templates into one folder. It first checks that the folder exists and then
 * that every requested template exists, throwing on the first failure. The folder is read without
 * tracking. The templates are loaded tracked by the context, and each one is passed to its own
 * Move method with that folder. The validator requires a non-empty id list, no empty ids in it,
 * and a non-empty folder id.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using FluentValidation;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.MoveReportTemplates;

public class MoveReportTemplatesCommand : ICommand
{
    public Guid FolderId { get; init; }

    /// <summary>
    /// Because the property is required, callers must set the list in the object initializer, and
    /// that value replaces the empty default.
    /// </summary>
    public required IReadOnlyCollection<Guid> ReportTemplateIds { get; init; } = [];
}

public class MoveReportTemplatesCommandHandler : ICommandHandler<MoveReportTemplatesCommand>
{
    private INVisionDbContext _dbContext;

    public MoveReportTemplatesCommandHandler(INVisionDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task Handle(MoveReportTemplatesCommand command, CancellationToken cancellationToken)
    {
        var reportTemplateFolder = await _dbContext.ReportTemplateFolders
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.Id == command.FolderId, cancellationToken);

        if (reportTemplateFolder == null)
        {
            throw new ApplicationRuleException(ErrorCode.ReportTemplateFolderNotFound, new { command.FolderId },
                $"Folder with id {command.FolderId} not found.");
        }

        // EF Core translates Contains on the id collection into an IN filter, so all templates
        // load in one query.
        var reportTemplates = await _dbContext.ReportTemplates
            .Where(x => command.ReportTemplateIds.Contains(x.Id))
            .ToListAsync(cancellationToken);

        // Except returns the requested ids with no loaded template, and only the first is kept.
        // For example, if {A, B} is requested and only A is stored, the result is B. Except is
        // set-based, so duplicate ids in the request do not cause a false miss.
        var notFoundReportTemplateId = command.ReportTemplateIds
            .Except(reportTemplates.Select(x => x.Id))
            .FirstOrDefault();

        // FirstOrDefault yields Guid.Empty when every id was found. The validator rejects empty
        // ids, so Guid.Empty cannot be a real missing id here.
        if (notFoundReportTemplateId != Guid.Empty)
        {
            throw new NotFoundException(notFoundReportTemplateId, ErrorCode.ReportTemplateNotFound,
                $"Report template with id {notFoundReportTemplateId} not found.");
        }

        // Every template receives the same untracked folder instance.
        foreach (var reportTemplate in reportTemplates)
        {
            reportTemplate.Move(reportTemplateFolder);
        }
    }
}

public class MoveReportTemplatesCommandValidator : AbstractValidator<MoveReportTemplatesCommand>
{
    public MoveReportTemplatesCommandValidator()
    {
        RuleFor(x => x.ReportTemplateIds)
            .NotEmpty();

        RuleForEach(x => x.ReportTemplateIds)
            .NotEmpty()
            .WithMessage("Report template id cannot be empty.");

        RuleFor(x => x.FolderId)
            .NotEmpty();
    }
}
