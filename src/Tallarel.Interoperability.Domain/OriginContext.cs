/*
 * Adapts the shared origin context to this domain's Origin and User types, and lets callers mark
 * the current origin as a job or as NVision by assigning a new Origin.
 */
using Tallarel.Interoperability.DomainModel;
using Tallarel.Interoperability.DomainModel.Users;

namespace Tallarel.Interoperability.Domain
{
    public class OriginContext : Core.Domain.OriginContext<Origin, User>, IOriginContext
    {
      
        /// <summary>
        /// Set job origin.
        /// </summary>
        public override void SetJob()
        {
            // Each call replaces whatever origin was set before.
            this.Origin = new Origin(OriginType.Job);
        }

        /// <summary>
        /// Set NVision origin.
        /// </summary>
        public override void SetNVision()
        {
            this.Origin = new Origin(OriginType.NVision);
        }

    }
}
