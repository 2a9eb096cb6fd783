/*
 * Raised when a sender address matches more than one non-deleted user.
 */
namespace Tallarel.Helpdesk.Email.Incoming.Exceptions
{
    using System;

    public class AddressMatchingMultipleUsersException : Exception
    {
    }
}
