/*
 * Checks whether the given user has agent access to the ticket with the given id.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Application.Tickets
{
    public interface ITicketAccessValidateService
    {
        bool HasAgentAccessToTicket(Guid ticketId, User user);
    }
}
