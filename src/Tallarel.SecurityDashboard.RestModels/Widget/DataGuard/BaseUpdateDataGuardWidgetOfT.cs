/*
 * Adds a typed sort field to the update base; subclasses must still implement GetSortField.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget.DataGuard
{
    public abstract class BaseUpdateDataGuardWidget<TEnumSort> : BaseUpdateDataGuardWidget
    {
        public TEnumSort SortField { get; set; }
    }
}
