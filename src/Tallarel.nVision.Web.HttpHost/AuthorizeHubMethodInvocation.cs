/*
 * Decides for each incoming hub call whether it may run, based only on the runtime type of the
 * hub. SignalRHub calls pass, SignalRHubSt calls pass only when GetAccessToSmartTime on the
 * request returns true, and any other hub is refused.
 */
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.SignalR;
using Tallarel.BusinessView.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR;
using Tallarel.Helpdesk.SignalR.Extensions;
using Castle.Windsor;
using Tallarel.Helpdesk.DomainModel.Users;


namespace Tallarel.nVision.Web.HttpHost
{
    public class AuthorizeHubMethodInvocation : IAuthorizeHubMethodInvocation
    {
        bool IAuthorizeHubMethodInvocation.AuthorizeHubMethodInvocation(Microsoft.AspNet.SignalR.Hubs.IHubIncomingInvokerContext hubIncomingInvokerContext, bool appliesToMethod)
        {
            // The types are compared exactly, so a subclass of either hub falls through to the
            // refusal at the end.
            if (hubIncomingInvokerContext.Hub.GetType() == typeof(SignalRHub))
            {
                return true;
            }
            else if(hubIncomingInvokerContext.Hub.GetType() == typeof(SignalRHubSt))
            {
                return hubIncomingInvokerContext.Hub.Context.Request.GetAccessToSmartTime();
            }
            return false;
        }

    }
}
