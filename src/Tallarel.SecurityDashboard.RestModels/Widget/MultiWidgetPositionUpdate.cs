/*
 * A batch of widget ids and positions, so several widgets can be moved in one request.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public class MultiWidgetPositionUpdate
    {
        public WidgetPositionUpdate[] WidgetPositions { get; set; }
    }
}
