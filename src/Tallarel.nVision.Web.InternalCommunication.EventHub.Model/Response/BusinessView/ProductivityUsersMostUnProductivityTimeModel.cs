/*
 * Per-user entry for the unproductive-time ranking; it repeats every member of the shared
 * productivity entry instead of inheriting it, and adds UnproductiveTimeExceeded and
 * UnProductivityTime.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

using System.ComponentModel.DataAnnotations;

using Helpdesk;

public class ProductivityUsersMostUnProductivityTimeModel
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

    [Required]
    public bool UnproductiveTimeExceeded { get; set; }

    /// <summary>
    /// A double, while the other time fields here are ints.
    /// </summary>
    [Required]
    public double UnProductivityTime { get; set; }

    [Required]
    public UserModel User { get; set; }
}
