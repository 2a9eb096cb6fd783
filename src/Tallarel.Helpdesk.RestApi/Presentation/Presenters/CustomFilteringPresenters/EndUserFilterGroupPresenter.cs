/*
 * Turns domain filters into end-user filter groups for a REST response. Present checks that every
 * filter is about tickets, articles or notifications, drops category filters whose category is not
 * in the repository, maps each remaining filter through a per-subject helper, and groups the
 * results by filter-type name. The category dictionary built in Present is passed to the ticket
 * and article helpers, which read category names and labels from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Filter = Tallarel.Helpdesk.DomainModel.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.CustomFilteringPresenters
{
    public class EndUserFilterGroupPresenter : IPresenter<IEnumerable<Filter>, IEnumerable<EndUserFilterGroup>>
    {
        private readonly ICategoryRepository _categoryRepository;
        public EndUserFilterGroupPresenter(ICategoryRepository categoryRepository)
        {
            _categoryRepository = categoryRepository;
        }

        /// <summary>
        /// The pipeline is deferred LINQ. The input is read once by the subject check, then read
        /// again, with the helpers run and their exceptions raised, only when the caller enumerates
        /// the returned groups. Each further enumeration repeats the mapping.
        /// </summary>
        public IEnumerable<EndUserFilterGroup> Present(IEnumerable<Filter> presentable)
        {
            var supportedFilterSubjects = new HashSet<FilterSubject>
            {
                FilterSubject.Ticket,
                FilterSubject.Article,
                FilterSubject.Notification
            };
            // One filter with another subject rejects the whole input. An empty input passes,
            // because All is true on an empty sequence.
            Require.IsTrue(presentable.All(p => supportedFilterSubjects.Contains(p.FilterType.Subject)),
                () => new ArgumentOutOfRangeException("Not supported FilterSubject for EndUserFilterGroupPresenter"));

            // Built once per call and keyed by Id; ToDictionary throws if two categories share an
            // Id. With no categories at all, every ticket and article category filter is dropped
            // below.
            var categories = _categoryRepository.GetAll().ToDictionary(c => c.Id);

            // Dropping category filters whose category is missing keeps the later
            // categories[categoryId] lookups from throwing KeyNotFoundException. All other filters
            // pass through unchanged.
            presentable = presentable.Where(f =>
            {
                if (f is TicketCategoryFilter || f is ArticleCategoryFilter)
                {
                    var ticketCategoryFilter = f as TicketCategoryFilter;
                    var articleCategoryFilter = f as ArticleCategoryFilter;

                    if (ticketCategoryFilter != null && !categories.ContainsKey(ticketCategoryFilter.Category.Id)
                        || articleCategoryFilter != null && !categories.ContainsKey(articleCategoryFilter.Category.Id))
                    {
                        return false;
                    }
                }

                return true;
            });

            // Dispatch goes by FilterType.Subject, not by the filter's runtime class. Each helper
            // then casts by its own filter-type enum, so a filter whose class does not match its
            // type throws InvalidCastException.
            var filters = presentable.Select(filter =>
            {
                if (filter.FilterType.Subject == FilterSubject.Ticket)
                {
                    return PresentTicketEndUserFilters(filter, categories);
                }
                else if (filter.FilterType.Subject == FilterSubject.Article)
                {
                    return PresentArticleEndUserFilters(filter, categories);
                }
                else if (filter.FilterType.Subject == FilterSubject.Notification)
                {
                    return PresentNotificationEndUserFilters(filter);
                }

                throw new ArgumentOutOfRangeException("Not supported FilterSubject");
            });
            // The key is only the enum name, so filters of different subjects with the same name,
            // such as a ticket and an article Category filter, land in one group. Groups come out
            // in the order their first filter appears.
            var groups = filters.GroupBy(f => f.FilterType);
            return groups.Select(grouping => new EndUserFilterGroup
            {
                FilterType = grouping.Key,
                Filters = grouping.ToList()
            });
        }

        /// <summary>
        /// A Status filter becomes a plain EndUserFilter whose Value is the status name. A Category
        /// filter becomes an EndUserCategoryFilter with the category Id as Value, the category name
        /// as Label, and its label's name, or null if there is no label, as CategoryLabel.
        /// </summary>
        private static EndUserFilter PresentTicketEndUserFilters(Filter filter, IDictionary<Guid, Category> categories)
        {
            switch (filter.FilterType.TicketFilterType)
            {
                case TicketFilterType.Status:
                    return new EndUserFilter
                    {
                        FilterType = filter.FilterType.TicketFilterType.ToString(),
                        Id = filter.Id,
                        Value = ((TicketStatusFilter)filter).TicketStatus.ToString()
                    };
                case TicketFilterType.Category:
                    var categoryId = ((TicketCategoryFilter)filter).Category.Id;
                    return new EndUserCategoryFilter
                    {
                        FilterType = filter.FilterType.TicketFilterType.ToString(),
                        Id = filter.Id,
                        Value = categoryId.ToString(),
                        Label = categories[categoryId].Name,
                        CategoryLabel = categories[categoryId].Label != null ? categories[categoryId].Label.Name : null
                    };
            }
            throw new ArgumentOutOfRangeException("Not supported TicketFilterType");
        }

        /// <summary>
        /// Mirrors the ticket helper for articles. Its dictionary lookups rely on Present having
        /// already dropped filters with missing categories.
        /// </summary>
        private EndUserFilter PresentArticleEndUserFilters(Filter filter, IDictionary<Guid, Category> categories)
        {
            switch (filter.FilterType.ArticleFilterType)
            {
                case ArticleFilterType.Status:
                    return new EndUserFilter
                    {
                        FilterType = filter.FilterType.ArticleFilterType.ToString(),
                        Id = filter.Id,
                        Value = ((ArticleStatusFilter) filter).ArticleStatus.ToString()
                    };
                case ArticleFilterType.Category:
                    var categoryId = ((ArticleCategoryFilter)filter).Category.Id;
                    return new EndUserCategoryFilter
                    {
                        FilterType = filter.FilterType.ArticleFilterType.ToString(),
                        Id = filter.Id,
                        Value = categoryId.ToString(),
                        Label = categories[categoryId].Name,
                        CategoryLabel = categories[categoryId].Label != null ? categories[categoryId].Label.Name : null
                    };
            }
            throw new ArgumentOutOfRangeException("Not supported ArticleFilterType");
        }

        /// <summary>
        /// Notification filters carry no category, so each case yields a plain EndUserFilter whose
        /// Value is the name of the subject, importance or date filter type.
        /// </summary>
        private EndUserFilter PresentNotificationEndUserFilters(Filter filter)
        {
            switch (filter.FilterType.NotificationFilterType)
            {
                case NotificationFilterType.Subject:
                    return new EndUserFilter
                    {
                        FilterType = filter.FilterType.NotificationFilterType.ToString(),
                        Id = filter.Id,
                        Value = ((NotificationSubjectFilter) filter).NotificationSubjectType.ToString()
                    };
                case NotificationFilterType.Importance:
                    return new EndUserFilter
                    {
                        FilterType = filter.FilterType.NotificationFilterType.ToString(),
                        Id = filter.Id,
                        Value = ((NotificationImportanceFilter) filter).ImportanceType.ToString()
                    };
                case NotificationFilterType.Date:
                    return new EndUserFilter
                    {
                        FilterType = filter.FilterType.NotificationFilterType.ToString(),
                        Id = filter.Id,
                        Value = ((NotificationDateFilter) filter).DateFilterType.ToString()
                    };
            }
            throw new ArgumentOutOfRangeException("Not supported NotificationFilterType");
        }
    }
}
