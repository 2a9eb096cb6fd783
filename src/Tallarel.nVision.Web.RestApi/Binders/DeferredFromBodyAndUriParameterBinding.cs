/*
 * Reads the request body into bytes and binds the parameter to a DeferredBinding over them, so the
 * action picks the model type later.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace Tallarel.nVision.Web.RestApi.Binders
{
    /// <summary>
    /// Buffers the body and hands the action a DeferredBinding over it.
    /// </summary>
    public class DeferredFromBodyAndUriParameterBinding : HttpParameterBinding
    {
        public DeferredFromBodyAndUriParameterBinding(HttpParameterDescriptor descriptor) : base(descriptor)
        {
        }

        /// <summary>
        /// Marks this parameter as the one that reads the request body.
        /// </summary>
        public override bool WillReadBody => true;

        public override async Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext,
            CancellationToken cancellationToken)
        {
            var content = actionContext.Request.Content;
            // With no content the body stays null, which Bind later rejects as a missing body.
            var body = content == null ? null : await content.ReadAsByteArrayAsync();

            SetValue(actionContext, new DeferredBinding(actionContext, body));
        }
    }
}
