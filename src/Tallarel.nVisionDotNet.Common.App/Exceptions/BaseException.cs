/*
 * Abstract roots for the application exceptions. The base holds optional AdditionalData. The
 * generic subclass adds an ErrorCode, which derived constructors set after passing the message up.
 */
using Tallarel.nVisionDotNet.Common.Domain.Exceptions;

namespace Tallarel.nVisionDotNet.Common.App.Exceptions;

public abstract class BaseException : TransientException
{
    public object? AdditionalData { get; protected set; }

    protected BaseException()
    { }

    protected BaseException(string message) : base(message)
    { }
}

public abstract class BaseException<TErrorCode>(string message) : BaseException(message)
{
    public TErrorCode ErrorCode { get; protected set; } = default!;
}
