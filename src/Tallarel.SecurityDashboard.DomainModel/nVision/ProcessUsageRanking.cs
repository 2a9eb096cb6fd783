/*
 * Holds one process's total time and user count for a ranking.
 */
namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
	public class ProcessUsageRanking
	{
		public int Id { get; set; }
		
		public string ProcessName { get; set; }
		
		public long TotalTime { get; set; }
		
		public int UsersCount { get; set; }
	}
}
