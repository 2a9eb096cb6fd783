/*
 * Runs the over-run report for the requested metric, or for every metric in the repository when
 * none is requested. Process reuses one deserialized Parameters object and overwrites its MetricId
 * for each metric before asking the subclass for filtered tickets. It turns each ticket into a
 * MetricOverRunItem built from the ticket's over-run, closed and status-change events, appends all
 * rows to one result, then lets the subclass sort it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.DateAndTime;

namespace Tallarel.Helpdesk.Reports.ServiceLevelAgreementReports.MetricOverRunReport
{
    internal abstract class MetricOverRunReportBuilder : ServiceLevelAgreementReportBuilder<MetricDto>
    {
        #region Helpers

        /// <summary>
        /// Consulted only when the request carries no MetricId, to list every metric's Id.
        /// </summary>
        private readonly IMetricRepository _metricRepository;

        /// <summary>
        /// Called once, after rows for all metrics have been added.
        /// </summary>
        protected abstract void SortResult(MetricOverRunResult result);

        protected MetricOverRunReportBuilder(ITicketMetricEventService ticketMetricEventService, IJsonObjectSerializer jsonObjectSerializer, IMetricRepository metricRepository, DateTimeZones dateTimeZones)
            : base(ticketMetricEventService, jsonObjectSerializer, dateTimeZones)
        {
            _metricRepository = metricRepository;
        }

        #endregion

        public override IReportResult Process(Report report)
        {
            var parameters = _jsonObjectSerializer.Deserialize<Parameters>(report.RequestJson);
            var result = new MetricOverRunResult();

            // A request with a MetricId gives a one-element list; without one, every metric from
            // GetAll is processed in repository order.
            var metricIDs = parameters.MetricId.HasValue ? new List<Guid> { parameters.MetricId.Value } :
                _metricRepository.GetAll().ToList().Select(m => m.Id).ToList();

            foreach (var metricID in metricIDs)
            {
                // Subclass filters and the predicates below read the current metric from
                // parameters, so this assignment must precede GetFilteredTickets.
                parameters.MetricId = metricID;

                // FirstOrDefault may return null for the over-run event, yet OverRunDate.Value is
                // read below, so GetFilteredTickets must only yield tickets that have an over-run
                // event with a date.
                foreach (var item in from ticket in GetFilteredTickets(parameters)
                                     let overRunEvent = ticket.Ticket.MetricEvents.FirstOrDefault(MetricOverRunEventPredicate(parameters.MetricId.Value))
                                     let closedEvent = ticket.Ticket.MetricEvents.FirstOrDefault(MetricClosedEventPredicate(parameters.MetricId.Value))
                                     let ticketClosedStatusChangedEvent = ticket.Ticket.Events.OfType<TicketStatusChangedEvent>().FirstOrDefault(e => e.NewStatus == TicketStatus.Closed)
                                     select new MetricOverRunItem
                                     {
                                         Identifier = ticket.Ticket.Id,
                                         Category = ticket.Ticket.Category.Id,
                                         Priority = ticket.Ticket.Priority.Id,
                                         Assignee = (ticket.Ticket.Assignee as Tallarel.nVision.Web.DomainCore.CoreModels.CoreUser)?.Id,
                                         OverRunDate = overRunEvent.OverRunDate.Value,
                                         OverRunMinutes = closedEvent == null ? (SystemTime.UtcNow - overRunEvent.OverRunDate.Value).TotalMinutes : closedEvent.TransgressionTime.TotalMinutes,
                                         TicketClosedDate = ticketClosedStatusChangedEvent?.CreationDate,
                                         MetricEndDate = closedEvent?.CreationDate, 
                                         Requester = (ticket.Ticket.Requester as Tallarel.nVision.Web.DomainCore.CoreModels.CoreUser)?.Id,
                                         ServiceLevelAgreement = overRunEvent.Metric.ServiceLevelAgreement.Name,
                                         TimeResolveType = overRunEvent.Metric.TimeResolveType,
                                         MetricLimit = overRunEvent.Metric.Limit,
                                         MetricArchiveDate = overRunEvent.Metric.ArchiveDate,
                                     })
                {
                    // Rows from all metrics go into one list; their order is fixed by SortResult.
                    result.Items.Add(item);
                }
            }

            SortResult(result);
            return result;
        }
    }
}
