/*
 * Input shapes for approval paths on a ticket. AddTicketApprovalPathCommandInput carries an array
 * of positions and an optional path type. Each position has a mode, an optional user and a hint.
 * ChangeTicketApprovalPathTypeCommandInput carries only the path type, which is required there.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval.Template;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval
{
    public class AddTicketApprovalPathCommandPosition
    {

        public ApprovalTemplatePositionDtoMode Mode { get; set; }

        /// <summary>
        /// Nullable, so a position can be sent with no user chosen.
        /// </summary>
        public int? UserId { get; set; }

        public string Hint { get; set; }
    }

    public class ChangeTicketApprovalPathTypeCommandInput
    {
        [Required]
        public ApprovalPathTypeEnum ApprovalPathType { get; set; }
    }

    /// <summary>
    /// Request data to create and save an approval path on a ticket.
    /// </summary>
    public class AddTicketApprovalPathCommandInput
    {
        public AddTicketApprovalPathCommandPosition[] Positions { get; set; }

        public ApprovalPathTypeEnum? ApprovalPathType { get; set; }
    }
}
