/*
 * Contract for turning an incoming e-mail from a sender user into a comment or follow-up on an
 * existing ticket, or into a new ticket.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tic = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.HelpDesk.Domain.Interface.Tickets.Builder
{
    public interface ITicketFromEmailBuilder
    {
        void AddCommentFromMessage(Tic ticket, User sender, IncomingEmailMessage message);

        void AddFollowUpTicketFromMessage(Tic ticket, User sender, IncomingEmailMessage message);

        void AddNewTicketFromMessage(User sender, IncomingEmailMessage message);
    }
}
