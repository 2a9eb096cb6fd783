/*
 * Conflict exception with a typed error code and optional extra data. It does not override
 * IsTransient, so the base class's value applies.
 */
namespace Tallarel.nVisionDotNet.Common.App.Exceptions;

public class ConflictException<TErrorCode> : BaseException<TErrorCode>
{
    public ConflictException(TErrorCode errorCode, string message) : base(message)
    {
        ErrorCode = errorCode;
    }

    public ConflictException(TErrorCode errorCode, object additionalData, string message) : this(errorCode, message)
    {
        AdditionalData = additionalData;
    }
}
