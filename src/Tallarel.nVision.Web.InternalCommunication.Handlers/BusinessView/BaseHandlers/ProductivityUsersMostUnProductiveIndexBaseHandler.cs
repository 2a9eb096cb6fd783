/*
 * Answers a ProductivityUsersMostUnProductiveModel request by resolving
 * ProductivityUsersMostUnProductiveIndexHandler from the context and returning whatever its Handle
 * produces.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;
using Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView.BaseHandlers
{
    public class ProductivityUsersMostUnProductiveIndexBaseHandler : InternalCommunicationHandlerBase<BusinessViewInternalCommunicationContext, ProductivityUsersMostUnProductiveModel>
    {
        protected override IResponse Handle(ProductivityUsersMostUnProductiveModel request, EventHub.Context.IInternalCommunicationContext ctx)
        {
            // That handler casts its IRequest back to ProductivityUsersMostUnProductiveModel, so
            // this class's request type and that cast must stay the same type.
            return ctx.Resolve<ProductivityUsersMostUnProductiveIndexHandler>().Handle(request);
        }
    }
}
