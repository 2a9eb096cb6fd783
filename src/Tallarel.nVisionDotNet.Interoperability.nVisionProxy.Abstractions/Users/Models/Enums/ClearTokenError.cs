/*
 * Token clearing failures. ClearPasswordAsync in IUserConnector returns these.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Enums;

public enum ClearTokenError
{
    InvalidToken,
    TokenNotFound,
    InvalidArgument,
}
