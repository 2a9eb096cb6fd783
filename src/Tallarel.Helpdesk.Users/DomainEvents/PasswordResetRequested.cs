/*
 * Domain event holding the id of a user who asked for a password reset and the token issued for
 * that request.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class PasswordResetRequested : IDomainEvent
    {
        public PasswordResetRequested(int userId, string token)
        {
            UserId = userId;
            Token = token;
        }

        public string Token { get; private set; }

        public int UserId { get; private set; }
    }
}
