/*
 * Connects the newest unclosed tickets request to the helpdesk context's pipeline. Handle resolves
 * NewestUnclosedTicketsHandler from the context and returns that handler's response unchanged, so
 * any query logic or ordering lives in the resolved handler.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;

using EventHub = Tallarel.nVision.Web.InternalCommunication.EventHub;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk.BaseHandlers
{
    public class NewestUnclosedTicketsBaseHandler : InternalCommunicationHandlerBase<HelpdeskInternalCommunicationContext, NewestUnclosedTicketsModel>
    {
        protected override IResponse Handle(NewestUnclosedTicketsModel request, IInternalCommunicationContext ctx)
        {
            return ctx.Resolve<NewestUnclosedTicketsHandler>().Handle(request);
        }
    }
}
