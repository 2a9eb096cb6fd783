/*
 * Answers a ProductivityUsersMostProductiveModel request by resolving
 * ProductivityUsersMostProductiveIndexHandler from the context and passing the request to it,
 * returning its response unchanged.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;
using Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView.BaseHandlers
{
    public class ProductivityUsersMostProductiveIndexBaseHandler : InternalCommunicationHandlerBase<BusinessViewInternalCommunicationContext, ProductivityUsersMostProductiveModel>
    {
        protected override IResponse Handle(ProductivityUsersMostProductiveModel request, EventHub.Context.IInternalCommunicationContext ctx)
        {
            // Resolve runs on every call, so which instance comes back depends on how the context
            // registers the handler.
            return ctx.Resolve<BusinessView.ProductivityUsersMostProductiveIndexHandler>().Handle(request);
        }
    }
}
