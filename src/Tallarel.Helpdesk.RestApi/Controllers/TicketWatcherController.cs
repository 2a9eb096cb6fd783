/*
 * Lists and replaces the watchers of one ticket, under tickets/{ticketIdentifier}/watchers. Both
 * actions first resolve the authenticated user and the ticket, then check HasPermissionsToGet and
 * return 403 when it fails. Reading pages the users that the watcher service returns and presents
 * them. Writing looks the given ids up among all users, deleted ones included, passes them to the
 * watcher service and saves through the unit of work.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("tickets/{ticketIdentifier}/watchers")]
    public class TicketWatcherController : ApiController
    {
        private readonly ITicketRepository _ticketRepository;

        private readonly IUnitOfWork _unitOfWork;

        private readonly IPresenter<User, HelpDesk.Domain.Model.Users.Rest.User> _userPresenter;
        private readonly IUserService _userService;
        private readonly IWatcherService _watcherService;

        public TicketWatcherController(IUnitOfWork unitOfWork, ITicketRepository ticketRepository,
            IWatcherService watcherService, IUserService userService,
            IPresenter<User, HelpDesk.Domain.Model.Users.Rest.User> userPresenter)
        {
            _unitOfWork = unitOfWork;
            _ticketRepository = ticketRepository;
            _watcherService = watcherService;
            _userService = userService;
            _userPresenter = userPresenter;
        }

        [HttpGet, Route("")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<HelpDesk.Domain.Model.Users.Rest.User>))]
        public IHttpActionResult GetAll(string ticketIdentifier,
            [FromUri] GetCollectionWithDeletedQueryParams queryParams)
        {
            var user = this.RequireAuthentication().User;
            var ticket = _ticketRepository.Get(ticketIdentifier);
            if (!HasPermissionsToGet(user, ticket))
            {
                return StatusCode(HttpStatusCode.Forbidden);
            }

            // AsQueryable lets PaginationResult apply Offset and Limit to the watcher list
            // returned by the service.
            var watchers = new PaginationResult<User>(_watcherService.Get(ticket).AsQueryable(), queryParams.Offset,
                queryParams.Limit);
            var presentedWatchers = watchers.Cast(_userPresenter.Present);
            return Ok(presentedWatchers);
        }

        [HttpPut, Route("")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateWatchers(string ticketIdentifier, [FromBody] IEnumerable<int> watcherIds)
        {
            var user = this.RequireAuthentication().User;
            var ticket = _ticketRepository.Get(ticketIdentifier);
            // Replacing watchers is gated by the same check as reading them, so anyone allowed to
            // view the list may also change it.
            if (!HasPermissionsToGet(user, ticket))
            {
                return StatusCode(HttpStatusCode.Forbidden);
            }
            // Ids are matched against users including deleted ones, so a deleted user can stay a
            // watcher. An id with no matching user is dropped, and a repeated id still yields that
            // user only once.
            var watchers = _userService.GetUsersWithDeleted().Where(u => watcherIds.Contains(u.Id)).ToArray();
            _watcherService.Update(ticket, watchers);
            // Saved synchronously, since this action is not async.
            _unitOfWork.SaveChanges();
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Checks run in order. A deleted user is refused even if they are an admin or agent;
        /// active admins and agents may access any ticket; everyone else needs
        /// ticket.HasDirectAccess. Example: a deleted agent gets false, while an active requester
        /// gets whatever HasDirectAccess returns.
        /// </summary>
        private bool HasPermissionsToGet(User user, Ticket ticket)
        {
            if (user.Deleted)
            {
                return false;
            }
            if (user.UserRoleHd == UserRoleHd.Admin || user.UserRoleHd == UserRoleHd.Agent)
            {
                return true;
            }
            return ticket.HasDirectAccess(user);
        }
    }
}
