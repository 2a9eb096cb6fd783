namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

/// <summary>
/// Represents the unclosed tickets statistics grouped by priority.
/// </summary>
public class UnclosedTicketStatisticsByPriority : IResponse
{
    /// <summary>
    /// Joined data by priority.
    /// </summary>
    [Required]
    public List<UnclosedTicketStatisticsByPriorityModel> Data { get; set; }
}
