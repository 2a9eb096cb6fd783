/*
 * A widget's grid cell, given as a column and a row.
 */
namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public class WidgetPosition
    {
        public int Column { get; set; }

        public int Row { get; set; }
    }
}
