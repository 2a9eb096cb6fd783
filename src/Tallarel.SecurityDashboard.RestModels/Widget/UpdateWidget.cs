/*
 * Base for widget update requests: a fixed Type and an optional label, with no position or
 * dashboard.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.SecurityDashboard.RestModels.Widget
{
    public abstract class UpdateWidget
    {
	    [Required]
	    public abstract string Type { get; }
	    public string Label { get; set; }
    }
}
