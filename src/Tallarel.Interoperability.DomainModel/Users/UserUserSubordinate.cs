/*
 * Pairs a user id with a subordinate id, carrying no other data.
 */
namespace Tallarel.Interoperability.DomainModel.Users
{
    public class UserUserSubordinate
    {
        public int SubordinateId { get; set; }

        public int UserId { get; set; }
    }
}
