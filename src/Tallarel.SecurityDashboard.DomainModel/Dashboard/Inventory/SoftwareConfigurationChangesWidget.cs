/*
 * Defines a 2-by-2 Inventory widget that stores an optional map id, a software audit status and a
 * software event setting. Its size is fixed by overriding Widget's abstract Height and Width.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory
{
    public class SoftwareConfigurationChangesWidget: Widget
    {
        public int? MapId { get; set; }
        public override NVisionModules NVisionModule { get { return NVisionModules.Inventory; } }

        public SoftwareAuditStatus SoftwareAuditStatus { get; set; }

        public SoftwareEvent SoftwareEvent { get; set; }

        public override int Height { get { return 2; } }

        public override int Width { get { return 2; } }
    }
}
