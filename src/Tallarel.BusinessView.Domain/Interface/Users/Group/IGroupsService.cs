using Tallarel.BusinessView.Domain.Model.Users;
using Tallarel.BusinessView.Domain.Model.Users.Group;
using Tallarel.BusinessView.DomainModel.Users;

using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;



namespace Tallarel.BusinessView.Domain.Interface.Users.Group
{
    /// <summary>
    /// interface that outlines the basic operations that need to be implemted by all service classes that can manage the members that are part of groups
    /// </summary>
    public interface IGroupsService
    {
        /// <summary>
        /// gets all the employees in a specified group from the database
        /// </summary>
        /// <param name="idGroup">The identifier of the group whose employees need to be returned.</param>
        /// <returns>All the employees that are in the specified group.</returns>
        IQueryable<User> GetUsersInGroup(int idGroup);

        /// <summary>
        /// gets all the employees in a specified group from the database
        /// </summary>
        /// <param name="idGroup">The identifier of the group whose employees need to be returned</param>
        /// <param name="filters">Optional collection of filters to apply</param>
        /// <param name="order">Optional ordering rules</param>
        /// <returns>All the employees that are in the specified group</returns>
        IQueryable<User> GetUsersInGroup(int idGroup, IEnumerable<IFilter<User>> filters, IOrder<User> order);
        /// <summary>
        /// Gets all the groups in which a employee is a member.
        /// </summary>
        /// <param name="userId">The usr identifier.</param>
        /// <returns>A <see cref="SimpleUserUserGroup"/> with the groups in which the employee is a member and an indication on wether the employer has supervisor rights to each of these groups</returns>
        IQueryable<SimpleUserUserGroup> GetGroupsByUser(int userId);

        /// <summary>
        /// Returns group details filtered by the given filters and optionally restricted by
        /// supervisor; when idSupervisor is null, no supervisor restriction is requested. Results
        /// are ordered by the given order and remain a query to be executed by the caller.
        /// </summary>
        IQueryable<UserGroupDetails> GetGroupDetails(IEnumerable<IFilter<UserGroup>> filters, int? idSupervisor, IOrder<UserGroupDetails> order);

        /// <summary>
        /// Get groups that are supervised by a particular user
        /// </summary>
        IList<UserGroup> GetGroupsBySupervisor(int idSupervisor, bool withAccessToProductivity);

        /// <summary>
        /// Get specified group details
        /// </summary>
        UserGroupDetails GetUserGroupDetails(int groupId);

        /// <summary>
        /// Converts groups to group details
        /// </summary>
        IQueryable<UserGroupDetails> ToUserGroupDetails(IQueryable<UserGroup> groups, IOrder<UserGroupDetails> order);

        /// <summary>
        /// Update group
        /// </summary>
        void Update(UserGroupSupervisorAccessUpdater updater);

        /// <summary>
        /// Gets the membership details of the given user within the group identified by idGroup.
        /// The user is passed as an entity, not as an id, so the caller must already have loaded
        /// it.
        /// </summary>
        UserGroupMembershipDetails GetUserInGroupMembershipDetails(int idGroup, User user);
    }
}
