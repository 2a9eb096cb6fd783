using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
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
        public async Task End_users_join_the_EndUser_copy_of_a_ticket_group_and_staff_the_group_itself()
        {
            using (var endUser = await SignalRClient.Connect(_address, "authenticationToken=a&role=EndUser", nameof(SignalRHub)))
            using (var agent = await SignalRClient.Connect(_address, "authenticationToken=b&role=Agent", nameof(SignalRHub)))
            {
                await endUser.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), "TicketUpdated7");
                await agent.Invoke(nameof(SignalRHub), nameof(SignalRHub.Subscribe), "TicketUpdated7");

                var clients = GlobalHost.ConnectionManager.GetHubContext<SignalRHub>().Clients;
                clients.Group("EndUserTicketUpdated7").handleEvent("for end users");
                clients.Group("TicketUpdated7").handleEvent("for staff");

                Assert.Equal("for end users", (string)(await endUser.Receive())["M"][0]["A"][0]);
                Assert.Equal("for staff", (string)(await agent.Receive())["M"][0]["A"][0]);
            }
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
                Assert.Equal(2, statistics.Subscriptions);

                await client.Invoke(nameof(SignalRHub), nameof(SignalRHub.Unsubscribe), "TicketsUpdated");
                Assert.Equal(1, _host.Logger.Statistics().Subscriptions);

                await client.Close();
            }

            await NoConnectionsLeft();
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
