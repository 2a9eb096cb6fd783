namespace Tallarel.SecurityDashboard.DomainModel.Dashboard.DataGuard
{
    /// <summary>
    /// Represents antivirus widget in DataGuard module.
    /// </summary>
    public class AntivirusWidget : BaseDataGuardWidget
    {
        #region Public Properties
        /// <summary>
        /// Width is listed before height here; it is three cells wide and two high.
        /// </summary>
        public override int Width => 3;
        public override int Height => 2;
        #endregion
    }
}
