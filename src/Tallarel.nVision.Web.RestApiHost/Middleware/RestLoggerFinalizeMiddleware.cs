/*
 * Completes the log entry begun by RestLoggerInitializationMiddleware once the rest of the
 * pipeline has finished. It stops the stopwatch stored under "Stopwatch", records the duration,
 * status code and path on the entry stored under "LogEntry", and hands that entry to IRestLogger
 * for this module. The initialization stage must run earlier in the same request, or both lookups
 * come back empty.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.Diagnostics;
using Microsoft.Owin;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage] 
    public sealed class RestLoggerFinalizeMiddleware : BaseMiddleware
    {
        private readonly NVisionWebServices _module;
        private readonly IRestLogger _restLogger;

        public RestLoggerFinalizeMiddleware(OwinMiddleware next, IRestLogger restLogger, NVisionWebServices module) : base(next)
        {
            _restLogger = restLogger;
            _module = module;
        }

        public override async Task Invoke(IOwinContext context)
        {
            // Awaiting first makes the duration and status code cover the downstream work; if a
            // later stage throws, the code after the await is skipped and no entry is logged.
            await Next.Invoke(context);
            
            // The keys must match the ones RestLoggerInitializationMiddleware uses.
            var stopwatch = context.Get<System.Diagnostics.Stopwatch>("Stopwatch");
            var logEntry = context.Get<RequestLogEntry>("LogEntry");
            
            stopwatch.Stop();
            logEntry.Duration = stopwatch.Elapsed;
            logEntry.StatusCode = (HttpStatusCode)context.Response.StatusCode;
            logEntry.Endpoint = context.Request.Path.ToString();

            _restLogger.AddRequestLogEntry(_module, logEntry);
        }
    }
}
