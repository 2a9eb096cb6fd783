/*
 * Holds a user id together with a nullable total of private time.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public class UserPrivateTimeSummary
    {
        public int UserId { get; set; }
        public int? TotalTime { get; set; }
    }
}
