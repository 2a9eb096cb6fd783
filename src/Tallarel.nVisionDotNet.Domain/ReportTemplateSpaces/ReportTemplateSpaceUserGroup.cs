/*
 * Links a report template space to one user group id. ReportTemplateSpace adds and removes these
 * when it reconciles its user groups.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;

public class ReportTemplateSpaceUserGroup : IEntity
{
    public Guid ReportTemplateSpaceId { get; private set; }
    public int UserGroupId { get; private set; }

    internal ReportTemplateSpaceUserGroup(int userGroupId)
    {
        UserGroupId = userGroupId;
    }
}
