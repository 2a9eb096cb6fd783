/*
 * Turns exceptions that reach Web API's outermost catch block into JSON error responses, choosing
 * the status code by exception type. HandleError unwraps wrapper and binding exceptions
 * recursively until it reaches one it can map. AException subtypes map to specific codes, and
 * anything unmapped becomes 500. The response helpers build an ErrorResult and use the detailed
 * ErrorDevRestModel when the handler was built in development mode, except in the aggregate and
 * simplified responses.
 */
#region Using Directives

using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.Exceptions.RestModel;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Exceptions
{
    public class ExceptionHandler : IExceptionHandler
    {
        private readonly bool _developmentMode;

        public ExceptionHandler(bool developmentMode)
        {
            _developmentMode = developmentMode;
        }

        public Task HandleAsync(ExceptionHandlerContext context, CancellationToken cancellationToken)
        {
            // For other catch blocks, context.Result stays null, so this handler produces no
            // response.
            if (ShouldHandle(context))
            {
                context.Result = HandleError(context, context.Exception);
            }

            return Task.FromResult(0);
        }

        private IHttpActionResult HandleError(ExceptionHandlerContext context, Exception exception, int level = 0)
        {
            // Guards the recursion: at level 11, the exception reached so far is reported as 500
            // without further unwrapping.
            if (level > 10)
            {
                return GetResponse(HttpStatusCode.InternalServerError, context.Request, exception);
            }

            switch (exception)
            {
                // InnerException of an AggregateException is only its first inner exception, so
                // any others are ignored.
                case AggregateException _:
                    return HandleError(context, exception.InnerException, level + 1);
                
                case TargetInvocationException _:
                    return HandleError(context, exception.InnerException, level + 1);
                
                // Only the first property failure is reported. An empty list skips this case and
                // ends as 500.
                case ModelBindingException modelBindingException
                    when modelBindingException.PropertyBindingExceptions.Any():
                    return HandleError(context, modelBindingException.PropertyBindingExceptions.First(), level + 1);
                
                // The order of the three PropertyBindingException cases matters. Example: a
                // wrapped FormatException with no inner exception gives 400 with that
                // FormatException. A nested AException is mapped again. Any other nested exception
                // gives 400 with the nested one.
                case PropertyBindingException propertyBindingException when
                    propertyBindingException.InnerException.InnerException == null:
                    return GetResponse(HttpStatusCode.BadRequest, context.Request, propertyBindingException.InnerException);
                
                case PropertyBindingException propertyBindingException when propertyBindingException.InnerException.InnerException is AException:
                    return HandleError(context, propertyBindingException.InnerException.InnerException, level + 1);
                
                case PropertyBindingException propertyBindingException when propertyBindingException.InnerException.InnerException != null:
                    return GetResponse(HttpStatusCode.BadRequest, context.Request, propertyBindingException.InnerException.InnerException);
                
                // Subtypes are tried in order, so a class listed later is shadowed by any earlier
                // base class it derives from. An AException matching no case leaves the switch and
                // gets 500.
                case AException exc: switch (exc)
                {
                    case ArgumentExceptions _:
                        return GetResponse(HttpStatusCode.BadRequest, context.Request, exc);

                    case UnauthorizedException _:
                        return GetResponse(HttpStatusCode.Unauthorized, context.Request, exc);

                    case ForbiddenException _:
                        return GetResponse(HttpStatusCode.Forbidden, context.Request, exc);

                    case MethodNotAllowedException _:
                        return GetResponse(HttpStatusCode.MethodNotAllowed, context.Request, exc);

                    case NotFoundExceptions _:
                        return GetResponse(HttpStatusCode.NotFound, context.Request, exc);

                    case NVisionException _:
                        return GetResponse(HttpStatusCode.ServiceUnavailable, context.Request, exc);

                    case ConvertException _:
                        return GetResponse(HttpStatusCode.BadRequest, context.Request, exc);
                    
                    case ACannotRemoveException cannotRemove:
                        return GetCannotResponse(HttpStatusCode.BadRequest, context.Request, cannotRemove);

                    // 498 and 423 are not HttpStatusCode members, so they are cast from integers.
                    case Tallarel.nVision.Web.Exceptions.TimeoutException _:
                        return GetResponse((HttpStatusCode)498, context.Request, exc);
                    
                    case ObjectAlreadyUsedException _:
                        return GetResponse((HttpStatusCode)423, context.Request, exc);
                    
                    case AggregateActionException allExceptions:
                        return GetAggregateExceptionResponse(context.Request, allExceptions);

                    case WidgetDataException wde:
                        // The body holds only a friendly name of the exception type, with no
                        // message or details, even in development mode.
                        return GetSimplifiedResponse(HttpStatusCode.Gone, context.Request, wde);
                }

                    break;
            }

            return GetResponse(HttpStatusCode.InternalServerError, context.Request, exception);
        }

        private IHttpActionResult GetAggregateExceptionResponse(HttpRequestMessage request, AggregateActionException exception)
        {
            // Example: if every action failed, the result is 409 Conflict; if only some failed, it
            // is 416. The non-development model is used in both cases.
            var statusCode = exception.AllActionsFailed ? HttpStatusCode.Conflict : HttpStatusCode.RequestedRangeNotSatisfiable;

            return new ErrorResult(new ErrorRestModel(exception), request, statusCode);
        }

        /// <summary>
        /// Makes the same development or production choice as GetResponse, but builds the models
        /// from the exception statically typed as ACannotRemoveException.
        /// </summary>
        private IHttpActionResult GetCannotResponse(HttpStatusCode statusCode, HttpRequestMessage request, ACannotRemoveException exception)
        {
            if (_developmentMode)
            {
                return new ErrorResult(new ErrorDevRestModel(exception), request, statusCode);
            }

            return new ErrorResult(new ErrorRestModel(exception), request, statusCode);
        }

        private IHttpActionResult GetResponse(HttpStatusCode statusCode, HttpRequestMessage request, Exception exception)
        {
            if (_developmentMode)
            {
                return new ErrorResult(new ErrorDevRestModel(exception), request, statusCode);
            }

            return new ErrorResult(new ErrorRestModel(exception), request, statusCode);
        }

        private IHttpActionResult GetSimplifiedResponse(HttpStatusCode statusCode, HttpRequestMessage request, Exception exception)
        {
            return new ErrorResult(new ErrorRestModel(ErrorRestModel.GetFriendlyName(exception.GetType())), request, statusCode);
        }


        /// <summary>
        /// True only when Web API caught the exception in its outermost catch block.
        /// </summary>
        public bool ShouldHandle(ExceptionHandlerContext context)
        {
            return context.ExceptionContext.CatchBlock.IsTopLevel;
        }
    }
}
