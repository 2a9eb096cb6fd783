/*
 * Checks whether the calling user may access the report template with a given URL. It throws a
 * rule exception with the access-denied code when access is refused, and returns normally when it
 * is allowed. One query loads the template together with its folder, the folder's space and the
 * space's user groups. A second query loads the current user's group ids. A space visible to
 * everyone grants access. Otherwise the user needs at least one group that is also one of the
 * space's groups. A missing template, a missing space and having no matching group all use the
 * same error code, each with its own localized message.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Localization;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.ValidateReportTemplateAccess;

public record ValidateReportTemplateAccessCommand(string Url) : IProxyCommand;

public class ValidateReportTemplateAccessCommandHandler : IProxyCommandHandler<ValidateReportTemplateAccessCommand>
{
    private readonly INVisionDbContext _dbContext;
    private readonly CallContext _callContext;
    private readonly IStringLocalizer<ExceptionMessage> _localizer;

    public ValidateReportTemplateAccessCommandHandler(
        INVisionDbContext dbContext,
        CallContext callContext,
        IStringLocalizer<ExceptionMessage> localizer)
    {
        _dbContext = dbContext;
        _callContext = callContext;
        _localizer = localizer;
    }

    public async Task Handle(ValidateReportTemplateAccessCommand command, CancellationToken cancellationToken)
    {
        // The eager Include chain is needed because the visibility check below reads
        // templateSpace.UserGroups in memory.
        var template = await _dbContext.ReportTemplates
            .Include(x => x.Folder).ThenInclude(x => x.Space).ThenInclude(x => x.UserGroups)
            .FirstOrDefaultAsync(x => x.Url == command.Url, cancellationToken);

        if (template is null)
            throw new ApplicationRuleException(
                ErrorCode.ReportTemplateAccessDenied,
                string.Format(_localizer[ExceptionMessage.ReportTemplateNotFoundByUrl], command.Url));

        // A template without a loaded folder gives a null space here, and that case is rejected by
        // the check below.
        var templateSpace = template.Folder?.Space;

        // The group ids are queried before the null-space check, so this query runs even when
        // access will be refused or granted without it.
        var userGroupIds = await _dbContext.UserAllGroups
            .Where(x => x.UserId == _callContext.UserId)
            .Select(x => x.UserGroupId)
            .ToListAsync(cancellationToken);

        if (templateSpace is null)
            throw new ApplicationRuleException(
                ErrorCode.ReportTemplateAccessDenied,
                string.Format(_localizer[ExceptionMessage.ReportTemplateSpaceNotFoundForTemplateUrl], command.Url,
                    template.FolderId));

        // Example: if visibility is not Everyone, the user's groups are [g1, g2] and the space
        // lists g2, the result is true. A user with no groups gets an empty list and falls through
        // to false.
        var hasAccess = templateSpace.Visibility switch
        {
            ReportTemplateSpaceVisibility.Everyone => true,
            _ when userGroupIds is not null and not [] => templateSpace.UserGroups.Any(x =>
                userGroupIds.Contains(x.UserGroupId)),
            _ => false
        };

        // The message names the user id, the space id and the URL, so the log shows which
        // membership was missing.
        if (!hasAccess)
            throw new ApplicationRuleException(
                ErrorCode.ReportTemplateAccessDenied,
                string.Format(
                    _localizer[ExceptionMessage.UserDoesNotBelongToGroupsOfReportTemplateSpaceOfReportTemplateWithUrl],
                    _callContext.UserId, templateSpace.Id, command.Url));
    }
}
