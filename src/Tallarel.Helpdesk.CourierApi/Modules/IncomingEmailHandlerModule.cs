/*
 * Hands an incoming email to the resolved courier handler inside one context scope, then saves the
 * unit of work; if the handler throws, SaveChanges is skipped and the scope is still disposed.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Courier;
using Tallarel.HelpDesk.Domain.Handlers.Courier.Email;

namespace Tallarel.Helpdesk.CourierApi.Modules
{
    public class IncomingEmailHandlerModule : CourierModule, IIncomingEmailHandlerModule
    {
        public void OnNewMessage(IncomingEmailMessage message)
        {
            using (var ctx = new CourierContext())
            {
                var incomingEmail = ctx.Resolve<IIncomingEmailCourierHandler>();

                incomingEmail.OnNewMessage(message);

                ctx.SaveChanges();
            }
        }
    }
}
