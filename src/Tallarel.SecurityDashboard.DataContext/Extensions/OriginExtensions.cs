/*
 * Translates an Origin into the ConnectionOriginType that labels where a dashboard connection came
 * from. Network scopes map to All, Local or Remote, and caller kinds map to User, Courier or
 * Background.
 */
using System;
using Tallarel.Core.Domain.Model;
using Tallarel.SecurityDashboard.DomainModel;

namespace Tallarel.SecurityDashboard.DataContext.Extensions
{
    public static class OriginExtensions
    {
        public static ConnectionOriginType ToConnectionOriginType(this Origin origin)
        {
            // A missing origin is treated as unrestricted, the same as OriginType.All.
            if (origin == null)
                return ConnectionOriginType.All;

            switch (origin.Type)
            {
                case OriginType.All:
                // Undefined falls back to All rather than failing.
                case OriginType.Undefined:
                    return ConnectionOriginType.All;
                case OriginType.Internal:
                    return ConnectionOriginType.Local;
                case OriginType.Wan:
                    return ConnectionOriginType.Remote;
                // The origins the dashboards set themselves: users and shared-link viewers come
                // over REST, nVision's calls over Courier, and the handler jobs run in the
                // background.
                case OriginType.User:
                case OriginType.SharedDashboardLink:
                    return ConnectionOriginType.User;
                case OriginType.NVision:
                    return ConnectionOriginType.Courier;
                case OriginType.Job:
                    return ConnectionOriginType.Background;
                default:
                    // Any other value, for example an integer cast to OriginType outside the cases
                    // above, throws ArgumentOutOfRangeException carrying that value.
                    throw new ArgumentOutOfRangeException(nameof(origin.Type), origin.Type, null);
            }
        }
    }
}
