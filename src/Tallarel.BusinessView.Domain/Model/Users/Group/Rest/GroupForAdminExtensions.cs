/*
 * Maps UserGroupDetails to the admin REST object, turning related group collections into plain id
 * arrays.
 */
using Tallarel.BusinessView.Domain.Model.Users.Rest;

using System.Linq;



namespace Tallarel.BusinessView.Domain.Model.Users.Group.Rest
{
    /// <summary>
    /// Extension methods for transformation from d-m object to admin rest object
    /// </summary>
    public static class GroupForAdminExtensions
    {
        /// <summary>
        /// Transforms <see cref="UserGroupDetails"/> to admin rest object
        /// </summary>
        public static GroupForAdmin ToAdminRest(this UserGroupDetails presentable)
        {
            // A null input gives a null result rather than throwing.
            if (presentable == null)
            {
                return null;
            }

            // A null MemberOf or Members collection becomes an empty array, so both required
            // arrays are never null; for example, Members holding groups 3 and 7 yields [3, 7].
            return new GroupForAdmin
            {
                Id = presentable.Id,
                Name = presentable.Name,
                Description = presentable.Description,
                Supervisor = presentable.SupervisorUser.ToRestSupervisorUser(),
                UsersCount = presentable.UsersCount,
                HasSupervisorAccessToProductivity = presentable.HasSupervisorAccessToProductivity,
                MemberOf = presentable.MemberOf != null
                    ? presentable.MemberOf.Select(g => g.Id).ToArray()
                    : new int[0],
                Members = presentable.Members != null
                    ? presentable.Members.Select(g => g.Id).ToArray()
                    : new int[0]
            };
        }
    }
}
