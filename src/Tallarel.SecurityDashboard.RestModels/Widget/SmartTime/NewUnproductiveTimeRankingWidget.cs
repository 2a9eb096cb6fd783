/*
 * Request to create the unproductive-time ranking widget; the group id may be null.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.SmartTime
{
    public class NewUnproductiveTimeRankingWidget : NewWidget
    {
        public int? GroupId { get; set; }

        public override string Type => "UnproductiveTimeRankingWidget";
    }
}
