/*
 * Records a service-level metric event for a ticket. It stores the Metric, the event type, the
 * transgression time, an optional overrun date, whether the metric is still running, and the
 * TicketMetricEventOrigin that triggered it. TransgressionTime and CreationDate have private
 * setters, so they are fixed once the constructor has set them.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents
{
    public class TicketMetricEvent : IEntity<Guid>
    {
        public TicketMetricEvent(TicketMetricEventType type, Ticket ticket, Metric metric, TimeSpan transgressionTime, DateTime? overRunDate, bool isRunning, TicketMetricEventOrigin eventOrigin, DateTime? creationDateTime = null)
        {
            Id = Guid.NewGuid();
            // A null creationDateTime, which is the default, stamps the event with
            // SystemTime.UtcNow; passing a value keeps that time instead.
            CreationDate = creationDateTime ?? SystemTime.UtcNow;
            Type = type;
            Ticket = ticket;
            Metric = metric;
            TransgressionTime = transgressionTime;
            OverRunDate = overRunDate;
            IsRunning = isRunning;
            EventOrigin = eventOrigin;
            // Every event built here starts as not being the ticket's main overrun event; only a
            // later write to this property can change that.
            IsTicketMainOverRunEvent = false;
        }

        /// <summary>
        /// Sets nothing, so Id and CreationDate keep their type defaults; it does not call the main
        /// constructor.
        /// </summary>
        protected TicketMetricEvent()
        {
        }

        public DateTime CreationDate { get; private set; }
        public virtual TicketMetricEventOrigins.TicketMetricEventOrigin EventOrigin { get; set; }
        public Guid Id { get; private set; }
        public bool IsRunning { get; set; }
        public virtual Metric Metric { get; set; }
        public DateTime? OverRunDate { get; set; }
        public virtual Ticket Ticket { get; set; }
        public TimeSpan TransgressionTime { get; private set; }
        public TicketMetricEventType Type { get; set; }
        public bool IsTicketMainOverRunEvent { get; set; }
    }
}
