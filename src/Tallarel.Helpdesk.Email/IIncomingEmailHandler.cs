/*
 * Receives each newly arrived incoming email message for handling.
 */
using Tallarel.Helpdesk.DomainCore.Email.Message;

namespace Tallarel.Helpdesk.Email
{
    public interface IIncomingEmailHandler
    {
        void OnNewMessage(IncomingEmailMessage message);
    }
}
