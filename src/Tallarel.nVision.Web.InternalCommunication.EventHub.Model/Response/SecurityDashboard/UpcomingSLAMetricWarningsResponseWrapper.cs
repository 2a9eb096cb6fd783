/*
 * Response for upcoming metric warnings, sharing the exceeded-metric ticket entry with the
 * latest-tickets list.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.SecurityDashboard;


using Helpdesk;

public class UpcomingSLAMetricWarningsResponseWrapper : BaseTicketsResponseModel<TicketWithExceedMetricResponseModel>
{
}
