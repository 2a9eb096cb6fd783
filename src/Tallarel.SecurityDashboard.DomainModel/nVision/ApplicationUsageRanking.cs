/*
 * Holds one ranked application row: its name, total time and user count, each marked Required for
 * data-annotation validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class ApplicationUsageRanking
    {
        [Required]
        public string ApplicationName { get; set; }
        
        [Required]
        public int Id { get; set; }
        
        [Required]
        public long TotalTime { get; set; }
        
        [Required]
        public int UsersCount { get; set; }
    }
}
