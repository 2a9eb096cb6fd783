/*
 * Forbidden-access exception with a typed error code and optional extra data. It reports
 * IsTransient as false whatever the base class says.
 */
namespace Tallarel.nVisionDotNet.Common.App.Exceptions;

public class ForbiddenException<TErrorCode> : BaseException<TErrorCode>
{
    public override bool IsTransient => false;

    public ForbiddenException(TErrorCode errorCode, string message) : base(message)
    {
        ErrorCode = errorCode;
    }

    public ForbiddenException(TErrorCode errorCode, object additionalData, string message)
        : this(errorCode, message)
    {
        AdditionalData = additionalData;
    }
}
