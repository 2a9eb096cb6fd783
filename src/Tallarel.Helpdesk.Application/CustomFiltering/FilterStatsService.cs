/*
 * Counts how many items match each helpdesk filter, returning a map from Guid to count, for
 * tickets, articles, ticket assignments, ticket events, automations and notifications. Each public
 * entry point first works out the subject from T, then builds a list of base conditions for that
 * subject (visibility, view conditions, published state or recipient), and then chooses which
 * filter definitions to count. GenerateStats groups those definitions by filter type and passes
 * each group, with the base conditions and the caller's filters, to a stats builder for that
 * subject. The builder results are merged into one dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.CustomFiltering.EndUser;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.HelpDesk.App.Service.Automation;
using Tallarel.HelpDesk.App.Service.Automation.CustomFiltering.Stats;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Users;
using Tallarel.nVision.Web.DomainCore;
using TicketEventInitiatorFilter = Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent.TicketEventInitiatorFilter;

namespace Tallarel.Helpdesk.Application.CustomFiltering
{
	/// <summary>
	/// Acts as the entry point for filter counts; the typed work is done by the stats builders
	/// chosen in GenerateStats.
	/// </summary>
	public class FilterStatsService : IFilterStatsService
	{
		private readonly IArticleRepository _articleRepository;
		private readonly IAutomationRepository _automationRepository;
		private readonly IOriginContext _originContext;
		private readonly IEndUserFiltersProvider _endUserFiltersProvider;
		private readonly IEndUserViewProvider _endUserViewProvider;
		private readonly INotificationRepository _notificationRepository;
		private readonly ITicketAssignmentRepository _ticketAssignmentRepository;
		private readonly ITicketEventRepository _ticketEventRepository;
		private readonly ITicketFilterQueryFactory _ticketFilterQueryFactory;
		private readonly ITicketRepository _ticketRepository;
		private readonly ITicketViewQueryFactory _ticketViewQueryFactory;
		private readonly ITicketVisibilityLimitationFilterBuilder _ticketVisibilityLimitationFilterBuilder;
		private readonly IUserFilterRepository _userFilterRepository;
		private readonly IViewRepository _viewRepository;

		/// <summary>
		/// Stores the injected dependencies; each stats builder in GenerateStats receives only the
		/// repository its subject needs.
		/// </summary>
		public FilterStatsService(
			ITicketRepository ticketRepository,
			IArticleRepository articleRepository,
			ITicketAssignmentRepository ticketAssignmentRepository,
			ITicketFilterQueryFactory ticketFilterQueryFactory,
			ITicketEventRepository ticketEventRepository,
			IAutomationRepository automationRepository,
			INotificationRepository notificationRepository,
			IOriginContext originContext,
			ITicketViewQueryFactory ticketViewQueryFactory,
			IEndUserViewProvider endUserViewProvider,
			IEndUserFiltersProvider endUserFiltersProvider,
			IUserFilterRepository userFilterRepository,
			IViewRepository viewRepository,
			ITicketVisibilityLimitationFilterBuilder ticketVisibilityLimitationFilterBuilder
		)
		{
			_ticketRepository = ticketRepository;
			_ticketFilterQueryFactory = ticketFilterQueryFactory;
			_ticketEventRepository = ticketEventRepository;
			_automationRepository = automationRepository;
			_notificationRepository = notificationRepository;
			_originContext = originContext;
			_ticketViewQueryFactory = ticketViewQueryFactory;
			_endUserViewProvider = endUserViewProvider;
			_endUserFiltersProvider = endUserFiltersProvider;
			_userFilterRepository = userFilterRepository;
			_viewRepository = viewRepository;
			_articleRepository = articleRepository;
			_ticketAssignmentRepository = ticketAssignmentRepository;
			_ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
		}

		/// <summary>
		/// Counts filters for an end user identified by userId, with the filter definitions
		/// supplied by the end-user filters provider. Only Ticket, Article and Notification are
		/// supported.
		/// </summary>
		public Dictionary<Guid, int> GetEndUserFilterStats<T>(ViewType? viewType, IEnumerable<IFilter<T>> filters, int userId)
		{
			var subject = GetSubjectOf<T>();

			// Typed as object because each branch builds a list with a different element type. The
			// cast at the return works because the subject comes from T, so for T = Article the
			// branch always yields List<Expression<Func<Article, bool>>>.
			object filterQueryBase;
			switch (subject)
			{
				case FilterSubject.Ticket:
				{
					var filterQueryBaseList = new List<Expression<Func<Ticket, bool>>> { new VisibleForEndUserTicketsFilter(userId).Filter };

					// A null viewType leaves only the visibility condition, so the counts cover
					// every ticket this user can see.
					if (viewType != null)
					{
						var view = _endUserViewProvider.GetViewOfType((ViewType)viewType);
						// Each view condition is turned into a ticket predicate and added next to
						// the visibility condition, so the predicates narrow the result together.
						filterQueryBaseList.AddRange(view.Conditions.Select(_ticketViewQueryFactory.GetFilterFunc).ToList());
					}

					filterQueryBase = filterQueryBaseList;
					break;
				}
				case FilterSubject.Article:
				{
					var filterQueryBaseList = new List<Expression<Func<Article, bool>>>();
					// End users are only counted against published articles.
					filterQueryBaseList.Add(article => article.Status == ArticleStatus.Published);

					filterQueryBase = filterQueryBaseList;
					break;
				}
				// These subjects throw before the end-user filters provider is called.
				case FilterSubject.TicketAssignment: throw new NotSupportedException("TicketAssignment stats for EndUser is not supported");
				case FilterSubject.TicketEvent: throw new NotSupportedException("TicketEventRest stats for EndUser is not supported");
				case FilterSubject.Automation: throw new NotSupportedException("Automation stats for EndUser is not supported");
				case FilterSubject.Notification:
				{
					var filterQueryBaseList = new List<Expression<Func<Notification, bool>>>();
					// The lambda captures the userId parameter, so only notifications addressed to
					// this user are counted.
					filterQueryBaseList.Add(n => n.Recipient.Id == userId);

					filterQueryBase = filterQueryBaseList;
					break;
				}
				default: throw new ArgumentOutOfRangeException("Invalid filter subject");
			}

			var customFilters = _endUserFiltersProvider.GetFilters(subject, userId);

			return GenerateStats(customFilters, (IEnumerable<Expression<Func<T, bool>>>)filterQueryBase, filters);
		}

		/// <summary>
		/// Works like GetEndUserFilterStats but for the user in the origin context, with stored
		/// user filters as the definitions. Visibility limits apply only when that user's role is
		/// EndUser.
		/// </summary>
		public Dictionary<Guid, int> GetVisibleFilterStats<T>(Guid? viewId, IEnumerable<IFilter<T>> filters)
		{
			var subject = GetSubjectOf<T>();

			// Every branch that does not throw assigns this, so the null never reaches the cast.
			object filterQueryBase = null;
			switch (subject)
			{
				case FilterSubject.Ticket:
					filterQueryBase = new List<Expression<Func<Ticket, bool>>>();

					if (OriginContextExtensions.CurrentUser(_originContext).UserRoleHd == UserRoleHd.EndUser)
					{
						((List<Expression<Func<Ticket, bool>>>) filterQueryBase).Add(_ticketVisibilityLimitationFilterBuilder.BuildFilter(OriginContextExtensions.CurrentUser(_originContext)).Filter);
					}
					// The view is looked up by the current user's Id together with viewId.
					if (viewId != null)
					{
						var view = _viewRepository.GetView(OriginContextExtensions.CurrentUser(_originContext).Id, (Guid) viewId);
						((List<Expression<Func<Ticket, bool>>>) filterQueryBase).AddRange(view.Conditions.Select(_ticketViewQueryFactory.GetFilterFunc).ToList());
					}

					break;
				case FilterSubject.Article:
					// No base conditions: every article is counted. An empty sequence of the right
					// element type still passes the cast below.
					filterQueryBase = Enumerable.Empty<Expression<Func<Article, bool>>>();
					break;
				case FilterSubject.TicketAssignment:
					filterQueryBase = Enumerable.Empty<Expression<Func<TicketAssignment, bool>>>();
					break;
				case FilterSubject.TicketEvent:
					// A List is used here, unlike the other empty cases, because an end-user
					// condition may be added to it.
					filterQueryBase = new List<Expression<Func<TicketEvent, bool>>>();
					if (OriginContextExtensions.CurrentUser(_originContext).UserRoleHd == UserRoleHd.EndUser)
					{
						((List<Expression<Func<TicketEvent, bool>>>) filterQueryBase).Add(new TicketEventByTicketFilter(_ticketVisibilityLimitationFilterBuilder.BuildFilter(OriginContextExtensions.CurrentUser(_originContext))).Filter);
					}

					break;
				case FilterSubject.Automation:
					filterQueryBase = Enumerable.Empty<Expression<Func<Automation, bool>>>();
					break;
				case FilterSubject.Notification:
					// The Id is read into a local so the expression captures the value, not the
					// origin context.
					var userId = OriginContextExtensions.CurrentUser(_originContext).Id;
					var filterQueryBaseList = new List<Expression<Func<Notification, bool>>>();
					filterQueryBaseList.Add(n => n.Recipient.Id == userId);
					filterQueryBase = filterQueryBaseList;
					break;
				default: throw new ArgumentOutOfRangeException("Invalid filter subject");
			}

			var userFilters = GetUserFilters(subject);
			var filterStats = GenerateStats(userFilters, (IEnumerable<Expression<Func<T, bool>>>)filterQueryBase, filters);

			// Builds a new dictionary keyed by each user filter's Id. A filter whose Id is not in
			// filterStats throws KeyNotFoundException, and keys not tied to a user filter are left
			// out.
			return userFilters.ToDictionary(uf => uf.Id, uf => filterStats[uf.Id]);
		}

		/// <summary>
		/// Picks the builder by each group's FilterType.Subject and casts conditions and filters to
		/// that subject's entity type. Distinct removes repeated filter objects inside a group. The
		/// final ToDictionary throws if two groups return the same key.
		/// </summary>
		private Dictionary<Guid, int> GenerateStats<T>(IEnumerable<Filter> customFilters, IEnumerable<Expression<Func<T, bool>>> conditions, IEnumerable<IFilter<T>> filters)
		{
			return customFilters.GroupBy(f => f.FilterType)
				.ToDictionary(f => f.Key, f => f.ToList().Distinct().ToList()) //convert to dictionary <FilterType, Filter[]> and get distinct values
				.SelectMany(filterGroup =>
				{
					switch (filterGroup.Key.Subject)
					{
						case FilterSubject.Ticket:
							return new TicketFilterStatsBuilder(_ticketRepository, _ticketFilterQueryFactory, (IEnumerable<Expression<Func<Ticket, bool>>>)conditions, (IEnumerable<IFilter<Ticket>>)filters, filterGroup).BuildStats();
						case FilterSubject.Article:
							return new ArticleFilterStatsBuilder(_articleRepository, (IEnumerable<Expression<Func<Article, bool>>>)conditions, (IEnumerable<IFilter<Article>>)filters, filterGroup).BuildStats();
						case FilterSubject.TicketAssignment:
							return new TicketAssignmentFilterStatsBuilder(_ticketAssignmentRepository, (IEnumerable<Expression<Func<TicketAssignment, bool>>>)conditions, (IEnumerable<IFilter<TicketAssignment>>)filters, filterGroup).BuildStats();
						case FilterSubject.TicketEvent:
							// The ticket event builder is the only one that also receives the user
							// filter repository.
							return new TicketEventFilterStatsBuilder(_ticketEventRepository,_userFilterRepository, (IEnumerable<Expression<Func<TicketEvent, bool>>>)conditions, (IEnumerable<IFilter<TicketEvent>>)filters, filterGroup).BuildStats();
						case FilterSubject.Automation:
							return new AutomationFilterStatsBuilder(_automationRepository, (IEnumerable<Expression<Func<Automation, bool>>>)conditions, (IEnumerable<IFilter<Automation>>)filters, filterGroup).BuildStats();
						case FilterSubject.Notification:
							// The notification builder also receives the origin context's time
							// zone and culture.
							return new NotificationFilterStatsBuilder(_notificationRepository, (IEnumerable<Expression<Func<Notification, bool>>>)conditions, (IEnumerable<IFilter<Notification>>)filters, filterGroup, _originContext.TimeZone, _originContext.Culture).BuildStats();
						default: throw new ArgumentOutOfRangeException("Invalid filter subject");
					}
				})
				.ToDictionary(kv => kv.Key, kv => kv.Value);
		}

		/// <summary>
		/// Compares exact types, so for T = Ticket the result is FilterSubject.Ticket, while a
		/// subclass of a mapped type falls through to the exception.
		/// </summary>
		private FilterSubject GetSubjectOf<T>()
		{
			var type = typeof(T);

			if (type == typeof(Ticket)) return FilterSubject.Ticket;
			if (type == typeof(Article)) return FilterSubject.Article;
			if (type == typeof(TicketAssignment)) return FilterSubject.TicketAssignment;
			if (type == typeof(TicketEvent)) return FilterSubject.TicketEvent;
			if (type == typeof(Automation)) return FilterSubject.Automation;
			if (type == typeof(Notification)) return FilterSubject.Notification;

			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// Loads the stored filters for one subject. The three filter types that reference another
		/// entity are loaded in separate queries with Include, so Assignee, Initiator and Category
		/// are already loaded when the builders use them. Each type is only queried for its own
		/// subject; for any other subject it is an empty list.
		/// </summary>
		private List<Filter> GetUserFilters(FilterSubject filterSubject)
		{
			var assigneeFilters = 
				filterSubject == FilterSubject.Ticket ?
					_userFilterRepository.GetAll().OfType<TicketAssigneeFilter>().Include(f => f.Assignee).ToList()
					: new List<TicketAssigneeFilter>();

			var eventInitiatorFilters = 
				filterSubject == FilterSubject.TicketEvent ?
					_userFilterRepository.GetAll().OfType<TicketEventInitiatorFilter>().Include(f => f.Initiator).ToList()
					: new List<TicketEventInitiatorFilter>();

			var categoryFilter = 
				filterSubject == FilterSubject.Ticket ? 
					_userFilterRepository.GetAll().OfType<TicketCategoryFilter>().Include(f => f.Category).ToList() 
					: new List<TicketCategoryFilter>();

			// Excludes the three typed filters so they are not loaded twice. Filters of all
			// subjects are loaded here, and the subject check runs in memory after ToList.
			var filters =
				_userFilterRepository.GetAll()
					.Where(f => !(f is TicketAssigneeFilter) && !(f is TicketEventInitiatorFilter)
								&& !(f is TicketCategoryFilter))
					.ToList();

			// The typed lists are appended without a subject check, since each one is empty unless
			// the subject matches.
			return
				filters.Where(f => f.FilterType.Subject == filterSubject)
					.Concat(eventInitiatorFilters)
					.Concat(assigneeFilters)
					.Concat(categoryFilter).ToList();
		}
	}
}
