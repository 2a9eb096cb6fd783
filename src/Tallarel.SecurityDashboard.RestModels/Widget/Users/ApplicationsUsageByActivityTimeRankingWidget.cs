/*
 * View of the applications-usage-by-activity-time ranking widget; it returns the group object and
 * the application category as a string.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class ApplicationsUsageByActivityTimeRankingWidget : WidgetModel
    {
        public NVisionGroupWithParent Group { get; set; }

        public string ApplicationCategory { get; set; }

        public override string Type => "ApplicationsUsageByActivityTimeRankingWidget";
    }
}
