/*
 * Snapshot of event bus totals: bus and handler event counts, how many of each are unhandled, and
 * how many handler events failed.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.EventBus.Stats.Rest {
    public class EventBusStatisticStatus {
        [Required]
        public int FailedHandlerEventsCount { get; set; }

        [Required]
        public int TotalBusEventsCount { get; set; }

        [Required]
        public int TotalHandlerEventsCount { get; set; }

        [Required]
        public int UnhandledBusEventsCount { get; set; }

        [Required]
        public int UnhandledHandlerEventsCount { get; set; }
    }
}
