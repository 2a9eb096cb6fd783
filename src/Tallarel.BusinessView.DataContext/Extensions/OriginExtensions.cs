/*
 * Maps an Origin to a ConnectionOriginType by folding its OriginType into fewer connection
 * categories. A null origin maps to None, and any type value not listed throws.
 */
using System;

using Tallarel.BusinessView.DomainModel;
using Tallarel.Core.Domain.Model;

namespace Tallarel.BusinessView.DataContext.Extensions {
    public static  class OriginExtensions {
        public static  ConnectionOriginType ToConnectionOriginType(this Origin origin) {
            // A null origin is treated the same as OriginType.None instead of failing.
            if (origin == null) {
                return ConnectionOriginType.None;
            }

            switch (origin.Type) {
                case OriginType.None:
                    return ConnectionOriginType.None;
                case OriginType.IpAddress:
                    return ConnectionOriginType.WorkstationIp;
                case OriginType.Fqdn:
                // Every server-side origin kind (FQDN, server IP, suspicious IP, server with
                // workstation) collapses into ServerIp; only a plain IpAddress counts as a
                // workstation.
                case OriginType.ServerIp:
                case OriginType.SuspiciousIp:
                case OriginType.ServerWithWorkstation:
                    return ConnectionOriginType.ServerIp;
                // The origins the business view sets itself: users come over REST, nVision's
                // calls over Courier, and the jobs and handlers run in the background.
                case OriginType.User:
                    return ConnectionOriginType.User;
                case OriginType.NVision:
                    return ConnectionOriginType.Courier;
                case OriginType.ProductivityAlerts:
                case OriginType.DataRetentionClean:
                case OriginType.UserMerging:
                case OriginType.Job:
                    return ConnectionOriginType.Background;
                default:
                    // Any OriginType value without a case, such as a newly added member, ends
                    // here; nameof(origin.Type) gives the parameter name "Type".
                    throw new ArgumentOutOfRangeException(nameof(origin.Type), origin.Type, null);
            }
        }
    }
}
