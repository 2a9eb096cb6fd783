using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.Owin.Hosting;
using Owin;
using Tallarel.BusinessView.SignalR;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.Extensions;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.HttpHost;
using Tallarel.nVision.Web.SignalR;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SignalR
{
    /// <summary>
    /// The service's SignalR setup, once per test run (GlobalHost is process-wide): the hubs' connections
    /// logger, the hub pipeline's AuthorizeModule with Tallarel.nVision.Web.HttpHost's AuthorizeHubMethodInvocation, and
    /// MapSignalR on the OWIN host. Connections sign in with the query string (authenticationToken,
    /// role, smartTime) in place of the session lookup that SignalRAuthorizationAttribute makes.
    /// </summary>
    public sealed class SignalRHostFixture : IDisposable
    {
        private readonly IDisposable _host;

        public SignalRHostFixture()
        {
            SignalRHub.SignalRConnectionsLogger = Logger;
            SignalRHubSt.SignalRConnectionsLogger = Logger;
            GlobalHost.HubPipeline.AddModule(new AuthorizeModule(new QueryStringAuthorization(), new AuthorizeHubMethodInvocation()));
            GlobalHost.DependencyResolver.Register(typeof(IAssemblyLocator), () => new SignalRAssemblyLocator());

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Address = "localhost:" + port;
            _host = WebApp.Start("http://" + Address + "/", app => app.MapSignalR(new HubConfiguration { EnableJSONP = true, EnableDetailedErrors = true }));
        }

        public string Address { get; }

        /// <summary>The connections logger both hubs report to, as Tallarel.nVision.Web.Diagnostics's installer registers it.</summary>
        internal ISignalRConnectionsLogger Logger { get; } = new MetricsSignalRConnectionsLogger();

        public void Dispose() => _host.Dispose();

        private class QueryStringAuthorization : AuthorizeAttribute
        {
            public override bool AuthorizeHubConnection(HubDescriptor hubDescriptor, IRequest request)
            {
                if (string.IsNullOrEmpty(request.QueryString["authenticationToken"]))
                {
                    return false;
                }

                request.SetAccessToSmartTime(request.QueryString["smartTime"] == "true");
                request.SetUserRole((UserRoleHd)Enum.Parse(typeof(UserRoleHd), request.QueryString["role"] ?? nameof(UserRoleHd.EndUser)));
                return true;
            }
        }
    }

    [CollectionDefinition(nameof(SignalRHostFixture))]
    public class SignalRHostCollection : ICollectionFixture<SignalRHostFixture>
    {
    }
}
