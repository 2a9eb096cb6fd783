/*
 * Base for widget creation requests: each subclass fixes its Type, and the caller gives the
 * dashboard, grid position, an optional label and an optional id of a widget to replace.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public abstract class NewWidget
    {
		[Required]
		public abstract string Type { get; }
		[Required]
        public int Column { get; set; }
        [Required]
        public Guid DashboardId { get; set; }
        [Required]
        public int Row { get; set; }
        public Guid? ReplacedWidgetId { get; set; }
        public string Label { get; set; }
    }
}
