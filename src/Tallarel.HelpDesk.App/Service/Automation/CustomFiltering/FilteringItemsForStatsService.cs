/*
 * Builds the query for a statistics breakdown by leaving out the filters of one kind. GetItems
 * joins the caller's extra conditions with the predicates of every other filter and passes the
 * combined sequence to the repository. IsOfType decides which filters to leave out. It picks a
 * switch by the enum type of the requested filter kind, then compares the filter's runtime class
 * with the one or two classes listed for that enum value. Where and Union are deferred, so this
 * matching runs only when the repository enumerates the sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Automations.Filters;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.KnowledgeBase.Filters;
using Tallarel.Helpdesk.Notifications.Filters;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using TicketFilters = Tallarel.Helpdesk.Tickets.Filters;
namespace Tallarel.HelpDesk.App.Service.Automation.CustomFiltering
{
    /// <summary>
    /// Runs a statistics query with every filter applied except those of one filter type. For
    /// example, counts per category ignore the category filter, so every category still gets a
    /// count.
    /// </summary>
    internal class FilteringItemsForStatsService<T>
    {
        /// <summary>
        /// Set once by the constructor and protected, so subclasses that override GetItems query
        /// the same repository.
        /// </summary>
        protected readonly IFilteringRepository<T> _repository;

        /// <summary>
        /// Does not check for null, so a null repository fails only when GetItems calls Get.
        /// </summary>
        public FilteringItemsForStatsService(IFilteringRepository<T> repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// For example, with conditions {c1}, a ticket CategoryFilter, a PriorityFilter and
        /// TicketFilterType.Category, the category filter is dropped, leaving c1 and the priority
        /// predicate. With no filters, only the deduplicated conditions remain.
        /// </summary>
        public virtual IQueryable<T> GetItems<TFilterType>(IEnumerable<Expression<Func<T, bool>>> conditions,
            IEnumerable<IFilter<T>> filters, TFilterType filterType)
        {
            // Union removes duplicate expressions by reference only. Each remaining filter's
            // condition is ANDed by the repository, as far as its name shows.
            var totalConditions = conditions.Union(filters.Where(f => !IsOfType(f, filterType)).Select(f => f.Filter));
            // Nothing is evaluated before this call. IsOfType runs and any
            // ArgumentOutOfRangeException is thrown only when the repository enumerates
            // totalConditions.
            return _repository.Get(totalConditions);
        }

        /// <summary>
        /// Dispatches on the runtime type of filterType. Any enum not listed here throws, so a new
        /// filter-type enum needs its own branch.
        /// </summary>
        protected bool IsOfType<T0, TFilterType>(IFilter<T0> filter, TFilterType filterType)
        {
            // Matching uses the exact runtime type, so a subclass of a listed filter is not
            // recognised and stays in the query.
            var filterRepresentativeStringType = filter.GetType();
            if (filterType is TicketFilterType)
            {
                // The cast goes through object because C# cannot cast an unconstrained type
                // parameter directly to a specific enum type. The is test above ensures the cast
                // succeeds.
                return IsOfTicketFilterType((TicketFilterType) (object) filterType, filterRepresentativeStringType);

            }
            if (filterType is ArticleFilterType)
            {
                return IsOfArticleFilterType((ArticleFilterType) (object) filterType, filterRepresentativeStringType);
            }
            if (filterType is TicketAssignmentFilterType)
            {
                return IsOfTicketAssignmentFilterType((TicketAssignmentFilterType) (object) filterType,
                    filterRepresentativeStringType);
            }
            if (filterType is TicketEventFilterType)
            {
                return IsOfTicketEventFilterType((TicketEventFilterType) (object) filterType,
                    filterRepresentativeStringType);
            }
            if (filterType is AutomationFilterType)
            {
                return IsOfAutomationFilterType((AutomationFilterType) (object) filterType,
                    filterRepresentativeStringType);
            }
            if (filterType is NotificationFilterType)
            {
                return IsOfNotificationFilterType((NotificationFilterType) (object) filterType, filterRepresentativeStringType);
            }
            // Reached when filterType is not one of the six enum types above, for example a plain
            // int.
            throw new ArgumentOutOfRangeException("filterType", filterType.ToString());
        }
        /// <summary>
        /// Knowledge-base filters. Only Status and Category have a matching class. Any other value
        /// falls through to the throw.
        /// </summary>
        private bool IsOfArticleFilterType(ArticleFilterType filterType, Type t)
        {
            switch (filterType)
            {
                case ArticleFilterType.Status:
                    return t == typeof (Tallarel.Helpdesk.KnowledgeBase.Filters.StatusFilter);
                case ArticleFilterType.Category:
                    return t == typeof (Tallarel.Helpdesk.KnowledgeBase.Filters.CategoryFilter);
            }
            // Also reached for an undefined enum value cast from an integer, because the switch
            // has no default branch.
            throw new ArgumentOutOfRangeException("ArticleFilterType", filterType.ToString());
        }
        private bool IsOfAutomationFilterType(AutomationFilterType filterType, Type t)
        {
            switch (filterType)
            {
                case AutomationFilterType.Status:
                    // The automation Status kind is matched by the active-flag filter class.
                    return t == typeof (Tallarel.Helpdesk.Automations.Filters.IsActiveFilter);
                case AutomationFilterType.Trigger:
                    return t == typeof (AutomationTriggerFilter);
                case AutomationFilterType.Action:
                    return t == typeof (TicketActionFilter);
            }
            throw new ArgumentOutOfRangeException("AutomationFilterType", filterType.ToString());
        }

        /// <summary>
        /// Each notification kind maps to exactly one filter class. Subject, Importance and Date
        /// are resolved through the using directives at the top of the file.
        /// </summary>
        private bool IsOfNotificationFilterType(NotificationFilterType filterType, Type t)
        {
            switch (filterType)
            {
                case NotificationFilterType.Subject:
                    return t == typeof (SubjectFilter);
                case NotificationFilterType.Importance:
                    return t == typeof (ImportanceFilter);
                case NotificationFilterType.Date:
                    return t == typeof (DateFilter);
            }
            throw new ArgumentOutOfRangeException("NotificationFilterType", filterType.ToString());
        }

        /// <summary>
        /// Department is the one kind in this file that matches two classes. Every other kind
        /// matches a single class.
        /// </summary>
        private bool IsOfTicketAssignmentFilterType(TicketAssignmentFilterType filterType, Type t)
        {
            switch (filterType)
            {
                case TicketAssignmentFilterType.Status:
                    return t == typeof (TicketAssignmentActiveFilter);
                case TicketAssignmentFilterType.Category:
                    return t == typeof (CategoryIdFilter);
                case TicketAssignmentFilterType.Department:
                    // Both the department-equals and without-department filters count as the
                    // Department type, so excluding Department drops both.
                    return t == typeof (DepartmentFilterEqual) || t == typeof (WithoutDepartmentFilter);
                case TicketAssignmentFilterType.User:
                    return t == typeof (UserFilter);
            }
            throw new ArgumentOutOfRangeException("TicketAssignmentFilterType", filterType.ToString());
        }
        private bool IsOfTicketEventFilterType(TicketEventFilterType filterType, Type t)
        {
            switch (filterType)
            {
                case TicketEventFilterType.Date:
                    // Only the creation-date-from filter counts as Date. A different date filter
                    // class for events would stay in the query.
                    return t == typeof (TicketEventCreationDateFromFilter);
                case TicketEventFilterType.Initiator:
                    return t == typeof (TicketEventInitiatorFilter);
                case TicketEventFilterType.EventType:
                    return t == typeof (TicketEventTypeFilter);
            }
            throw new ArgumentOutOfRangeException("TicketEventFilterType", filterType.ToString());
        }
        /// <summary>
        /// The kinds listed here are Assignee, Category, Date, Priority, Status and
        /// ApprovalDecision. Each compares against one class, so a ticket filter of any other class
        /// is never excluded.
        /// </summary>
        private bool IsOfTicketFilterType(TicketFilterType filterType, Type t)
        {
            switch (filterType)
            {
                case TicketFilterType.Assignee:
                    return t == typeof (AssigneeIdFilter);
                case TicketFilterType.Category:
                    // Same-named filter classes live in several namespaces. The full names pick
                    // the ticket versions rather than the knowledge-base ones.
                    return t == typeof (TicketFilters.TicketFilters.CategoryFilter);
                case TicketFilterType.Date:
                    // Ticket Date matches the creation-date filter, which is distinct from the
                    // notification DateFilter matched in IsOfNotificationFilterType.
                    return t == typeof (CreationDateFilter);
                case TicketFilterType.Priority:
                    return t == typeof (PriorityFilter);
                case TicketFilterType.Status:
                    return t == typeof (TicketFilters.TicketFilters.StatusFilter);
                case TicketFilterType.ApprovalDecision:
                    return t == typeof (ApprovalDecisionFilter);
            }
            // Thrown for a TicketFilterType value without a case, so a new ticket filter kind must
            // be added here before it is passed to GetItems.
            throw new ArgumentOutOfRangeException("TicketFilterType", filterType.ToString());
        }
    }
}
