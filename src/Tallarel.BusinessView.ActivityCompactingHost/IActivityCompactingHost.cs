using Tallarel.nVision.Web.DomainCore.Host;

namespace Tallarel.BusinessView.ActivityCompactingHost
{
    /// <summary>
    /// The background host that compacts raw activity into unit and daily activity.
    /// </summary>
    public interface IActivityCompactingHost : IHostDisposable
    {
    }
}
