/*
 * Maps a ticket metric to its REST resource. The metric and its event go through two injected
 * presenters, the overrun date and time pass through a shared helper, and the finished interval is
 * turned into whole minutes; the other fields are copied unchanged.
 */
using Tallarel.HelpDesk.Domain.Model.TicketMetrics;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
	public class TicketMetricPresenter : IPresenter<Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetric, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetric>									 
	{
		private readonly IPresenter<Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Metric, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric> _metricPresenter;
		private readonly IPresenter<Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEvent, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricEvent> _ticketMetricEventPresenter;

		public TicketMetricPresenter(
			IPresenter<Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Metric, Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.Metric> metricPresenter,
			IPresenter<Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEvent, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricEvent> ticketMetricEventPresenter)
		{
			_metricPresenter = metricPresenter;
			_ticketMetricEventPresenter = ticketMetricEventPresenter;
		}

		public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetric Present(Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetric presentable)
		{
			return new RestModels.Resources.Tickets.TicketMetric
			{
				Metric = _metricPresenter.Present(presentable.Metric),
				Finished = presentable.Finished,
				MetricOverRunDate = MetricPresenterHelper.RoundMetricOverRunDate(presentable.MetricOverRunDate),
				MetricOverRunTime = MetricPresenterHelper.RoundMetricOverRunTime(presentable.MetricOverRunTime),
				MetricFinishedInterval = (int?)presentable.MetricFinishedInterval?.TotalMinutes,
				StartDate = presentable.StartDate,
				EndDate = presentable.EndDate,
				TicketMetricEvent = _ticketMetricEventPresenter.Present(presentable.TicketMetricEvent),
				Status = presentable.Status
			};
		}
	}
}
