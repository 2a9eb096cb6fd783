/*
 * View of the software-configuration-changes widget; it returns the map object and the event and
 * audit-status filters, where the requests send only a nullable map id.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Inventory
{
    public class SoftwareConfigurationChangesWidget : WidgetModel
    {
        public override string Type => "SoftwareConfigurationChangesWidget";

        public NVisionMap Map { get; set; }

        public SoftwareEvent SoftwareEvent { get; set; }

        public SoftwareAuditStatus SoftwareAuditStatus { get; set; }
    }
}
