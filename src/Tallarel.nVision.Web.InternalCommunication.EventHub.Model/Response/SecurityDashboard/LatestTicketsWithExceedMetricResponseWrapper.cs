/*
 * Response listing tickets past a metric limit, each entry carrying overrun date and exceed time.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.SecurityDashboard;


using Helpdesk;

public class LatestTicketsWithExceedMetricResponseWrapper : BaseTicketsResponseModel<TicketWithExceedMetricResponseModel>
{
}
