// Stand-in for Microsoft.AspNet.WebApi.Owin's HttpRequestMessage.GetOwinContext (the package does
// not restore here): the OWIN context of the request that UseWebApi handed to Web API.
using System.Collections.Generic;
using Microsoft.Owin;
using Owin;

namespace System.Net.Http
{
    public static class OwinHttpRequestMessageExtensions
    {
        /// <summary>Null when the request did not come through UseWebApi.</summary>
        public static IOwinContext GetOwinContext(this HttpRequestMessage request)
        {
            return request.Properties.TryGetValue(WebApiAppBuilderExtensions.OwinEnvironmentKey, out var value) && value is IDictionary<string, object> environment
                ? new OwinContext(environment)
                : null;
        }
    }
}
