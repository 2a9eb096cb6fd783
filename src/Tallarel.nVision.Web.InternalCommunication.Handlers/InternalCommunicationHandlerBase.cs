/*
 * Gives each request a fresh communication context. The public Handle creates a new C, passes it
 * to the subclass's Handle and disposes it when that call returns or throws, so subclasses must
 * not keep the context beyond the call.
 */
using Tallarel.nVision.Web.InternalCommunication.EventHub.Context;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers
{
    public abstract class InternalCommunicationHandlerBase<C, T> : IHandle<T>
        where C : class, IInternalCommunicationContext, new()
        where T : IRequest
    {
        public IResponse Handle(T request)
        {
            using (var ctx = new C())
            {
                return Handle(request, ctx);
            }
        }

        protected abstract IResponse Handle(T request, IInternalCommunicationContext ctx);
    }
}
