using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json.Linq;
using Owin;
using Tallarel.Core.App;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Tallarel.nVision.Web.Tests.Courier;
using Xunit;
using Config = Tallarel.nVision.Web.Configuration.Config;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// The SecurityDashboard REST API (169) on an OWIN host at the service's `/api/ac` (RestApiPath,
    /// then `/ac`), mapped as 138's HttpHost maps each module, over the container 151's
    /// ContainerFactory builds for the module. Its Courier parent has the nVision stand-in
    /// connected (its licence answer refuses); the module's database is a test database.
    /// Until the service's own start fixture is in, the host is built here.
    /// </summary>
    public sealed class RestApiTests : IClassFixture<SecurityDashboardDatabase>, IClassFixture<NVisionPeer>, IDisposable
    {
        private const string Token = "sessionsd";
        private readonly SecurityDashboardDatabase _database;
        private readonly IWindsorContainer _container;
        private readonly IDisposable _host;
        private readonly HttpClient _client = new HttpClient();

        public RestApiTests(SecurityDashboardDatabase database, NVisionPeer peer)
        {
            _database = database;
            if (!peer.Container.Kernel.HasComponent(typeof(Config)))
                peer.Container.AddConfig<Config>();
            _container = ContainerFactory.CreateSecurityDashboardContainer(peer.Container);
            _container.Install(new Diagnostics.Installer(), new CommonInstaller());
            _container.Register(Component.For<IRdbmsConfig>().Instance(database.Settings).IsDefault());
            database.Execute($@"
                insert into public.sessions (token, user_id) values ('{Token}', 5) on conflict do nothing;
                insert into interoperability.""Users"" (""Id"", ""UserName"", ""HasAccessToSecurityDashboard"", ""UserRoleSd"", ""UserRoleHd"", ""UserRoleBv"",
                    ""Deleted"", ""Activated"", ""Enabled"", ""IsImportedFromActiveDirectory"", ""Merged"", ""ChatPermission"", ""AccessDeniedToOthersUsers"", ""HasAccessToSmartTime"")
                    values (5, 'admin', true, 0, 0, 0, false, true, true, false, false, 0, false, false) on conflict do nothing;");

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _client.BaseAddress = new Uri($"http://localhost:{port}/api/ac/");
            _host = WebApp.Start($"http://localhost:{port}/", app => app.Map("/api/ac", builder =>
            {
                using (_container.BeginScope())
                {
                    _container.Resolve<WindsorWebApiBootstrapper>().Configure(builder, false);
                }
            }));
        }

        public void Dispose()
        {
            _client.Dispose();
            _host.Dispose();
            _container.Dispose();
        }

        [Fact]
        public async Task Dashboards_AddListGetDelete()
        {
            var created = await Send(HttpMethod.Post, "dashboards", "{\"name\":\"network\"}");
            Assert.Equal(HttpStatusCode.Created, created.StatusCode);
            var id = (string)JObject.Parse(await created.Content.ReadAsStringAsync())["id"];

            var list = JObject.Parse(await (await Send(HttpMethod.Get, "dashboards")).Content.ReadAsStringAsync());
            Assert.Contains(list["items"], d => (string)d["id"] == id);
            Assert.Equal("network", (string)JObject.Parse(await (await Send(HttpMethod.Get, "dashboards/" + id)).Content.ReadAsStringAsync())["name"]);
            // The last dashboard cannot be deleted, so a second one stays.
            await Send(HttpMethod.Post, "dashboards", "{\"name\":\"other\"}");
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Delete, "dashboards/" + id)).StatusCode);
        }

        [Fact]
        public async Task Widgets_AddAndTheirDataFromTheAlertsView()
        {
            _database.Execute(@"
                insert into public.view_sd_devices (device_id, device_name, device_ip, device_type, device_importance, created)
                    values (1, 'router', '10.0.0.1', 'router', 'critical', now()) on conflict do nothing;
                insert into public.view_sd_alerts_generated (id, description, device_id, importance, status, start_time, end_time) values
                    (21, 'link down', 1, 'critical', 'open', now(), now()), (22, 'slow', 1, 'low', 'open', now(), now()) on conflict do nothing;");
            var created = await Send(HttpMethod.Post, "dashboards", "{\"name\":\"events\"}");
            var dashboardId = (string)JObject.Parse(await created.Content.ReadAsStringAsync())["id"];
            var widget = await Send(HttpMethod.Post, "widgets",
                $"{{\"type\":\"EventsViewerWidget\",\"dashboardId\":\"{dashboardId}\",\"column\":0,\"row\":0,\"importance\":[\"Critical\"]}}");
            Assert.Equal(HttpStatusCode.Created, widget.StatusCode);
            var widgetId = (string)JObject.Parse(await widget.Content.ReadAsStringAsync())["id"];
            Assert.Equal("EventsViewerWidget", (string)JObject.Parse(await (await Send(HttpMethod.Get, "widgets/" + widgetId)).Content.ReadAsStringAsync())["type"]);

            var data = await Send(HttpMethod.Get, $"widgets/{widgetId}/data");
            Assert.Equal(HttpStatusCode.OK, data.StatusCode);
            Assert.Equal(new[] { 21 }, JArray.Parse(await data.Content.ReadAsStringAsync()).Select(a => (int)a["id"]));
        }

        [Fact]
        public async Task UsersAndLicence_MeAndTheRefusedLicence()
        {
            var me = await Send(HttpMethod.Get, "users/me");
            Assert.Equal(HttpStatusCode.OK, me.StatusCode);
            Assert.Equal("admin", (string)JObject.Parse(await me.Content.ReadAsStringAsync())["userName"]);
            var licence = await Send(HttpMethod.Get, "license");
            Assert.Equal(HttpStatusCode.OK, licence.StatusCode);
            Assert.Empty(JObject.Parse(await licence.Content.ReadAsStringAsync())["modules"]);
        }

        [Fact]
        public async Task ErrorPaths_Unauthorized_NotFound_Validation()
        {
            Assert.Equal(HttpStatusCode.Unauthorized, (await _client.GetAsync("dashboards")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await Send(HttpMethod.Get, "dashboards/" + Guid.NewGuid())).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "dashboards", "{}")).StatusCode);
        }

        private Task<HttpResponseMessage> Send(HttpMethod method, string uri, string json = null)
        {
            var request = new HttpRequestMessage(method, uri);
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + Token);
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            return _client.SendAsync(request);
        }
    }
}
