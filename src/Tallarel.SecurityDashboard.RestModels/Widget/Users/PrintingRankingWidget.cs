/*
 * View of the printing-ranking widget; it returns the group object with its parents.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class PrintingRankingWidget : WidgetModel
    {
        public NVisionGroupWithParent Group { get; set; }

        public override string Type => "PrintingRankingWidget";
    }
}
