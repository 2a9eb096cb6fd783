/*
 * Serves the paged contacts list to any authenticated caller. The user details service returns
 * only users flagged as contacts, already filtered and ordered, each paired with supervisor
 * details. PaginationResult then cuts the requested page, and each user is mapped to a contact
 * model relative to the logged-in user. The module config is queried inside that mapping, once for
 * each listed user.
 */
using System.Linq;
using System.Net;
using System.Web.Http;
using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.BusinessView.Domain.Model.Users.Rest;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.BusinessView.Users.Filters;
using Tallarel.BusinessView.Users.Ordering;
using Tallarel.BusinessView.Users.RemoteModuleAdapters;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.Exceptions.RestModel;
using Tallarel.nVision.Web.NSwag.DefaultValue;
using NSwag.Annotations;

namespace Tallarel.BusinessView.RestApi.Controllers
{
    [RoutePrefix("contacts")]
    [SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
    [SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
    public class ContactsController : ApiController
    {
        private readonly IUserDetailsService _userDetailsService;
        /// <summary>
        /// Passes a single flag into each contact model, true only when isHdActive() and
        /// ChatIsEnabled are both true.
        /// </summary>
        private readonly IActiveModulesConfig _activeModulesConfig;

        public ContactsController(IUserDetailsService userDetailsService, IActiveModulesConfig activeModulesConfig)
        {
            _userDetailsService = userDetailsService;
            _activeModulesConfig = activeModulesConfig;
        }

        [HttpGet]
        [Route("")]
        [SwaggerDefaultValue("queryParams.offset", "0")]
        [SwaggerDefaultValue("queryParams.limit", "10")]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<UserContactRest>), Description = "PaginationResult[UserContact]")]
        public IHttpActionResult GetAll([FromUri] GetCollectionQueryParams<UserWithSupervisorDetailsSpecification, UserWithSupervisorDetailsOrdering> queryParams)
        {
            // The returned user is kept because every contact model is built relative to the
            // caller.
            var loggedInUser = this.RequireAuthentication();

            // Web API binds null when the query string is empty, so offset and limit come from the
            // parameterless constructor; the Swagger defaults only document them.
            queryParams = queryParams ?? new GetCollectionQueryParams<UserWithSupervisorDetailsSpecification, UserWithSupervisorDetailsOrdering>();

            // Missing filter or order falls back to empty objects, giving an unfiltered list in
            // default order rather than a null reference.
            var filters = queryParams.Filter ?? new UserWithSupervisorDetailsSpecification();
            var orderings = queryParams.Order ?? new UserWithSupervisorDetailsOrdering();

            // Only users with access to the contacts page are listed, each with its supervisor;
            // paging is applied to the filtered, ordered sequence.
            var paginationResult = new PaginationResult<UserWithSupervisorDetails>(_userDetailsService
                    .GetUserDetails(filters.AsEnumerableFilters(), orderings.AsOrder(), onlyContacts: true), queryParams.Offset, queryParams.Limit)
                .Cast(u => u.ToContactRest(loggedInUser.User, _activeModulesConfig.isHdActive() && _activeModulesConfig.ChatIsEnabled));

            return Ok(paginationResult);
        }
    }
}
