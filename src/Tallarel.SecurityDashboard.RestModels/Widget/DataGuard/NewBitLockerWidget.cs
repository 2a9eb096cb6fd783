/*
 * Request to create a BitLocker widget; GetSortField gives the chosen sort enum as its underlying
 * integer so the shared base can read it.
 */
using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    public class NewBitLockerWidget : BaseNewDataGuardWidget
    {
        public override string Type => "BitLockerWidget";

        public GetBitLockerTableSortField SortField { get; set; }

        public override int GetSortField() => (int)SortField;
    }
}
