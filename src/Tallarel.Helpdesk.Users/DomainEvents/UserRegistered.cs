/*
 * Domain event for a new registration, holding the user's id and the activation token created for
 * it.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserRegistered : IDomainEvent
    {
        public UserRegistered(int userId, string activationToken)
        {
            UserId = userId;
            ActivationToken = activationToken;
        }

        public string ActivationToken { get; private set; }

        public int UserId { get; private set; }
    }
}
