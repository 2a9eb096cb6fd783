/*
 * Fifteen members numbered 0 to 14 in declaration order: DisplayId is 0 and
 * RelatedDeviceDepartment, the last, is 14.
 */
using System.ComponentModel;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering
{
    public enum Subject
    {
        DisplayId,
        Status,
        Priority,
        Subject,
        Category,
        LastUpdate,
        Requester,
        Assignee,
        RelatedDevice,
        CreationDate,
        Watched,
        AssigneeGroup,
        RequesterGroup,
        ApprovalPath,
        RelatedDeviceDepartment
    }
}
