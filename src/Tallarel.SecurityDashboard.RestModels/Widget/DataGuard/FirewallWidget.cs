/*
 * Firewall widget view with a map id and a sort field; SetSortFiled casts an integer to the
 * firewall sort enum, and any integer gets through because enum casts do no range check.
 */
using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    public class FirewallWidget : BaseDataGuardWidget
    {
        public override string Type => "FirewallWidget";

        public GetFirewallTableSortField SortField { get; set; }

        public override void SetSortFiled(int sortField) => SortField = (GetFirewallTableSortField)sortField;
    }
}
