namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request
{
    /// <summary>
    /// A question one module asks another through HubProvider; the handler registered for its
    /// runtime type answers it.
    /// </summary>
    public interface IRequest
    {
    }
}
