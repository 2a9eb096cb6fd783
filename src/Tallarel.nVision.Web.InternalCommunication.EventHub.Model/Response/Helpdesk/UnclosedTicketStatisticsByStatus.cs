namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

/// <summary>
/// Represents the statistics class used to group the unclosed tickets, numbered by statuses.
/// </summary>
public class UnclosedTicketStatisticsByStatus : IResponse
{
    /// <summary>
    /// Returns joined data by status - tickets count.
    /// </summary>
    [Required]
    public List<UnclosedTicketStatisticsByStatusModel> Data { get; set; }
}
