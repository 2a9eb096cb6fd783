/*
 * When users are refreshed, pulls the current statuses from the remote user status module, passes
 * them to the chat user domain service's AddOrUpdate and commits through the unit of work. The
 * statuses are not filtered or transformed here, so AddOrUpdate receives them exactly as the
 * remote module returns them.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.Remote;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class UpdateUserStatusesOnUsersRefreshed : IHandle<UsersRefreshed>
    {
        private readonly IChatUserDomainService _chatUserDomainService;
        private readonly IUserStatusRemoteModule _remoteUserStatusModule;
        private readonly IUnitOfWork _unitOfWork;

        public UpdateUserStatusesOnUsersRefreshed(IUserStatusRemoteModule remoteUserStatusModule,
                                                  IChatUserDomainService chatUserDomainService,
                                                  IUnitOfWork unitOfWork)
        {
            _remoteUserStatusModule = remoteUserStatusModule;
            _chatUserDomainService = chatUserDomainService;
            _unitOfWork = unitOfWork;
        }

        public void Handle(UsersRefreshed domainEvent)
        {
            var userStatuses = _remoteUserStatusModule.GetUserStatuses();

            _chatUserDomainService.AddOrUpdate(userStatuses);

            // SaveChanges follows AddOrUpdate, so the refreshed statuses are committed within the
            // same handler call.
            _unitOfWork.SaveChanges();
        }
    }
}
