using System;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace Tallarel.nVision.Web.RestApi.Binders
{
    /// <summary>
    /// For a DeferredBinding parameter: the body is kept, and the action chooses the model type when
    /// it calls Bind. AcceptableTypes lists those types for the API description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class DeferredFromBodyAndUriAttribute : ParameterBindingAttribute
    {
        public DeferredFromBodyAndUriAttribute(params Type[] acceptableTypes)
        {
            AcceptableTypes = acceptableTypes;
        }

        public Type[] AcceptableTypes { get; }

        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new DeferredFromBodyAndUriParameterBinding(parameter);
        }
    }
}
