/*
 * Extends a user's time-unit productivity record with its application usages, each carrying a
 * duration and an exception flag.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class UserProductivityDetailsInTimeUnit
        : UserProductivityInTimeUnit
    {
        [Required]
        public List<UnifiedApplicationUsage> ApplicationActivityDetails { get; set; }
    }
}
