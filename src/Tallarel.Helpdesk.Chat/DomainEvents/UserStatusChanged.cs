/*
 * Domain event that carries a user's id and the status that user has changed to.
 */
using Tallarel.HelpDesk.Domain.Model.Chat;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class UserStatusChanged : IDomainEvent
    {
        public int UserId { get; set; }
        public Status NewStatus { get; set; }
    }
}
