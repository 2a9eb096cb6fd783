/*
 * Resources-changes widget view; unlike most views, its Type is a settable property with a default
 * value.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Inventory
{
    public class ResourcesChangesWidget : WidgetModel
    {
        public NVisionMap Map { get; set; }

        public override string Type { get; set; } = "ResourcesChangesWidget";
    }
}
