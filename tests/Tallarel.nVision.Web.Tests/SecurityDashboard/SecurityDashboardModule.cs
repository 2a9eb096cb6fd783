/*
 * Wires the dashboard classes by hand over one RdbmsDataContext opened on the given database. The
 * event bus, the repositories and the services all share Context, so changes made through any of
 * them are written together by one Context.SaveChanges. Both the repository and the dashboard
 * service get a licence that reports freemium with no modules. Tests create the module, store
 * dashboards with NewDashboard, work through the services and then dispose it, which disposes the
 * context.
 */
using System;
using System.Collections.Generic;
using Tallarel.Core.App.Service.EventBus;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.nVision.Web.Configuration.SecurityDashboard;
using Tallarel.SecurityDashboard.App.Service.EventBus;
using Tallarel.SecurityDashboard.Cryptography;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.SecurityDashboard.Dashboard.Helpers;
using Tallarel.SecurityDashboard.DataContext;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using SdUtils = Tallarel.SecurityDashboard.Utils;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// The dashboard classes over one context, as the module's container wires them for a user's
    /// request. nVision answers its licence as freemium without a service agreement.
    /// </summary>
    public sealed class SecurityDashboardModule : IDisposable
    {
        /// <summary>
        /// The order of construction follows the dependencies. Context and Origin come first,
        /// Tokens precedes Dashboards and Sharing, and SharedAuthentication needs Dashboards,
        /// Sharing and Tokens.
        /// </summary>
        public SecurityDashboardModule(SecurityDashboardDatabase database)
        {
            Context = database.Open();
            Origin = new OriginContext { Origin = new Origin(OriginType.User) };
            EventBus = new EventBusImpl(Context, new DomainEventSerializer());
            Tokens = new TokenService(new SdUtils.ServiceProvider());
            // DashboardRepository and DashboardHelper each get their own SdConfig instance.
            // Service below gets its own FreemiumLicence, which answers the same way.
            Dashboards = new DashboardRepository(new DashboardHelper(new SdConfig()), new SdConfig(), new FreemiumLicence(), Tokens, Context);
            Widgets = new WidgetRepository(Context);
            Sharing = new ShareDashboardRepository(Context, EventBus, Tokens, Origin);
            Service = new DashboardService(Dashboards, Widgets, EventBus, Origin, new FreemiumLicence());
            SharedAuthentication = new SharedDashboardAuthenticationService(Dashboards, Sharing, Tokens);
        }

        public RdbmsDataContext Context { get; }
        public OriginContext Origin { get; }
        public EventBusImpl EventBus { get; }
        public TokenService Tokens { get; }
        public DashboardRepository Dashboards { get; }
        public WidgetRepository Widgets { get; }
        public ShareDashboardRepository Sharing { get; }
        public DashboardService Service { get; }
        public SharedDashboardAuthenticationService SharedAuthentication { get; }

        /// <summary>A stored dashboard of the given grid, as the add request leaves it.</summary>
        public Tallarel.SecurityDashboard.DomainModel.Dashboard.Dashboard NewDashboard(string name, int columns = 3, int rows = 4)
        {
            // Widgets and Sessions start as empty lists rather than null. The grid defaults to 3
            // columns by 4 rows.
            var dashboard = new Tallarel.SecurityDashboard.DomainModel.Dashboard.Dashboard(name)
            {
                GridColumns = columns, GridRows = rows, Widgets = new List<Widget>(), Sessions = new List<SharedDashboardSession>()
            };
            // Saved at once, so the dashboard row exists in the database before widgets or data
            // services that query it refer to it.
            Dashboards.Add(dashboard);
            Context.SaveChanges();
            return dashboard;
        }

        /// <summary>
        /// Only the context is disposed; every other member was built over it.
        /// </summary>
        public void Dispose() => Context.Dispose();

        /// <summary>
        /// Answers every licence query with a freemium licence that has no service agreement and
        /// Modules set to NVisionModules.None.
        /// </summary>
        private class FreemiumLicence : ILicenseRemoteModule
        {
            public LicenseModel GetLicenseInfo() => new LicenseModel { IsFreemium = true, IsServiceAgreement = false, Modules = NVisionModules.None };
        }
    }
}
