/*
 * Turns invalid model state into an exception before the action runs. Each binding error that
 * carries an exception becomes a PropertyBindingException keyed by its model-state entry, and all
 * of them are thrown together in one ModelBindingException.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web.Http.Filters;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApiHost.Exceptions;
using System.Linq;

namespace Tallarel.nVision.Web.RestApiHost.Filter
{
    [ExcludeFromCodeCoverage]
    public class ModelBindingStateFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(System.Web.Http.Controllers.HttpActionContext actionContext)
        {
            if (!actionContext.ModelState.IsValid)
            {
                // Errors holding only a message and no exception are dropped at this step.
                var exceptions = actionContext.ModelState.Keys.Select(x => new { Key = x, Details = actionContext.ModelState[x] })
                    .SelectMany(x => x.Details.Errors.Where(e => e.Exception != null).Select(e => new PropertyBindingException(x.Key, e.Exception))).ToArray();

                if (exceptions.Any())
                {
                    throw new ModelBindingException(exceptions);
                }
                else
                {
                    // Reached when the state is invalid but every error is message-only, so a
                    // generic model binding error is thrown instead.
                    throw new ArgumentException<object>("Model binding error", default(ExceptionType));
                }
            }
        }
    }
}
