/*
 * Serves the REST endpoints under "users". These cover paged user listings, a chat listing
 * narrowed by the caller's support-only access and chat permission, the caller's own profile and
 * settings strings, single-user details, group membership and thumbnail bytes. Listings build
 * filter and order objects from query parameters, fetch domain users through the user service,
 * page them with PaginationResult and map each one to the REST User through the presenter.
 * Settings writes go through the settings services and persist when SaveChanges runs afterwards on
 * the shared unit of work. Most actions call RequireAuthentication first; the chat listing calls
 * RequireChatAuthentication instead.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.Filters;
using Tallarel.Helpdesk.Users.Ordering;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.RestModels.Update;
using NSwag.Annotations;
using Tallarel.HelpDesk.Domain.Query.Users;
using User = Tallarel.HelpDesk.Domain.Model.Users.Rest.User;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("users")]
    [ConnectProMode]
    public class UserController : ApiController
    {
        private readonly IOriginContext _originContext;
        /// <summary>
        /// Shared by both settings updates, which rely on its SaveChanges to persist their changes,
        /// and by the user-groups query.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserCustomSettingsService _userCustomSettingsService;
        private readonly IUserFilterSettingsService _userFilterSettingsService;
        /// <summary>
        /// Maps domain users to the compact REST User used in paged listings, while
        /// _userPresenterFull produces the UserFull shape for single-user responses.
        /// </summary>
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, User> _userPresenter;
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, UserFull> _userPresenterFull;
        private readonly IUserService _userService;
        private readonly IUserThumbnail _userThumbnail;

        public UserController(IUserService userService,
            IUserCustomSettingsService userCustomSettingsService,
            IUserFilterSettingsService userFilterSettingsService,
            IUnitOfWork unitOfWork,
            IPresenter<Helpdesk.DomainModel.Users.User, User> userPresenter,
            IPresenter<Helpdesk.DomainModel.Users.User, UserFull> userPresenterFull,
            IOriginContext originContext, IUserThumbnail userThumbnail)
        {
            _userService = userService;
            _userCustomSettingsService = userCustomSettingsService;
            _userFilterSettingsService = userFilterSettingsService;
            _unitOfWork = unitOfWork;
            _userPresenter = userPresenter;
            _userPresenterFull = userPresenterFull;
            _originContext = originContext;
            _userThumbnail = userThumbnail;
        }

        [HttpGet]
        [Route("")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<User>), Description = "List of all users")]
        public IHttpActionResult GetAll([FromUri] GetCollectionQueryParams<UserSpecification, UserOrdering> queryParams)
        {
            this.RequireAuthentication();
            
            // Model binding can leave queryParams null when the request has no query string.
            // Substituting defaults, and then a default filter and order, lets the code below run
            // without null checks, so a bare GET on users uses an empty UserSpecification and a
            // default UserOrdering.
            queryParams = queryParams ?? new GetCollectionQueryParams<UserSpecification, UserOrdering>();
            var filter = queryParams.Filter ?? new UserSpecification();
            var order = queryParams.Order ?? new UserOrdering();

            // The service result is paged with Offset and Limit, then Cast converts it with
            // _userPresenter.Present, producing the PaginationResult<User> that the Swagger
            // response declares.
            PaginationResult<User> result = new PaginationResult<Helpdesk.DomainModel.Users.User>(_userService.GetUsers(filter.AsEnumerableFilters(), order.AsOrder()),
                queryParams.Offset,
                queryParams.Limit).Cast<User>(_userPresenter.Present);

            return Ok(result);
        }

        [HttpGet]
        [Route("chat")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<User>), Description = "List of chat users")]
        public IHttpActionResult GetChatUsers([FromUri] GetCollectionQueryParams<UserSpecification, UserOrdering> queryParams)
        {
            // The identity returned here carries the calling user, whose access decides which
            // extra filters are added below.
            var requireChatAuthentication = this.RequireChatAuthentication(false);

            queryParams = queryParams ?? new GetCollectionQueryParams<UserSpecification, UserOrdering>();
            var filter = queryParams.Filter;
            if (filter == null)
            {
                filter = new UserSpecification();
            }
            var order = queryParams.Order ?? new UserOrdering();
            // Materialized into a List so that filters depending on the caller can be appended to
            // the ones built from the query.
            var filters = filter.AsEnumerableFilters().ToList();

            // The support-only filter is appended whatever the query asked for, so query
            // parameters cannot leave it out for such callers.
            if (requireChatAuthentication.User.OnlyAccessToSupport())
            {
                filters.Add(new OnlySupportUsersFilter());
            }

            // Only an end user whose ChatPermission is Denied gets
            // EndUserWithFullChatPermissionFilter added. Agents, and end users with any other
            // ChatPermission, get only the query filters plus the support filter where it applies.
            if (requireChatAuthentication.User.UserRoleHd == UserRoleHd.EndUser && requireChatAuthentication.User.ChatPermission == ChatPermission.Denied)
            {
                filters.Add(new EndUserWithFullChatPermissionFilter());
            }

            PaginationResult<User> result = new PaginationResult<Helpdesk.DomainModel.Users.User>(
                _userService.GetUsers(filters, order.AsOrder()),
                queryParams.Offset,
                queryParams.Limit).Cast<User>(_userPresenter.Present);

            return Ok(result);
        }

        /// <summary>
        ///     Return filter settings for current user
        /// </summary>
        [HttpGet]
        [Route("me/filtersettings")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(UserSettingsData))]
        public IHttpActionResult GetFilterSettings()
        {
            var identity = this.RequireAuthentication();
            // Keyed by the authenticated user's Id rather than by any request value; the stored
            // string comes back wrapped in UserSettingsData.Data.
            var settings = _userFilterSettingsService.Get(identity.User.Id);

            return Ok(new UserSettingsData() { Data = settings });
        }

        /// <summary>
        ///     Return current user
        /// </summary>
        [HttpGet]
        [Route("me")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(UserFull))]
        public IHttpActionResult GetMe()
        {
            this.RequireAuthentication();

            // Presents the user held by the origin context rather than the identity returned by
            // RequireAuthentication, using the full presenter.
            return Ok(_userPresenterFull.Present(_originContext.Origin.User));
        }

        /// <summary>
        ///     Return settings for current user
        /// </summary>
        [HttpGet]
        [Route("me/settings")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(UserSettingsData))]
        public IHttpActionResult GetSettings()
        {
            var identity = this.RequireAuthentication();
            var settings = _userCustomSettingsService.Get(identity.User.Id);

            return Ok(new UserSettingsData() { Data = settings });
        }

        /// <summary>
        ///     Return user informations
        /// </summary>
        [HttpGet]
        [Route("{id:int}")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(UserFull))]
        public IHttpActionResult GetUserById([FromUri] GetItem<int> param)
        {
            this.RequireAuthentication();

            // The {id:int} route constraint means only integer segments reach this lookup.
            var user = _userService.Get(param.Id);

            return Ok(_userPresenterFull.Present(user));
        }

        [HttpGet]
        [Route("{id:int}/thumbnail/{hash}")]
        public async Task<IHttpActionResult> GetThumbnail([FromUri] int id, [FromUri] string hash)
        {
            var user = _userService.Get(id);
            // Succeeds only when the hash in the URL equals the user's stored ThumbnailPhotoHash.
            // An empty or whitespace stored hash, or any other hash, returns 404 before any image
            // bytes are loaded.
            if (string.IsNullOrWhiteSpace(user.ThumbnailPhotoHash) || user.ThumbnailPhotoHash != hash)
            {
                return NotFound();
            }

            // The bytes are fetched by hash, wrapped in a MemoryStream and sent as
            // application/octet-stream with an inline Content-Disposition, returned as a raw
            // response message instead of a serialized model.
            byte[] bytes = await _userThumbnail.GetUserThumbnailAsync(hash);
            var response = Request.CreateResponse();
            response.Content = new StreamContent(new System.IO.MemoryStream(bytes));
            response.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
            response.Content.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("inline");
            return ResponseMessage(response);
        }

        [HttpGet]
        [Route("{id:int}/user-groups")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(UserGroupsOfUserInfo))]
        public async Task<IHttpActionResult> GetUserGroups([FromUri] GetItem<int> param)
        {
            this.RequireAuthentication();

            // Group membership comes from a query object run through the unit of work and keyed by
            // the route id; the result is returned unchanged.
            var response = await _unitOfWork.GetQueryResult<GetUserGroupsOfUserQuery, UserGroupsOfUserInfo>(
                new GetUserGroupsOfUserQuery()
                {
                    UserId = param.Id,
                });

            return Ok(response);
        }

        /// <summary>
        ///     Update current user settings
        /// </summary>
        [HttpPut]
        [Route("me/filtersettings")]
        [SwaggerResponse(HttpStatusCode.NoContent, typeof(object))]
        public IHttpActionResult UpdateFilterSettings([FromBody] UserFilterSettingsUpdate model)
        {
            var identity = this.RequireAuthentication();
            // Update only stages the change for the caller's Id. SaveChanges on the shared unit of
            // work persists it, and 204 is returned after that call completes.
            _userFilterSettingsService.Update(identity.User.Id, model.Data);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        ///     Update current user settings
        /// </summary>
        [HttpPut]
        [Route("me/settings")]
        [SwaggerResponse(HttpStatusCode.NoContent, typeof(object))]
        public IHttpActionResult UpdateSettings([FromBody] UserCustomSettingsUpdate model)
        {
            var identity = this.RequireAuthentication();
            // Follows the same update-then-SaveChanges order as the filter settings, here for the
            // custom settings.
            _userCustomSettingsService.Update(identity.User.Id, model.Data);
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Response wrapper used by both settings reads, with Data holding the stored settings
        /// string. Required marks that string as mandatory for data-annotation validation.
        /// </summary>
        public struct UserSettingsData
        {
            [System.ComponentModel.DataAnnotations.Required]
            public string Data { get; set; }
        }
    }
}
