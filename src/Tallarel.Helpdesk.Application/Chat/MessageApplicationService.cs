/*
 * Implements the current user's private messaging: sending messages, reading one or many, and
 * marking messages read. Every operation first resolves the current user from _originContext and
 * refuses, with a ForbiddenException, messages where that user is not the receiver or sender.
 * Reads go through _privateMessageRepository using PrivateMessageSpecification filters. Marking
 * read is the only place that publishes a MessageRead event, and only ConversationMessage
 * instances can be marked read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.Helpdesk.Chat.Ordering.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain;

namespace Tallarel.Helpdesk.Application.Chat
{
    public class MessageApplicationService
    {
        private readonly IOriginContext _originContext;
        private readonly IPrivateMessageRepository _privateMessageRepository;
        private readonly IUserService _userService;
        private readonly IFileRepository _fileRepository;
        private readonly IEventBus _eventBus;

        public MessageApplicationService(IPrivateMessageRepository privateMessageRepository, IUserService userService, IOriginContext originContext,
            IFileRepository fileRepository, IEventBus eventBus)
        {
            _userService = userService;
            _privateMessageRepository = privateMessageRepository;
            _originContext = originContext;
            _fileRepository = fileRepository;
            _eventBus = eventBus;
        }

        /// <summary>
        /// Sends a message from the current user; attachments are file ids. The repository
        /// announces it with NewMessageAdded.
        /// </summary>
        public Guid SendPrivateMessage(string content, int receiverId, IEnumerable<string> attachments)
        {
            User sender = _userService.Get(_originContext.CurrentUser().Id);
            User receiver = _userService.Get(receiverId);
            Require.NotEmpty(receiver, () => new ArgumentException<User>("Receiver is empty"));

            // A null attachment list counts as no attachments; each id is parsed with new
            // Guid(id), so a malformed id throws a FormatException before anything is stored.
            var files = (attachments ?? Enumerable.Empty<string>()).Select(id => _fileRepository.Get(new Guid(id))).ToList();
            var message = new ConversationMessage(sender, receiver, content, files);
            _privateMessageRepository.Add(message);

            return message.Id;
        }

        /// <summary>
        /// Returns a message only to its sender or receiver and leaves its read state unchanged.
        /// Any PrivateMessage that is not a ConversationMessage becomes null through the as cast
        /// and is rejected as empty.
        /// </summary>
        public ConversationMessage GetMessageRead(Guid messageId)
        {
            var message = _privateMessageRepository.Get(messageId) as ConversationMessage;
            Require.NotEmpty(message, () => new ArgumentException<ConversationMessage>("Message is empty"));

            int currentUserId = _originContext.CurrentUser().Id;
            Require.IsTrue(message.Receiver.Id == currentUserId || message.Sender.Id == currentUserId,
                () => new ForbiddenException());

            return message;
        }

        /// <summary>
        /// Unlike GetMessageRead, this accepts every PrivateMessage subtype with the same
        /// participant check.
        /// </summary>
        public PrivateMessage GetMyPrivateMessage(Guid messageId)
        {
            PrivateMessage message = _privateMessageRepository.Get(messageId);

            Require.IsTrue(message.Receiver.Id == _originContext.CurrentUser()
                           .Id || message.Sender.Id == _originContext.CurrentUser()
                               .Id,
                () => new ForbiddenException());

            return message;
        }


        /// <summary>
        /// spec must be a PrivateMessageSpecification or null, otherwise the cast throws. Receivers
        /// is always overwritten with the current user on the caller's own object, so the base
        /// query is messages received by me.
        /// </summary>
        public IQueryable<PrivateMessage> GetMyPrivateMessages(ISpecification<PrivateMessage> spec, IOrder<PrivateMessage> order = null)
        {
            PrivateMessageSpecification filters = spec != null ? (PrivateMessageSpecification) spec : new PrivateMessageSpecification();
            filters.Receivers = new[] { _originContext.CurrentUser().Id };

            IOrder<PrivateMessage> finalOrder = order ?? new CreationDateOrder(false);

            var messages = _privateMessageRepository.Get(filters.AsEnumerableFilters(), finalOrder);
            // When IsRead is unset and Senders is given, the result becomes a two-way
            // conversation. For example, with current user 3 and Senders {7}, messages 7 to 3 are
            // unioned with messages 3 to 7.
            if (!filters.IsRead.HasValue)
            {
                if(filters.Senders is not null)
                {
                    var sentMessage = GetPrivateMessagesSentByMe(filters.Senders, filters);
                    var byReceivers = messages.Union(sentMessage);

                    // The sent-message query carries no order, so the union is re-sorted with the
                    // same order as the received messages.
                    return finalOrder.Order(byReceivers);
                }
            }

            return messages;
        }

        public IReadOnlyList<MessageRead> MarkAllMessagesAsReadFrom(int senderId)
        {
            User currentUser = _userService.Get(_originContext.CurrentUser().Id);

            // IncludeFileTransferMessage is set so file-transfer messages are fetched too,
            // although SetAsRead only marks ConversationMessage instances.
            var unreadMessages = _privateMessageRepository.Get(new PrivateMessageSpecification
            {
                Senders = new[] {senderId},
                Receivers = new[] {currentUser.Id},
                IsRead = false,
                IncludeFileTransferMessage = true
            }.AsEnumerableFilters()).ToList();

            User sender = _userService.Get(senderId);
            Require.NotEmpty(currentUser, () => new ArgumentException<User>("Receiver is empty"));
            Require.NotEmpty(sender, () => new ArgumentException<User>("Sender is empty"));
            Require.IsFalse(unreadMessages.Any(m => m.Receiver.Id != currentUser.Id), () => new ForbiddenException());

            var events = new List<MessageRead>(unreadMessages.Count);

            // Each message goes through SetAsRead, which repeats the receiver check and publishes
            // one event per marked message. Messages of other kinds return null and are skipped,
            // so the list can be shorter than unreadMessages.Count.
            foreach (var message in unreadMessages)
            {
                var messageRead = SetAsRead(message);
                if (messageRead is not null)
                    events.Add(messageRead);
            }

            return events;
        }

        /// <summary>
        /// Only the receiver may mark a message read. A ConversationMessage gets IsRead set and a
        /// MessageRead event carrying the current origin is triggered on _eventBus and returned.
        /// Any other message type is left unchanged with no event, and the method returns null.
        /// </summary>
        public MessageRead SetAsRead(PrivateMessage message)
        {
            User currentUser = _userService.Get(_originContext.CurrentUser().Id);

            Require.NotEmpty(message, () => new ArgumentException<PrivateMessage>("Message is empty"));
            Require.NotEmpty(currentUser, () => new ArgumentException<User>("User is empty"));
            Require.IsTrue(message.Receiver.Id == currentUser.Id, () => new ForbiddenException());
            if (message is ConversationMessage conversationMessage)
            {
                conversationMessage.IsRead = true;
                var @event = new MessageRead(message, _originContext.Origin);
                _eventBus.Trigger(@event);

                return @event;
            }

            return null;
        }

        public MessageRead SetAsRead(Guid messageId)
        {
            var message = _privateMessageRepository.Get(messageId);

            return SetAsRead(message);
        }

        /// <summary>
        /// Copies the caller's filters through the PrivateMessageSpecification copy constructor,
        /// then swaps direction: sender is the current user and receivers are the given users.
        /// </summary>
        private IQueryable<PrivateMessage> GetPrivateMessagesSentByMe(IEnumerable<int> userIds, PrivateMessageSpecification spec)
        {
            var filters = new PrivateMessageSpecification(spec)
            {
                Senders = new[] { _originContext.CurrentUser().Id },
                Receivers = userIds,
            };

            var query = _privateMessageRepository.Get(filters.AsEnumerableFilters());

            return query;
        }
    }
}   
