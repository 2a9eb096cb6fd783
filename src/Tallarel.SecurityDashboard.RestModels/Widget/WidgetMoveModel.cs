/*
 * Target of a widget move: a dashboard id plus a grid column and row, each marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public class WidgetMoveModel
    {
        [Required]
        public int Column { get; set; }
        [Required]
        public Guid DashboardId { get; set; }
        [Required]
        public int Row { get; set; }
    }
}
