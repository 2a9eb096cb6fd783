/*
 * Widget fields shared by every view: id, dashboard, grid position, label, last update time, and
 * the read-only and freemium-lock flags. Type is virtual so each subclass can fix its own name,
 * and one subclass also lets it be set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public class WidgetSimpleModel
    {
		[Required]
	    public int Column { get; set; }
		[Required]
	    public Guid DashboardId { get; set; }
	    [Required]
	    public Guid Id { get; set; }
	    [Required]
        public DateTime LastUpdateDateTime { get; set; }
		[Required]
        public bool LockedFreemium { get; set; }
        [Required]
        public bool Readonly { get; set; }
        [Required]
        public int Row { get; set; }
        [Required]
        public virtual string Type { get; set; }
        [Required]
        public string Label { get; set; }
    }
}
