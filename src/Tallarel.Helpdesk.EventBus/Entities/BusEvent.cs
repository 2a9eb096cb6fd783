/*
 * Persisted record of one triggered domain event: its type name, its serialized payload and its
 * UTC creation time, plus whether and when the worker turned it into handler events.
 */
namespace Tallarel.Helpdesk.EventBus.Entities
{
    using System;

    public class BusEvent
    {
        internal BusEvent(string domainEventType, string domainEventPayload)
        {
            DomainEventType = domainEventType;
            DomainEventPayload = domainEventPayload;
            CreationDate = DateTime.UtcNow;
        }

        /// <summary>
        /// Parameterless constructor for Entity Framework to use when it loads rows.
        /// </summary>
        protected BusEvent()
        {
        }

        public int Id { get; protected set; }

        public DateTime CreationDate { get; protected set; }

        public bool Handled { get; internal set; }

        public DateTime HandleTimestamp { get; internal set; }

        public string DomainEventType { get; protected set; }

        public string DomainEventPayload { get; protected set; }

        public TimeSpan SerializationDuration { get; set; }
    }
}
