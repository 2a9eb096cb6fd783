/*
 * Request to update the hardware-configuration-changes widget; the map id may be null and the
 * tracked change kinds come as an array.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Inventory
{
    public class UpdateHardwareConfigurationChangesWidget : UpdateWidget
    {
        public int? MapId { get; set; }

        public HardwareConfigurationChanges[] HardwareConfigurationChanges { get; set; }

        public override string Type => "HardwareConfigurationChangesWidget";
    }
}
