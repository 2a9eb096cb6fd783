/*
 * Raised when no non-deleted user has the sender's address.
 */
namespace Tallarel.Helpdesk.Email.Incoming.Exceptions
{
    using System;

    internal class SenderNotFoundException : Exception
    {
    }
}
