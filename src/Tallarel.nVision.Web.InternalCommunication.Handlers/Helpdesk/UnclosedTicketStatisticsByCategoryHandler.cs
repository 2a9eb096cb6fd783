/*
 * Counts open helpdesk tickets per category and returns up to ten categories with the most
 * tickets, along with their names. Handle builds one ticket query filtered to recent, non-closed,
 * non-deleted tickets and narrows it to the requested categories. It then groups and ranks that
 * query, and left-joins the ranked ids onto the category set to pick up names before the results
 * are materialised.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;
using Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response;
using ResponseModels = Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Helpdesk
{
    public class UnclosedTicketStatisticsByCategoryHandler : IHandle<UnclosedTicketStatisticsByCategoryModel>
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ITicketRepository _ticketRepository;

        public UnclosedTicketStatisticsByCategoryHandler(ITicketRepository ticketRepository, ICategoryRepository categoryRepository)
        {
            _ticketRepository = ticketRepository;
            _categoryRepository = categoryRepository;
        }

        public IResponse Handle(UnclosedTicketStatisticsByCategoryModel request)
        {
            // The cutoff is 24 hours before now in UTC. Only tickets created after it are counted,
            // so a ticket created 25 hours ago is excluded.
            DateTime toDateTime = DateTime.UtcNow.AddDays(-1);
            IQueryable<Category> categories = _categoryRepository.GetAll();
            var query = _ticketRepository.GetAll().Where(x => x.Status != TicketStatus.Closed && x.Deleted != true && x.CreationDate > toDateTime)
                .Select(x => new
                {
                    categoryName = x.Category.Name,
                    categoryId = x.Category.Id
                });
            // An empty IncludedCategories list applies no category filter; it does not produce an
            // empty result.
            if (request.IncludedCategories.Any())
            {
                query = query.Where(t => request.IncludedCategories.Contains(t.categoryId));
            }
            // Ranking and the top-ten cut happen before names are attached. With counts 12, 5 and
            // 3 the order is 12, 5, 3, and an eleventh category would be dropped.
            var grouping = query.GroupBy(x => x.categoryId)
                .Select(x => new
                {
                    categoryId = x.Key,
                    count = x.Count()
                })
                .OrderByDescending(x => x.count)
                .Take(10);
            // The group join keeps every ranked id even when no category row matches, collecting
            // any matches in temp.
            var countsWithCategories = from left in grouping
                         join right in categories on left.categoryId equals right.Id into temp
                         select new
                         {
                             left.categoryId,
                             left.count,
                             categories = temp
                         };
            // Flattens each group-join bucket into one row per matching category, or one row with
            // a null category when none matched. It then sorts by count again so the response
            // lists the largest counts first.
            var categoryCounts = countsWithCategories.SelectMany(temp => temp.categories.DefaultIfEmpty(), (temp, category) => new { Category = category, Count = temp.count })
                .OrderByDescending(c => c.Count).ToList();
            // A null category name is sent as an empty string.
            return new ResponseModels.UnclosedTicketStatisticsByCategory
            {
                Data = categoryCounts.Select(x => new ResponseModels.UnclosedTicketStatisticsByCategoryModel
                {
                    Count = x.Count,
                    CategoryName = x.Category.Name ?? string.Empty
                }).ToList()
            };
        }
    }
}
