using System;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Exceptions;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.HelpDesk.Domain.Extensions.Utils.Email
{
    public static class UserEmailServiceExtensions
    {
        /// <summary>
        /// Check if user exists and is enabled. <see cref="AccessDeniedException"/> if not enabled or not activated
        /// </summary>
        /// <exception cref="AddressMatchingMultipleUsersException">More than one user matches the sender address.</exception>
        /// <exception cref="SenderNotFoundException">No user matches the sender address.</exception>
        /// <exception cref="AccessDeniedException">The sender is not enabled or not activated.</exception>
        public static User GetSenderAndValidate(this IUserEmailService userService, IncomingEmailMessage message)
        {
            // Multiple matches are checked before zero, so an ambiguous address always reports
            // AddressMatchingMultipleUsersException.
            var senderUsers = userService.GetSenderUsers(message.From);
            if (senderUsers.Count > 1)
            {
                throw new AddressMatchingMultipleUsersException();
            }

            if (senderUsers.Count == 0)
            {
                throw new SenderNotFoundException();
            }

            var sender = senderUsers.Single();
            // Both flags are required; a disabled but activated user is also refused.
            if (!sender.Enabled || !sender.Activated)
            {
                throw new AccessDeniedException(sender);
            }

            return sender;
        }
    }
}
