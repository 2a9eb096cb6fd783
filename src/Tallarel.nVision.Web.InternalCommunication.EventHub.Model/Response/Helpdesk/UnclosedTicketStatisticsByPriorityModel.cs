namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System.ComponentModel.DataAnnotations;

/// <summary>
/// Represents the statistics model separated by priority.
/// </summary>
public class UnclosedTicketStatisticsByPriorityModel
{
    /// <summary>
    /// Unclosed tickets in this priority.
    /// </summary>
    [Required]
    public int Count { get; set; }

    /// <summary>
    /// Name of the priority.
    /// </summary>
    [Required]
    public string PriorityName { get; set; }
}
