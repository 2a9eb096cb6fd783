/*
 * Antivirus widget view with a map id and a sort field; SetSortFiled casts an integer back to the
 * antivirus sort enum, reversing NewAntivirusWidget.GetSortField.
 */
using Tallarel.SecurityDashboard.Shared.DataGuard;

namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    public class AntivirusWidget : BaseDataGuardWidget
    {
        public override string Type => "AntivirusWidget";

        public GetAntyvirusTableSortField SortField { get; set; }

        public override void SetSortFiled(int sortField) => SortField = (GetAntyvirusTableSortField)sortField;
    }
}
