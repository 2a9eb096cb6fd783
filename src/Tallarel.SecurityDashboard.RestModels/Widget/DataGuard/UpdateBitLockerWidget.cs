using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    /// <summary>
    /// Model for updated bit locker widget
    /// </summary>
    public class UpdateBitLockerWidget : BaseUpdateDataGuardWidget<GetBitLockerTableSortField>
    {
        /// <summary>
        /// Type
        /// </summary>
        public override string Type => "BitLockerWidget";

        /// <summary>
        /// Sort criterium
        /// </summary>
        public override int GetSortField() => (int)SortField;
    }
}
