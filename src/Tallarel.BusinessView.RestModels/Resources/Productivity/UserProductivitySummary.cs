/*
 * Pairs a SimpleUser with that user's ProductivitySummary of productive, unproductive, neutral,
 * private, away and work times and index.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.DTO.Users;

namespace Tallarel.BusinessView.RestModels.Resources.Productivity
{
    public class UserProductivitySummary
    {
        [Required]
        public SimpleUser User { get; set; }

        [Required]
        public ProductivitySummary Productivity { get; set; }
    }
}
