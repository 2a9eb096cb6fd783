/*
 * Connects the unclosed tickets by priority statistics request to the helpdesk context's pipeline.
 * Handle resolves UnclosedTicketStatisticsByPriorityHandler from the context and returns its
 * response unchanged. That handler must be registered in the container, as HelpdeskInstaller does.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using EventHub = Tallarel.nVision.Web.InternalCommunication.EventHub;


namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk.BaseHandlers
{
    public class UnclosedTicketStatisticsByPriorityBaseHandler : InternalCommunicationHandlerBase<HelpdeskInternalCommunicationContext, UnclosedTicketStatisticsByPriorityModel>
    {
        protected override IResponse Handle(UnclosedTicketStatisticsByPriorityModel request, IInternalCommunicationContext ctx)
        {
            return ctx.Resolve<UnclosedTicketStatisticsByPriorityHandler>().Handle(request);
        }
    }
}
