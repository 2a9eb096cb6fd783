/*
 * Gives administrators SignalR connection statistics from the injected logger as JSON, unsorted; a
 * Before hook placed first in the pipeline applies the Administrator check, and returning null
 * lets the request reach the route.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.SignalR;
using Nancy;

namespace Tallarel.Helpdesk.RestApi.Modules.Diagnostics
{
    public class SignalRModule : NancyModule
    {
        private readonly ISignalRConnectionsLogger _signalRConnectionsLogger;

        public SignalRModule(ISignalRConnectionsLogger signalRConnectionsLogger) : base("/diagnostics/signalr")
        {
            _signalRConnectionsLogger = signalRConnectionsLogger;

            Before.AddItemToStartOfPipeline(ctx =>
            {
                this.RequireUserRole(UserRole.Administrator);
                return null;
            });

            Get["/connections-stats"] = _ => Response.AsJson(_signalRConnectionsLogger.Statistics());
        }
    }
}
