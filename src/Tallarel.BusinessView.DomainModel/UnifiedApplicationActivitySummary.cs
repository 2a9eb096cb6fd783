/*
 * Pairs a unified application with a nullable long total duration.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public class UnifiedApplicationActivitySummary
    {
        public long? Duration { get; set; }
        public UnifiedApplication Application { get; set; }
    }
}
