/*
 * View of the applications-usage-by-total-time ranking widget; it returns the group object and the
 * application category as a string.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class ApplicationsUsageByTotalTimeRankingWidget : WidgetModel
    {
        public NVisionGroupWithParent Group { get; set; }

        public string ApplicationCategory { get; set; }

        public override string Type => "ApplicationsUsageByTotalTimeRankingWidget";
    }
}
