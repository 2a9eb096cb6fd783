namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System;
using System.ComponentModel.DataAnnotations;

using Tallarel.SecurityDashboard.Shared.Helpdesk;

/// <summary>
/// CreationDate is not marked Required. A missing value therefore arrives as DateTime.MinValue
/// rather than failing validation.
/// </summary>
public class TicketResponseModel
{
    /// <summary>
    /// Ticket creation date
    /// </summary>
    public DateTime CreationDate { get; set; }

    /// <summary>
    /// Ticket unique identifier
    /// </summary>
    [Required]
    public int DisplayId { get; set; }

    /// <summary>
    /// Ticket priority
    /// </summary>
    [Required]
    public string PriorityName { get; set; }

    /// <summary>
    /// Ticket category
    /// </summary>
    [Required]
    public string CategoryName { get; set; }

    /// <summary>
    /// User who created the ticket
    /// </summary>
    [Required]
    public UserModel Requester { get; set; }

    /// <summary>
    /// User who is responsible for this ticket
    /// </summary>
    public UserModel Assignee { get; set; }

    /// <summary>
    /// Ticket subject
    /// </summary>
    [Required]
    public string Subject { get; set; }

    /// <summary>
    /// Ticket status
    /// </summary>
    [Required]
    public UnclosedTicketStatus Status { get; set; }
}
