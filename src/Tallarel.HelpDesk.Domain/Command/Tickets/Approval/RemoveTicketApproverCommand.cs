/*
 * Command identifying one approver to remove, by ticket id and position order.
 */
using Tallarel.Core.Domain;
using System;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval
{
    public class RemoveTicketApproverCommand : ICommand
    {
        public Guid TicketId { get; set; }

        public int PositionOrder { get; set; }
    }
}
