/*
 * Command naming the ticket whose approval path is to be deleted.
 */
using Tallarel.Core.Domain;
using System;

namespace Tallarel.HelpDesk.Domain.Command.Tickets.Approval
{
    public class DeleteTicketApprovalPathCommand : ICommand
    {
        public Guid TicketId { get; set; }
    }
}
