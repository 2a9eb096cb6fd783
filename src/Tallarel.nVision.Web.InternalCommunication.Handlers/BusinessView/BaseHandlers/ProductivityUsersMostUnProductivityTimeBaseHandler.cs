/*
 * Answers a ProductivityUsersMostUnProductivityTime request by resolving
 * ProductivityUsersMostUnProductiveTimeHandler from the context and returning its response.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;
using Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.BusinessView.BaseHandlers
{
    public class ProductivityUsersMostUnProductivityTimeBaseHandler : InternalCommunicationHandlerBase<BusinessViewInternalCommunicationContext,ProductivityUsersMostUnProductivityTime>
    {
        protected override IResponse Handle(ProductivityUsersMostUnProductivityTime request, EventHub.Context.IInternalCommunicationContext ctx)
        {
            // The resolved handler casts the request to the SecurityDashboard
            // ProductivityUsersMostUnProductivityTime type, which this class's generic argument
            // must match or the cast fails at runtime.
            return ctx.Resolve<BusinessView.ProductivityUsersMostUnProductiveTimeHandler>().Handle(request);
        }
    }
}
