using Tallarel.Core.App.Service.EventBus;
using Tallarel.SecurityDashboard.Domain.Model.EventBus;
using Tallarel.SecurityDashboard.Users.DomainEvents;
using Xunit;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// The dashboard's event bus reads the events the nVisionDotNet Web API writes to its table,
    /// which name the part assembly of the event's class.
    /// </summary>
    public class EventBusTests
    {
        [Fact]
        public void AnAdminCenterPasswordResetFromTheWebApiIsReadAsTheModulesEvent()
        {
            var stored = new HandlerEvent
            {
                DomainEventType = "Tallarel.SecurityDashboard.Users.DomainEvents.PasswordResetRequested, Tallarel.SecurityDashboard.Users, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null",
                DomainEventPayload = "{\"UserId\":1,\"Token\":\"abc\",\"IpAddress\":\"10.0.0.9\",\"OperatingSystem\":\"Linux\"}",
            };

            var reset = Assert.IsType<PasswordResetRequested>(new DomainEventSerializer().Deserialize(stored));

            Assert.Equal(1, reset.UserId);
            Assert.Equal("abc", reset.Token);
        }
    }
}
