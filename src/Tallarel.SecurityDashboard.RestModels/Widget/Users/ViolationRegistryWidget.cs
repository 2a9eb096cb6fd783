/*
 * View of the violation-registry widget; it returns the group object with its parents.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.Users
{
    public class ViolationRegistryWidget : WidgetModel
    {
        public NVisionGroupWithParent Group { get; set; }

        public override string Type => "ViolationRegistryWidget";
    }
}
