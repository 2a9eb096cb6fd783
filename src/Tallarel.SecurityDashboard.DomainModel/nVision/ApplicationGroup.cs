/*
 * Application group entity whose only data is its string id.
 */
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.SecurityDashboard.DomainModel.nVision
{
    public class ApplicationGroup : IEntity<string>
    {
        public string Id { get; set; }
    }
}
