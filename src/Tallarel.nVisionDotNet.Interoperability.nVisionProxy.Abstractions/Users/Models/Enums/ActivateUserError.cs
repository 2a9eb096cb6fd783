/*
 * Activation failures, numbered from 0. InvalidToken is the default value.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;

public enum ActivateUserError
{
    InvalidToken,
    TokenExpired,
    InvalidArgument,
    OperatorNotFound,
}
