/*
 * Drives the dashboard's REST API end to end as the signed-in admin, sending raw JSON through
 * HttpClient and reading answers as JToken. The constructor resets the admin's dashboard role in
 * the shared database, signs in and points the client at the ac/ prefix, so each test's relative
 * routes resolve under it. Tests build their own dashboards and widgets through helpers that
 * assert Created and return the new id, then check status codes and JSON fields. Requests made
 * without the user's session go through fresh clients, and effects that arrive later are polled
 * for. The service and its database are shared across the "service" collection, so names carry a
 * fresh Guid and listings ask for up to 1000 items.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tallarel.nVision.Web.Tests.Service;
using Tallarel.SecurityDashboard.CourierApi.Modules;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// The SecurityDashboard (AdminCenter) jobs of the started service: its REST API (Tallarel.SecurityDashboard.RestApi) at
    /// /api/ac for the admin signed in against the nVision stand-in, whose licence answer refuses;
    /// its Courier module called by nVision; its event-bus host.
    /// </summary>
    [Collection("service")]
    public sealed class RestApiTests : IDisposable
    {
        /// <summary>
        /// Comes from the "service" collection, so its database and running service are shared with
        /// the other test classes there; only _client belongs to this instance and is disposed with
        /// it.
        /// </summary>
        private readonly StartedService _service;
        private readonly HttpClient _client;

        public RestApiTests(StartedService service)
        {
            _service = service;
            // Checked first, so a service that failed to start fails here with one clear assertion
            // rather than with HTTP errors later.
            Assert.True(service.Started);
            // The Web API's first copy of nVision's admin keeps the column's default (NoAccess) for
            // the dashboard role Admin, the enum's zero; nVision's next user update writes it.
            service.Scalar("update interoperability.\"Users\" set \"UserRoleSd\" = 0 where \"Id\" = 1; select 1");
            _client = service.Client(service.SignIn());
            // The trailing slash matters: relative URIs resolve against it, so "dashboards/x"
            // becomes ".../ac/dashboards/x"; without the slash "ac" would be replaced.
            _client.BaseAddress = new Uri(service.ApiAddress + "ac/");
        }

        public void Dispose() => _client.Dispose();

        [Fact]
        public async Task Dashboards_AddListGetRenameDelete()
        {
            var id = await NewDashboard();

            // A limit of 1000 keeps the new dashboard on the one page read, even with the other
            // tests' dashboards in the same database.
            Assert.Contains((await Json(HttpMethod.Get, "dashboards?limit=1000"))["items"], d => (string)d["id"] == id);
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Post, $"dashboards/{id}/columns")).StatusCode);
            var name = "renamed " + Guid.NewGuid();
            Assert.Equal(HttpStatusCode.OK, (await Send(new HttpMethod("PATCH"), "dashboards/" + id, new JObject { ["name"] = name })).StatusCode);
            var dashboard = await Json(HttpMethod.Get, "dashboards/" + id);
            Assert.Equal(name, (string)dashboard["name"]);
            // The column added before the rename is expected to show here, as gridColumns 4.
            Assert.Equal(4, (int)dashboard["gridColumns"]);
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Delete, "dashboards/" + id)).StatusCode);
            Assert.DoesNotContain((await Json(HttpMethod.Get, "dashboards?limit=1000"))["items"], d => (string)d["id"] == id);
        }

        [Fact]
        public async Task Widgets_AddGetAndTheirData_FromTheAlertsViewAndFromNVision()
        {
            // Inserts rows into the views the widgets read; "on conflict do nothing" lets a repeat
            // run or another test's identical rows pass, and "select 1" gives the batch a scalar
            // result.
            _service.Scalar(@"
                insert into public.view_sd_devices (device_id, device_name, device_ip, device_type, device_importance)
                    values (1, 'router', '10.0.0.1', 'router', 'critical') on conflict do nothing;
                insert into public.view_sd_alerts_generated (id, description, device_id, importance, status, start_time, end_time) values
                    (21, 'link down', 1, 'critical', 'open', now(), now()), (22, 'slow', 1, 'low', 'open', now(), now()) on conflict do nothing;
                select 1");
            var events = await NewWidget(new JObject { ["type"] = "EventsViewerWidget", ["importance"] = new JArray("Critical") });
            Assert.Equal("EventsViewerWidget", (string)(await Json(HttpMethod.Get, "widgets/" + events))["type"]);
            // Of alert 21 (critical) and alert 22 (low), the Critical filter leaves only 21.
            Assert.Equal(new[] { 21 }, (await Json(HttpMethod.Get, $"widgets/{events}/data")).Select(a => (int)a["id"]));

            // The firewall table is nVision's answer over Courier (the stand-in's data file).
            var firewall = await NewWidget(new JObject { ["type"] = "FirewallWidget", ["mapId"] = 7 });
            // The first row of the widget's data, for map 7, is expected to name device "pc-1"
            // from the data file.
            Assert.Equal("pc-1", (string)(await Json(HttpMethod.Get, $"widgets/{firewall}/data"))[0]["deviceName"]);
            Assert.Equal(HttpStatusCode.NoContent, (await Send(HttpMethod.Delete, "widgets/" + firewall)).StatusCode);
        }

        [Fact]
        public async Task WidgetConfiguration_FromNVisionAndTheOtherModules()
        {
            Assert.Equal(new[] { "Office", "Store" }, (await Json(HttpMethod.Get, "widgets/atlas"))["nodes"].Select(n => (string)n["name"]));
            Assert.Equal("Administrators", (string)(await Json(HttpMethod.Get, "widgets/groups/root"))["nodes"][0]["name"]);
            Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Get, "widgets/categories/tree")).StatusCode);

            // The Helpdesk answers a tickets widget through the service's internal communication.
            var tickets = await NewWidget(new JObject { ["type"] = "NewestTicketsWidget" });
            // Only the status is checked; the tickets themselves depend on the Helpdesk's data.
            Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Get, $"widgets/{tickets}/data")).StatusCode);
        }

        [Fact]
        public async Task UsersAndLicence_TheRefusedLicenceKeepsLicensedWidgetsWithoutData()
        {
            Assert.Equal("admin", (string)(await Json(HttpMethod.Get, "users/me"))["userName"]);
            // The refused licence answer leaves the module list empty.
            Assert.Empty((await Json(HttpMethod.Get, "license"))["modules"]);

            var devices = await NewWidget(new JObject { ["type"] = "RecentlyDetectedDevicesWidget" });
            // The licensed widget is still created (NewWidget asserts Created), but its data
            // answers 410.
            Assert.Equal((HttpStatusCode)410, (await Send(HttpMethod.Get, $"widgets/{devices}/data")).StatusCode);
        }

        [Fact]
        public async Task LicenceChange_FromNVisionOpensTheLockedDashboards()
        {
            var id = await NewDashboard();
            // Locks the dashboard directly in the database; the id is a Guid string, placed into
            // the SQL as text.
            _service.Scalar($"update securitydashboard.\"Dashboards\" set \"Locked\" = true where \"Id\" = '{id}'; select 1");
            // Only "not OK" is required, not a particular refusal code.
            Assert.NotEqual(HttpStatusCode.OK, (await Send(HttpMethod.Get, "dashboards/" + id)).StatusCode);

            // A plain client without the admin's session plays nVision calling the module's
            // Courier route.
            using (var nVision = new HttpClient())
            {
                // The route is courier/ followed by the interface's full name and
                // ".LicenseChanged"; the body is an empty JSON array.
                var sent = await nVision.PostAsync($"{_service.NVisionAddress}courier/{typeof(ILicenseChangedModule).FullName}.LicenseChanged",
                    new StringContent("[]", Encoding.UTF8));
                // On failure the response body becomes the assertion message.
                Assert.True(sent.IsSuccessStatusCode, await sent.Content.ReadAsStringAsync());
            }

            // The same dashboard that was refused before the licence change now opens.
            Assert.Equal(HttpStatusCode.OK, (await Send(HttpMethod.Get, "dashboards/" + id)).StatusCode);
        }

        [Fact]
        public async Task SharedDashboard_OpensByLinkAndTokenUntilSharingIsTurnedOff()
        {
            var id = await NewDashboard();
            var widget = await NewWidget(new JObject { ["type"] = "EventsViewerWidget", ["importance"] = new JArray("Low") }, id);
            // Turning sharing on answers with the link and the token the anonymous requests below
            // use.
            var share = await Json(new HttpMethod("PATCH"), $"dashboards/{id}/share", new JObject { ["activate"] = true });

            // A wrong token is refused with 401 before any session exists.
            Assert.Equal(HttpStatusCode.Unauthorized, (await Shared($"dashboards/{share["link"]}/authenticate", HttpMethod.Post, "wrong", null)).StatusCode);
            var session = JObject.Parse(await (await Shared($"dashboards/{share["link"]}/authenticate", HttpMethod.Post, (string)share["token"], null)).Content.ReadAsStringAsync());
            // The session opened by the right token is bound to the shared dashboard's id.
            Assert.Equal(id, (string)session["dashboardId"]);
            Assert.Equal(HttpStatusCode.OK, (await Shared($"widgets/{widget}/data", HttpMethod.Get, null, (string)session["sessionId"])).StatusCode);

            // The event-bus host runs the handler that ends the dashboard's shared sessions.
            await Send(new HttpMethod("PATCH"), $"dashboards/{id}/share", new JObject { ["activate"] = false });
            // Ending the sessions happens asynchronously, so the check is polled until the
            // session's request turns 401 or the wait runs out and the assertion fails.
            Assert.True(await Until(async () => (await Shared($"widgets/{widget}/data", HttpMethod.Get, null, (string)session["sessionId"])).StatusCode == HttpStatusCode.Unauthorized));
        }

        [Fact]
        public async Task SharedDashboard_ItsSessionOpensNoOtherDashboard()
        {
            var id = await NewDashboard();
            var other = await NewDashboard();
            var widget = await NewWidget(new JObject { ["type"] = "EventsViewerWidget", ["importance"] = new JArray("Low") }, other);
            var share = await Json(new HttpMethod("PATCH"), $"dashboards/{id}/share", new JObject { ["activate"] = true });
            var session = (string)JObject.Parse(await (await Shared($"dashboards/{share["link"]}/authenticate", HttpMethod.Post, (string)share["token"], null)).Content.ReadAsStringAsync())["sessionId"];

            Assert.Equal(HttpStatusCode.OK, (await Shared("dashboards/" + id, HttpMethod.Get, null, session)).StatusCode);
            // The session opens only its own dashboard: the other dashboard and its widget's data
            // answer 401.
            Assert.Equal(HttpStatusCode.Unauthorized, (await Shared("dashboards/" + other, HttpMethod.Get, null, session)).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await Shared($"widgets/{widget}/data", HttpMethod.Get, null, session)).StatusCode);
        }

        [Fact]
        public async Task ErrorPaths_Unauthorized_NotFound_Validation()
        {
            // Same base address but none of the signed-in client's session, so protected routes
            // answer 401.
            using (var anonymous = new HttpClient { BaseAddress = _client.BaseAddress })
            {
                Assert.Equal(HttpStatusCode.Unauthorized, (await anonymous.GetAsync("dashboards")).StatusCode);
                // The frontend's log takes no session.
                Assert.Equal(HttpStatusCode.Created, (await anonymous.PostAsync("frontend-logger",
                    new StringContent("{\"jsonLog\":{\"message\":\"test\"}}", Encoding.UTF8, "application/json"))).StatusCode);
            }

            // A random Guid names no dashboard.
            Assert.Equal(HttpStatusCode.NotFound, (await Send(HttpMethod.Get, "dashboards/" + Guid.NewGuid())).StatusCode);
            // An empty body, with no name, is refused.
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "dashboards", new JObject())).StatusCode);
            var id = await NewDashboard();
            // Posted directly, without the column, row and importance that the helpers and other
            // tests add, so it is refused.
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "widgets", new JObject { ["type"] = "EventsViewerWidget", ["dashboardId"] = id })).StatusCode);
            // A statistics widget onto the second cell of a wide widget.
            await NewWidget(new JObject { ["type"] = "EventsViewerWidget", ["importance"] = new JArray("Low") }, id);
            Assert.Equal(HttpStatusCode.BadRequest, (await Send(HttpMethod.Post, "widgets", new JObject { ["type"] = "UnclosedTicketsStatisticsWidget", ["dashboardId"] = id, ["column"] = 1 })).StatusCode);
        }

        /// <summary>
        /// The Guid in the name keeps dashboards from different tests and runs apart; the body is
        /// the failure message when creation is not Created.
        /// </summary>
        private async Task<string> NewDashboard()
        {
            var created = await Send(HttpMethod.Post, "dashboards", new JObject { ["name"] = "dashboard " + Guid.NewGuid() });
            Assert.True(created.StatusCode == HttpStatusCode.Created, await created.Content.ReadAsStringAsync());
            return (string)JObject.Parse(await created.Content.ReadAsStringAsync())["id"];
        }

        /// <summary>A widget in the first cell of the given dashboard, or of a new one.</summary>
        private async Task<string> NewWidget(JObject widget, string dashboardId = null)
        {
            // Writes into the caller's JObject: the dashboard, or a new one when none is given,
            // and always cell 0,0.
            widget["dashboardId"] = dashboardId ?? await NewDashboard();
            widget["column"] = 0;
            widget["row"] = 0;
            var created = await Send(HttpMethod.Post, "widgets", widget);
            Assert.True(created.StatusCode == HttpStatusCode.Created, await created.Content.ReadAsStringAsync());
            return (string)JObject.Parse(await created.Content.ReadAsStringAsync())["id"];
        }

        /// <summary>
        /// Parsed as JToken because the API answers both objects (dashboards) and arrays (widget
        /// data); a failed status fails the test with the body as message.
        /// </summary>
        private async Task<JToken> Json(HttpMethod method, string uri, JObject body = null)
        {
            var response = await Send(method, uri, body);
            var text = await response.Content.ReadAsStringAsync();
            Assert.True(response.IsSuccessStatusCode, text);
            return JToken.Parse(text);
        }

        /// <summary>
        /// Requests without a body (GET, DELETE, bodyless POST) send no content at all; others send
        /// UTF-8 JSON.
        /// </summary>
        private Task<HttpResponseMessage> Send(HttpMethod method, string uri, JObject body = null) =>
            _client.SendAsync(new HttpRequestMessage(method, uri) { Content = body == null ? null : new StringContent(body.ToString(), Encoding.UTF8, "application/json") });

        /// <summary>A request without the user's session: the shared dashboard's token or session.</summary>
        private async Task<HttpResponseMessage> Shared(string uri, HttpMethod method, string token, string session)
        {
            // A new client per call, so nothing of the signed-in client's session goes along.
            using (var http = new HttpClient { BaseAddress = _client.BaseAddress })
            {
                var request = new HttpRequestMessage(method, uri);
                // The token travels in a JSON body, used by the authenticate route.
                if (token != null) request.Content = new StringContent(new JObject { ["token"] = token }.ToString(), Encoding.UTF8, "application/json");
                // The session travels in the SessionId header; either argument may be null and
                // then is left out.
                if (session != null) request.Headers.Add("SessionId", session);
                return await http.SendAsync(request);
            }
        }

        private static async Task<bool> Until(Func<Task<bool>> condition)
        {
            // Checks, then waits 500 ms, until 60 seconds have passed: about 120 checks at most,
            // returning false when none succeeded.
            for (var deadline = DateTime.UtcNow.AddSeconds(60); DateTime.UtcNow < deadline; await Task.Delay(500))
            {
                if (await condition()) return true;
            }

            return false;
        }
    }
}
