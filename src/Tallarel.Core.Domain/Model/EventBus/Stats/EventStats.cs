/*
 * Pairs an event type name with a handling duration, both marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.EventBus.Stats {
    public class EventStats {
        [Required]
        public TimeSpan HandlingDuration { get; set; }

        [Required]
        public string Type { get; set; }
    }
}
