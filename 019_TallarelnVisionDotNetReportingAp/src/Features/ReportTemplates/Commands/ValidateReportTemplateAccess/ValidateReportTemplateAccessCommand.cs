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

    /// <summary>
    /// Throws TemplateUriAccessDenied for every failure, whether unknown url, missing space or no
    /// shared group, so callers cannot tell the causes apart by code.
    /// </summary>
    public async Task Handle(ValidateReportTemplateAccessCommand command, CancellationToken cancellationToken)
    {
        var template = await _dbContext.ReportTemplates
            .FirstOrDefaultAsync(x => x.Url == command.Url, cancellationToken);

        if (template is null)
            throw new ApplicationRuleException(
                ErrorCode.TemplateUriAccessDenied,
                string.Format(_localizer[ExceptionMessage.ReportTemplateNotFoundByUrl], command.Url));

        var templateSpace = await _dbContext.ReportTemplateSpaces
            .Include(x => x.ReportTemplateSpaceUserGroupsOrNull)
            .FirstOrDefaultAsync(x => x.Id == template.SpaceId, cancellationToken);

        // Null when the calling user has no row; an empty list when the user belongs to no group.
        // Both deny access to non-public spaces.
        var userGroupIds = await _dbContext.Users
            .Where(x => x.Id == _callContext.UserId)
            .Select(x => x.Groups.Select(g => g.UserGroupId).ToList())
            .FirstOrDefaultAsync(cancellationToken);

        if (templateSpace is null)
            throw new ApplicationRuleException(
                ErrorCode.TemplateUriAccessDenied,
                string.Format(_localizer[ExceptionMessage.ReportTemplateSpaceNotFoundForTemplateUrl], command.Url,
                    template.SpaceId));

        // Public spaces admit anyone. Otherwise the user needs at least one group shared with the
        // space; for example, user groups {A, B} and space groups {B} grant access.
        var hasAccess = templateSpace.Visibility switch
        {
            ReportTemplateSpaceVisibility.Public => true,
            _ when userGroupIds is not null and not [] => templateSpace.ReportTemplateSpaceUserGroups.Any(x =>
                userGroupIds.Contains(x.UserGroupId)),
            _ => false
        };

        if (!hasAccess)
            throw new ApplicationRuleException(
                ErrorCode.TemplateUriAccessDenied,
                string.Format(
                    _localizer[ExceptionMessage.UserDoesNotBelongToGroupsOfReportTemplateSpaceOfReportTemplateWithUrl],
                    _callContext.UserId, templateSpace.Id, command.Url));
    }
}
