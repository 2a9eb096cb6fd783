/*
 * Request to create a resources-changes widget; the map id may be null.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Inventory
{
    public class NewResourcesChangesWidget : NewWidget
    {
        public int? MapId { get; set; }

        public override string Type => "ResourcesChangesWidget";
    }
}
