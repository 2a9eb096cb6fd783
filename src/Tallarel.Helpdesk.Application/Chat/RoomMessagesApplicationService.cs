/*
 * Sends messages into chat rooms and records that the current user has read them. Sending adds a
 * MessageEvent to the room's events and triggers MessageAddedToRoom on the event bus. Reading
 * removes the current user from a message's NotReadByUser list and triggers RoomMessageRead. The
 * single, whole-room and unread-room paths all rely on that list. SetAsRead is the only step that
 * changes it, and both the single-message and all-messages paths share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Application.Chat
{
    /// <summary>
    /// Messages in rooms: sending them, and marking them read for the current user.
    /// </summary>
    public class RoomMessagesApplicationService
    {
        private readonly IEventBus _eventBus;
        private readonly IFileRepository _fileRepository;
        private readonly IOriginContext _originContext;
        private readonly IRoomEventRepository _roomEventRepository;
        private readonly IRoomRepository _roomRepository;
        private readonly IUserService _userService;

        public RoomMessagesApplicationService(IRoomRepository roomRepository, IRoomEventRepository roomEventRepository, IFileRepository fileRepository,
            IUserService userService, IOriginContext originContext, IEventBus eventBus)
        {
            _roomRepository = roomRepository;
            _roomEventRepository = roomEventRepository;
            _fileRepository = fileRepository;
            _userService = userService;
            _originContext = originContext;
            _eventBus = eventBus;
        }

        /// <summary>
        /// Only a member of the room may write in it; attachments are file ids.
        /// </summary>
        public MessageEvent CreateMessageEvent(Guid roomId, string content, IEnumerable<string> attachments)
        {
            Room room = _roomRepository.Get(roomId);
            User sender = _userService.Get(_originContext.CurrentUser().Id);
            // Membership is checked by the sender's id. A non-member gets ForbiddenException, and
            // no message is added and no event is triggered.
            Require.IsTrue(room.Members.Any(m => m.Id == sender.Id), () => new ForbiddenException());

            var message = new MessageEvent(room, sender, content, GetFiles(attachments));
            room.Events.Add(message);

            // The bus event carries both the new message and the origin of the request, so
            // handlers can tell which room received it and where it came from.
            _eventBus.Trigger(new MessageAddedToRoom(message, _originContext.Origin));
            return message;
        }

        /// <summary>
        /// Null when the message was already read by the current user.
        /// </summary>
        public RoomMessageRead MarkMessageAsRead(Guid messageId)
        {
            // The 'as' cast turns a room event of another kind into null, so an id that is not a
            // message also ends in NotFoundException.
            var message = _roomEventRepository.Get(messageId) as MessageEvent;
            Require.NotEmpty(message, () => new NotFoundException<MessageEvent>(messageId));

            return SetAsRead(message);
        }

        public IReadOnlyList<RoomMessageRead> MarkAllMessagesAsRead(Guid roomId)
        {
            int userId = _originContext.CurrentUser().Id;
            Room room = _roomRepository.Get(roomId);
            Require.IsTrue(room.Members.Any(m => m.Id == userId), () => new ForbiddenException());

            // The unread messages are collected with ToList before SetAsRead runs, because
            // SetAsRead removes the user from the same NotReadByUser lists the filter reads. The
            // result holds one RoomMessageRead for each message that was unread.
            return room.Events.OfType<MessageEvent>()
                .Where(e => e.NotReadByUser.Any(u => u.Id == userId))
                .ToList()
                .Select(SetAsRead)
                .ToList();
        }

        /// <summary>
        /// The current user's rooms holding a message the user has not read.
        /// </summary>
        public IQueryable<Room> GetRoomsWithNewMessages()
        {
            int userId = _originContext.CurrentUser().Id;

            // The query is returned unexecuted. It searches only the rooms where the user is a
            // member and keeps those where some message still lists the user as not having read
            // it.
            return _roomRepository.Get(new RoomSpecification { Member = userId }.AsEnumerableFilters())
                .Where(r => r.Events.OfType<MessageEvent>().Any(e => e.NotReadByUser.Any(u => u.Id == userId)));
        }

        /// <summary>
        /// Marks the message read by the current user; null when it already was.
        /// </summary>
        public RoomMessageRead SetAsRead(MessageEvent message)
        {
            int userId = _originContext.CurrentUser().Id;
            // SingleOrDefault expects the user at most once in NotReadByUser. Two entries with the
            // same id would make it throw.
            User reader = message.NotReadByUser.SingleOrDefault(u => u.Id == userId);
            if (reader == null)
                return null;

            message.NotReadByUser.Remove(reader);
            var @event = new RoomMessageRead(message, userId, _originContext.Origin);
            _eventBus.Trigger(@event);
            return @event;
        }

        private List<File> GetFiles(IEnumerable<string> ids)
        {
            // Null attachments mean no files. Each id must parse as a Guid, otherwise new Guid
            // throws before any file is looked up for it.
            return (ids ?? Enumerable.Empty<string>()).Select(id => _fileRepository.Get(new Guid(id))).ToList();
        }
    }
}
