/*
 * Sends an outgoing message and reports any failure as a SendError result.
 */
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.Helpdesk.Users.Results;

namespace Tallarel.Helpdesk.Email.Remote
{
    public interface IEmailSenderRemoteModule
    {
        ResultOrError<SendError> Send(OutgoingEmailMessage message);
    }
}
