/*
 * Keeps a set of stored filter definitions in an ICustomFilteringContext, adding a filter only
 * when no equivalent one is already stored and removing filters tied to a given user, category,
 * department or priority. AddFilter first rejects filters that point at a deleted entity, then
 * calls FilterExists. FilterExists switches on the filter's subject, then on that subject's own
 * filter type, and queries stored filters of the same concrete class for a matching key value. No
 * method here saves changes; they only add to or remove from the context's Filters set.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Exceptions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Notifications;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.CustomFiltering.Filters
{
	public class FilterService : IFilterService
	{
		/// <summary>
		/// Every query and mutation goes through this context's Filters set, so its lifetime
		/// decides what one instance of the service can see and change.
		/// </summary>
		private readonly ICustomFilteringContext _context;

		public FilterService(ICustomFilteringContext context)
		{
			_context = context;
		}

		public void AddFilter(Filter filter)
		{
			// The deleted checks run before the duplicate check, so a filter that references a
			// deleted entity throws even when an equal filter is already stored.
			if (filter is TicketCategoryFilter)
				Require.IsFalse(((TicketCategoryFilter) filter).Category.Deleted, () => new ArgumentException<Category>("Category deleted", default(ExceptionType)));

			if (filter is TicketAssigneeFilter)
				Require.IsFalse(((TicketAssigneeFilter) filter).Assignee.Deleted, () => new ArgumentException<User>("Assignee deleted", default(ExceptionType)));

			if (filter is ArticleCategoryFilter)
				Require.IsFalse(((ArticleCategoryFilter)filter).Category.Deleted, () => new ArgumentException<Category>("Category deleted", default(ExceptionType)));

			// Assignment category and department filters may carry no reference at all, so they
			// are checked only when one is set.
			if (filter is TicketAssignmentCategoryFilter && ((TicketAssignmentCategoryFilter) filter).Category != null)
				Require.IsFalse(((TicketAssignmentCategoryFilter)filter).Category.Deleted, () => new ArgumentException<Category>("Category deleted", default(ExceptionType)));

			if (filter is TicketAssignmentDepartmentFilter && ((TicketAssignmentDepartmentFilter)filter).Department != null)
				Require.IsFalse(((TicketAssignmentDepartmentFilter)filter).Department.Deleted, () => new ArgumentException<Department>("Department deleted", default(ExceptionType)));

			// A duplicate is dropped without an error, so the caller cannot tell from this method
			// whether a filter was added.
			if (FilterExists(filter))
				return;

			_context.Filters.Add(filter);
		}

	    public IEnumerable<Filter> GetAll()
		{
			// The entities come back untracked, so editing them changes nothing in the context;
			// the query runs only when the result is enumerated.
			return _context.Filters.AsNoTracking();
		}

		public void RemoveAssigneeFilter(int userId)
		{
			// SingleOrDefault throws InvalidOperationException if two stored assignee filters
			// share this user id; AddFilter skips such duplicates for filters added through it.
			var favoritesFilterWithUserId = _context.Filters
				.OfType<TicketAssigneeFilter>()
				.SingleOrDefault(f => f.Assignee.Id == userId);

			if (favoritesFilterWithUserId != null)
				_context.Filters.Remove(favoritesFilterWithUserId);
		}

		public void RemoveCategoryFilter(Guid categoryId)
		{
			// All three lookups run while the array is built, before any Remove; missing kinds are
			// dropped as nulls, so a call removes between zero and three filters.
			foreach (var filter in new Filter[] {
				_context.Filters.OfType<TicketCategoryFilter>().SingleOrDefault(f => f.Category.Id == categoryId),
				_context.Filters.OfType<ArticleCategoryFilter>().SingleOrDefault(f => f.Category.Id == categoryId),
				_context.Filters.OfType<TicketAssignmentCategoryFilter>().SingleOrDefault(f => f.Category.Id == categoryId)
			}.Where(x => x != null))
			{
				_context.Filters.Remove(filter);
			}
		}

		public void RemoveDepartmentFilter(int departmentId)
		{
			// Only department filters whose Department id matches are found; a department filter
			// whose Department is null is not removed by this method.
			var departmentFilter = _context.Filters
				.OfType<TicketAssignmentDepartmentFilter>()
				.SingleOrDefault(f => f.Department.Id == departmentId);

			if (departmentFilter != null)
				_context.Filters.Remove(departmentFilter);
		}

		public void RemovePriorityFilter(Guid priorityId)
		{
			// The same single-match lookup as for assignees, keyed on the priority's Guid id.
			var ticketPriorityFilter = _context.Filters
				.OfType<TicketPriorityFilter>()
				.SingleOrDefault(f => f.Priority.Id == priorityId);

			if (ticketPriorityFilter != null)
				_context.Filters.Remove(ticketPriorityFilter);
		}

		public void RemoveUserFilter(int userId)
		{
			// Only initiator filters whose Initiator id matches are found; a stored filter with no
			// initiator stays in place.
			var ticketUserFilter = _context.Filters
				.OfType<TicketEventInitiatorFilter>()
				.SingleOrDefault(f => f.Initiator.Id == userId);

			if (ticketUserFilter != null)
				_context.Filters.Remove(ticketUserFilter);
		}

		private bool ArticleFilterExists(Filter filter)
		{
			// Each case casts the filter to the class that matches the type value, so a filter
			// whose FilterType disagrees with its class throws InvalidCastException.
			switch (filter.FilterType.ArticleFilterType)
			{
				case ArticleFilterType.Status:
					return _context.Filters.OfType<ArticleStatusFilter>().Any(sf => sf.ArticleStatus == ((ArticleStatusFilter) filter).ArticleStatus);
				case ArticleFilterType.Category:
					// Categories are compared by Id rather than by reference, so a Category
					// instance that was loaded separately still matches.
					return _context.Filters.OfType<ArticleCategoryFilter>().Include(f=>f.Category).Any(sf => sf.Category.Id == ((ArticleCategoryFilter) filter).Category.Id);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private bool AutomationFilterExists(Filter filter)
		{
			switch (filter.FilterType.AutomationFilterType)
			{
				case AutomationFilterType.Status:
					// Each automation filter is keyed on one scalar, so at most one stored filter
					// per IsActive value, trigger or action type passes this check.
					return _context.Filters.OfType<AutomationStatusFilter>().Any(sf => sf.IsActive == ((AutomationStatusFilter) filter).IsActive);
				case AutomationFilterType.Trigger:
					return _context.Filters.OfType<AutomationTriggerFilter>().Any(sf => sf.Trigger == ((AutomationTriggerFilter) filter).Trigger);
				case AutomationFilterType.Action:
					return _context.Filters.OfType<AutomationActionFilter>().Any(sf => sf.ActionType == ((AutomationActionFilter)filter).ActionType);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private bool FilterExists(Filter filter)
		{
			// This is the first of two dispatch levels; each helper then switches on the filter
			// type field for its subject, and any value without a case throws
			// ArgumentOutOfRangeException.
			switch (filter.FilterType.Subject)
			{
				case FilterSubject.Ticket:
					return TicketFilterExists(filter);
				case FilterSubject.Article:
					return ArticleFilterExists(filter);
				case FilterSubject.TicketAssignment:
					return TicketAssignmentFilterExists(filter);
				case FilterSubject.TicketEvent:
					return TicketEventFilterExists(filter);
				case FilterSubject.Automation:
					return AutomationFilterExists(filter);
				case FilterSubject.Notification:
					return NotificationFilterExists(filter);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private bool NotificationFilterExists(Filter filter)
		{
			switch (filter.FilterType.NotificationFilterType)
			{
				case NotificationFilterType.Subject:
					// Notification filters are keyed on the subject type, the importance or the
					// date filter type, one stored filter per value.
					return _context.Filters.OfType<NotificationSubjectFilter>().Any(subjectFilter => subjectFilter.NotificationSubjectType == ((NotificationSubjectFilter)filter).NotificationSubjectType);
				case NotificationFilterType.Importance:
					return _context.Filters.OfType<NotificationImportanceFilter>().Any(importanceFilter => importanceFilter.ImportanceType == ((NotificationImportanceFilter)filter).ImportanceType);
				case NotificationFilterType.Date:
					return _context.Filters.OfType<NotificationDateFilter>().Any(dateFilter => dateFilter.DateFilterType == ((NotificationDateFilter)filter).DateFilterType);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private bool TicketAssignmentFilterExists(Filter filter)
		{
			switch (filter.FilterType.TicketAssignmentFilterType)
			{
				case TicketAssignmentFilterType.Status:
					return _context.Filters.OfType<TicketAssignmentStatusFilter>()
							.Any(sf => sf.IsActiveTicketAssignment == ((TicketAssignmentStatusFilter)filter).IsActiveTicketAssignment);
				case TicketAssignmentFilterType.User:
					return _context.Filters.OfType<TicketAssignmentEnabledUserFilter>()
							.Any(sf => sf.UserEnabled == ((TicketAssignmentEnabledUserFilter)filter).UserEnabled);
				case TicketAssignmentFilterType.Category:
					// Without a category, categoryId gets a placeholder that the category query
					// below compares against stored category ids.
					var hasCategory = ((TicketAssignmentCategoryFilter) filter).Category != null;
					var categoryId = hasCategory ? ((TicketAssignmentCategoryFilter)filter).Category.Id : Guid.Empty;
					// This check ignores whether the new filter has a category: a new filter with
					// category X counts as a duplicate when any stored category-less filter has
					// the same WithCategory value.
					var filterWithoutCategory = _context.Filters.OfType<TicketAssignmentCategoryFilter>()
							.Any(sf => sf.Category == null && sf.WithCategory == ((TicketAssignmentCategoryFilter)filter).WithCategory);

					// Example: the new filter has category X; this is true when some stored filter
					// has Category.Id X, whatever its WithCategory value.
					var filterWithCategory = _context.Filters.OfType<TicketAssignmentCategoryFilter>().Include(f=>f.Category)
							.Any(sf => sf.Category != null && sf.Category.Id == categoryId);

					return filterWithoutCategory || filterWithCategory;

				case TicketAssignmentFilterType.Department:

					var hasDepartment = ((TicketAssignmentDepartmentFilter) filter).Department != null;
					// -1 is used when there is no department, so the query below compares stored
					// Department ids against it.
					var departmentId = hasDepartment ? ((TicketAssignmentDepartmentFilter) filter).Department.Id : -1;

					// This matches when both the new and the stored filter have a WithDepartment
					// value and the two values are equal; the department itself is not compared.
					var hasDepartmentWithDepartment = _context.Filters.OfType<TicketAssignmentDepartmentFilter>()
							.Any(sf => sf.WithDepartment != null && ((TicketAssignmentDepartmentFilter)filter).WithDepartment != null
									&& sf.WithDepartment.Value == ((TicketAssignmentDepartmentFilter)filter).WithDepartment.Value);

					// This matches only when both WithDepartment values are null and the stored
					// filter's Department.Id equals departmentId.
					var filterWithoutDepartment = _context.Filters.OfType<TicketAssignmentDepartmentFilter>()
							 .Any(sf => ((TicketAssignmentDepartmentFilter)filter).WithDepartment == null && sf.WithDepartment == null
							&& sf.Department.Id == departmentId);

					return hasDepartmentWithDepartment || filterWithoutDepartment;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private bool TicketEventFilterExists(Filter filter)
		{
			switch (filter.FilterType.TicketEventFilterType)
			{
				case TicketEventFilterType.Date:
					return _context.Filters.OfType<TicketEventDateFilter>().Any(sf => sf.DateFilterType == ((TicketEventDateFilter) filter).DateFilterType);
				case TicketEventFilterType.Initiator:
					// A filter with no initiator counts as a duplicate only of a stored filter
					// that also has none; otherwise initiators are compared by Id.
					if (((TicketEventInitiatorFilter)filter).Initiator != null)
						return _context.Filters.OfType<TicketEventInitiatorFilter>().Include(f => f.Initiator).Any(sf => sf.Initiator.Id == ((TicketEventInitiatorFilter)filter).Initiator.Id);
					else
						return _context.Filters.OfType<TicketEventInitiatorFilter>().Any(sf => sf.Initiator == null);
				case TicketEventFilterType.EventType:
					return _context.Filters.OfType<TicketEventTheEventFilter>().Any(sf => sf.EventType == ((TicketEventTheEventFilter) filter).EventType);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private bool TicketFilterExists(Filter filter)
		{
			switch (filter.FilterType.TicketFilterType)
			{
				case TicketFilterType.Status:
					// Status, approval decision and date filters are each keyed on one enum-like
					// value, so at most one stored filter per value passes this check.
					return _context.Filters.OfType<TicketStatusFilter>().Any(sf => sf.TicketStatus == ((TicketStatusFilter) filter).TicketStatus);
				case TicketFilterType.ApprovalDecision:
					return _context.Filters.OfType<TicketApprovalDecisionFilter>()
						.Any(sf => sf.ApprovalResultType == ((TicketApprovalDecisionFilter)filter).ApprovalResultType);
				case TicketFilterType.Category:
					// Category, priority and assignee filters are matched by the referenced
					// entity's Id, the same keys the Remove methods search on.
					return _context.Filters.OfType<TicketCategoryFilter>().Include(f => f.Category).Any(cf => cf.Category.Id == ((TicketCategoryFilter) filter).Category.Id);
				case TicketFilterType.Priority:
					return _context.Filters.OfType<TicketPriorityFilter>().Include(f => f.Priority).Any(pf => pf.Priority.Id == ((TicketPriorityFilter) filter).Priority.Id);
				case TicketFilterType.Assignee:
					return _context.Filters.OfType<TicketAssigneeFilter>().Include(f => f.Assignee).Any(af => af.Assignee.Id == ((TicketAssigneeFilter) filter).Assignee.Id);
				case TicketFilterType.Date:
					return _context.Filters.OfType<TicketDateFilter>().Any(df => df.DateFilterType == ((TicketDateFilter) filter).DateFilterType);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
