/*
 * Four modes for an approval template position, numbered from zero in declaration order.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template
{
    public enum ApprovalTemplatePositionDtoMode
    {
        UserIsSet,
        UserToSet,
        UserToSetOnCreateTicket,
        AutoAssignSupervisor
    }
}
