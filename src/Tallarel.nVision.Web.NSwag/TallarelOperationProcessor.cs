/*
 * NSwag operation processor that runs a fixed chain of extension steps on each operation. It then
 * adds a 401 response to actions that carry [Authorize], and a 403 response when that attribute
 * lists roles. Returning true keeps every operation in the document.
 */
using System.Linq;
using System.Web.Http;
using NSwag;
using NSwag.Generation.Processors;
using NSwag.Generation.Processors.Contexts;
using Tallarel.nVision.Web.NSwag.Extensions;

namespace Tallarel.nVision.Web.NSwag
{
    /// <summary>
    /// Incorporates all swagger processors regarding nVision web operations
    /// </summary>
    public class TallarelOperationProcessor : IOperationProcessor
    {
        public bool Process(OperationProcessorContext operationContext)
        {
            // Each step is called on the result of the step before it, so the steps always run in
            // this order.
            operationContext
                .ApplyPolymorphicRequest()
                .ApplyPolymorphicResponse()
                .ProcessDeferredFromBodyAndUriAttribute()
                .ProcessFromBodyAndUriAttribute()
                .ProcessVariantResponse()
                .ProcessGetResponse()
                .ProcessDefaultValue();

            AddAuthorizeResponses(operationContext);

            return true;
        }

        private void AddAuthorizeResponses(OperationProcessorContext operationContext)
        {
            // Looks only at the action method's attributes, inherited ones included, and uses the
            // first match; an [Authorize] on the controller class is not seen here.
            if (!(operationContext.MethodInfo.GetCustomAttributes(typeof(AuthorizeAttribute), true).FirstOrDefault() is AuthorizeAttribute authorizeAttribute))
                return;

            var operation = operationContext.OperationDescription.Operation;

            // A 401 or 403 response that already exists is kept and not overwritten.
            if (!operation.Responses.Keys.Contains("401"))
                operation.Responses.Add("401", new OpenApiResponse() { Description = "Unauthorized" });

            // The Roles text is copied unchanged, so Roles="Admin,Editor" gives "Forbidden. Needed
            // roles Admin,Editor".
            if (string.IsNullOrEmpty(authorizeAttribute.Roles))
                return;

            if (!operation.Responses.Keys.Contains("403"))
                operation.Responses.Add("403", new OpenApiResponse() { Description = $"Forbidden. Needed roles {authorizeAttribute.Roles}" });
        }
    }
}
