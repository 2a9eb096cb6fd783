/*
 * Request to create an antivirus widget; GetSortField gives the chosen sort enum as its underlying
 * integer so the shared base can read it.
 */
using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    public class NewAntivirusWidget : BaseNewDataGuardWidget
    {
        public override string Type => "AntivirusWidget";

        public GetAntyvirusTableSortField SortField { get; set; }

        public override int GetSortField() => (int)SortField;
    }
}
