/*
 * Holds a single value, the Id of a user.
 */
namespace Tallarel.BusinessView.DomainModel.CompactedActivity
{
    public class UserCompactedActivityUnit
    {
        public int UserId { get; set; }
    }
}
