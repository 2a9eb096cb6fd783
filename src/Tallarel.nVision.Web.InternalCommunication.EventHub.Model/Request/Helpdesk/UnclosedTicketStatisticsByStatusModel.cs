namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;

/// <summary>
/// Represents the request for the statistics class used to group the unclosed tickets, numbered by statuses.
/// </summary>
public class UnclosedTicketStatisticsByStatusModel : IRequest
{
}
