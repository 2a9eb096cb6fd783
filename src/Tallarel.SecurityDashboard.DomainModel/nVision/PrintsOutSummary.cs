/*
 * Holds the total printed page count for one user as an integer, keyed by Id.
 */
using Tallarel.SecurityDashboard.DomainModel.Users;
namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class PrintsOutSummary
    {
        public int Id { get; set; }
        
        public virtual User User { get; set; }
        
        public int TotalPages { get; set; }
    }
}
