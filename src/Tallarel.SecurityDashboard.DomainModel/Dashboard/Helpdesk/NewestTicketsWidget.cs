/*
 * Helpdesk widget with no settings of its own; it only fixes its module to Helpdesk and its size
 * to Width 2, Height 2.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Helpdesk
{
    /// <summary>
    /// Represents "Newest tickets" widget.
    /// </summary>
    public class NewestTicketsWidget : Widget
	{
        #region Public Properties
        public override NVisionModules NVisionModule => NVisionModules.Helpdesk;
        public override int Height => 2;
        public override int Width => 2;
        #endregion
	}
}
