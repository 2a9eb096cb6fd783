/*
 * Raised for a sender who is found but disabled or not activated; it carries that User, which the
 * constructor requires.
 */
namespace Tallarel.Helpdesk.Email.Incoming.Exceptions
{
    using System;

    using Tallarel.Conditionals;
    using Tallarel.Helpdesk.DomainModel.Users;

    public class AccessDeniedException : Exception
    {
        public AccessDeniedException(User user)
        {
            Require.NotEmpty(user, () => new ArgumentNullException(nameof(user)));
            this.User = user;
        }

        public User User { get; private set; }
    }
}
