/*
 * Parameterless request for unclosed ticket counts grouped by priority; no fields.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.Helpdesk;

public class UnclosedTicketStatisticsByPriorityModel : IRequest
{
}
