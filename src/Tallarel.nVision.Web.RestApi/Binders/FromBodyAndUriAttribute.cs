using System;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace Tallarel.nVision.Web.RestApi.Binders
{
    /// <summary>
    /// Binds one model from the request body, then writes the route and query values onto it, so an
    /// id in the URI reaches the model. With no body the model stays null, as with [FromBody].
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class FromBodyAndUriAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new FromBodyAndUriParameterBinding(parameter);
        }
    }
}
