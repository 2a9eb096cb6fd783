using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Controllers;
using Tallarel.Helpdesk.Scheduler;
using Tallarel.HelpDesk.Handle.ConnectPro;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Service
{
    public class ConnectProModeTests
    {
        /// <summary>
        /// The Helpdesk container as the service builds it with Service_ConnectProMode: only the
        /// controllers marked for the mode, no database scheduler, and the complaint rooms made on
        /// start.
        /// </summary>
        [Fact]
        public void HelpdeskContainer_InConnectProMode_ServesOnlyTheModesControllers_AndMakesTheComplaintRoomsOnStart()
        {
            using (var courier = ContainerFactory.CreateCourierContainer())
            using (var helpdesk = ContainerFactory.CreateHelpDeskContainer(courier, true))
            {
                var controllers = helpdesk.Kernel.GetAssignableHandlers(typeof(ApiController)).Select(h => h.ComponentModel.Implementation).ToList();
                Assert.Contains(typeof(AuthenticationController), controllers);
                Assert.All(controllers, c => Assert.True(c.IsDefined(typeof(ConnectProModeAttribute), false), c.Name));
                Assert.False(helpdesk.Kernel.HasComponent(typeof(IDBSchedulerService)));
                Assert.Contains(typeof(ComplaintRoomStartupInitializer), helpdesk.Kernel.GetHandlers(typeof(IStartupInitializer)).Select(h => h.ComponentModel.Implementation));
            }
        }

        /// <summary>
        /// The service started in ConnectPro mode with chat on: the complainant's message in her
        /// complaint room, once she opened an issue there, tells nVision that she has an issue.
        /// </summary>
        [Fact]
        public void Started_InConnectProMode_TheComplainantsMessageInHerRoomWithAnOpenIssue_TellsNVisionSheHasOne()
        {
            using (var service = StartedService.InConnectProMode())
            {
                Assert.True(service.Started);
                var eve = service.UserId("eve");
                var room = service.Scalar($"select \"Id\"::text from helpdesk.\"Rooms\" where \"Complainant_Id\" = {eve}");
                using (var complainant = service.Client(service.SignIn("eve")))
                {
                    foreach (var route in new[] { "create-issue", "send-message" })
                    {
                        var message = new StringContent(new JObject { ["content"] = "The printer prints nothing." }.ToString(), Encoding.UTF8, "application/json");
                        Assert.Equal(HttpStatusCode.Created, complainant.PostAsync($"chat/rooms/{room}/{route}", message).Result.StatusCode);
                    }
                }

                Assert.NotNull(service.CourierCall("IConnectProModule.SetUserIsIssue", a => (int)a[0] == eve && (bool)a[1]));
            }
        }
    }
}
