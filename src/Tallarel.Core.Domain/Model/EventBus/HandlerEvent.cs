/*
 * Base record for one handler's processing of a bus event. It links to the BusEvent through
 * EventId, names the handler type and its enum group, copies the event type and payload, and
 * records start, finish and duration timings plus any exception text.
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Core.Domain.Model.EventBus {
    public abstract class HandlerEvent<THandlerGroup> : IHandlerEvent, IEntity<int>, IEntity where THandlerGroup : Enum {
        public int Id { get; set; }

        public BusEvent BusEvent { get; set; }
        public int EventId { get; set; }

        public bool Handled { get; set; }
        public string HandlerType { get; set; }
        public THandlerGroup Group { get; set; }
        
        public string DomainEventPayload { get; set; }
        public string DomainEventType { get; set; }

        public DateTime CreationDate { get; set; }
        public DateTime StartTimestamp { get; set; }
        public DateTime HandleTimestamp { get; set; }
        public TimeSpan DeserializationDuration { get; set; }
        public TimeSpan HandlingDuration { get; set; }

        public string Exception { get; set; }
    }
}
