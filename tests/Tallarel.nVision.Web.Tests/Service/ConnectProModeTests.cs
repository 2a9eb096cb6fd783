using System.Linq;
using System.Web.Http;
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
    }
}
