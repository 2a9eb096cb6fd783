/*
 * Returns per-method call statistics from the courier interceptor logger as JSON, sorted by
 * AverageDuration descending so the slowest methods come first.
 */
using System.Linq;
using Tallarel.Helpdesk.Diagnostics;
using Tallarel.Helpdesk.DomainModel.Users;
using Nancy;

namespace Tallarel.Helpdesk.RestApi.Modules.Diagnostics
{
    public class CourierModule : NancyModule
    {
        private readonly ICourierInterceptorLogger _courierInterceptorLogger;

        public CourierModule(ICourierInterceptorLogger courierInterceptorLogger)
            : base("/diagnostics/courier")
        {
            _courierInterceptorLogger = courierInterceptorLogger;
            // Because the hook is first in the Before pipeline, the Administrator check runs ahead
            // of every route here; returning null lets Nancy continue.
            Before.AddItemToStartOfPipeline(ctx =>
            {
                this.RequireUserRole(UserRole.Administrator);
                return null;
            });
            Get["/method-calls-stats"] = _ => Response.AsJson(_courierInterceptorLogger.Statistics().OrderByDescending(r => r.AverageDuration));
        }
    }
}
