/*
 * Returns a single user group by id to callers that pass TallarelAuthorize with the Agent role. It
 * reads the group from the local repository and maps it to the REST UserGroup model through the
 * generic presenter facade.
 */
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("user-groups")]
    public class UserGroupsController : ApiController
    {
        private readonly ILocalUserGroupRepository _localUserGroupRepository;
        private readonly IPresenterFacade _presenter;

        public UserGroupsController(IPresenterFacade presenter, ILocalUserGroupRepository localUserGroupRepository)
        {
            _presenter = presenter;
            _localUserGroupRepository = localUserGroupRepository;
        }

        /// <summary>
        ///     Gets user group
        /// </summary>
        /// <param name="id">Group id</param>
        [HttpGet]
        [Route("{id:int}")]
        [TallarelAuthorize(UserRoleHd.Agent)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(RestModels.Resources.Users.UserGroup))]
        public IHttpActionResult Get([FromUri] int id)
        {
            UserGroup userGroup = _localUserGroupRepository.Get(id);
            // The facade is called with explicit source and target types, mapping the domain
            // UserGroup to the RestModels UserGroup, and the repository result is passed straight
            // to it.
            return Ok(_presenter.Present<UserGroup, RestModels.Resources.Users.UserGroup>(userGroup));
        }
    }
}
