/*
 * Groups a ticket's metrics by status and sorts both the groups and the metrics inside them. The
 * groups follow the underlying numeric order of TicketMetricStatus, and each group's inner order
 * depends on its status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class TicketMetricGroupsService : ITicketMetricGroupsService
    {
        private readonly ITicketMetricService _ticketMetricService;

        public TicketMetricGroupsService(ITicketMetricService ticketMetricService)
        {
            _ticketMetricService = ticketMetricService;
        }

        public IList<TicketMetricGroup> GetOrderedTicketMetricGroups(Ticket ticket)
        {
            return _ticketMetricService.GetMetrics(ticket) // service call
                .GroupBy(tm => tm.Status) // creating groups
                .Select(group => new TicketMetricGroup // pick all groups from grouping and parse to new object
                { // object setup
                    Key = group.Key,
                    Group = OrderTicketMetricGroup(group, group.Key)
                }).OrderBy(e => e.Key) // order result
                .ToList(); // parse to list directly
        }

        /// <summary>
        /// Active and stopped metrics put the largest transgression time first. Closed and canceled
        /// metrics put transgressed ones first, then sort by the earliest end or cancel date.
        /// Example: a closed metric with a 5-minute transgression comes before an untransgressed
        /// one, even if the untransgressed one ended earlier.
        /// </summary>
        private IEnumerable<TicketMetric> OrderTicketMetricGroup(IEnumerable<TicketMetric> group,
            TicketMetricStatus groupStatus)
        {
            switch (groupStatus)
            {
                case TicketMetricStatus.Active:
                case TicketMetricStatus.Stoped:
                    return group.OrderByDescending(tm => tm.TicketMetricEvent.TransgressionTime);
                case TicketMetricStatus.Closed:
                    return group
                        .OrderBy(tm => HasTransgression(tm) ? 0 : 1)
                        .ThenBy(tm => tm.EndDate);
                case TicketMetricStatus.Canceled:
                    return group
                        .OrderBy(tm => HasTransgression(tm) ? 0 : 1)
                        .ThenBy(tm => tm.MetricCancelDate);
            }

            // Reached for any status without a case. It throws while ToList in the caller
            // materializes the query.
            throw new ArgumentException<TicketMetricStatus>("Not supported ticket metric status.");
        }

        #region Helpers

        /// <summary>
        /// Only a positive transgression time counts, so zero or negative means no transgression.
        /// </summary>
        internal static bool HasTransgression(TicketMetric ticketMetric)
        {
            return ticketMetric.TicketMetricEvent.TransgressionTime > TimeSpan.Zero;
        }

        #endregion
    }
}
