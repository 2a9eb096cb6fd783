/*
 * Network widget built on WidgetWithMap; it adds no settings and only fixes its module and its 2
 * by 2 size.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Network
{
    public class MapWidget : WidgetWithMap
    {
        #region Public Properties

        public override NVisionModules NVisionModule => NVisionModules.Network;
        public override int Height => 2;
        public override int Width => 2;
        #endregion
    }
}
