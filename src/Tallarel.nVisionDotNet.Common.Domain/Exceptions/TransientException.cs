/*
 * Base for exceptions flagged transient; IsTransient is true unless a subclass overrides it, and
 * the constructors mirror Exception's.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Exceptions;

public abstract class TransientException : Exception
{
    public virtual bool IsTransient => true;
    protected TransientException() { }

    protected TransientException(string message) : base(message) { }

    protected TransientException(string message, Exception innerException)
        : base(message, innerException) { }
}
