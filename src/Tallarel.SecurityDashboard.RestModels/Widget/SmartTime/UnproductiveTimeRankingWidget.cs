/*
 * View of the unproductive-time ranking widget; it returns the group object with its parents.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.SmartTime
{
    public class UnproductiveTimeRankingWidget : WidgetModel
    {
        public NVisionGroupWithParent Group { get; set; }

        public override string Type => "UnproductiveTimeRankingWidget";
    }
}
