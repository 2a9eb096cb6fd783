/*
 * DataGuard widget that adds only a fixed size of 2 by 2.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    /// <summary> Represents DataGuard firewall widget </summary>
    public class FirewallWidget : BaseDataGuardWidget
    {
        #region Public Properties
        public override int Width => 2;
        public override int Height => 2;
        #endregion
    }
}
