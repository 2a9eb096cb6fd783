/*
 * Exceptions for broken application rules. Each carries a typed error code and, optionally, extra
 * data. The non-generic form fixes the code type to CommonErrorCode. Both forms always report
 * IsTransient as false.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Responses;

namespace Tallarel.nVisionDotNet.Common.App.Exceptions;

public class ApplicationRuleException<TErrorCode> : BaseException<TErrorCode>
{
    public override bool IsTransient => false;

    public ApplicationRuleException(TErrorCode errorCode, string message) : base(message)
    {
        ErrorCode = errorCode;
    }

    public ApplicationRuleException(TErrorCode errorCode, object additionalData, string message)
        : this(errorCode, message)
    {
        AdditionalData = additionalData;
    }
}

public class ApplicationRuleException(CommonErrorCode errorCode, string message)
    : ApplicationRuleException<CommonErrorCode>(errorCode, message)
{
    public ApplicationRuleException(CommonErrorCode errorCode, object additionalData, string message)
        : this(errorCode, message)
    {
        AdditionalData = additionalData;
    }
}
