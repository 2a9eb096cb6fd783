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
        private readonly string _address;

        public HelpdeskSignalRTests(SignalRHostFixture host)
        {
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
    }
}
