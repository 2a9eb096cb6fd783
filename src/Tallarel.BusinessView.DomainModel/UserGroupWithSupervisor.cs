/*
 * Pairs a user group with the user who supervises it.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using Tallarel.BusinessView.DomainModel.Users;

    public class UserGroupWithSupervisor
    {
        public UserGroup Group { get; set; }
        public User Supervisor { get; set; }
    }
}
