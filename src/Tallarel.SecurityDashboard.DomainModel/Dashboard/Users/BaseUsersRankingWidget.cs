/*
 * Gives each Users-module ranking widget a group id and a group type as strings. It also adds a
 * display range that starts at 10 unless set, and leaves the size abstract for subclasses.
 */
using Tallarel.Core.Domain.Model.Courier.Settings.License;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.Users
{
    public abstract class BaseUsersRankingWidget : Widget
    {
        public string GroupId { get; set; }

        public string GroupType { get; set; }
        public override NVisionModules NVisionModule { get { return NVisionModules.Users; } }

        public int DisplayRange { get; set; } = 10;

        
    }
}
