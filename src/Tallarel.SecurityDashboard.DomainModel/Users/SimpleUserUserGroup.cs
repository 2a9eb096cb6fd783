/*
 * Links one user id to one user group id as plain integers.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Users
{
    public class SimpleUserUserGroup
    {
        public virtual int UserGroupId { get; set; }
        
        public virtual int UserId { get; set; }
    }
}
