/*
 * Turns an incoming email into a new ticket or comment.
 */
using Tallarel.Helpdesk.DomainCore.Email.Message;

namespace Tallarel.Helpdesk.Email.Incoming
{
    internal interface ITicketFromEmailBuilder
    {
        void AddTicketOrCommentFromMessage(IncomingEmailMessage message);
    }
}
