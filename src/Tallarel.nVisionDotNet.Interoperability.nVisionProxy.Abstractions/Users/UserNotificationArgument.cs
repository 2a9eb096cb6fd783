/*
 * Struct carrying one user id; a default instance holds id 0.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users;

public struct UserNotificationArgument
{
    public int UserId { get; set; }
}
