/*
 * Join row pairing a user id with the id of a subordinate.
 */
namespace Tallarel.BusinessView.DomainModel.Users
{
    public class UserUserSubordinate
    {
        public int UserId { get; set; }
        public int SubordinateId { get; set; }
    }
}
