/*
 * Gives administrators per-request REST statistics from the injected logger, sorted by
 * AverageDuration descending so the slowest requests come first; a Before hook at the pipeline
 * start applies the Administrator check.
 */
using System.Linq;
using Tallarel.Helpdesk.Diagnostics;
using Tallarel.Helpdesk.DomainModel.Users;
using Nancy;

namespace Tallarel.Helpdesk.RestApi.Modules.Diagnostics
{
    public class RestModule : NancyModule
    {
        private readonly IRestLogger _restLogger;

        public RestModule(IRestLogger restLogger)
            : base("/diagnostics/rest")
        {
            _restLogger = restLogger;
            Before.AddItemToStartOfPipeline(ctx =>
            {
                this.RequireUserRole(UserRole.Administrator);
                return null;
            });
            Get["/request-stats"] = _ => Response.AsJson(_restLogger.Statistics().OrderByDescending(r => r.AverageDuration));
        }
    }
}
