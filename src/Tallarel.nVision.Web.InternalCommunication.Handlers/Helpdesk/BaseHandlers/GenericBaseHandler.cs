/*
 * Generic form of the helpdesk delegating handlers: it resolves THandler from the context and
 * passes the TModel request to it. It lets a new pairing be wired without writing another
 * one-method class.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk.BaseHandlers
{
    /// <summary>
    /// The constraints guarantee at compile time that THandler accepts TModel. THandler must still
    /// be registered in the container, or resolution fails at run time.
    /// </summary>
    public class GenericBaseHandler<TModel, THandler> : InternalCommunicationHandlerBase<HelpdeskInternalCommunicationContext, TModel>
        where TModel : IRequest
        where THandler : IHandle<TModel>
    {
        protected override IResponse Handle(TModel request, IInternalCommunicationContext ctx)
        {
            return ctx.Resolve<THandler>().Handle(request);
        }
    }
}
