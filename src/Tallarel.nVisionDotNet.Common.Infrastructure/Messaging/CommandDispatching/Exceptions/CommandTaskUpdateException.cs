/*
 * Exception type with the three usual constructors: none, a message, and a message with an inner
 * exception, each passed straight to Exception.
 */
namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching.Exceptions;

public class CommandTaskUpdateException : Exception
{
    public CommandTaskUpdateException()
    {
    }

    public CommandTaskUpdateException(string message)
        : base(message)
    {
    }

    public CommandTaskUpdateException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
