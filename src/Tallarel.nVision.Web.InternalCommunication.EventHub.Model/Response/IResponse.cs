namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response
{
    /// <summary>
    /// The answer a handler returns for an IRequest; callers cast it to the concrete response.
    /// </summary>
    public interface IResponse
    {
    }
}
