/*
 * A stored record of one domain event on the bus: a type name, a serialized payload, a UTC
 * creation time, and handling results (flag, timestamp, exception text, serialization duration).
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Core.Domain.Model.EventBus {
    public class BusEvent : IEntity<int>, IEntity {
        /// <summary>
        /// CreationDate is set here from UtcNow; the parameterless constructor leaves it at its
        /// default until it is assigned.
        /// </summary>
        public BusEvent(string domainEventType, string domainEventPayload) {
            DomainEventType = domainEventType;
            DomainEventPayload = domainEventPayload;
            CreationDate = DateTime.UtcNow;
        }

        public BusEvent() { } // for EF

        public int Id { get; set; }

        public DateTime CreationDate { get; set; }

        public string DomainEventPayload { get; set; }
        public string DomainEventType { get; set; }

        public string Exception { get; set; }

        public bool Handled { get; set; }

        public DateTime HandleTimestamp { get; set; }
        public TimeSpan SerializationDuration { get; set; }
    }
}
