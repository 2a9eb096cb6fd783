/*
 * Pairs a unified application with an integer duration and an exception flag.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public class UnifiedApplicationUsage
    {
        public UnifiedApplication Application { get; set; }

        public int Duration { get; set; }

        public bool IsException { get; set; }
    }
}
