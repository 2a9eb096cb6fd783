/*
 * Pairs a user Id with a user group Id, without navigation properties.
 */
namespace Tallarel.Helpdesk.DomainModel.Users
{
    public class SimpleUserUserGroup
    {
        public int UserGroupId { get; set; }

        public int UserId { get; set; }
    }
}
