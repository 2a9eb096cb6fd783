/*
 * Exception that keeps the refused user and puts the user's id in its message.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.HelpDesk.Domain.Exceptions
{
    public class AccessDeniedException : Exception
    {
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <c>null</c>.</exception>
        public AccessDeniedException(User user) : base($"Access denied. User: {user?.Id}")
        {
            // The base message is built first with a null-safe id. That lets a null user reach
            // this check and get an ArgumentNullException instead of a NullReferenceException.
            Require.NotEmpty(user, () => new ArgumentNullException(nameof(user)));

            User = user;
        }

        public User User { get; private set; }
    }
}
