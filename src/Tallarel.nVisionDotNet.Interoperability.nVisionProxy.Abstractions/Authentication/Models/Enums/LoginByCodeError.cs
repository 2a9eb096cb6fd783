/*
 * Failure reasons for code login, numbered from 0 in declaration order.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Authentication.Models.Enums;

public enum LoginByCodeError
{
    InvalidCode,
    UserNotActive,
    UserDisabled,
    Forbidden
}
