namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System.ComponentModel.DataAnnotations;

/// <summary>
/// Represents the unclosed tickets count filtered by status.
/// </summary>
public class UnclosedTicketStatisticsByStatusModel
{
    /// <summary>
    /// Number of unclosed tickets with the current status.
    /// </summary>
    [Required]
    public int Count { get; set; }

    /// <summary>
    /// The status.
    /// </summary>
    [Required]
    public string Status { get; set; }
}
