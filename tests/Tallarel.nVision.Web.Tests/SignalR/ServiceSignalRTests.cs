using System;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Npgsql;
using Tallarel.BusinessView.SignalR;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SignalR
{
    /// <summary>
    /// Clients of the started service's /signalr endpoint, signed in with a session of the nVision
    /// stand-in and admitted by 138's SignalRAuthorizationAttribute.
    /// </summary>
    [Collection("service")]
    public class ServiceSignalRTests
    {
        private readonly StartedService _service;
        private readonly string _address;

        public ServiceSignalRTests(StartedService service)
        {
            _service = service;
            _address = new Uri(service.ApiAddress).Authority;
        }

        [Fact]
        public async Task A_BusinessView_settings_change_reaches_the_clients_subscribed_to_it()
        {
            Assert.True(_service.Started);
            var token = SignInToBusinessView();
            using (var client = await SignalRClient.Connect(_address, "authenticationToken=" + token, nameof(SignalRHubSt)))
            using (var http = _service.Client(token))
            {
                await client.Invoke(nameof(SignalRHubSt), nameof(SignalRHubSt.Subscribe), "SettingsValueChanged");

                var days = new Random().Next(2, 1000).ToString();
                var update = new JObject { ["id"] = "5", ["value"] = days }.ToString();
                var response = await http.PutAsync("st/settings/5", new StringContent(update, Encoding.UTF8, "application/json"));
                Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);

                var call = (await client.Receive())["M"][0];
                Assert.Equal("handleEvent", (string)call["M"]);
                var signalREvent = JObject.Parse((string)call["A"][0]);
                Assert.Equal("DataRetentionTime", (string)signalREvent["Name"]);
                Assert.Equal(days, (string)signalREvent["NewValue"]);
            }
        }

        [Fact]
        public async Task A_connection_without_a_session_is_refused()
        {
            Assert.True(_service.Started);
            await Assert.ThrowsAnyAsync<WebSocketException>(() => SignalRClient.Connect(_address, "authenticationToken=no-such-session", nameof(SignalRHubSt)));
        }

        /// <summary>
        /// Signs "admin" in at BusinessView, which admits users with access to SmartTime; with the
        /// Helpdesk off nothing copies nVision's users into the service, so the row is written here.
        /// </summary>
        private string SignInToBusinessView()
        {
            using (var connection = new NpgsqlConnection(_service.ConnectionString))
            {
                connection.Open();
                new NpgsqlCommand(@"
                    insert into interoperability.""Users"" (""Id"", ""UserName"", ""HasAccessToSecurityDashboard"", ""UserRoleSd"", ""UserRoleHd"", ""UserRoleBv"",
                        ""Deleted"", ""Activated"", ""Enabled"", ""IsImportedFromActiveDirectory"", ""Merged"", ""ChatPermission"", ""AccessDeniedToOthersUsers"", ""HasAccessToSmartTime"")
                    values (1, 'admin', false, 0, 2, 1, false, true, true, false, false, 0, false, true)
                    on conflict (""Id"") do update set ""HasAccessToSmartTime"" = true, ""UserRoleBv"" = 1", connection).ExecuteNonQuery();
            }

            using (var http = _service.Client())
            {
                var body = new JObject { ["login"] = "admin", ["password"] = "secret", ["domain"] = "local" }.ToString();
                var response = http.PostAsync("st/authentications", new StringContent(body, Encoding.UTF8, "application/json")).Result;
                Assert.Equal(HttpStatusCode.Created, response.StatusCode);
                return (string)JObject.Parse(response.Content.ReadAsStringAsync().Result)["token"];
            }
        }
    }
}
