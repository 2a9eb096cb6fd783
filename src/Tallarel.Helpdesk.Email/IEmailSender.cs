/*
 * Sends an outgoing email message built by the helpdesk.
 */
using Tallarel.Helpdesk.DomainCore.Email.Message;

namespace Tallarel.Helpdesk.Email
{
    public interface IEmailSender
    {
        void Send(OutgoingEmailMessage message);
    }
}
