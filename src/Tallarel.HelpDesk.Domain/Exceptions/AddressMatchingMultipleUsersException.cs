/*
 * Memberless exception thrown when a sender address matches more than one user.
 */
using System;

namespace Tallarel.HelpDesk.Domain.Exceptions
{
    public class AddressMatchingMultipleUsersException : Exception
    {
    }
}
