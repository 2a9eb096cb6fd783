namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

/// <summary>
/// Represents the newest unclosed tickets response model.
/// </summary>
public class NewestUnclosedTicketsModel : TicketResponseModel
{
}
