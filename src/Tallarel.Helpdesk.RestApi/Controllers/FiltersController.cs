/*
 * Serves filter definitions and per-filter counts over HTTP. GetBySubject loads the filters for
 * one subject, orders them, and returns presented groups, with any category filters folded into
 * one tree-shaped group at the end. Each stats action takes an optional specification from the
 * query string. It replaces a missing model or filter with an empty specification, turns it into a
 * filter sequence and returns the stats service's Guid-to-count dictionary. The caller's role
 * decides which stats method is called and how the result is scoped.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Categories;
using Tallarel.Helpdesk.Application.CustomFiltering;
using Tallarel.Helpdesk.Application.CustomFiltering.EndUser;
using Tallarel.Helpdesk.Automations.Filters;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.CustomFiltering.Ordering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.Notifications.Filters;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;
using Filter = Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.Filter;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("filters")]
    public class FiltersController : ApiController
    {
        /// <summary>
        /// Passed into every TicketSpecification built in GetTicketStats.
        /// </summary>
        private readonly ITicketContext _ticketContext;
        private readonly ICategoryFoldersTreeService _categoryFoldersTreeService;
        /// <summary>
        /// Turns the category folder tree into the REST filters nested under the single Category
        /// group.
        /// </summary>
        private readonly IPresenter<IEnumerable<CategoriesTreeItemBase>, IEnumerable<Filter>> _categoryTreePresenter;
        /// <summary>
        /// Supplies the filters for end users, selected by subject and user id, in place of the
        /// full repository.
        /// </summary>
        private readonly IEndUserFiltersProvider _endUserFiltersProvider;

        private readonly IFilterOrderingService _filterOrderingService;

        private readonly IFilterStatsService _filterStatsService;

        /// <summary>
        /// GetBySubject reads it in full for every role other than EndUser; the subject filter runs
        /// in memory after ToList.
        /// </summary>
        private readonly IUserFilterRepository _userFilterRepository;

        /// <summary>
        /// Turns the non-category domain filters into UserFilterGroup resources.
        /// </summary>
        private readonly IPresenter<IEnumerable<DomainModel.CustomFiltering.Filter>, IEnumerable<UserFilterGroup>> _userFiltersPresenter;

        public FiltersController(
            IUserFilterRepository userFilterRepository,
            IFilterStatsService filterStatsService,
            IEndUserFiltersProvider endUserFiltersProvider,
            IPresenter<IEnumerable<DomainModel.CustomFiltering.Filter>, IEnumerable<UserFilterGroup>> userFiltersPresenter,
            IPresenter<IEnumerable<CategoriesTreeItemBase>,
            IEnumerable<Filter>> categoryTreePresenter,
            IFilterOrderingService filterOrderingService,
            ICategoryFoldersTreeService categoryFoldersTreeService,
            ITicketContext ticketContext)
        {
            _userFilterRepository = userFilterRepository;
            _filterStatsService = filterStatsService;
            _endUserFiltersProvider = endUserFiltersProvider;
            _userFiltersPresenter = userFiltersPresenter;

            _categoryTreePresenter = categoryTreePresenter;
            _filterOrderingService = filterOrderingService;
            _categoryFoldersTreeService = categoryFoldersTreeService;
            _ticketContext = ticketContext;
        }

        [HttpGet]
        [Route("article/stats")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Dictionary<Guid, int>))]
        public IHttpActionResult GetArticleStats([FromUri] FilterGroupStatsModel<ArticleSpecification> model)
        {
            // RequireAuthentication yields the caller, and its role picks the stats method below.
            var user = this.RequireAuthentication();
            // A missing query string leaves model null. Substituting an empty model here, and an
            // empty ArticleSpecification for a null Filter below, means the stats call always gets
            // a specification.
            model = model ?? new FilterGroupStatsModel<ArticleSpecification>();

            // Only Agent and Admin take the visible-filter path with no view id. Every other role,
            // EndUser included, takes the end-user path, which is also scoped by the caller's id.
            var stats = user.User.UserRoleHd == UserRoleHd.Agent || user.User.UserRoleHd == UserRoleHd.Admin
                ? _filterStatsService.GetVisibleFilterStats<DomainModel.Articles.Article>(viewId: null, filters: (model.Filter ?? new ArticleSpecification()).AsEnumerableFilters())
                : _filterStatsService.GetEndUserFilterStats<DomainModel.Articles.Article>(
                    viewType: null, filters: (model.Filter ?? new ArticleSpecification()).AsEnumerableFilters(),
                    userId: user.User.Id);

            return Ok(stats);
        }

        [HttpGet]
        [Route("automation/stats")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Dictionary<Guid, int>))]
        public IHttpActionResult GetAutomationStats([FromUri] FilterGroupStatsModel<TicketAutomationSpecification> model)
        {
            this.RequireUserRole(UserRoleHd.Admin);
            model = model ?? new FilterGroupStatsModel<TicketAutomationSpecification>();

            // Automations have no role branching: they go only through the visible-filter path
            // with no view id.
            var stats = _filterStatsService.GetVisibleFilterStats<DomainModel.Automations.Automation>(viewId: null, filters: (model.Filter ?? new TicketAutomationSpecification()).AsEnumerableFilters());

            return Ok(stats);
        }

        [HttpGet]
        [Route("{subject}")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(UserFilterGroup[]))]
        public IHttpActionResult GetBySubject([FromUri] FilterModel model)
        {
            var user = this.RequireAuthentication();
            // The subject is resolved before any loading, so an unknown subject throws before the
            // repository or provider is touched.
            var subject = ParseFilterSubject(model.Subject);
            // Every role except EndUser gets all stored filters, materialized and then narrowed to
            // the subject. End users get the provider's filters for that subject and their own id.
            var filters = user.User.UserRoleHd != UserRoleHd.EndUser
                ? _userFilterRepository.GetAll().ToList().Where(f => f.FilterType.Subject == subject).ToList()
                : _endUserFiltersProvider.GetFilters(subject, user.User.Id);

            // Both splits below are taken from this one ordered sequence.
            var orderedFilters = _filterOrderingService.OrderFilters(filters);

            // The presented groups are materialized into a list so the Category group can be
            // appended to it.
            var filtersNotCategory = _userFiltersPresenter.Present(orderedFilters.Where(f => !(f is ICategoryFilter))).ToList();
            var categoryFilters = orderedFilters.Where(f => f is ICategoryFilter).ToList();

            // When no filter implements ICategoryFilter, the response has no Category group at all
            // rather than an empty one.
            if (categoryFilters.Any())
            {
                // Category filters are rebuilt as a folder tree, presented, and appended as one
                // last group with FilterType "Category". For example, if the presenter yields two
                // groups and category filters exist, the response holds three groups, with the
                // Category group last.
                var categoryFolders = _categoryFoldersTreeService.GetCategoriesTree(categoryFilters.Cast<ICategoryFilter>().ToArray());
                filtersNotCategory.Add(new UserFilterGroup { FilterType = "Category", Filters = _categoryTreePresenter.Present(categoryFolders).ToList() });
            }

            return Ok(filtersNotCategory.ToArray());
        }

        [HttpGet]
        [Route("notification/stats")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Dictionary<Guid, int>))]
        public IHttpActionResult GetNotificationStats([FromUri] FilterGroupStatsModel<NotificationSpecification> model)
        {
            var user = this.RequireAuthentication();
            model = model ?? new FilterGroupStatsModel<NotificationSpecification>();

            // This uses the same role split as GetArticleStats: Agent and Admin get visible stats,
            // and every other role gets end-user stats for its own id.
            var stats = user.User.UserRoleHd == UserRoleHd.Agent || user.User.UserRoleHd == UserRoleHd.Admin
                ? _filterStatsService.GetVisibleFilterStats<DomainModel.Notifications.Notification>(viewId: null, filters: (model.Filter ?? new NotificationSpecification()).AsEnumerableFilters())
                : _filterStatsService.GetEndUserFilterStats<DomainModel.Notifications.Notification>(
                    viewType: null, filters: (model.Filter ?? new NotificationSpecification()).AsEnumerableFilters(),
                    userId: user.User.Id);

            return Ok(stats);
        }

        [HttpGet]
        [Route("ticketAssignment/stats")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Dictionary<Guid, int>))]
        public IHttpActionResult GetTicketAssignmentStats([FromUri] FilterGroupStatsModel<TicketAssignmentSpecification> model)
        {
            this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);
            model = model ?? new FilterGroupStatsModel<TicketAssignmentSpecification>();

            // The action is limited to Admin and Agent, so only the visible-filter path with no
            // view id is used.
            var stats = _filterStatsService.GetVisibleFilterStats<DomainModel.TicketAssignments.TicketAssignment>(viewId: null, filters: (model.Filter ?? new TicketAssignmentSpecification()).AsEnumerableFilters());

            return Ok(stats);
        }

        /// <summary>
        /// This action serves ticket events, though it shares its name with the ticket-assignment
        /// action. The two are overloads told apart by parameter type, and each has its own route.
        /// </summary>
        [HttpGet]
        [Route("ticketEvent/stats")]
        [TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Dictionary<Guid, int>))]
        public IHttpActionResult GetTicketAssignmentStats([FromUri] FilterGroupStatsModel<TicketEventSpecification> model)
        {
            this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);
            model = model ?? new FilterGroupStatsModel<TicketEventSpecification>();

            var stats = _filterStatsService.GetVisibleFilterStats<DomainModel.TicketEvents.TicketEvent>(viewId: null, filters: (model.Filter ?? new TicketEventSpecification()).AsEnumerableFilters());

            return Ok(stats);
        }

        [HttpGet]
        [Route("ticket/stats")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Dictionary<Guid, int>))]
        public IHttpActionResult GetTicketStats([FromUri] TicketFilterGroupStatsModel<TicketQueryModel> model)
        {
            var user = this.RequireAuthentication();
            // Unlike the other stats actions, the query model is wrapped in a TicketSpecification
            // together with the ticket context; a null Filter becomes an empty TicketQueryModel.
            model = model ?? new TicketFilterGroupStatsModel<TicketQueryModel>();

            Dictionary<Guid, int> stats;

            // Unlike the article and notification actions, there is no fallback branch: only
            // EndUser, Admin and Agent are handled.
            switch (user.User.UserRoleHd)
            {
                case UserRoleHd.EndUser:
                    // End users are scoped by ViewType and their own id; ViewId plays no part for
                    // them.
                    stats = _filterStatsService.GetEndUserFilterStats<DomainModel.Tickets.Ticket>(model.ViewType,
                        filters: new TicketSpecification(model.Filter ?? new TicketQueryModel(), _ticketContext).AsEnumerableFilters(),
                        userId: user.User.Id);
                    break;

                case UserRoleHd.Admin:
                case UserRoleHd.Agent:
                    // Admins and agents are scoped by ViewId; ViewType plays no part for them.
                    stats = _filterStatsService.GetVisibleFilterStats<DomainModel.Tickets.Ticket>(model.ViewId,
                        filters: new TicketSpecification(model.Filter ?? new TicketQueryModel(), _ticketContext).AsEnumerableFilters());
                    break;

                default:
                    // Any other role ends the request with an exception that names the role.
                    throw new ArgumentOutOfRangeException($"UserRoleHd: {user.User.UserRoleHd}");
            }

            return Ok(stats);
        }

        /// <summary>
        /// Enum member names are matched case-insensitively, so a lowercase route segment still
        /// resolves. Any value that cannot be parsed throws ArgumentException&lt;FilterSubject&gt;.
        /// </summary>
        private FilterSubject ParseFilterSubject(string str)
        {
            if (!Enum.TryParse(str, true, out FilterSubject subject))
                throw new ArgumentException<FilterSubject>("Invalid subject argument");
            return subject;
        }
    }
}
