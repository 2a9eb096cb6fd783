/*
 * Builds the REST view of a ticket metric event by copying its identity and state, presenting its
 * origin through an injected presenter and computing how far the metric has overrun. The elapsed
 * part of the overrun is read from the system clock at call time, so two calls on a running event
 * give different results.
 */
using Tallarel.Core.Domain.Model.Utils.Time;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using TicketEventOrigin = Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent.TicketMetricEventOrigins.TicketMetricEventOrigin;
using System;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketMetricEventPresenters
{
    public class TicketMetricEventPresenter : IPresenter<TicketMetricEvent, RestModels.Resources.Tickets.TicketMetricEvent>
    {
        private readonly IPresenter<TicketMetricEventOrigin, TicketEventOrigin> _ticketMetricEventOriginPresenter;

        public TicketMetricEventPresenter(
            IPresenter<TicketMetricEventOrigin, TicketEventOrigin> ticketMetricEventOriginPresenter)
        {
            _ticketMetricEventOriginPresenter = ticketMetricEventOriginPresenter;
        }

        /// <summary>
        /// A stopped event reports its stored transgression time. A running one adds the time since
        /// its creation, so a 10-minute transgression on an event created 30 minutes ago that is
        /// still running gives 40 minutes.
        /// </summary>
        private TimeSpan GetMetricOverRunTime(TicketMetricEvent metricEvent)
        {
            if (metricEvent == null)
            {
                return TimeSpan.Zero;
            }

            if (!metricEvent.IsRunning)
            {
                return metricEvent.TransgressionTime;
            }

            return metricEvent.TransgressionTime + (SystemTime.UtcNow - metricEvent.CreationDate);
        }

        public RestModels.Resources.Tickets.TicketMetricEvent Present(TicketMetricEvent presentable)
        {
            // TimeLimit and MetricOverRunTime go through the same rounding helper. Metric is read
            // without a null check, so an event with no metric throws here.
            return new RestModels.Resources.Tickets.TicketMetricEvent()
            {
                Id = presentable.Id,
                CreationDate = presentable.CreationDate,
                TimeLimit = MetricPresenterHelper.RoundMetricOverRunTime(presentable.TransgressionTime),
                IsRunning = presentable.IsRunning,
                OverRunDate = MetricPresenterHelper.RoundMetricOverRunDate(presentable.OverRunDate),
                EventOrigin = _ticketMetricEventOriginPresenter.Present(presentable.EventOrigin),
                UseWorkingHours = presentable.Metric.UseWorkingHours,
                MetricOverRunTime = MetricPresenterHelper.RoundMetricOverRunTime(GetMetricOverRunTime(presentable))
            };
        }
    }
}
