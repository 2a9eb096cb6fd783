/*
 * Pairs a user id with a merged-user id, carrying no other data.
 */
namespace Tallarel.Interoperability.DomainModel.Users
{
    public class UserUserMerged
    {
        public virtual int UserId { get; set; }
        public virtual int UserMergedId { get; set; }
    }
}
