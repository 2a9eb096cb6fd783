/*
 * When accounts are merged, passes MergedUserId to the chat-room removal service and commits.
 * Unlike handlers that copy the event's origin, this one sets the origin context through a
 * MergingContextProvider, which is created once in the constructor over the injected origin
 * context.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Helpdesk.Users.DomainEvents;
using Tallarel.Helpdesk.Users.Merging;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class RemoveUserFromChatRoomsOnUserAccountMerged : IHandle<UserAccountMerged>
    {
        private readonly MergingContextProvider _mergingContextProvider;

        private readonly IOriginContext _originContext;
        private readonly IUnitOfWork _unitOfWork;
        private readonly UserFromChatRoomsRemoveService _userFromChatRoomsRemoveService;

        public RemoveUserFromChatRoomsOnUserAccountMerged(UserFromChatRoomsRemoveService userFromChatRoomsRemoveService,
                                                          IOriginContext originContext,
                                                          IUnitOfWork unitOfWork)
        {
            _userFromChatRoomsRemoveService = userFromChatRoomsRemoveService;
            _unitOfWork = unitOfWork;
            _originContext = originContext;

            // Built here rather than injected, the provider works on the handler's own origin
            // context instance for the handler's whole lifetime.
            _mergingContextProvider = new MergingContextProvider(_originContext);
        }

        public void Handle(UserAccountMerged domainEvent)
        {
            // This must run before the removal, so the origin context is already set when the
            // service runs.
            _mergingContextProvider.SetOriginContext();

            _userFromChatRoomsRemoveService.RemoveUserFromChatRooms(domainEvent.MergedUserId);

            _unitOfWork.SaveChanges();
        }
    }
}
