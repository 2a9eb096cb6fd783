/*
 * Both overloads return the container stored in the request's OWIN environment; the action-context
 * form goes through its request, so both read the same entry.
 */
using System.Net.Http;
using System.Web.Http.Controllers;
using Castle.Windsor;

namespace Tallarel.nVision.Web.RestApi.Extensions
{
    /// <summary>
    /// The per-request container that WindsorContainerScopeMiddleware put in the OWIN environment.
    /// </summary>
    public static class HttpRequestMessageExtensions
    {
        public static IWindsorContainer GetContainer(this HttpRequestMessage request)
        {
            // Reads it through OwinContextExtensions.GetContainer, under the key that SetContainer
            // writes.
            return request.GetOwinContext().GetContainer();
        }

        public static IWindsorContainer GetContainer(this HttpActionContext actionContext)
        {
            return actionContext.Request.GetContainer();
        }
    }
}
