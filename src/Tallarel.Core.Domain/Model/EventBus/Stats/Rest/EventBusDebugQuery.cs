/*
 * Describes a time window and bucket Interval for event bus debug queries; the extensions fill in
 * open bounds with concrete UTC times.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.EventBus.Stats.Rest {
    public class EventBusDebugQuery {
        /// <summary>
        /// Interval defaults to Second, so a query without Start covers the last minute.
        /// </summary>
        public EventBusDebugQuery() { Interval = Interval.Second; }

        [Required]
        public Interval Interval { get; set; }
        [Required]
        public DateTime? Start { get; set; }
        [Required]
        public DateTime? Stop { get; set; }
    }

    public static class EventBusDebugQueryExtensions {
        /// <summary>
        /// An explicit Start wins and is converted to UTC. Otherwise the window looks back from now
        /// by a span scaled to the Interval; for example, Hour with no Start gives now minus one
        /// day. Any other Interval value throws.
        /// </summary>
        public static DateTime StartValue(this EventBusDebugQuery q) {
            if (q.Start.HasValue) {
                return q.Start.Value.ToUniversalTime();
            }
            switch (q.Interval) {
                case Interval.Second:
                    return DateTime.UtcNow.AddMinutes(-1); // one minute
                case Interval.Minute:
                    return DateTime.UtcNow.AddHours(-1);   // one hour
                case Interval.Hour:
                    return DateTime.UtcNow.AddDays(-1);    // one day
                case Interval.Day:
                    return DateTime.UtcNow.AddMonths(-1);  // one month
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// A missing Stop means now; a Local or Unspecified Stop is shifted by the machine's UTC
        /// offset.
        /// </summary>
        public static DateTime StopValue(this EventBusDebugQuery q) => (q.Stop ?? DateTime.UtcNow).ToUniversalTime();
    }
}
