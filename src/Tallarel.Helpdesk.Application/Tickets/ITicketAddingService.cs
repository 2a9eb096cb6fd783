/*
 * Creates tickets in two ways: AddTicket takes a prepared Ticket, while CreateIssueTicket builds
 * one from a message, files and the current user.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketAddingService
    {
        Ticket AddTicket(Ticket ticket);

        Ticket CreateIssueTicket(string message, IList<File> attachments, User currentUser);
    }
}
