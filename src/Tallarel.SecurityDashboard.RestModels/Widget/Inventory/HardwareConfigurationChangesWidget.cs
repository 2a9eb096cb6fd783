/*
 * View of the hardware-configuration-changes widget; it returns the map as an object, while the
 * create and update requests send only a nullable map id.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Inventory
{
    public class HardwareConfigurationChangesWidget : WidgetModel
    {
        public NVisionMap Map { get; set; }

        public HardwareConfigurationChanges[] HardwareConfigurationChanges { get; set; }

        public override string Type => "HardwareConfigurationChangesWidget";
    }
}
