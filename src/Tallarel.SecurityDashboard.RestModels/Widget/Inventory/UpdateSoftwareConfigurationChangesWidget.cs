/*
 * Request to update the software-configuration-changes widget with a nullable map id and filters
 * for software event and audit status, matching the create request.
 */
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory;

namespace Tallarel.SecurityDashboard.RestModels.Widget.Inventory
{
    public class UpdateSoftwareConfigurationChangesWidget : UpdateWidget
    {
        public int? MapId { get; set; }

        public SoftwareEvent SoftwareEvent { get; set; }

        public SoftwareAuditStatus SoftwareAuditStatus { get; set; }

        public override string Type => "SoftwareConfigurationChangesWidget";
    }
}
