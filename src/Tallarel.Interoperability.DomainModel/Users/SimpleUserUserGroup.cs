/*
 * Pairs a user id with a user group id and carries no other data.
 */
namespace Tallarel.Interoperability.DomainModel.Users
{
    public class SimpleUserUserGroup
    {
        public virtual int UserGroupId { get; set; }

        public virtual int UserId { get; set; }
    }
}
