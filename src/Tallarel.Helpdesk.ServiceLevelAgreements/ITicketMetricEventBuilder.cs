/*
 * Fluent builder for ticket metric events: each With method returns the builder so that calls can
 * be chained, and BuildEvent produces the event from the values set.
 */
using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public interface ITicketMetricEventBuilder
    {
        TicketMetricEvent BuildEvent();
        /// <summary>
        /// Builds a started event from a calculated MetricMetadata, which carries the status,
        /// breach date and transgression time.
        /// </summary>
        TicketMetricEvent BuildStartedEvent(MetricMetadata data);
        ITicketMetricEventBuilder WithEventCreationDate(DateTime creationDate);
        ITicketMetricEventBuilder WithEventType(TicketMetricEventType eventType);
        ITicketMetricEventBuilder WithMetric(Metric metric);
        /// <summary>
        /// There are two origin setters: one takes a full origin, the other only its type.
        /// </summary>
        ITicketMetricEventBuilder WithOrigin(TicketMetricEventOrigin originType);
        ITicketMetricEventBuilder WithOriginType(TicketMetricEventOriginType originType);
        ITicketMetricEventBuilder WithOverRunDate(DateTime? overRunDate);
        ITicketMetricEventBuilder WithRunning(bool isRunning);
        ITicketMetricEventBuilder WithTicket(Ticket ticket);
        ITicketMetricEventBuilder WithTransgressionTime(TimeSpan transgressionTime);
    }
}
