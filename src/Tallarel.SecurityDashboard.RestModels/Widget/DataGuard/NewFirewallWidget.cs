using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    /// <summary>
    /// Newly created widget
    /// </summary>
    public class NewFirewallWidget : BaseNewDataGuardWidget
    {
        /// <summary>
        /// New model type
        /// </summary>
        public override string Type => "FirewallWidget";

        /// <summary>
        /// Sort criterium
        /// </summary>
        public GetFirewallTableSortField SortField { get; set; }

        /// <summary>
        /// Method for returning sort field
        /// </summary>
        /// <returns>Field to sort</returns>
        public override int GetSortField() => (int)SortField;
    }
}
