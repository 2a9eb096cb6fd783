/*
 * Reports an application's id, friendly name, unified type and integer duration for productivity
 * views.
 */
namespace Tallarel.BusinessView.DomainModel.Productivity
{
    public class UserProductivityAppsTime
    {
        public int ApplicationId { get; set; }
        public string FriendlyName { get; set; }
        public UnifiedApplicationType Type { get; set; }
        public int Duration { get; set; }
    }
}
