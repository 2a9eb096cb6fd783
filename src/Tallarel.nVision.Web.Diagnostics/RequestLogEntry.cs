/*
 * Defines one logged REST request and the per-endpoint aggregate that InMemoryRestLogger builds
 * from such requests.
 */
using Tallarel.Core.Domain.Model.Utils.Settings;
using System;
using System.Collections.Concurrent;
using System.Net;

namespace Tallarel.nVision.Web.Diagnostics
{
    public class RequestLogEntry
    {
        public TimeSpan Duration { get; set; }
        public string Endpoint { get; set; }
        public Exception Exception { get; set; }
        public Guid Id { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class RestStatsEntry
    {
        /// <summary>
        /// Tick division truncates, so 3 requests totaling 100 ms give about 33.33 ms. RequestCount
        /// is 0 on a new instance, and BuildStats raises it to 1 right after it creates an entry.
        /// </summary>
        public TimeSpan AverageDuration => TimeSpan.FromTicks(TotalDuration.Ticks / RequestCount);
        public string Endpoint { get; set; }
        public long ExceptionCount { get; set; }
        public TimeSpan MaxDuration { get; set; }
        public TimeSpan MinDuration { get; set; }
        public long RequestCount { get; set; }
        public TimeSpan TotalDuration { get; set; }
    }
}
