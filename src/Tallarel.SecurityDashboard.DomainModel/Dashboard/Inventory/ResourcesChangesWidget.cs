/*
 * Defines a 2-by-2 Inventory widget whose only setting of its own is an optional map id. Its fixed
 * size overrides Widget's abstract Height and Width.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Inventory
{
    public class ResourcesChangesWidget : Widget
    {
        public int? MapId { get; set; }
        public override NVisionModules NVisionModule { get { return NVisionModules.Inventory; } }

        public override int Height { get { return 2; } }

        public override int Width { get { return 2; } }
    }
}
