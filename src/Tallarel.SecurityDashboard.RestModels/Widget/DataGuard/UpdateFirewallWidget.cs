using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    /// <summary>
    /// Updated widget model
    /// </summary>
    public class UpdateFirewallWidget : BaseUpdateDataGuardWidget<GetFirewallTableSortField>
    {
        /// <summary>
        /// Updated type
        /// </summary>
        public override string Type => "FirewallWidget";

        /// <summary>
        /// Sort criterium
        /// </summary>
        public override int GetSortField() => (int)SortField;
    }
}
