/*
 * For exceptions that reach a top-level catch block, this logger first closes the request's
 * diagnostics entry and hands it to the REST logger for the module. It then writes the exception
 * to the NLog "RestAPI" logger. IsCritical walks through aggregate, target-invocation and
 * model-binding wrappers recursively, with a depth counter, to choose between Error and Warn.
 * GetInnerException strips target-invocation wrappers the same way before the exception is
 * written. HandleDiagnostics expects "Stopwatch" and "LogEntry" values to already be present in
 * the OWIN context.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.ExceptionHandling;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.Exceptions;
using Microsoft.Owin;
using NLog;

namespace Tallarel.nVision.Web.RestApiHost.Exceptions
{
    /// <summary>
    /// Logs top-level unhandled exceptions, with severity chosen by the exception type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ExceptionLogger : IExceptionLogger
    {
        private readonly IRestLogger _restLogger;
        private readonly NVisionWebServices _module;

        public ExceptionLogger(IRestLogger restLogger, NVisionWebServices module)
        {
            _module = module;
            _restLogger = restLogger;
        }

        public Task LogAsync(ExceptionLoggerContext context, CancellationToken cancellationToken)
        {
            // Only top-level catch blocks are logged, so one exception is not logged once per
            // layer.
            if (context.ExceptionContext.CatchBlock.IsTopLevel)
            {
                HandleDiagnostics(context);
                // Known domain exceptions are logged as warnings and everything else as errors.
                Log(context, IsCritical(context.Exception, 0));
            }

            // All work is synchronous, so an already completed task is returned.
            return Task.FromResult(0);
        }

        private void HandleDiagnostics(ExceptionLoggerContext context)
        {
            var owinContext = context.Request.GetOwinContext();
            // Completes the request entry here because the finalize middleware may not get to it
            // when the request fails.
            var stopwatch = owinContext.Get<System.Diagnostics.Stopwatch>("Stopwatch");
            var logEntry = owinContext.Get<RequestLogEntry>("LogEntry");

            // The stopwatch is stopped before Elapsed is read, so the duration ends at the point
            // of failure.
            stopwatch.Stop();
            logEntry.Duration = stopwatch.Elapsed;
            logEntry.Endpoint = owinContext.Request.Path.ToString();
            
            // The entry is recorded under the module passed in at construction.
            _restLogger.AddRequestLogEntry(_module, logEntry);
        }

        public bool IsCritical(Exception exception, int level)
        {
            // Nesting deeper than 10 levels is treated as critical, which also ends the recursion.
            if (level > 10)
            {
                return true;
            }

            // An aggregate is critical as soon as any one of its inner exceptions is.
            if (exception is AggregateException aggregateException)
            {
                return aggregateException.InnerExceptions.Any(e => IsCritical(e, level + 1));
            }

            if (exception is TargetInvocationException)
            {
                // The verdict comes from the wrapped exception; a null InnerException falls
                // through every check below and counts as critical.
                return IsCritical(exception.InnerException, level + 1);
            }

            if (exception is ModelBindingException modelBindingException)
            {
                // Non-critical only when every property binding exception is non-critical; an
                // empty list gives false from Any, so it logs as a warning.
                return modelBindingException.PropertyBindingExceptions.Any(e => IsCritical(e, level + 1));
            }

            if (exception is PropertyBindingException)
            {
                return false;
            }

            // Only the subtypes listed here are non-critical; any other AException subtype falls
            // through to the final return and is critical.
            if (exception is AException aexception)
            {
                if (aexception is ArgumentExceptions)
                {
                    return false;
                }
                
                if (aexception is UnauthorizedException)
                {
                    return false;
                }

                if (aexception is ForbiddenException)
                {
                    return false;
                }

                if(aexception is NotFoundExceptions)
                {
                    return false;
                }

                if(aexception is NVisionException)
                {
                    return false;
                }

                if(aexception is ConvertException)
                {
                    return false;
                }

                if(aexception is ACannotRemoveException)
                {
                    return false;
                }

                if(aexception is Tallarel.nVision.Web.Exceptions.TimeoutException)
                {
                    return false;
                }

                if(aexception is ObjectAlreadyUsedException)
                {
                     return false;
                }

                if(aexception is AggregateActionException)
                {
                    return false;
                }

                if(aexception is WidgetDataException)
                {
                    return false;
                }
            }

            // Anything not matched above, including all framework exceptions such as
            // InvalidOperationException, is critical.
            return true;
        }

        /// <summary>
        /// Removes up to about 10 TargetInvocationException wrappers so the log shows the real
        /// exception.
        /// </summary>
        public Exception GetInnerException(Exception exception, int level)
        {
            if (level > 10)
            {
                return exception;
            }

            if (exception is TargetInvocationException)
            {
                // Example: a TargetInvocationException wrapping another TargetInvocationException
                // wrapping an InvalidOperationException yields the InvalidOperationException at
                // level 2; a null inner exception is returned as null.
                return GetInnerException(exception.InnerException, level + 1);
            }

            return exception;
        }

        private void Log(ExceptionLoggerContext context, bool isCritical)
        {
            var logger = LogManager.GetLogger("RestAPI");
            if (isCritical == true)
            {
                // The unwrapped exception is logged, but the severity was decided on the original,
                // so the aggregate and model-binding checks still apply to it.
                logger.Error(GetInnerException(context.Exception, 0), $"Request.Url: {context.Request.RequestUri}");
            }
            else
            {
                logger.Warn(GetInnerException(context.Exception, 0), $"Request.Url: {context.Request.RequestUri}");
            }
        }
    }
}
