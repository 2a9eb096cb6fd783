/*
 * Base for data-guard widget creation requests: a map id and the sort field read as an integer.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    public abstract class BaseNewDataGuardWidget : NewWidget
    {
        public int MapId { get; set; }

        public abstract int GetSortField();
    }
}
