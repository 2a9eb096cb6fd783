/*
 * Response listing the newest unclosed tickets through the shared ticket list wrapper.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.Helpdesk;

public class NewestUnclosedTickets : BaseTicketsResponseModel<NewestUnclosedTicketsModel>
{
}
