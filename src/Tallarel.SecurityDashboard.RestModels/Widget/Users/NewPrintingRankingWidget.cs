/*
 * Request to create the printing-ranking widget; it names the group by string id and type.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class NewPrintingRankingWidget : NewWidget
    {
        public string GroupId { get; set; }

        public string GroupType { get; set; }

        public override string Type => "PrintingRankingWidget";
    }
}
