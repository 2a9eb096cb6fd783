using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    /// <summary>
    /// Updated antivirus widget
    /// </summary>
    public class UpdateAntivirusWidget : BaseUpdateDataGuardWidget<GetAntyvirusTableSortField>
    {
        /// <summary>
        /// Updated type
        /// </summary>
        public override string Type => "AntivirusWidget";

        /// <summary>
        /// Sort criterium
        /// </summary>
        public override int GetSortField() => (int)SortField;
    }
}
