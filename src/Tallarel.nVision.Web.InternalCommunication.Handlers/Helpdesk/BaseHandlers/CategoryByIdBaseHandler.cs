/*
 * Connects the category-by-id request to the helpdesk context's handler pipeline. Handle resolves
 * CategoryByIdHandler from the context and passes the request to it, returning its response
 * unchanged. The handler must already be registered in the container.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using EventHub = Tallarel.nVision.Web.InternalCommunication.EventHub;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk.BaseHandlers
{
    public class CategoryByIdBaseHandler : InternalCommunicationHandlerBase<HelpdeskInternalCommunicationContext, CategoryById>
    {
        protected override IResponse Handle(CategoryById request, IInternalCommunicationContext ctx)
        {
            return ctx.Resolve<CategoryByIdHandler>().Handle(request);
        }
    }
}
