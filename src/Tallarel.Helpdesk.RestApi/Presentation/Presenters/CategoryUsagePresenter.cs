/*
 * Reports where a category is still referenced. It flags whether the category is in use and lists,
 * as id strings, the tickets, closed tickets, articles, automations and ticket assignments that
 * point at it.
 */
using Tallarel.Helpdesk.Application.Categories;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;
using System.Linq;
using Resources = Tallarel.Helpdesk.RestModels.Resources;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    [Presenter(typeof(CategoryUsage))]
    public class CategoryUsagePresenter : IPresenter<CategoryUsage, Resources.CategoryUsage>
    {
        public Resources.CategoryUsage Present(CategoryUsage usage)
        {
            return new Resources.CategoryUsage
            {
                IsInUse = usage.IsInUse,
                Tickets = usage.Tickets.Select(t => t.Id.ToString()).ToList(),
                ClosedTickets = usage.Tickets.Where(t => t.Status == TicketStatus.Closed).Select(t => t.Id.ToString()).ToList(),
                Articles = usage.Articles.Select(a => a.Id.ToString()).ToList(),
                Automations = usage.Automations.Select(a => a.Id.ToString()).ToList(),
                TicketAssignments = usage.TicketAssignments.Select(ta => ta.Id.ToString()).ToList()
            };
        }
    }
}
