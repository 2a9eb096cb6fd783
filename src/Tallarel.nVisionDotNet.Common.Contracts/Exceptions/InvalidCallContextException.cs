/*
 * Internal exception that CallContext.AssertValid throws when the user id and system-user flag
 * disagree.
 */
namespace Tallarel.nVisionDotNet.Common.Contracts.Exceptions;

internal class InvalidCallContextException : Exception
{
    public InvalidCallContextException(string message) : base(message)
    {
    }
}
