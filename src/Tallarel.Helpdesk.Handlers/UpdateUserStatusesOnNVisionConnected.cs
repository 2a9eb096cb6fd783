/*
 * Copies user statuses from the remote status module into the chat user store when the
 * NVisionConnected event arrives. Each status returned is passed to AddOrUpdate, and then the unit
 * of work is saved once.
 */
using System.Linq;
using Tallarel.Helpdesk.UnitOfWork;
using Tallarel.Helpdesk.Chat.Remote;
using Tallarel.Helpdesk.Chat.Users;
using Tallarel.Helpdesk.Courier.DomainEvents;
using Tallarel.Core.Domain.Interface.EventBus;

namespace Tallarel.Helpdesk.Handlers
{
    public class UpdateUserStatusesOnNVisionConnected : IHandle<NVisionConnected>
    {
        private readonly IUserStatusRemoteModule _remoteUserStatusModule;
        private readonly IChatUserDomainService _chatUserDomainService;
        private readonly IUnitOfWork _unitOfWork;

        public UpdateUserStatusesOnNVisionConnected(
            IUserStatusRemoteModule remoteUserStatusModule,
            IChatUserDomainService chatUserDomainService,
            IUnitOfWork unitOfWork)
        {
            _remoteUserStatusModule = remoteUserStatusModule;
            _chatUserDomainService = chatUserDomainService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(NVisionConnected domainEvent)
        {
            var userStatuses = _remoteUserStatusModule.GetUserStatuses();

            // The statuses are copied into a list first because List.ForEach is used to apply
            // AddOrUpdate to each of them.
            userStatuses
                .ToList()
                .ForEach(chatUser => _chatUserDomainService.AddOrUpdate(chatUser));

            // Called once after every status has been applied, not once per user.
            _unitOfWork.SaveChanges();
        }
    }
}
