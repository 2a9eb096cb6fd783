using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Web.Http;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.CustomFiltering;
using Tallarel.Helpdesk.CustomFiltering.Views;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Views;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models.Settings;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.CustomFiltering;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.NSwag;
using Tallarel.nVision.Web.NSwag.SwaggerVariantResponse;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    /// Routes under "views" let agents and admins manage their own saved views, while the "visible"
    /// routes serve any signed-in user; every per-user call is keyed by the caller's own id.
    /// </summary>
    [RoutePrefix("views")]
    public class ViewController : ApiController
    {
        private readonly IPresenter<View, EndUserView> _endUserViewPresenter;
        private readonly IRestModelConverter<NewView, View> _newViewConverter;
        private readonly ITicketViewService _ticketViewService;
        private readonly ITicketViewStatsService _ticketViewStatsService;
        private readonly ITicketVisibilityLimitationFilterBuilder _ticketVisibilityLimitationFilterBuilder;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IViewOrderingService _viewOrderingService;
        private readonly IViewRepository _viewRepository;
        private readonly IPresenter<View, BaseView> _viewSimplePresenter;
        private readonly IRestModelConverter<ViewUpdate, ViewUpdater> _viewUpdaterConverter;
        private readonly IPresenter<View, ViewWithConditions> _viewWithConditionsPresenter;

        public ViewController(
            IViewOrderingService viewOrderingService,
            IViewRepository viewRepository,
            ITicketViewService ticketViewService,
            IPresenter<View, BaseView> viewSimplePresenter,
            IPresenter<View, EndUserView> endUserViewPresenter,
            IPresenter<View, ViewWithConditions> viewWithConditionsPresenter,
            IRestModelConverter<NewView, View> newViewConverter,
            IRestModelConverter<ViewUpdate, ViewUpdater> viewUpdaterConverter,
            ITicketViewStatsService ticketViewStatsService,
            IUserService userService,
            IUnitOfWork unitOfWork,
            ITicketVisibilityLimitationFilterBuilder ticketVisibilityLimitationFilterBuilder)
        {
            _viewOrderingService = viewOrderingService;
            _viewRepository = viewRepository;
            _ticketViewService = ticketViewService;
            _viewSimplePresenter = viewSimplePresenter;
            _endUserViewPresenter = endUserViewPresenter;
            _viewWithConditionsPresenter = viewWithConditionsPresenter;
            _newViewConverter = newViewConverter;
            _viewUpdaterConverter = viewUpdaterConverter;
            _ticketViewStatsService = ticketViewStatsService;
            _unitOfWork = unitOfWork;
            _userService = userService;
            _ticketVisibilityLimitationFilterBuilder = ticketVisibilityLimitationFilterBuilder;
        }

        /// <summary>
        ///     Adds a new view during runtime.
        /// </summary>
        /// <param name="newViewModel">Model of a new view.</param>
        /// <response code="201" type="BaseView">Object has been created.</response>
        /// <response code="400">The model is invalid.</response>
        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.Created, typeof(Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.BaseView), Description = "Object has been created")]
        public IHttpActionResult AddNewView([FromBody] NewView newViewModel)
        {
            // The role check is repeated in the body so the caller's identity is at hand; the id
            // drawn from it, never one from the request, decides whose views are touched.
            UserIdentity user = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);

            View view = _newViewConverter.Convert(newViewModel);

            // The view is stored under the caller's id, so it shows up only in that user's own
            // list.
            _viewRepository.AddView(user.User.Id, view);
            // Nothing reaches the store until SaveChanges, so the view is presented only after it
            // has been saved.
            _unitOfWork.SaveChanges();

            Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.BaseView result = _viewSimplePresenter.Present(view);

            return Content(HttpStatusCode.Created, result);
        }

        /// <summary>
        ///     Deletes a view.
        /// </summary>
        /// <param name="id">Unique identifier of the view.</param>
        /// <response code="400">The model is invalid.</response>
        /// <response code="404">The object has not been found.</response>
        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult DeleteView([FromUri] GetItem<Guid> model)
        {
            UserIdentity user = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);
            // Removal is scoped to the caller's id, so a view owned by someone else is not
            // matched.
            _viewRepository.RemoveCustomView(user.User.Id, model.Id);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        ///     Gets all custom views.
        /// </summary>
        /// <response code="200" type="PaginationResult(BaseView)">Returns the list of views.</response>
        /// <returns>List of custom filtering views.</returns>
        [HttpGet]
        [Route("all")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.BaseView>))]
        public IHttpActionResult GetAll()
        {
            UserIdentity user = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);

            // The first ToList runs the ordered query in the store; the presenter then works in
            // memory, since it cannot be turned into a store query.
            List<Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.BaseView> result = _viewRepository
                .GetAllUserViews(user.User.Id)
                .OrderBy(view => view.Order)
                .ToList()
                .Select(_viewSimplePresenter.Present)
                .ToList();

            // The whole list goes back as a single page: offset 0 and a total equal to the item
            // count, e.g. 7 views give 7 items with a total of 7.
            return Ok(new PaginationResult<Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.BaseView>(result, 0, null, result.Count));
        }

        /// <summary>
        ///     Gets the view with a specified id.
        /// </summary>
        /// <param name="model">Input model with an id of the requested view.</param>
        /// <response code="200" type="ViewWithConditions">Returns a view with conditions.</response>
        /// <response code="400">The model is invalid.</response>
        /// <response code="404">The object has not been found.</response>
        /// <returns>A view with conditions.</returns>
        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(ViewWithConditions))]
        public IHttpActionResult GetById([FromUri] GetItem<Guid> model)
        {
            UserIdentity user = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);

            // The lookup is keyed by both owner and id, so users cannot read each other's views by
            // guessing ids.
            View view = _viewRepository.GetView(user.User.Id, model.Id);
            Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.ViewWithConditions result = _viewWithConditionsPresenter.Present(view);

            return Ok(result);
        }

        /// <summary>
        ///     Gets all visible views for a user.
        /// </summary>
        /// <response code="200" type="PaginationResult(BaseView)">Response for UserRoleHd.Admin or UserRoleHd.Agent.</response>
        /// <response code="200" type="PaginationResult(EndUserView)">Response for UserRoleHd.EndUser. </response>
        /// <returns>List of available views.</returns>
        [HttpGet]
        [Route("visible")]
        [TallarelAuthorize]
        [SwaggerVariantResponse("Response for UserRoleHd.Admin or UserRoleHd.Agent", typeof(PaginationResult<Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.BaseView>), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for UserRoleHd.EndUser", typeof(PaginationResult<Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.EndUserView>), HttpStatusCode.OK)]
        public IHttpActionResult GetVisible()
        {
            UserIdentity user = this.RequireAuthentication();

            // The same list of views feeds both branches; only the filter and the presenter differ
            // by role.
            IList<View> views = _ticketViewService.GetViews();
            if (user.IsUserAdminOrAgent())
            {
                // ToList presents every view at once, and AsQueryable only fits the
                // PaginationResult constructor.
                IQueryable<Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.BaseView> viewRestModels = views.Select(_viewSimplePresenter.Present).ToList()
                    .AsQueryable();
                return Ok(new PaginationResult<Tallarel.Helpdesk.RestModels.Resources.CustomFiltering.BaseView>(viewRestModels, 0, null));
            }

            // Views outside the end-user filter are dropped before presenting, so users without
            // the admin or agent role never see them.
            IQueryable<EndUserView> result = views.Where(new EndUserViewFilter().Filter.Compile())
                .Select(_endUserViewPresenter.Present).ToList().AsQueryable();

            return Ok(new PaginationResult<EndUserView>(result, 0, null));
        }

        /// <summary>
        ///     Gets stats for the specified view.
        /// </summary>
        /// <response code="200" type="Dictionary(Guid, Int32)">Response for UserRoleHd.Admin or UserRoleHd.Agent.</response>
        /// <response code="200" type="Dictionary(EndUserViewType, Int32)">Response for UserRoleHd.EndUser.</response>
        /// <returns>Dictionary of stats, key - guid of a view, value - ticket count in the view.</returns>
        [HttpGet]
        [Route("visible/stats")]
        [TallarelAuthorize]
        [SwaggerVariantResponse("Response for UserRoleHd.Admin or UserRoleHd.Agent", typeof(Dictionary<Guid, int>), HttpStatusCode.OK)]
        [SwaggerVariantResponse("Response for UserRoleHd.EndUser", typeof(Dictionary<EndUserViewType, int>), HttpStatusCode.OK)]
        public IHttpActionResult GetVisibleStats()
        {
            UserIdentity user = this.RequireAuthentication();

            IList<View> views = _ticketViewService.GetViews();
            // Only agents get a visibility limit applied to the counts; admins and other users
            // pass null.
            IFilter<Ticket> userTicketVisibilityFilter = user.User.UserRoleHd == UserRoleHd.Agent ?
                _ticketVisibilityLimitationFilterBuilder.BuildFilter(_userService.Get(user.User.Id)) :
                null;

            Dictionary<Guid, int> viewStatsMap = _ticketViewStatsService.ViewStats(views, userTicketVisibilityFilter);

            if (user.IsUserAdminOrAgent())
            {
                return Ok(viewStatsMap);
            }

            // Keys are swapped from view id to view type for users without the admin or agent
            // role. Single throws if an id is missing from views or appears twice, and
            // ToDictionary throws if two views share a type, so each counted view needs a unique
            // id and type.
            Dictionary<EndUserViewType, int> result = viewStatsMap.ToDictionary(pair => (EndUserViewType)views.Single(v => v.Id == pair.Key).ViewType, pair => pair.Value);

            return Ok(result);
        }

        /// <summary>
        ///     Moves a view object after a selected other view.
        /// </summary>
        /// <param name="viewId">Unique identifier of the view that is being moved.</param>
        /// <param name="model">API input model identifying related object to move before or after.</param>
        /// <response code="400">The model is invalid.</response>
        /// <response code="404">The object has not been found.</response>
        [HttpPost]
        [Route("{viewId}/put-after")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult PutAfter([FromUri, Required] Guid viewId, [FromBodyAndUri] ViewPutAfterModel model)
        {
            UserIdentity user = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);

            // The id from the route overrides any id in the body, so the URL alone decides which
            // view is moved.
            model.ViewId = viewId;
            // Ordering is scoped to the caller's id, so only that user's list is reordered.
            _viewOrderingService.PutAfter(user.User.Id, model.ViewId, model.OtherViewId);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        ///     Moves a view object to the beginning of the list.
        /// </summary>
        /// <param name="model">API input model identifying related object to move before or after.</param>
        /// <response code="400">The model is invalid.</response>
        /// <response code="404">The object has not been found.</response>
        [HttpPost]
        [Route("{id}/put-first")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult PutBefore([FromUri] GetItem<Guid> model)
        {
            UserIdentity user = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);

            // The view becomes first only in the caller's own ordering.
            _viewOrderingService.PutFirst(user.User.Id, model.Id);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        ///     Updates a view.
        /// </summary>
        /// <param name="id">Unique identifier of the view.</param>
        /// <param name="viewUpdateModel">Model that contains data needed to update a view</param>
        /// <response code="400">The model is invalid.</response>
        /// <response code="404">The object has not been found.</response>
        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateView([FromUri, Required] Guid id, [FromBodyAndUri] ViewUpdate viewUpdateModel)
        {
            UserIdentity user = this.RequireUserRole(UserRoleHd.Admin, UserRoleHd.Agent);

            // The route id wins over any id in the body before conversion, so the body cannot aim
            // the update at another view.
            viewUpdateModel.Id = id;
            Tallarel.Helpdesk.CustomFiltering.Views.ViewUpdater viewUpdater = _viewUpdaterConverter.Convert(viewUpdateModel);
            // The update is scoped to the caller's id, so other users' views stay unchanged.
            _viewRepository.UpdateView(user.User.Id, viewUpdater, false);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
