using System;
using Tallarel.Core.Domain.Model;
using Tallarel.Interoperability.DomainModel;
using JetBrains.Annotations;

namespace Tallarel.Interoperability.DataContext.Extensions
{
    [PublicAPI]
    public static class OriginExtensions
    {
        /// <summary>
        /// Maps an origin to a connection origin type; a null origin yields Undefined rather than
        /// throwing.
        /// </summary>
        public static ConnectionOriginType ToConnectionOriginType(this Origin origin)
        {
            if (origin == null)
                return ConnectionOriginType.Undefined;

            switch (origin.Type)
            {
                case OriginType.Local:
                    return ConnectionOriginType.Datacenter;
                // Remote and Web origins both count as Web; an origin type not listed throws
                // ArgumentOutOfRangeException.
                case OriginType.Remote:
                case OriginType.Web:
                    return ConnectionOriginType.Web;
                // The origins the service sets itself: nVision's calls come over Courier, jobs
                // and user merging are background work.
                case OriginType.NVision:
                    return ConnectionOriginType.Courier;
                case OriginType.UserMerging:
                case OriginType.Job:
                    return ConnectionOriginType.Background;
                default:
                    throw new ArgumentOutOfRangeException(nameof(origin.Type), origin.Type, null);
            }
        }
    }
}
