using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Messages
{
    /// <summary>
    /// Nothing waits to be read by a removed user: the private messages sent to the user and the
    /// room messages the user had not read count as read.
    /// </summary>
    public class MarkAllMessagesAsReadOnUserRemoved : IHandle<UserRemoved>
    {
        private readonly IChatContext _context;
        private readonly IUnitOfWork _unitOfWork;

        public MarkAllMessagesAsReadOnUserRemoved(IChatContext context, IUnitOfWork unitOfWork)
        {
            _context = context;
            _unitOfWork = unitOfWork;
        }

        public void Handle(UserRemoved domainEvent)
        {
            int userId = domainEvent.UserId;

            foreach (var message in _context.PrivateMessages.OfType<ConversationMessage>().Where(m => m.ReceiverId == userId && !m.IsRead).ToList())
            {
                message.IsRead = true;
            }

            foreach (var message in _context.RoomEvents.OfType<MessageEvent>().Where(m => m.NotReadByUser.Any(u => u.Id == userId)).ToList())
            {
                message.NotReadByUser.Remove(message.NotReadByUser.Single(u => u.Id == userId));
            }

            _unitOfWork.SaveChanges();
        }
    }
}
