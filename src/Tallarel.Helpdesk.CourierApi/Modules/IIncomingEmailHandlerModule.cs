using Tallarel.Core.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    /// <summary>
    /// nVision hands each email it receives for the Helpdesk to this module.
    /// </summary>
    public interface IIncomingEmailHandlerModule
    {
        void OnNewMessage(IncomingEmailMessage message);
    }
}
