/*
 * Base for data-guard widget views: a shared map id and an abstract setter that takes the sort
 * field as an integer.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    public abstract class BaseDataGuardWidget : WidgetModel
    {
        public int MapId { get; set; }

        public abstract void SetSortFiled(int sortField);
    }
}
