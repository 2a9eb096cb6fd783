/*
 * Connects the unclosed tickets by category statistics request to the helpdesk context's pipeline.
 * Handle resolves UnclosedTicketStatisticsByCategoryHandler from the context and returns its
 * response unchanged. That handler must be registered in the container, as HelpdeskInstaller does.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using EventHub = Tallarel.nVision.Web.InternalCommunication.EventHub;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk.BaseHandlers
{
    public class UnclosedTicketStatisticsByCategoryBaseHandler : InternalCommunicationHandlerBase<HelpdeskInternalCommunicationContext, UnclosedTicketStatisticsByCategoryModel>
    {
        protected override IResponse Handle(UnclosedTicketStatisticsByCategoryModel request, IInternalCommunicationContext ctx)
        {
            return ctx.Resolve<UnclosedTicketStatisticsByCategoryHandler>().Handle(request);
        }
    }
}
