/*
 * Command recording an approval decision on a ticket. It carries an optional position order and
 * user id, the decision result and free-text content.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Approvals;
using System;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval
{
    public class MakeDecisionCommand : ICommand
    {
        public Guid TicketId { get; set; }

        public int? PositionOrder { get; set; }

        public int? UserId { get; set; }

        public ApprovalResultType Decision { get; set; }

        public string Content { get; set; }
    }
}
