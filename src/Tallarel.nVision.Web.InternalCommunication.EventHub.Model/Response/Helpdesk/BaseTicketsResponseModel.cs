namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

/// <summary>
/// The constraint lets every ticket list share the base ticket fields. An empty Data list means no
/// matching tickets were found, while null breaks the Required rule.
/// </summary>
public class BaseTicketsResponseModel<T> : IResponse
    where T: TicketResponseModel
{
    /// <summary>
    /// List of tickets. If empty no critical tickets were found.
    /// </summary>
    [Required]
    public List<T> Data { get; set; }
}
