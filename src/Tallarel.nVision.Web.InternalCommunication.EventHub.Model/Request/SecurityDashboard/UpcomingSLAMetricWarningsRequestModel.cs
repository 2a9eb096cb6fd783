namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Request.SecurityDashboard;

using Tallarel.SecurityDashboard.Shared.Helpdesk;

/// <summary>
/// Represents request for upcoming tickets with exceed metric warning.
/// </summary>
public class UpcomingSLAMetricWarningsRequestModel : IRequest
{
    /// <summary>
    /// The resolve type is fixed at construction and cannot change later.
    /// </summary>
    public UpcomingSLAMetricWarningsRequestModel(TimeResolveTypeRequestParam resolveType)
    {
        this.TimeResolveType = resolveType;
    }

    public TimeResolveTypeRequestParam TimeResolveType { get; }
}
