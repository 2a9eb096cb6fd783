using System;

namespace Tallarel.Helpdesk.EventBus.Entities
{
    public class HandlerEvent
    {
        /// <summary>
        /// EF Construktor. Must be defined as protected, so it could be accessible for EntityFramework caused by DateTimeKindAttribute additional constructor defintion.
        /// </summary>
        protected HandlerEvent()
        {
        }

        /// <summary>
        /// Copies the event id, type name and payload, so each handler record can be deserialized
        /// without loading the bus event.
        /// </summary>
        internal HandlerEvent(BusEvent busEvent, string handlerType)
        {
            EventId = busEvent.Id;

            DomainEventType = busEvent.DomainEventType;
            DomainEventPayload = busEvent.DomainEventPayload;

            // Set on construction, not taken from the bus event, so it marks when this handler
            // record was created.
            CreationDate = DateTime.UtcNow;

            // One record per handler type, so each handler is tracked and retried apart from the
            // others.
            HandlerType = handlerType;
        }

        #region DB Fields

        [System.ComponentModel.DataAnnotations.Key]
        public int Id { get; set; }

        /// <summary>
        /// Event to, which occur handling.
        /// </summary>
        public int EventId { get; set; }

        /// <summary>
        /// Time of occurance in utc format.
        /// </summary>
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Flag, marking the event was processed or not.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// The time of last occurance of handling.
        /// </summary>
        [DateTimeKind(DateTimeKind.Utc)]
        public DateTime HandleTimestamp { get; set; }

        public string HandlerType { get; set; }

        public string DomainEventType { get; set; }

        public string DomainEventPayload { get; set; }

        /// <summary>
        /// Holds the failure text of a handler run; used to pick out failed handler events.
        /// </summary>
        public string Exception { get; set; }

        /// <summary>
        /// Time of serialization from JSON string representation.
        /// </summary>
        public DateTime StartTimestamp { get; set; }

        public TimeSpan HandlingDuration { get; set; }

        public TimeSpan DeserializationDuration { get; set; }

        #endregion
    }
}
