/*
 * Handles UserAccountMerged by removing the complaint room of the user merged away, found by
 * MergedUserId. The unit of work is saved only when RemoveComplaintRoom returns a room, so a user
 * without a room causes no save.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.HelpDesk.Handle.ConnectPro
{
    /// <summary>
    /// The complaint room of a user merged into another account is deleted.
    /// </summary>
    public class RemoveComplaintRoomOnUserAccountMerged : IHandle<UserAccountMerged>
    {
        private readonly ComplaintRoomApplicationService _complaintRoomApplicationService;
        private readonly IUnitOfWork _unitOfWork;

        public RemoveComplaintRoomOnUserAccountMerged(ComplaintRoomApplicationService complaintRoomApplicationService, IUnitOfWork unitOfWork)
        {
            _complaintRoomApplicationService = complaintRoomApplicationService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(UserAccountMerged domainEvent)
        {
            // A null result means no room was removed, so there is nothing to save.
            if (_complaintRoomApplicationService.RemoveComplaintRoom(domainEvent.MergedUserId) != null)
            {
                _unitOfWork.SaveChanges();
            }
        }
    }
}
