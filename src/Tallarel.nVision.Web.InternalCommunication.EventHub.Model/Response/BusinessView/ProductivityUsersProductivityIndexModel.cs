/*
 * Shared per-user productivity entry, subclassed by the most-productive and most-unproductive
 * entries; the time fields are ints and the index is a double.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

using System.ComponentModel.DataAnnotations;

using Helpdesk;

public class ProductivityUsersProductivityIndexModel
{
    [Required]
    public int ActivityTime { get; set; }

    [Required]
    public int AwayTime { get; set; }

    [Required]
    public bool BelowProductivityAlertThreshold { get; set; }

    [Required]
    public int ProductiveTime { get; set; }

    [Required]
    public double ProductivityIndex { get; set; }

    [Required]
    public int TotalWorkTime { get; set; }

    /// <summary>
    /// Identity of the user, using the Helpdesk UserModel type.
    /// </summary>
    [Required]
    public UserModel User { get; set; }
}
