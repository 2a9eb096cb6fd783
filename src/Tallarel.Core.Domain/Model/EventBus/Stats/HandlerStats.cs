/*
 * Aggregate figures for one handler type: event and exception counts plus total, average, minimum
 * and maximum handling durations, all marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.EventBus.Stats {

    public class HandlerStats {
        [Required]
        public TimeSpan AvgHandlingDuration { get; set; }

        [Required]
        public long EventCount { get; set; }

        [Required]
        public long ExceptionCount { get; set; }

        [Required]
        public string HandlerType { get; set; }

        [Required]
        public TimeSpan MaxHandlingDuration { get; set; }

        [Required]
        public TimeSpan MinHandlingDuration { get; set; }

        [Required]
        public TimeSpan TotalHandlingDuration { get; set; }
    }
}
