namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

/// <summary>
/// Represents the oldest unclosed tickets response model.
/// </summary>
public class OldestUnclosedTicketsModel : TicketResponseModel
{
}
