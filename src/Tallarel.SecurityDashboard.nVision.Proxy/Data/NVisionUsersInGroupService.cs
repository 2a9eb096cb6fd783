/*
 * Exposes the nVision group membership lookup as a plain array of user ids, delegating to the
 * remote module.
 */
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data
{
    public class NVisionUsersInGroupService : INVisionUsersInGroupService
    {
        private readonly INVisionUsersInGroupRemoteModule _nVisionUsersInGroupRemoteModule;

        public NVisionUsersInGroupService(INVisionUsersInGroupRemoteModule nVisionUsersInGroupRemoteModule)
        {
            _nVisionUsersInGroupRemoteModule = nVisionUsersInGroupRemoteModule;
        }

        /// <summary>
        /// Passes the group type and id unchanged and returns only the Users array of the remote
        /// reply.
        /// </summary>
        public int[] GetUserInGroup(string groupType, string groupId)
        {
            var groupUsers = _nVisionUsersInGroupRemoteModule.GetUsersForGroup(groupType, groupId);

            return groupUsers.Users;
        }
    }
}
