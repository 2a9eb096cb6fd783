using System;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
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
            var token = _service.SignIn();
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
    }
}
