/*
 * Connects the category tree request to the helpdesk context's handler pipeline. Handle resolves
 * CategoriesTreeHandler from the context and returns that handler's response unchanged, so the
 * handler must be registered in the container, as HelpdeskInstaller does.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using EventHub = Tallarel.nVision.Web.InternalCommunication.EventHub;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk.BaseHandlers
{
    public class CategoriesTreeBaseHandler : InternalCommunicationHandlerBase<HelpdeskInternalCommunicationContext, CategoriesTreeModel>
    {
        protected override IResponse Handle(CategoriesTreeModel request, IInternalCommunicationContext ctx)
        {
            // No work is done here: the response comes straight from the resolved handler.
            return ctx.Resolve<CategoriesTreeHandler>().Handle(request);
        }
    }
}
