/*
 * Starts timing a request and opens its log entry with a new id and a UTC timestamp, storing both
 * in the OWIN environment under "Stopwatch" and "LogEntry" so RestLoggerFinalizeMiddleware can
 * complete them.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.Diagnostics;
using Microsoft.Owin;
using System.Diagnostics.CodeAnalysis;

namespace Tallarel.nVision.Web.RestApiHost.Middleware
{
    [ExcludeFromCodeCoverage] 
    public sealed class RestLoggerInitializationMiddleware : BaseMiddleware
    {
        public RestLoggerInitializationMiddleware(OwinMiddleware next) : base(next)
        {

        }

        public override Task Invoke(IOwinContext context)
        {
            var stopwatch = new Stopwatch();

            var logEntry = new RequestLogEntry
            {
                Id = Guid.NewGuid(),
                Timestamp = DateTime.UtcNow
            };

            // Started after the entry is built, so the measured span covers the later stages.
            stopwatch.Start();

            context.Set("Stopwatch", stopwatch);
            context.Set("LogEntry", logEntry);
            
            // The task is returned without awaiting, as nothing runs here after the later stages.
            return Next.Invoke(context);
        }
    }
}
