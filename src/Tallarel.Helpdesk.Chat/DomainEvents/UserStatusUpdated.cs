/*
 * Chat domain event reporting a user's new chat status, together with the origin snapshot of the
 * change.
 */
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.Chat;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class UserStatusUpdated : IChatDomainEvent
    {
        public UserStatusUpdated(int userId, Status newStatus, OriginSnapshot origin)
        {
            UserId = userId;
            Origin = origin;
            NewStatus = newStatus;
        }

        /// <summary>
        /// Protected, so only subclasses or reflection-based code can create an instance whose
        /// properties are all unset.
        /// </summary>
        protected UserStatusUpdated()
        {
        }

        public Status NewStatus { get; private set; }
        public OriginSnapshot Origin { get; private set; }
        public int UserId { get; private set; }
    }
}
