/*
 * Join row pairing a user id with the id of a merged user.
 */
namespace Tallarel.BusinessView.DomainModel.Users
{
    public class UserUserMerged
    {
        public virtual int UserId { get; set; }
        public virtual int UserMergedId { get; set; }
    }
}
