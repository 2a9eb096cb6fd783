/*
 * Handles MessageRead by marking as read the earlier unread private messages from the same sender
 * to the same reader, so reading one message also clears the backlog before it. It sets the origin
 * context, queries the unread messages, marks each through the message application service,
 * commits once, and then queues the resulting events.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.Application.Chat;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.Helpdesk.Chat.Filters.PrivateMessageFilters;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Handlers.Messages
{
    public class MarkPrevMessageAsReadOnPrivateMessageRead : IHandle<MessageRead>
    {
        private readonly IOriginContext _originContext;
        private readonly IPrivateMessageRepository _privateMessageRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IChatEventsContext _chatEventsContext;
        private readonly MessageApplicationService _messageApplicationService;

        public MarkPrevMessageAsReadOnPrivateMessageRead(IPrivateMessageRepository privateMessageRepository,
            IUserService userService,
            IUnitOfWork unitOfWork, 
            IOriginContext originContext, 
            IChatEventsContext chatEventsContext,
            MessageApplicationService messageApplicationService)
        {
            _privateMessageRepository = privateMessageRepository;
            _unitOfWork = unitOfWork;
            _originContext = originContext;
            _chatEventsContext = chatEventsContext;

            _messageApplicationService = messageApplicationService;
            this._userService = userService;
        }

        /// <summary>
        /// The origin context is set before any SetAsRead call, so it is in place for them. For a
        /// User origin, the user is reloaded with GetWithDeleted so that a deleted user still
        /// resolves.
        /// </summary>
        public void Handle(MessageRead domainEvent)
        {
            //create new origin object and save it into the context
            //if origin's user comes from the chat, then we shouldn't filter it 
            _originContext.Origin = domainEvent.Origin.Type == OriginType.User ?
                new Origin(domainEvent.Origin.Type)
                {
                    User = _userService.GetWithDeleted(domainEvent.Origin.User.Id)
                } : new Origin(domainEvent.Origin.Type);

            // The read message supplies the sender filter and the timestamp bound for the query.
            var readPrivateMessage = _privateMessageRepository.Get(domainEvent.MessageId);
            // Example: reading sender S's message created at 10:05 selects S's unread messages to
            // this reader up to 10:05, and messages from other senders stay unread. ToArray fixes
            // the set before anything changes.
            var notReadMessages = _privateMessageRepository.Get(new PrivateMessageFilterBuilder()
                //get messages with current reader
                .SetReceiverFilter(new []{domainEvent.UserId})
                //and current sender
                .SetSenderFilter(new[]{readPrivateMessage.SenderId})
                //get unread messages 
                .SetIsReadFilter(false) 
                //get messages up to the read message's creation date
                .SetToTimestampFilter(readPrivateMessage.CreationDate))
                .ToArray();

            var changedMessages = new List<MessageRead>(notReadMessages.Length);
            foreach (var notRead in notReadMessages)
            {
                // A null result is skipped, so only messages for which the service returns an
                // event are published.
                var changed = _messageApplicationService.SetAsRead(notRead);
                if (changed != null)
                {
                    changedMessages.Add(changed);
                }
            }

            _unitOfWork.SaveChanges();

            // Events are queued only after the single SaveChanges; if saving throws, none are
            // queued.
            foreach(var changedMessage in changedMessages)
            {
                _chatEventsContext.Enqueue(changedMessage);   
            }            
        }
    }
}
