/*
 * Pairs a group-level unified application with a nullable integer duration.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public class UnifiedApplicationUsageGroupDaily
    {
        public int? Duration { get; set; }
        public UnifiedApplicationGroup Application { get; set; }
    }
}
