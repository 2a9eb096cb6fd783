/*
 * Handles NewMessageAdded for a private message. It loads the message, records or refreshes the
 * last-conversation entry for both sides of the pair, and commits, and only then queues the event
 * for chat clients. Because queuing comes after SaveChanges, listeners are told only once the
 * conversation state is stored.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.LastConversations;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Handlers.Messages
{
    public class CreatePrivateConversationStatusOnNewMessageAdded : IHandle<NewMessageAdded>
    {
        private readonly LastConversationAddingService _lastConversationAddingService;
        private readonly IPrivateMessageRepository _privateMessageRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IChatEventsContext _chatEventsContext;

        public CreatePrivateConversationStatusOnNewMessageAdded(
            LastConversationAddingService lastConversationAddingService,
            IPrivateMessageRepository privateMessageRepository,
            IUnitOfWork unitOfWork,
            IChatEventsContext chatEventsContext)
        {
            _lastConversationAddingService = lastConversationAddingService;
            _privateMessageRepository = privateMessageRepository;
            _unitOfWork = unitOfWork;
            _chatEventsContext = chatEventsContext;
        }
        
        public void Handle(NewMessageAdded domainEvent)
        {
            // The event carries only an id; sender, receiver and creation date come from the
            // stored message.
            var pm = _privateMessageRepository.Get(domainEvent.Id);
            
            // Called once per direction, so each participant gets an entry pointing to the other,
            // both dated by the message's creation time.
            _lastConversationAddingService.AddOrUpdate(pm.Receiver, pm.Sender, pm.CreationDate);
            _lastConversationAddingService.AddOrUpdate(pm.Sender, pm.Receiver, pm.CreationDate);

            _unitOfWork.SaveChanges();
            _chatEventsContext.Enqueue(domainEvent);
        }
    }
}
