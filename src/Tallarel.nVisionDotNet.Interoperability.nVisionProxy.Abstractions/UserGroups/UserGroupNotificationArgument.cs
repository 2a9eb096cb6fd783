/*
 * Struct carrying one group id; a default instance holds id 0.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;

public struct UserGroupNotificationArgument
{
    public int GroupId { get; set; }
}
