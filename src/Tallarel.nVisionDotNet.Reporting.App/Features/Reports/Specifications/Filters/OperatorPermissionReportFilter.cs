namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Specifications.Filters;

using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using System.Linq.Expressions;

/// <summary>
/// Matches reports of templates an operator in the given groups may see: those in predefined or
/// public spaces, and those in spaces shared with one of the groups.
/// </summary>
public sealed class OperatorPermissionReportFilter : IFilter<Report>
{
    private readonly int[] _operatorGroupIds;

    public OperatorPermissionReportFilter(int[] operatorGroupIds) { _operatorGroupIds = operatorGroupIds; }

    public Expression<Func<Report, bool>> Filter => r =>
        r.Template.Folder.Space.IsPredefined
        || r.Template.Folder.Space.Visibility == ReportTemplateSpaceVisibility.Everyone
        || r.Template.Folder.Space.Visibility == ReportTemplateSpaceVisibility.AdminAndUserGroup
        && r.Template.Folder.Space.UserGroups.Any(g => _operatorGroupIds.Contains(g.UserGroupId));
}
