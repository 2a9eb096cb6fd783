/*
 * Builds the list of filters an end user may pick from for tickets, articles or notifications,
 * drawing every candidate from the filter service and narrowing it per subject. Ticket and article
 * category filters pass only when the category visibility service approves that category for the
 * given user id. Notification subject filters drop a fixed set of subject types held in a field
 * filled by the constructor. Within the ticket and notification subjects, the typed groups are
 * each sorted and then joined with Union, so the first group comes first and duplicates appear
 * once.
 */
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.HelpDesk.Domain.Interface.Categories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Application.CustomFiltering.EndUser
{
   public class EndUserFiltersProvider : IEndUserFiltersProvider
   {
      /// <summary>
      /// Subject types whose filters are removed from the notification list; filled once in the
      /// constructor and only read afterwards.
      /// </summary>
      private readonly NotificationSubjectType[] _excludedNotificationSubType;
      private readonly IFilterService _filterService;
      private readonly ICategoryVisibilityService _categoryVisibilityService;

      /// <summary>
      /// End users are stored notifications about tickets and watchers only; the other subjects
      /// reach admins and agents alone.
      /// </summary>
      public EndUserFiltersProvider(IFilterService filterService, ICategoryVisibilityService categoryVisibilityService)
      {
         _filterService = filterService;
         _categoryVisibilityService = categoryVisibilityService;
         _excludedNotificationSubType = new[] { NotificationSubjectType.Absences, NotificationSubjectType.Automations, NotificationSubjectType.Errors, NotificationSubjectType.ServiceLevelAgreement };
      }

      /// <summary>
      /// Each call builds a new collection, and the ticket and notification cases call GetAll
      /// twice, once per filter group.
      /// </summary>
      public IList<Filter> GetFilters(FilterSubject subject, int userId)
      {
         switch (subject)
         {
            case FilterSubject.Ticket:
               // Status filters are sorted by their status value so they come out in a stable
               // order ahead of the category filters.
               var ticketStatusFilters = _filterService.GetAll()
                  .OfType<TicketStatusFilter>()
                  .OrderBy(sf => sf.TicketStatus)
                  .Select(f => (Filter)f)
                  .ToArray();


               // ToArray materializes the category filters before the Where, so the visibility
               // check is an in-memory call made once per filter with the requesting user's id.
               var ticketCategoryFilters = _filterService.GetAll()
                  .OfType<TicketCategoryFilter>()
                  .ToArray()
                  .Where(f => _categoryVisibilityService.IsVisibleOrHasTicket(f.CategoryId, userId))
                  .Select(f => (Filter)f)
                  .ToArray();

               // Union keeps the status filters first, then adds each category filter not already
               // present under the default equality of Filter.
               var ticketFilters = ticketStatusFilters.Union(ticketCategoryFilters);

               return ticketFilters.ToList();

            case FilterSubject.Article:
               var articleCategory = _filterService.GetAll()
                  .OfType<ArticleCategoryFilter>()
                  .ToArray()
                  .Where(f => _categoryVisibilityService.IsVisibleForArticles(f.CategoryId, userId))
                  .Select(f => (Filter)f)
                  .ToArray();

               return articleCategory;

            case FilterSubject.Notification:
               // Sorting happens before exclusion, so the subject filters that survive the four
               // excluded types keep their sorted order.
               var notificationTypeFilters = _filterService.GetAll()
                  .OfType<NotificationSubjectFilter>()
                  .OrderBy(f => f.NotificationSubjectType)
                  .Where(f => !_excludedNotificationSubType.Contains(f.NotificationSubjectType))
                  .Select(f => (Filter)f)
                  .ToArray();

               var notificationDateFilters = _filterService.GetAll()
                  .OfType<NotificationDateFilter>()
                  .OrderBy(f => f.DateFilterType)
                  .Select(f => (Filter)f)
                  .ToArray();


               // Date filters follow the subject filters, and any filter equal to one already
               // taken is dropped by Union.
               var notificationFilters = notificationTypeFilters.Union(notificationDateFilters);

               return notificationFilters.ToList();

            // Any subject other than the three handled above, including an undefined enum value,
            // ends here.
            default:
               throw new ArgumentOutOfRangeException("Invalid subject value");
         }
      }
   }
}
