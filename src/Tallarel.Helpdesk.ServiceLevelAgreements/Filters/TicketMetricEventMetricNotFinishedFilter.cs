/*
 * Expression filter that keeps ticket metric events whose metric is still open, with a separate
 * rule for first-response metrics and for all other metrics.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Filters
{
    public class TicketMetricEventMetricNotFinishedFilter : IFilter<TicketMetricEvent>
    {
        public Expression<Func<TicketMetricEvent, bool>> Filter
        {
            get
            {
                // A FirstRespond metric stays open until the ticket has a comment-added event
                // explicitly marked not internal, from a user origin whose role is not EndUser. A
                // null IsInternal does not count. Every other metric stays open until the ticket
                // status is Closed.
                return tm => tm.Metric.TimeResolveType == TimeResolveType.FirstRespond
                    ? !tm.Ticket.Events.OfType<Tallarel.Helpdesk.DomainModel.TicketEvents.TicketCommentAddedEvent>()
                           .Any(e => e.IsInternal != null && 
                                     !e.IsInternal.Value && 
                                     e.Origin.Type == OriginType.User && 
                                     e.Origin.User.UserRoleHd != UserRoleHd.EndUser)
                    : tm.Ticket.Status != TicketStatus.Closed;
            }
        }
    }
}
