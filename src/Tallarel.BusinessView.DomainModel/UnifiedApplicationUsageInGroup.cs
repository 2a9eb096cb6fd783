/*
 * Usage of a unified application with a duration and three exception flags: for the usage itself,
 * within the group, and by other users.
 */
namespace Tallarel.BusinessView.DomainModel
{
    public class UnifiedApplicationUsageInGroup
    {
        public UnifiedApplication Application { get; set; }

        public int Duration { get; set; }

        public bool IsException { get; set; }

        public bool IsExceptionInGroup { get; set; }

        public bool IsExceptionByOtherUsers { get; set; }
    }
}
