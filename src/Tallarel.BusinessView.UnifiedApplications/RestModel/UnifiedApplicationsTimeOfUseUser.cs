/*
 * Response row pairing a SimpleUser with an activity time and an exception flag; the domain
 * counterpart holds a full User instead.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.BusinessView.DomainModel.DTO.Users;

namespace Tallarel.BusinessView.UnifiedApplications.RestModel
{
    public class UnifiedApplicationsTimeOfUseUser
    {
        [Required]
        public int ActivityTime { get; set; }

        [Required]
        public bool IsException { get; set; }

        [Required]
        public SimpleUser User { get; set; }
    }
}
