/*
 * Turns a service-level-agreement metric group into its REST form. The grouping key becomes a
 * string, and each metric in the group is presented by the injected metric presenter.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
    [ExcludeFromCodeCoverage]
    public class TicketMetricGroupPresenter : IPresenter<Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricGroup, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricGroup>
    {
        private readonly IPresenter<Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetric, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetric> _ticketMetricPresenter;

        public TicketMetricGroupPresenter(IPresenter<Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetric, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetric> ticketMetricPresenter)
        {
            _ticketMetricPresenter = ticketMetricPresenter;
        }

        public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricGroup Present(Tallarel.Helpdesk.ServiceLevelAgreements.TicketMetricGroup presentable)
        {
            // Key is stringified with ToString, so its REST form depends on the key type's
            // ToString output. The metrics are mapped in their original order, and ToList runs the
            // metric presenter immediately for each entry rather than lazily.
            return new Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketMetricGroup()
            {
                Key = presentable.Key.ToString(),
                Group = presentable.Group.Select(tm => _ticketMetricPresenter.Present(tm)).ToList()
            };
        }
    }
}
