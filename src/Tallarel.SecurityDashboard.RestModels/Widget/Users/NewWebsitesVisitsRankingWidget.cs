/*
 * Request to create the websites-visits ranking widget; it names the group by string id and type,
 * plus a website category.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class NewWebsitesVisitsRankingWidget : NewWidget
    {
        public string GroupId { get; set; }

        public string GroupType { get; set; }

        public override string Type => "WebsitesVisitsRankingWidget";

        public string WebsiteCategory { get; set; }
    }
}
