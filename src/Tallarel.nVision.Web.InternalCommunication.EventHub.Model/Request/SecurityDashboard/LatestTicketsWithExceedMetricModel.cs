/*
 * Request for tickets that exceeded a metric, bound at construction to one time-resolve type; the
 * property has no setter, so it cannot change afterwards.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;


using Tallarel.SecurityDashboard.Shared.Helpdesk;

public class LatestTicketsWithExceedMetricModel : IRequest
{
    public LatestTicketsWithExceedMetricModel(TimeResolveTypeRequestParam resolveType)
    {
        this.TimeResolveType = resolveType;
    }

    public TimeResolveTypeRequestParam TimeResolveType { get; }
}
