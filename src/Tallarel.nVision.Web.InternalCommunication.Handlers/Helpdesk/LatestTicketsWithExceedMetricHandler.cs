/*
 * Returns the ten open tickets whose metric overrun happened most recently. Handle queries the
 * ticket repository for non-closed tickets that have a main overrun metric event matching the
 * requested resolve type, with an overrun date already in the past. It sorts them by the latest
 * such date and then maps each one through ParseValue. Both methods use one captured UTC time, so
 * the filter, the sort and the elapsed-time figure all agree.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.SecurityDashboard;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;
using Tallarel.SecurityDashboard.Shared;
using Tallarel.SecurityDashboard.Shared.Helpdesk;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    public class LatestTicketsWithExceedMetricHandler : IHandle<LatestTicketsWithExceedMetricModel>
    {
        private readonly ITicketRepository _ticketRepository;
        private readonly IHandlePresenter<User, UserModel> _userPresenter;

        public LatestTicketsWithExceedMetricHandler(ITicketRepository ticketRepository, IHandlePresenter<User, UserModel> userPresenter)
        {
            _ticketRepository = ticketRepository;
            _userPresenter = userPresenter;
        }

        public IResponse Handle(LatestTicketsWithExceedMetricModel request)
        {
            // This time is taken once and passed to ParseValue, so ParseValue applies the same
            // cutoff as the query. Every returned ticket therefore has a qualifying event, and its
            // First call finds one.
            var now = DateTime.UtcNow;
            var timeResolveType = request.TimeResolveType;
            var tickets = _ticketRepository
            .GetAll()
            .Where(a => a.Status != TicketStatus.Closed)
            .Where(a => a.MetricEvents.AsQueryable()
            .Where(EnumExtensions.WhereExpression(timeResolveType))
            .Where(b => b.IsTicketMainOverRunEvent)
            .Where(b => b.OverRunDate.HasValue)
            .Any(b => b.OverRunDate.Value < now))
            .OrderByDescending(a => a.MetricEvents.AsQueryable().Where(EnumExtensions.WhereExpression(timeResolveType)).Where(b => b.IsTicketMainOverRunEvent).Where(b => b.OverRunDate.HasValue).Where(b => b.OverRunDate.Value < now).Max(b => b.OverRunDate.Value))
            .Take(10)
            .ToList();
            var responseWrapper = new LatestTicketsWithExceedMetricResponseWrapper
            {
                Data = tickets.Select(a => ParseValue(a, request.TimeResolveType, now)).ToList()
            };
            return responseWrapper;
        }

        protected TicketWithExceedMetricResponseModel ParseValue(Ticket value, TimeResolveTypeRequestParam resolveType, DateTime now)
        {
            // This picks the most recent qualifying overrun event, which is the same date that set
            // the ticket's place in Handle's ordering.
            var metricEvent = value.MetricEvents.AsQueryable().Where(b => b.IsTicketMainOverRunEvent).Where(EnumExtensions.WhereExpression(resolveType)).Where(a => a.OverRunDate.HasValue)
            .Where(b => b.OverRunDate.Value < now)
            .OrderByDescending(a => a.OverRunDate.Value)
            .First();
            return new TicketWithExceedMetricResponseModel
            {
                Subject = value.Subject,
                Status = value.Status.ToUnclosedTicketStatus(),
                DisplayId = value.DisplayId,
                CreationDate = value.CreationDate,
                Assignee = value.Assignee != null ? _userPresenter.Present(value.Assignee) : null,
                CategoryName = value.Category.Name,
                PriorityName = value.Priority.Name,
                Requester = _userPresenter.Present(value.Requester),
                OverRunDate = metricEvent.OverRunDate ?? DateTime.MinValue,
                TimeOfMetricExceed = metricEvent != null && metricEvent.OverRunDate.HasValue ? now - metricEvent.OverRunDate.Value : TimeSpan.Zero,
                ServiceLevelAgreement = metricEvent.Metric.ServiceLevelAgreement.Name,
                MetricLimit = metricEvent.Metric.Limit,
                MetricTimeResolveType = ((int?)metricEvent.Metric?.TimeResolveType).GetValueOrDefault(),
                MetricArchiveDate = metricEvent.Metric.ArchiveDate
            };
        }
    }
}
