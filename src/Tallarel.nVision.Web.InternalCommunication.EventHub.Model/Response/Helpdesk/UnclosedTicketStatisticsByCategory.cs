namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

/// <summary>
/// Represents the statistics class used to group the unclosed tickets, numbered by categories.
/// </summary>
public class UnclosedTicketStatisticsByCategory : IResponse
{
    /// <summary>
    /// Data with the unclosed ticket statistics by category.
    /// </summary>
    [Required]
    public List<UnclosedTicketStatisticsByCategoryModel> Data { get; set; }
}
