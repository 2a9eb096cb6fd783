using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Text;
using Castle.MicroKernel.Registration;
using Tallarel.Core.App.Service.EventBus;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.nVision.Web.Configuration.SecurityDashboard;
using Tallarel.nVision.Web.SecurityDashboard;
using Tallarel.nVision.Web.Tests.Courier;
using Tallarel.SecurityDashboard.App.Service.EventBus;
using Tallarel.SecurityDashboard.CourierApi;
using Tallarel.SecurityDashboard.CourierApi.Modules;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.DataContext;
using Tallarel.SecurityDashboard.Domain;
using Xunit;
using SdEventBus = Tallarel.SecurityDashboard.Domain.IEventBus;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// nVision tells the service over Courier that its licence changed; the dashboard module
    /// applies the licence nVision then answers (the stand-in's: no modules, not freemium) to the
    /// stored dashboards, with its installers and the service's settings class.
    /// </summary>
    public class LicenceChangeTests : IClassFixture<SecurityDashboardDatabase>, IClassFixture<NVisionPeer>
    {
        private readonly SecurityDashboardDatabase _database;
        private readonly NVisionPeer _peer;

        public LicenceChangeTests(SecurityDashboardDatabase database, NVisionPeer peer)
        {
            _database = database;
            _peer = peer;
            var container = peer.Container;
            container.Install(new Tallarel.SecurityDashboard.Dashboard.CastleWindsor.Installer(),
                new Tallarel.SecurityDashboard.Cryptography.CastleWindsor.Installer(), new Tallarel.SecurityDashboard.Utils.CastleWindsor.Installer());
            container.Register(
                Component.For<IDashboardConfig>().ImplementedBy<SdConfig>(),
                Component.For<IOriginContext, IOriginCoreContext>().ImplementedBy<OriginContext>().LifestyleScoped(),
                Component.For<RdbmsDataContext, IDashboardContext, IWidgetContext>().UsingFactoryMethod(database.Open).LifestyleScoped(),
                Component.For<IDomainEventSerializer>().ImplementedBy<DomainEventSerializer>(),
                Component.For<SdEventBus>().UsingFactoryMethod(k => new EventBusImpl(k.Resolve<RdbmsDataContext>(), k.Resolve<IDomainEventSerializer>())).LifestyleScoped(),
                Component.For<IUnitOfWork>().ImplementedBy<UnitOfWorkImpl>().LifestyleScoped(),
                Component.For<IEventBusSignal>().Instance(new EventsSignal()));
            CourierContext.Init(container);
        }

        [Fact]
        public void LockedDashboardsAndWidgetsOpenUnderTheLicenceNVisionAnswers()
        {
            using (var module = new SecurityDashboardModule(_database))
            {
                var oldest = module.NewDashboard("oldest");
                var widget = DashboardTests.AddWidget(module, oldest, column: 0);
                var locked = module.NewDashboard("locked");
                widget.Locked = true;
                locked.Locked = true;
                module.Context.SaveChanges();

                using (var http = new HttpClient())
                {
                    var sent = http.PostAsync(_peer.PeerUrl + "/courier/" + typeof(ILicenseChangedModule).FullName + ".LicenseChanged",
                        new StringContent("[]", Encoding.UTF8)).Result;
                    Assert.True(sent.IsSuccessStatusCode, sent.Content.ReadAsStringAsync().Result);
                }

                Assert.False(module.Context.Dashboards.AsNoTracking().Single(d => d.Id == locked.Id).Locked);
                Assert.False(module.Context.Widgets.AsNoTracking().Single(w => w.Id == widget.Id).Locked);
            }
        }

        /// <summary>The module's event-bus host is not started here; saved events wait in the table.</summary>
        private class EventsSignal : IEventBusSignal
        {
            public void StartEventProcessing()
            {
            }
        }
    }
}
