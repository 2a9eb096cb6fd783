/*
 * Request to create the software-configuration-changes widget with a nullable map id and filters
 * for software event and audit status; the view returns the map as an object.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Inventory
{
    public class NewSoftwareConfigurationChangesWidget : NewWidget
    {
        public override string Type => "SoftwareConfigurationChangesWidget";

        public int? MapId { get; set; }

        public SoftwareEvent SoftwareEvent { get; set; }

        public SoftwareAuditStatus SoftwareAuditStatus { get; set; }
    }
}
