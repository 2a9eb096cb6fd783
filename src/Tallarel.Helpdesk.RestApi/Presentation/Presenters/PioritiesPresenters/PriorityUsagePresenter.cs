/*
 * Reports where a priority is in use as two lists of string ids, one for unclosed tickets and one
 * for automations, so the client receives references rather than full objects.
 */
namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.PioritiesPresenters {
    using Tallarel.Helpdesk.Application.Priorities;
    using Tallarel.Helpdesk.RestModels.Resources.Priorities;
    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
    using System.Linq;
    using System.Web;

    public class PriorityUsagePresenter : IPresenter<Application.Priorities.PriorityUsage, Helpdesk.RestModels.Resources.Priorities.PriorityUsage> {

        public Helpdesk.RestModels.Resources.Priorities.PriorityUsage Present(Application.Priorities.PriorityUsage usage) {
            return new Helpdesk.RestModels.Resources.Priorities.PriorityUsage {
                UnclosedTickets = usage.UnclosedTickets.Select(t => t.Id.ToString()).ToList(),
                Automations = usage.Automations.Select(a => a.Id.ToString()).ToList()
            };
        }
    }
}
