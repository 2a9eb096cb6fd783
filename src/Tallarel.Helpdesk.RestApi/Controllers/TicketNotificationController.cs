/*
 * Marks the calling user's notifications for one ticket as read, through a single POST route under
 * tickets. Unlike the role-restricted ticket routes, the authorize attribute here is given no
 * roles.
 */
using System.Net;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.Notifications;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("tickets")]
    public class TicketNotificationController : ApiController
    {
        private readonly INotificationRepository _notificationRepository;
        private readonly IUnitOfWork _unitOfWork;

        public TicketNotificationController(IUnitOfWork unitOfWork, INotificationRepository notificationRepository)
        {
            _unitOfWork = unitOfWork;
            _notificationRepository = notificationRepository;
        }

        [HttpPost]
        [Route("{id}/notifications/mark-as-read")]
        [TallarelAuthorize()]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult MarkAsRead([FromUri] GetItem<int> ticketDisplayId)
        {
            // The update is keyed by the ticket display id bound from the route together with the
            // caller's user id from the authenticated identity. SaveChanges then commits it before
            // the 204 is returned.
            var identity = this.RequireAuthentication();
            _notificationRepository.UserTicketNotificationsMarkAsRead(ticketDisplayId.Id, identity.User.Id);

            _unitOfWork.SaveChanges();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }
    }
}
