/*
 * View of the websites-visits ranking widget; it returns the group object and the website category
 * string.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class WebsitesVisitsRankingWidget : WidgetModel
    {
        public NVisionGroupWithParent Group { get; set; }

        public override string Type => "WebsitesVisitsRankingWidget";

        public string WebsiteCategory { get; set; }
    }
}
