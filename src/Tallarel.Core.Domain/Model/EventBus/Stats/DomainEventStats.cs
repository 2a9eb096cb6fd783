/*
 * Pairs a domain event type name with a count, both marked Required.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Core.Domain.Model.EventBus.Stats {
    public class DomainEventStats {
        [Required]
        public long Count { get; set; }

        [Required]
        public string DomainEventType { get; set; }
    }
}
