namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System.ComponentModel.DataAnnotations;

/// <summary>
/// Represents the statistics model separated by category.
/// </summary>
public class UnclosedTicketStatisticsByCategoryModel
{
    /// <summary>
    /// Category name.
    /// </summary>
    [Required]
    public string CategoryName { get; set; }

    /// <summary>
    /// Unclosed tickets count.
    /// </summary>
    [Required]
    public int Count { get; set; }
}
