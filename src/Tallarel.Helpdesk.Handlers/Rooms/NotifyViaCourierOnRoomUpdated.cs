/*
 * Handles MessageAddedToRoom. It sends a remote notification for the new message to each not-read
 * user who is enabled, not deleted and has full chat permission, then drops every other user from
 * the message's not-read set. A missing room, a missing message event, or an issue event left with
 * no content ends the handler without notifying.
 */
using System.Linq;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Remote;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Core.Domain;


namespace Tallarel.Helpdesk.Handlers.Rooms
{
    public class NotifyViaCourierOnRoomUpdated : IHandle<MessageAddedToRoom>
    {
        private readonly INotifyMessageRemoteModule _remoteModule;
        private readonly ITranslationServiceProvider _translationServiceProvider;
        private readonly IRoomRepository _roomRepository;
        private readonly IUnitOfWork _unitOfWork;
		
        public NotifyViaCourierOnRoomUpdated(
            INotifyMessageRemoteModule remoteModule, 
            ITranslationServiceProvider translationServiceProvider, 
            IRoomRepository roomRepository,
            IUnitOfWork unitOfWork)
        {
            _remoteModule = remoteModule;
            _translationServiceProvider = translationServiceProvider;
            _roomRepository = roomRepository;
            _unitOfWork = unitOfWork;
        }

        public void Handle(MessageAddedToRoom domainEvent)
        {
            try
            {
                var room = _roomRepository.Get(domainEvent.RoomId);
                // The SingleOrDefault and cast yield null both when the id is absent and when the
                // event is not a MessageEvent.
                var newMessageEvent = room.Events.SingleOrDefault(e => e.Id == domainEvent.MessageEvent.Id) as MessageEvent;

                if (newMessageEvent == null)
                {
                    return;
                }

                var content = newMessageEvent.Content;
                // When the text counts as empty by IsNullEmptyHtml and attachments exist, the
                // content becomes the translated pattern with the count filled in, for example 3
                // for three attachments; Result waits synchronously for the translation.
                if (content.IsNullEmptyHtml() && newMessageEvent.Attachments.Count > 0)
                {
                    content = string.Format(_translationServiceProvider.GetTranslationService().GetTranslation("General.Chat.SentAttachments").Result, newMessageEvent.Attachments.Count);
                }
			
                // An issue event that still has no content after that step sends nothing.
                if (newMessageEvent is BaseIssueEvent && string.IsNullOrEmpty(content))
                {
                    return;
                }

                // Copied to a list so the later removals from NotReadByUser leave the sets
                // filtered here intact.
                var notReadUsers = newMessageEvent.NotReadByUser.AsQueryable().ToList();

                var recievers = notReadUsers.Where(u => u.Enabled && !u.Deleted)
                          .Where(u => u.ChatPermission == ChatPermission.Full)
                          .Select(x => x.Id).ToArray();

                _remoteModule.NotifyNewRoomMessage(recievers, newMessageEvent.Sender.Id, room.Title, domainEvent.RoomId, newMessageEvent.Id, content);

                //remove users with no chat permission from the list
                var usersWithoutChatPermission = notReadUsers
                    .Where(u => !u.Enabled || u.Deleted || u.ChatPermission != ChatPermission.Full).ToArray();
                // This filter is the exact complement of the receiver filter, so each not-read
                // user falls into exactly one group.
                if (usersWithoutChatPermission.Any())
                {
                    foreach (User user in usersWithoutChatPermission)
                    {
                        newMessageEvent.NotReadByUser.Remove(user);
                    }
                    // Commits only when something was removed; the notification above is sent
                    // before this commit.
                    _unitOfWork.SaveChanges();
                }
            }
            catch (NotFoundException<Room>)
            {
                // A missing room is treated as nothing to do rather than as an error.
                return;
            }
        }
    }
}
