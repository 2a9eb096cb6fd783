/*
 * BitLocker widget view with a map id and a sort field; SetSortFiled casts an integer back to the
 * BitLocker sort enum, reversing NewBitLockerWidget.GetSortField.
 */
using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    public class BitLockerWidget : BaseDataGuardWidget
    {
        public override string Type => "BitLockerWidget";

        public GetBitLockerTableSortField SortField { get; set; }

        public override void SetSortFiled(int sortField) => SortField = (GetBitLockerTableSortField)sortField;
    }
}
