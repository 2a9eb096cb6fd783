/*
 * Lets the signed-in user change the read state of notifications, either all at once or one by id
 * as read or not read. Every action follows the same order: get the caller's identity, ask the
 * repository to change notifications for that user id, then await SaveChangesAsync on the unit of
 * work. Each action returns 204 with no body.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Notifications;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.Helpdesk.RestApi.Attributes;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    /// <summary>
    /// No TallarelAuthorize here; each action calls RequireAuthentication itself and works only on
    /// the caller's own notifications.
    /// </summary>
    [RoutePrefix("notifications")]
    public class NotificationController : ApiController
    {
        private readonly INotificationRepository _notificationRepository;

        private readonly IPresenterFacade _presenter;

        private readonly IUnitOfWork _unitOfWork;

        public NotificationController(INotificationRepository notificationRepository,
            IPresenterFacade presenter,
            IUnitOfWork unitOfWork)
        {
            _notificationRepository = notificationRepository;
            _presenter = presenter;
            _unitOfWork = unitOfWork;
        }

        [HttpPost]
        [Route("mark-all-as-read")]
        [SwaggerResponse(System.Net.HttpStatusCode.NoContent, null, Description = "Operation succeed")]
        public async Task<IHttpActionResult> MarkAllAsRead()
        {
            // The caller's user id, not any request value, picks whose notifications are marked.
            var identity = this.RequireAuthentication();

            _notificationRepository.MarkAllNotificationsAsRead(identity.User.Id);
            // The repository call only stages the change, and awaiting SaveChangesAsync commits it
            // before the 204 is sent.
            await _unitOfWork.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        [HttpPost]
        [Route("{id}/mark-as-not-read")]
        [SwaggerResponse(System.Net.HttpStatusCode.NoContent, null, Description = "Operation succeed")]
        public async Task<IHttpActionResult> MarkAsNotRead([Required][FromUri] Guid id)
        {
            var identity = this.RequireAuthentication();

            // Both ids are passed, pairing the notification id from the route with the caller's
            // own user id.
            _notificationRepository.MarkNotificationAsNotRead(identity.User.Id, id);
            await _unitOfWork.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }


        [HttpPost]
        [Route("{id}/mark-as-read")]
        [SwaggerResponse(System.Net.HttpStatusCode.NoContent, null, Description = "Operation succeed")]
        public async Task<IHttpActionResult> MarkAsRead([Required][FromUri] Guid id)
        {
            var identity = this.RequireAuthentication();

            // Mirrors MarkAsNotRead, pairing the route's notification id with the caller's user
            // id.
            _notificationRepository.MarkNotificationAsRead(identity.User.Id, id);
            await _unitOfWork.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }
    }
}
