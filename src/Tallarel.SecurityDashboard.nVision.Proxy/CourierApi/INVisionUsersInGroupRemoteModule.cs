/*
 * Fetches the users of one group, identified by type and id, as a UsersInGroup.
 */
namespace Tallarel.SecurityDashboard.nVision.Proxy.CourierApi
{
    public interface INVisionUsersInGroupRemoteModule
    {
        UsersInGroup GetUsersForGroup(string groupType, string groupId);
    }
}
