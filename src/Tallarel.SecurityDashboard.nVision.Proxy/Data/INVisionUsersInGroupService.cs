/*
 * Returns a group's user ids as a plain int array instead of the UsersInGroup wrapper.
 */
namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public interface INVisionUsersInGroupService
    {
        int[] GetUserInGroup(string groupType, string groupId);
    }
}
