/*
 * Carries minimum and maximum width and height for map widgets as plain integers, with no checks
 * between them.
 */
namespace Tallarel.SecurityDashboard.DomainModel.Ordering.Widget
{
    public class MapWidgetOrdering
    {
        public int MinMapWidth { get; set; }
        public int MinMapHeight { get; set; }
        public int MaxMapWidth { get; set; }
        public int MaxMapHeight { get; set; }
    }
}
