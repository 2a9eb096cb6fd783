/*
 * Turns a category usage result into a REST model. The model lists, as strings, the ids of the
 * unclosed tickets, articles, automations and ticket assignments that use the category.
 */
using System.Linq;
using Tallarel.Helpdesk.Application.Categories;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CategoryPresenters
{
    public class CategoryUsagePresenter : IPresenter<CategoryUsage, RestModels.Resources.Categories.CategoryUsage>
    {
        public global::Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryUsage
            Present(CategoryUsage usage)
        {
            return new global::Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryUsage
            {
                // Each id list is materialized with ToList, so the response holds fixed lists
                // rather than deferred queries over the domain collections.
                UnclosedTickets = usage.UnclosedTickets.Select(t => t.Id.ToString()).ToList(),
                Articles = usage.Articles.Select(a => a.Id.ToString()).ToList(),
                Automations = usage.Automations.Select(a => a.Id.ToString()).ToList(),
                TicketAssignments = usage.TicketAssignments.Select(ta => ta.Id.ToString()).ToList(),
            };
        }
    }
}
