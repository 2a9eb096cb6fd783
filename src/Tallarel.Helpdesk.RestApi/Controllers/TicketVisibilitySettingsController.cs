/*
 * Serves the ticket-visibility REST endpoints: admins read and change per-user and default
 * visibility settings, and agents or admins check whether a user would see tickets with a given
 * category and requester. The writing actions follow one order: a converter turns the request
 * model into a TicketVisibilitySettingsUpdater, or ids go straight to the settings service. The
 * service applies the change, and the shared unit of work then persists it with SaveChangesAsync
 * before the action returns 204. Reads pass domain settings through a presenter to get REST
 * resources. The two validator actions instead run DoUserSeeTicketsWithConditionsQuery through the
 * unit of work and return its BaseResult unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.RestApi.Binders;
using Tallarel.nVision.Web.RestApi.Presentation;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModels;
using Tallarel.Helpdesk.RestModels.TicketVisibility;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.TicketVisibilityConditions.Filtering;
using Tallarel.Helpdesk.TicketVisibilityConditions.Ordering;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    /// Every route below is relative to ticket-visibility, and access is set per action by
    /// TallarelAuthorize rather than on the class.
    /// </summary>
    [RoutePrefix("ticket-visibility")]
    public class TicketVisibilitySettingsController : ApiController
    {
        private readonly IPresenter<DefaultTicketVisibilitySettings, Helpdesk.RestModels.Resources.Users.DefaultTicketVisibilitySettings> _defaultTicketVisibilitySettingsPresenter;

        /// <summary>
        /// Produces the same updater type as _ticketVisibilitySettingsUpdateConverter, but from the
        /// default-settings body; only UpdateDefaultSettings uses it.
        /// </summary>
        private readonly IRestModelConverter<DefaultTicketVisibilitySettingsUpdate, TicketVisibilitySettingsUpdater>
            _defaultTicketVisibilitySettingsUpdateConverter;

        private readonly IUserTicketVisibilitySettingsCompareService _ticketVisibilitySettingsCompareService;
        /// <summary>
        /// Used only by DuplicateUserSettingsTo, to turn destination user ids into settings record
        /// ids.
        /// </summary>
        private readonly IUserTicketVisibilitySettingsRepository _ticketVisibilitySettingsRepository;

        private readonly IRestModelConverter<TicketVisibilitySettingsUpdate, TicketVisibilitySettingsUpdater>
            _ticketVisibilitySettingsUpdateConverter;

        private readonly IPresenter<UserTicketVisibilitySettings, Helpdesk.RestModels.Resources.Users.UserTicketVisibilitySettings> _userTicketVisibilitySettingsPresenter;
        private readonly IUserTicketVisibilitySettingsService _userTicketVisibilitySettingsService;
        /// <summary>
        /// Every writing action calls SaveChangesAsync on this after its service call. Without that
        /// save, the service change is not persisted here.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public TicketVisibilitySettingsController(
            IUserTicketVisibilitySettingsRepository ticketVisibilitySettingsRepository,
            IUserTicketVisibilitySettingsService userTicketVisibilitySettingsService,
            IPresenter<UserTicketVisibilitySettings, Helpdesk.RestModels.Resources.Users.UserTicketVisibilitySettings> userTicketVisibilitySettingsPresenter,
            IPresenter<DefaultTicketVisibilitySettings, Helpdesk.RestModels.Resources.Users.DefaultTicketVisibilitySettings> defaultTicketVisibilitySettingsPresenter,
            IRestModelConverter<TicketVisibilitySettingsUpdate, TicketVisibilitySettingsUpdater>
                ticketVisibilitySettingsUpdateConverter,
            IRestModelConverter<DefaultTicketVisibilitySettingsUpdate, TicketVisibilitySettingsUpdater>
                defaultTicketVisibilitySettingsUpdateConverter,
            IUserTicketVisibilitySettingsCompareService ticketVisibilitySettingsCompareService, IUnitOfWork unitOfWork)
        {
            _userTicketVisibilitySettingsService = userTicketVisibilitySettingsService;
            _userTicketVisibilitySettingsPresenter = userTicketVisibilitySettingsPresenter;
            _defaultTicketVisibilitySettingsPresenter = defaultTicketVisibilitySettingsPresenter;
            _defaultTicketVisibilitySettingsUpdateConverter = defaultTicketVisibilitySettingsUpdateConverter;
            _ticketVisibilitySettingsUpdateConverter = ticketVisibilitySettingsUpdateConverter;
            _ticketVisibilitySettingsRepository = ticketVisibilitySettingsRepository;
            _ticketVisibilitySettingsCompareService = ticketVisibilitySettingsCompareService;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Compares if userIdToCompare has access to UserOriginId
        /// </summary>
        [HttpPost]
        [Route("compare-user")]
        [TallarelAuthorize(new []{UserRoleHd.Agent, UserRoleHd.Admin})]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(BaseResult))]
        public IHttpActionResult CompareTicketVisibilitySettings(
            [FromBodyAndUri] TicketVisibilitySettingsComparisionModel model)
        {
            // The null check must come first, because the two checks after it dereference model.
            Require.IsTrue(model != null, () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsComparisionModel>("Model is required"));
            // NeedsUpdate works as the "value was supplied" flag. NewValue is read only after both
            // flags pass, so a request missing either id fails with an argument error.
            Require.IsTrue(model.UserIdToCompare.NeedsUpdate,
                () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsComparisionModel>("UserIdToCompare is required"));
            Require.IsTrue(model.UserOriginId.NeedsUpdate,
                () => new nVision.Web.Exceptions.ArgumentException<TicketVisibilitySettingsComparisionModel>("UserOriginId is required"));

            // Argument order matters: the origin user's id goes first and the id to compare
            // second. The boolean result is then wrapped in BaseResult.
            var result = _ticketVisibilitySettingsCompareService.AreEqualOrHigher(model.UserOriginId.NewValue,
                model.UserIdToCompare.NewValue);
            return Ok(new BaseResult { Result = result });
        }

        /// <summary>
        /// Check if current user can see ticket with given conditions of category and requester
        /// </summary>
        [HttpPost]
        [Route("conditions-validator")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(BaseResult))]
        [TallarelAuthorize(new []{UserRoleHd.Agent, UserRoleHd.Admin})]
        public async Task<IHttpActionResult> ConditionsValidator([FromBody] ConditionValidateModel model)
        {
            // Authentication is required before the body is checked, and the query always runs for
            // the caller's own user id, never for an id taken from the request.
            var identity = this.RequireAuthentication();
            Require.IsTrue(model!= null, () => new nVision.Web.Exceptions.ArgumentException<ConditionValidateModel>("Model is required"));
            // The query already yields a BaseResult, so the action returns it as-is.
            var result = await _unitOfWork.GetQueryResult<
                HelpDesk.Domain.Query.TicketVisibilitySettings.DoUserSeeTicketsWithConditionsQuery, BaseResult>(
                new HelpDesk.Domain.Query.TicketVisibilitySettings.DoUserSeeTicketsWithConditionsQuery
                {
                    UserId = identity.User.Id,
                    CategoryId = model.CategoryId,
                    RequesterId = model.RequesterId,
                });
            return Ok(result);
        }
        
        /// <summary>
        /// Check if user with given id can see ticket with given conditions of category and requester
        /// </summary>
        [HttpGet]
        [Route("users/{userId}/validator")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(BaseResult))]
        [TallarelAuthorize(new []{UserRoleHd.Admin, UserRoleHd.Agent})]
        public async Task<IHttpActionResult> ConditionsValidator(int userId, [FromUri] ConditionValidateModel conditions)
        {
            // Runs the same query as the POST overload, but the user comes from the route and the
            // conditions from the query string, so an agent or admin can check any user, not only
            // themselves.
            Require.IsTrue(conditions!= null, () => new nVision.Web.Exceptions.ArgumentException<ConditionValidateModel>("Model is required"));
            var result = await _unitOfWork.GetQueryResult<
                HelpDesk.Domain.Query.TicketVisibilitySettings.DoUserSeeTicketsWithConditionsQuery, BaseResult>(
                new HelpDesk.Domain.Query.TicketVisibilitySettings.DoUserSeeTicketsWithConditionsQuery
                {
                    UserId = userId,
                    CategoryId = conditions.CategoryId,
                    RequesterId = conditions?.RequesterId,
                });
            return Ok(result);
        }

        [HttpPut]
        [TallarelAuthorize(new[] { UserRoleHd.Admin })]
        [Route("{sourceId:guid}/duplicate")]
        [SwaggerResponse(System.Net.HttpStatusCode.NoContent, null)]
        public async Task<IHttpActionResult> DuplicateUserSettingsTo(
            [FromUri][Required] Guid sourceId,
            [FromBodyAndUri] TicketVisibilitySettingsDuplicateModel ticketVisibilitySettingsDuplicateModel)
        {
            // An empty list of destination users is rejected with an argument error before any
            // lookup or clone is attempted.
            Require.NotEmpty(ticketVisibilitySettingsDuplicateModel.UserIds,
                () => new nVision.Web.Exceptions.ArgumentException<int[]>(
                    "Collection of destination users is empty!"));
            // The request names destinations by user id, but the clone works on settings record
            // ids, so each user id is mapped to the Id of that user's settings. A user id with no
            // settings record drops out without error. Example: UserIds [3, 7], where only user 7
            // has settings, gives one destination id.
            var destinationIds = _ticketVisibilitySettingsRepository.GetAll()
                .Where(s => ticketVisibilitySettingsDuplicateModel.UserIds.Contains(s.User.Id))
                .Select(s => s.Id).ToList();
            _userTicketVisibilitySettingsService.CloneTicketVisibilitySettingsTo(
                ticketVisibilitySettingsDuplicateModel.SourceId, destinationIds.ToArray());
            // Persists the clones the service made; the action returns 204 only after this save.
            await _unitOfWork.SaveChangesAsync();
            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        [HttpGet]
        [TallarelAuthorize(new[] { UserRoleHd.Admin })]
        [Route("")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(PaginationResult<Helpdesk.RestModels.Resources.Users.UserTicketVisibilitySettings>))]
        public IHttpActionResult GetAll(
            [FromUri] GetCollectionQueryParams<UserTicketVisibilitySettingsSpecification,
                UserTicketVisibilitySettingsOrdering>
                queryParams)
        {
            // Each missing part of the query parameters falls back to a fresh default object, so a
            // GET with no query string still reaches the service with a filter and an ordering.
            queryParams = queryParams ?? new GetCollectionQueryParams<UserTicketVisibilitySettingsSpecification, UserTicketVisibilitySettingsOrdering>();
            var filter = queryParams.Filter ?? new UserTicketVisibilitySettingsSpecification();
            var order = queryParams.Order ?? new UserTicketVisibilitySettingsOrdering();
            // The filter and ordering are converted to the service's forms before the call. Paging
            // with Offset and Limit is applied afterwards by PaginationResult over what the
            // service returns.
            var visibilitySettings = _userTicketVisibilitySettingsService.Get(filter.AsEnumerableFilters(), order.AsOrder());
            var visibilitySettingsCollection =
                new PaginationResult<UserTicketVisibilitySettings>(visibilitySettings, queryParams.Offset, queryParams.Limit);
            // Cast maps the paged domain settings through the per-user presenter into REST
            // resources.
            var presentedVs = visibilitySettingsCollection.Cast(_userTicketVisibilitySettingsPresenter.Present);
            return Ok(presentedVs);
        }

        [HttpGet]
        [TallarelAuthorize(new[] { UserRoleHd.Admin })]
        [Route("default")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(Helpdesk.RestModels.Resources.Users.DefaultTicketVisibilitySettings))]
        public IHttpActionResult GetDefault()
        {
            // The default settings come back as one object rather than a collection, and they use
            // their own presenter type.
            var defaultTicketVisibilitySettings = _userTicketVisibilitySettingsService.GetDefaultTicketVisibilitySettings();
            var presentedVisibilitySettings = _defaultTicketVisibilitySettingsPresenter.Present(defaultTicketVisibilitySettings);
            return Ok(presentedVisibilitySettings);
        }

        [HttpPut]
        [TallarelAuthorize(new[] { UserRoleHd.Admin })]
        [Route("default")]
        [SwaggerResponse(System.Net.HttpStatusCode.NoContent, null)]
        public async Task<IHttpActionResult> UpdateDefaultSettings(
            [FromBody] DefaultTicketVisibilitySettingsUpdate updateModel)
        {
            // The body becomes an updater first. UpdateDefaultSettings applies it, and the save
            // then persists it before the 204.
            var updater = _defaultTicketVisibilitySettingsUpdateConverter.Convert(updateModel);
            _userTicketVisibilitySettingsService.UpdateDefaultSettings(updater);
            await _unitOfWork.SaveChangesAsync();
            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        [TallarelAuthorize(new[] { UserRoleHd.Admin })]
        [HttpPut]
        [Route("{id:guid}")]
        [SwaggerResponse(System.Net.HttpStatusCode.NoContent, null)]
        public async Task<IHttpActionResult> UpdateUserSettings(
            [FromUri] [Required] Guid id,
            [FromBodyAndUri] TicketVisibilitySettingsUpdate updateModel)
        {
            // The route id overwrites any Id bound from the body or URI, so the converter always
            // targets the settings named in the path. The value is stored as a string because that
            // is the type of the model's Id.
            updateModel.Id = id.ToString();
            var updater = _ticketVisibilitySettingsUpdateConverter.Convert(updateModel);
            _userTicketVisibilitySettingsService.Update(updater);
            await _unitOfWork.SaveChangesAsync();
            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        [HttpPut]
        [Route("{id:guid}/default")]
        [TallarelAuthorize(new[] { UserRoleHd.Admin })]
        [SwaggerResponse(System.Net.HttpStatusCode.NoContent, null)]
        public async Task<IHttpActionResult> UpdateUserSettingsToDefault(
            [FromUri] GetItem<Guid> param)
        {
            // Resets the settings with the route guid, bound through GetItem<Guid>, back to the
            // default settings. The save on the next line persists the reset.
            _userTicketVisibilitySettingsService.RestoreDefaultTicketVisibilitySettings(param.Id);
            await _unitOfWork.SaveChangesAsync();
            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }
    }
}
