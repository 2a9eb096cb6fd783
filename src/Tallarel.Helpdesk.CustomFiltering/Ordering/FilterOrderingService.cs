/*
 * Sorts a mixed collection of filters into a fixed display order. OrderFilters groups filters by
 * FilterType.Subject, keeping the order in which each subject first appears, and OrderFilterGroup
 * passes each group to that subject's ordering method. Each ordering method yields its filter
 * kinds one after another in a set sequence, and sorts within a kind by flag, enum position, or
 * label and name. Only the filter classes a method names are yielded, so other kinds under the
 * same subject do not reach the result. No state is kept between calls.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.CustomFiltering.Ordering;

using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using DomainModel.CustomFiltering.Filters.Articles;
using DomainModel.CustomFiltering.Filters.Automations;
using DomainModel.CustomFiltering.Filters.TicketAssignments;
using DomainModel.CustomFiltering.Filters.Tickets;
using System.Linq;
using FilterSubject = Helpdesk.DomainModel.CustomFiltering.FilterSubject;



public class FilterOrderingService : IFilterOrderingService
{
    /// <summary>
    /// The ordering methods are lazy iterators, and the final ToList runs them all. An unknown
    /// subject therefore throws during this call. OrderBy is stable, so filters with equal keys
    /// keep their input order throughout.
    /// </summary>
    public IList<Filter> OrderFilters(IEnumerable<Filter> filters)
    {
        return filters.GroupBy(f => f.FilterType.Subject).Select(group =>OrderFilterGroup(group.Key, group.ToList())).SelectMany(group => group).ToList();
    }

    /// <summary>
    /// Statuses come first, sorted by the status name as text rather than by numeric value.
    /// Categories with a label follow, by label name then category name. Categories without a label
    /// come last, by category name.
    /// </summary>
    private IEnumerable<Filter> OrderArticleFilters(IList<Filter> filters)
    {
        foreach (var filter in filters.OfType<ArticleStatusFilter>().OrderBy(f => f.ArticleStatus.ToString()))
        {
            yield return filter;
        }

        foreach (var filter in filters.OfType<ArticleCategoryFilter>().Where(f => f.Category.Label != null)
                     .OrderBy(f => f.Category.Label!.Name).ThenBy(f => f.Category.Name)
                     .Concat(filters.OfType<ArticleCategoryFilter>().Where(f => f.Category.Label == null)
                         .OrderBy(f => f.Category.Name)))
        {
            yield return filter;
        }
    }

    private IEnumerable<Filter> OrderAutomationFilters(IList<Filter> filters)
    {
        // Enum.GetValues returns members sorted by their underlying value, so an index in this
        // list follows that value order.
        var orderedAutomationFilterType =
            new List<TicketActionType>((TicketActionType[]) Enum.GetValues(typeof(TicketActionType)));
        
        // Sorting a bool in descending order puts active (true) filters before inactive ones.
        foreach (var filter in filters.OfType<AutomationStatusFilter>().OrderByDescending(f => f.IsActive))
        {
            yield return filter;
        }
        

        foreach (var filter in filters.OfType<AutomationTriggerFilter>().OrderBy(f => f.Trigger))
        {
            yield return filter;
        }
        

        // Subtracting list indices gives the negative, zero or positive result a comparer needs.
        // For example, types at index 2 and index 0 give 2, so the first sorts after the second.
        foreach (var filter in filters.OfType<AutomationActionFilter>().ToList().OrderBy(f=>f.ActionType, Comparer<TicketActionType>.Create((left, right) => orderedAutomationFilterType.IndexOf(left) - orderedAutomationFilterType.IndexOf(right))))
        {
            yield return filter;
        }
    }
    /// <summary>
    /// A subject not listed here throws ArgumentOutOfRangeException when its group is evaluated.
    /// </summary>
    private IEnumerable<Filter> OrderFilterGroup(FilterSubject subject, IList<Filter> filters) => subject switch
    {
        FilterSubject.Ticket => OrderTicketFilters(filters),
        FilterSubject.Article => OrderArticleFilters(filters),
        FilterSubject.TicketAssignment => OrderTicketAssignmentFilters(filters),
        FilterSubject.TicketEvent => OrderTicketEventFilters(filters),
        FilterSubject.Automation => OrderAutomationFilters(filters),
        FilterSubject.Notification => OrderNotificationFilters(filters),
        _ => throw new ArgumentOutOfRangeException(nameof(FilterSubject), subject, null)
    };

    private IEnumerable<Filter> OrderNotificationFilters(IList<Filter> filters)
    {
        var orderedNotificationSubjectFilter =
            new List<NotificationSubjectType>((NotificationSubjectType[]) Enum.GetValues(typeof(NotificationSubjectType)));

        var notificationSubjectFilters = filters.OfType<NotificationSubjectFilter>().ToList();

        // Uses the same index-based comparer as the automation actions, so subject types follow
        // the order of the enum's values.
        foreach (var filter in notificationSubjectFilters.OrderBy(f => f.NotificationSubjectType,
                     Comparer<NotificationSubjectType>.Create((left, right) =>
                         orderedNotificationSubjectFilter.IndexOf(left) -
                         orderedNotificationSubjectFilter.IndexOf(right))))
        {
            yield return filter;
        }
        

        // Importance and date filters sort by the numeric value of their enum.
        foreach (var filter in filters.OfType<NotificationImportanceFilter>().OrderBy(f => f.ImportanceType))
        {
            yield return filter;
        }

        foreach (var filter in filters.OfType<NotificationDateFilter>().OrderBy(f => f.DateFilterType))
        {
            yield return filter;
        }

    }

    private IEnumerable<Filter> OrderTicketAssignmentFilters(IList<Filter> filters)
    {
        // Active assignments come before inactive ones.
        foreach (var filter in filters.OfType<TicketAssignmentStatusFilter>()
                     .OrderByDescending(f => f.IsActiveTicketAssignment))
        {
            yield return filter;
        }
        

        // Filters for enabled users come before those for disabled users.
        foreach (var filter in filters.OfType<TicketAssignmentEnabledUserFilter>()
                     .OrderByDescending(f => f.UserEnabled))
        {
            yield return filter;
        }
        

        // Filters with WithCategory set come first, in input order and unsorted. The rest follow
        // as labelled categories by label name then category name, and then unlabelled categories
        // by name.
        foreach (var filter in filters.OfType<TicketAssignmentCategoryFilter>().Where(f => f.WithCategory)
                     .Concat(
                         filters.OfType<TicketAssignmentCategoryFilter>().Where(f => !f.WithCategory)
                             .Where(f => f.Category.Label != null).OrderBy(f => f.Category.Label!.Name)
                             .ThenBy(f => f.Category.Name))
                     .Concat(filters.OfType<TicketAssignmentCategoryFilter>()
                         .Where(f => !f.WithCategory && f.Category.Label == null)
                         .OrderBy(f => f.Category.Name)))
        {
            yield return filter;
        }
        

        // Filters without a department come first, with WithDepartment true ahead of false.
        // Filters that name a department follow, sorted by department name. Union also yields each
        // distinct filter only once.
        foreach (var filter in filters.OfType<TicketAssignmentDepartmentFilter>()
                     .Where(f => f.Department == null)
                     .OrderByDescending(f => f.WithDepartment)
                     .Union(filters.OfType<TicketAssignmentDepartmentFilter>().Where(f => f.Department != null)
                         .OrderBy(f => f.Department!.Name)))
        {
            yield return filter;
        }
    }

    private IEnumerable<Filter> OrderTicketEventFilters(IList<Filter> filters)
    {
        var orderedTicketEventTypes = new List<TicketEventType>((TicketEventType[]) Enum.GetValues(typeof(TicketEventType)));
        
        foreach (var filter in filters.OfType<TicketEventDateFilter>().OrderBy(f=>f.DateFilterType))
        {
            yield return filter;
        }

        // Filters without an initiator come first in input order, followed by the rest sorted by
        // the initiator's full name.
        foreach (var filter in filters.OfType<TicketEventInitiatorFilter>().Where(f=>f.Initiator==null).Concat(filters.OfType<TicketEventInitiatorFilter>().Where(f=>f.Initiator!=null).OrderBy(f=>f.Initiator.FullName)))
        {
            yield return filter;
        }

        // An event type missing from the list gets index -1 and sorts first.
        foreach (var filter in filters.OfType<TicketEventTheEventFilter>().OrderBy(f=>f.EventType, Comparer<TicketEventType>.Create((first,second)=> orderedTicketEventTypes.IndexOf(first)-orderedTicketEventTypes.IndexOf(second))))
        {
            yield return filter;
        }
    }

    private IEnumerable<Filter> OrderTicketFilters(IList<Filter> filters)
    {
        // Closed, Solved, InApproval and Suspended are given the fixed keys 6, 5, 4
        // and 3. Every other status sorts by its own numeric value, so it can tie with or pass
        // those four depending on its enum value.
        foreach (var filter in filters.OfType<TicketStatusFilter>().OrderBy(f=>f.TicketStatus==TicketStatus.Closed ? 6: f.TicketStatus==TicketStatus.Solved ? 5: f.TicketStatus==TicketStatus.InApproval ? 4: f.TicketStatus==TicketStatus.Suspended ? 3 : (int)f.TicketStatus))
        {
            yield return filter;
        }

        // Approval decisions sort by the numeric value of ApprovalResultType.
        foreach (var filter in filters.OfType<TicketApprovalDecisionFilter>().OrderBy(f=>f.ApprovalResultType))
        {
            yield return filter;
        }

        // Names are compared with the default string comparer, which is culture-sensitive.
        foreach (var filter in filters.OfType<TicketAssigneeFilter>().OrderBy(f => f.Assignee.FullName))
        {
            yield return filter;
        }
        
        

        foreach (var filter in filters.OfType<TicketDateFilter>().OrderBy(f=>f.DateFilterType))
        {
            yield return filter;
        }

        // Filters whose priority is marked Deleted are not yielded. The rest follow the priority's
        // Order value.
        foreach (var filter in filters.OfType<TicketPriorityFilter>().Where(f=>!f.Priority.Deleted).OrderBy(f=>f.Priority.Order))
        {
            yield return filter;
        }

     
        // Uses the same category layout as articles: labelled categories by label name then name,
        // followed by unlabelled categories by name.
        foreach (var filter in filters.OfType<TicketCategoryFilter>().Where(f => f.Category.Label != null).OrderBy(f=>f.Category.Label!.Name).ThenBy(f=>f.Category.Name)
                     .Concat(filters.OfType<TicketCategoryFilter>().Where(f => f.Category.Label == null)
                         .OrderBy(f => f.Category.Name)))
        {
            yield return filter;
        }
        
        
    }
}
