/*
 * Reports whether a priority is still in use and lists, as id strings, the tickets and automations
 * that reference it. Closed tickets are repeated in a list of their own.
 */
using Tallarel.Helpdesk.Application.Priorities;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using System.Linq;
using Resources = Tallarel.Helpdesk.RestModels.Resources;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    [Presenter(typeof(PriorityUsage))]
    public class PriorityUsagePresenter : IPresenter<PriorityUsage, Resources.PriorityUsage>
    {
        public Resources.PriorityUsage Present(PriorityUsage usage)
        {
            return new Resources.PriorityUsage
            {
                IsInUse = usage.IsInUse,
                Tickets = usage.Tickets.Select(t => t.Id.ToString()).ToList(),
                ClosedTickets = usage.Tickets.Where(t => t.Status == TicketStatus.Closed).Select(t => t.Id.ToString()).ToList(),
                Automations = usage.Automations.Select(a => a.Id.ToString()).ToList()
            };
        }
    }
}
