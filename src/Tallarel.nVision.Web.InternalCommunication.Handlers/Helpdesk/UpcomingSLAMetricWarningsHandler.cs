/*
 * Answers an upcoming-SLA-warnings request with up to ten unclosed tickets that still have a main
 * overrun metric event, of the requested time-resolve type, due at or after the current UTC time.
 * Handle selects and orders the tickets in one repository query. ParseValue then maps each ticket
 * to a response model, using the same event filter and the same captured time so that both steps
 * pick the same events.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Utils;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.SecurityDashboard;
using Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters;
using Tallarel.Helpdesk.Tickets;
using Tallarel.SecurityDashboard.Shared.Helpdesk;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    /// <summary>
    /// Handler <see cref="UpcomingSLAMetricWarningsRequestModel"/> for <see cref="IHandle{TRequest}"/> 
    /// </summary>
    public class UpcomingSLAMetricWarningsHandler :
        IHandle<UpcomingSLAMetricWarningsRequestModel>
    {

        private readonly ITicketRepository _ticketRepository;
        /// <summary>
        /// Turns the ticket's requester and assignee into response user models.
        /// </summary>
        private readonly IHandlePresenter<User, UserModel> _userPresenter;

        public UpcomingSLAMetricWarningsHandler(
            ITicketRepository ticketRepository,
            IHandlePresenter<User, UserModel> userPresenter)
        {
            _ticketRepository = ticketRepository;
            _userPresenter = userPresenter;
        }

        /// <summary>
        /// Запрос тикетов которые могут быть полуены по метрикам
        /// </summary>
        public IResponse Handle(UpcomingSLAMetricWarningsRequestModel request)
        {
            // The time is read once and passed to ParseValue. With a fresh time there, an event
            // due between the two instants would pass this query but be filtered out in
            // ParseValue, and its First call would throw.
            var now = DateTime.UtcNow;
            var timeResolveType = request.TimeResolveType;
            // The Any filter keeps only tickets with at least one qualifying event, so Min in
            // OrderBy always has a value. Ordering by that earliest deadline before Take(10) keeps
            // the ten nearest. For example, deadlines 2h, 30min and 5h away sort as 30min, 2h, 5h.
            var ticketsWithClosestExceedMetric = _ticketRepository.GetAll()
                .Where(a=>a.Status!=TicketStatus.Closed)
                .Where(
                    a => a.MetricEvents
                        .AsQueryable()
                        .Where(EnumExtensions.WhereExpression(timeResolveType))
                        .Where(b => b.IsTicketMainOverRunEvent)
                        .Where(b => b.OverRunDate.HasValue)
                        .Where(b => b.OverRunDate.Value >= now) //Еще не превысил
                        .Any())
                .OrderBy(a => a.MetricEvents
                    .AsQueryable()
                    .Where(EnumExtensions.WhereExpression(timeResolveType))
                    .Where(b => b.IsTicketMainOverRunEvent)
                    .Where(b => b.OverRunDate.HasValue)
                    .Where(b => b.OverRunDate.Value >= now)
                    .Min(b=>b.OverRunDate.Value))//Начинаем с самого короткого срока тикета, который может попасть в просрочку
                .Take(10).ToList();

            // Data keeps the query's order, so the soonest deadline comes first.
            var result = new UpcomingSLAMetricWarningsResponseWrapper
            {
                Data = ticketsWithClosestExceedMetric.Select(a => ParseValue(a, request.TimeResolveType, now)).ToList()
            };

            return result;
        }

        /// <summary>
        /// Takes the qualifying event with the earliest OverRunDate, which is the one that set the
        /// ticket's sort position. First does not throw here because Handle passes only tickets
        /// that passed the Any filter for the same type and time.
        /// </summary>
        protected TicketWithExceedMetricResponseModel ParseValue(Ticket value, TimeResolveTypeRequestParam resolveType,
            DateTime now)
        {
            var ticketMetrics = value.MetricEvents
                .AsQueryable()
                .Where(EnumExtensions.WhereExpression(resolveType))
                .Where(b => b.IsTicketMainOverRunEvent)
                .Where(a => a.OverRunDate.HasValue)
                .Where(b => b.OverRunDate.Value >= now)//Еще не превысил
                .OrderBy(a=>a.OverRunDate.Value) //Начинаем с самого короткого срока тикета, который может попасть в просрочку
                .First();
            // The selected event's OverRunDate is at or after now, so TimeOfMetricExceed is zero
            // or negative. A deadline 30 minutes away gives -30 minutes. An unassigned ticket gets
            // a null Assignee, and the metric's time-resolve type is sent as an int, or 0 when
            // Metric is null.
            var ticketResponse = new TicketWithExceedMetricResponseModel
            {
                Subject = value.Subject,
                Status = value.Status.ToUnclosedTicketStatus(),
                DisplayId = value.DisplayId,
                CreationDate = value.CreationDate,
                Assignee = value.Assignee != null ? _userPresenter.Present(value.Assignee) : null,
                CategoryName = value.Category.Name,
                PriorityName = value.Priority.Name,
                Requester = _userPresenter.Present(value.Requester),
                OverRunDate = ticketMetrics.OverRunDate ?? DateTime.MinValue,
                TimeOfMetricExceed = ticketMetrics != null && ticketMetrics.OverRunDate.HasValue
                    ? now - ticketMetrics.OverRunDate.Value
                    : TimeSpan.Zero,
                ServiceLevelAgreement = ticketMetrics.Metric.ServiceLevelAgreement.Name,
                MetricLimit = ticketMetrics.Metric.Limit,
                MetricTimeResolveType = (int) (ticketMetrics.Metric?.TimeResolveType ?? 0),
                MetricArchiveDate = ticketMetrics.Metric.ArchiveDate
            };
            return ticketResponse;
        }
    }
}
