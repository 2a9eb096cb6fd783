/*
 * Serves as the shared base for SLA report builders. Each subclass supplies its report type, its
 * filtered ticket rows and the result. The base class holds the metric event service, serializer
 * and time zone helper for subclasses. It supplies an assignee filter built from request flags, a
 * half-open date range check, and predicates that select ticket metric events of one type for one
 * metric.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.DateAndTime;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports
{
    internal abstract class ServiceLevelAgreementReportBuilder<TDto> : IReportBuilder where TDto : MetricDto
    {
        protected readonly DateTimeZones _dateTimeZones;
        protected readonly IJsonObjectSerializer _jsonObjectSerializer;
        protected readonly ITicketMetricEventService _ticketMetricEventService;

        protected ServiceLevelAgreementReportBuilder(
            ITicketMetricEventService ticketMetricEventService,
            IJsonObjectSerializer jsonObjectSerializer,
            DateTimeZones dateTimeZones
        )
        {
            _ticketMetricEventService = ticketMetricEventService;
            _jsonObjectSerializer = jsonObjectSerializer;
            _dateTimeZones = dateTimeZones;
        }

        public abstract ReportType ReportType { get; }

        public abstract IReportResult Process(Report report);

        /// <summary>
        /// Both flags set keeps every ticket. Unassigned alone keeps unassigned tickets plus those
        /// assigned to a listed id. AllAssignees alone keeps every assigned ticket. Neither flag
        /// keeps only tickets assigned to listed ids. For example, with AssigneeIds [2] and only
        /// Unassigned set, an unassigned ticket and one assigned to 2 pass, while one assigned to 5
        /// does not.
        /// </summary>
        protected Func<Ticket, bool> GetAssigneeFilter(Parameters parameters)
        {
            if (parameters.AllAssignees && parameters.Unassigned)
                return t => true;
            // AssigneeIds is read only in this branch and the last one, so it can be left unset
            // when AllAssignees is true.
            if (parameters.Unassigned)
                return t => t.Assignee == null || parameters.AssigneeIds.Contains(t.Assignee.Id);
            if (parameters.AllAssignees)
                return t => t.Assignee != null;
            return t => t.Assignee != null && parameters.AssigneeIds.Contains(t.Assignee.Id);
        }

        protected abstract IEnumerable<TDto> GetFilteredTickets(Parameters parameters);

        protected bool IsDateInRange(DateTime? eventCreationTime, DateTime startDateUtc, DateTime endDateUtc)
        {
            // The start is inclusive and the end exclusive, so an event exactly at endDateUtc is
            // excluded. A null time compares false on both sides, so events without a time never
            // match.
            return eventCreationTime >= startDateUtc && eventCreationTime < endDateUtc;
        }

        protected Func<TicketMetricEvent, bool> MetricCanceledEventPredicate(Guid metricId)
        {
            // This and the three predicates below each match one event type for one metric id, so
            // a builder can pair them for the same metric, for example entered against closed.
            return e => e.Type == TicketMetricEventType.TicketMetricCanceled && e.Metric.Id == metricId;
        }

        protected Func<TicketMetricEvent, bool> MetricClosedEventPredicate(Guid metricId)
        {
            return e => e.Type == TicketMetricEventType.TicketMetricClosed && e.Metric.Id == metricId;
        }

        protected Func<TicketMetricEvent, bool> MetricEnteredPredicate(Guid metricId)
        {
            return e => e.Type == TicketMetricEventType.TicketMetricEntered && e.Metric.Id == metricId;
        }

        protected Func<TicketMetricEvent, bool> MetricOverRunEventPredicate(Guid metricId)
        {
            return e => e.Type == TicketMetricEventType.TicketOverRunMetric && e.Metric.Id == metricId;
        }
    }
}
