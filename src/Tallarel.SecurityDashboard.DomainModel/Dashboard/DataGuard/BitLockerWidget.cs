/*
 * DataGuard widget that adds only a fixed size, Width 2 and Height 2.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    /// <summary> Represents DataGuard widget </summary>
    public class BitLockerWidget : BaseDataGuardWidget
    {
        #region Public Properties
        public override int Width => 2;
        public override int Height => 2;
        #endregion
    }
}
