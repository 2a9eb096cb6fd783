/*
 * Drives the BusinessView hub over a raw WebSocket: clients join or leave event groups through
 * Subscribe and Unsubscribe, events are raised on the server through SignalRContext.TrigerEvent,
 * and the frames each client reads show which groups got them. Both tests share the host of the
 * SignalRHostFixture collection, and the query string decides who is signed in and whether
 * SmartTime is open to them.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Tallarel.BusinessView.SignalR;
using Tallarel.BusinessView.SignalR.SignalREvents.ProductivitySuggestions;
using Tallarel.BusinessView.SignalR.SignalREvents.Settings;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SignalR
{
    /// <summary>BusinessView's hub (SignalRHubSt) and SignalRContext, reached over /signalr.</summary>
    [Collection(nameof(SignalRHostFixture))]
    public class BusinessViewSignalRTests
    {
        /// <summary>
        /// Passes the fixture's query-string sign-in: a non-empty authenticationToken, with
        /// smartTime=true granting SmartTime access.
        /// </summary>
        private const string SmartTimeUser = "authenticationToken=token&smartTime=true";
        private readonly string _address;

        public BusinessViewSignalRTests(SignalRHostFixture host)
        {
            _address = host.Address;
        }

        [Fact]
        public async Task Events_reach_only_the_connections_still_subscribed_to_their_group()
        {
            using (var subscribed = await SignalRClient.Connect(_address, SmartTimeUser, nameof(SignalRHubSt)))
            using (var unsubscribed = await SignalRClient.Connect(_address, SmartTimeUser, nameof(SignalRHubSt)))
            {
                await subscribed.Invoke(nameof(SignalRHubSt), nameof(SignalRHubSt.Subscribe), "ProductivitySuggestionUpdated");
                await unsubscribed.Invoke(nameof(SignalRHubSt), nameof(SignalRHubSt.Subscribe), "ProductivitySuggestionUpdated");
                // Invoke waits for each reply, so the join and the leave are both in place before
                // any event is raised.
                await unsubscribed.Invoke(nameof(SignalRHubSt), nameof(SignalRHubSt.Unsubscribe), "ProductivitySuggestionUpdated");

                new SignalRContext().TrigerEvent(new OnSettingsChangedEvent(2, "other group"));
                new SignalRContext().TrigerEvent(new OnProductivitySuggestionUpdatedEvent(Guid.NewGuid()));

                // The settings event was raised first, so getting the productivity event as the
                // first frame shows the other group's event never arrived; the event is the first
                // argument of the first message, sent as a JSON string.
                var received = JObject.Parse((string)(await subscribed.Receive())["M"][0]["A"][0]);
                Assert.Equal("ProductivitySuggestionUpdated", (string)received["EventType"]);
                // The next thing the unsubscribed client hears is the answer to its own call.
                var answer = await unsubscribed.Invoke(nameof(SignalRHubSt), nameof(SignalRHubSt.Unsubscribe), "SettingsValueChanged");
                // A null E, the reply's error field, means the call went through.
                Assert.Null(answer["E"]);
            }
        }

        [Fact]
        public async Task Users_without_access_to_SmartTime_may_not_call_its_hub()
        {
            using (var client = await SignalRClient.Connect(_address, "authenticationToken=token&smartTime=false", nameof(SignalRHubSt)))
            {
                var answer = await client.Invoke(nameof(SignalRHubSt), nameof(SignalRHubSt.Subscribe), "SettingsValueChanged");

                Assert.Contains("not authorized", (string)answer["E"]);
            }
        }
    }
}
