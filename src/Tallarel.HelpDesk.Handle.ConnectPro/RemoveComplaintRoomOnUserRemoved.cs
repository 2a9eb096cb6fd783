/*
 * Handles UserRemoved by removing the user's complaint room. The unit of work is saved only when
 * RemoveComplaintRoom returns a room, so a user who had none causes no save.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.HelpDesk.Handle.ConnectPro
{
    /// <summary>
    /// The complaint room of a user removed is deleted.
    /// </summary>
    public class RemoveComplaintRoomOnUserRemoved : IHandle<UserRemoved>
    {
        private readonly ComplaintRoomApplicationService _complaintRoomApplicationService;
        private readonly IUnitOfWork _unitOfWork;

        public RemoveComplaintRoomOnUserRemoved(ComplaintRoomApplicationService complaintRoomApplicationService, IUnitOfWork unitOfWork)
        {
            _complaintRoomApplicationService = complaintRoomApplicationService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(UserRemoved domainEvent)
        {
            // A null result from RemoveComplaintRoom means the user had no room, and no save runs.
            if (_complaintRoomApplicationService.RemoveComplaintRoom(domainEvent.UserId) != null)
            {
                _unitOfWork.SaveChanges();
            }
        }
    }
}
