/*
 * Join row linking a user id to a user group id.
 */
namespace Tallarel.BusinessView.DomainModel.Users
{
    public class SimpleUserUserGroup
    {
        public virtual int UserId { get; set; }
        public virtual int UserGroupId { get; set; }
    }
}
