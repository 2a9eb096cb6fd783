/*
 * Request to update a resources-changes widget; Type is a get-only property set once by its
 * initializer.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Inventory
{
    public class UpdateResourcesChangesWidget : UpdateWidget
    {
        public int? MapId { get; set; }

        public override string Type { get; } = "ResourcesChangesWidget";
    }
}
