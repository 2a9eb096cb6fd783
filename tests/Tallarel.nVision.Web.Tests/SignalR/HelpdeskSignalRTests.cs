/*
 * Checks that Helpdesk's hub reports to the fixture's shared connections logger: one connection
 * and its group subscriptions are counted while it is open, and the connection count falls back to
 * zero once the socket closes. Because the logger outlives each test, the test first waits out
 * connections left by earlier tests.
 */
using System.Threading.Tasks;
using Tallarel.Helpdesk.SignalR;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SignalR
{
    /// <summary>Helpdesk's hub (SignalRHub), reached over /signalr.</summary>
    [Collection(nameof(SignalRHostFixture))]
    public class HelpdeskSignalRTests
    {
        private readonly SignalRHostFixture _host;
        private readonly string _address;

        public HelpdeskSignalRTests(SignalRHostFixture host)
        {
            _host = host;
            _address = host.Address;
        }

        [Fact]
        public async Task The_hub_reports_connections_and_subscriptions_to_the_connections_logger()
        {
            await NoConnectionsLeft();
            using (var client = await SignalRClient.Connect(_address, "authenticationToken=c&role=Admin", nameof(SignalRHub)))
            {
                await client.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), "TicketsUpdated");
                await client.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), "TicketUpdated8");

                var statistics = _host.Logger.Statistics();
                Assert.Equal(1, statistics.Connections);
                // Each Subscribe to a distinct group adds one subscription, and an Unsubscribe
                // takes one away.
                Assert.Equal(2, statistics.Subscriptions);

                await client.Invoke(nameof(SignalRHub), nameof(SignalRHub.Unsubscribe), "TicketsUpdated");
                Assert.Equal(1, _host.Logger.Statistics().Subscriptions);

                // A normal close handshake ends the connection on the server, which the wait below
                // depends on.
                await client.Close();
            }

            await NoConnectionsLeft();
            // NoConnectionsLeft gives up silently after about five seconds (50 waits of 100 ms),
            // so a connection that never ends fails here instead.
            Assert.Equal(0, _host.Logger.Statistics().Connections);
        }

        /// <summary>Waits for the server to end the connections of the tests before.</summary>
        private async Task NoConnectionsLeft()
        {
            for (var wait = 0; wait < 50 && _host.Logger.Statistics().Connections > 0; wait++)
            {
                await Task.Delay(100);
            }
        }
    }
}
