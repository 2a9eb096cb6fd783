/*
 * Contract for handling each new incoming email message, with no result returned.
 */
using Tallarel.Core.Domain.Model.Utils.Email;

namespace Tallarel.HelpDesk.Domain.Handlers.Courier.Email
{
    public interface IIncomingEmailCourierHandler
    {
        void OnNewMessage(IncomingEmailMessage message);
    }
}
