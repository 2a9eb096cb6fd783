/*
 * Abstract widget base that adds a non-nullable integer map id, unlike the int? MapId on the
 * Inventory widgets.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Dashboard
{
    public abstract class WidgetWithMap: Widget
    {
        public int MapId { get; set; }
    }
}
