/*
 * Contract for handlers that answer one request type with a response.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model;

using Request;
using Response;

public interface IHandle<T> where T : IRequest
{
    IResponse Handle(T request);
}
