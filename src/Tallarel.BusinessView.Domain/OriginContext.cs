/*
 * Sets the inherited Origin to this domain's Origin type. SetJob and SetNVision each replace it
 * with a new instance for the matching OriginType.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.Core.Domain;
using Tallarel.BusinessView.DomainModel.Users;

namespace Tallarel.BusinessView.Domain
{
    public class OriginContext: OriginContext<Origin, UserOrigin>, IOriginContext
    {

        public override  void SetJob()
        {
            Origin = new Origin(OriginType.Job);
        }

        public override  void SetNVision()
        {
            Origin = new Origin(OriginType.NVision);
        }
    }
}
