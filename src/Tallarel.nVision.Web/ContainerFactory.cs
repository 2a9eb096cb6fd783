/*
 * Builds the Castle Windsor containers that host the BusinessView, Helpdesk, SecurityDashboard and
 * service-runner modules, plus two smaller containers that hold only the shared Config or the
 * courier host. Every factory starts from CreateCommonDependencies, which returns a fresh
 * container with collection resolution and a registration of the container itself. The four module
 * factories then take one of two paths. If they are given a courier container, they make it their
 * Parent. Otherwise they install Config, Diagnostics and CommonInstaller themselves. They then
 * register an IModuleInfo instance, the module's config types and its installers, and finish with
 * a courier host installer chosen by the same null check.
 */
using Tallarel.BusinessView.ActivitiesImporter.CastleWindsor;
using Tallarel.BusinessView.ActivityCompactingHost.CastleWindsor;
using Tallarel.BusinessView.ActivityExceptions.CastleWindsor;
using Tallarel.BusinessView.ActivityRetention.CastleWindsor;
using Tallarel.BusinessView.Applications.CastleWindsor;
using Tallarel.BusinessView.App;
using Tallarel.BusinessView.Categories.CastleWindsor;
using Tallarel.BusinessView.DataContext.CastleWindsor;
using Tallarel.BusinessView.Diagnostics.CastleWindsor;
using Tallarel.BusinessView.Handlers.CastleWindsor;
using Tallarel.BusinessView.Icons.Cleaner.CastleWindsor;
using Tallarel.BusinessView.Icons.CastleWindsor;
using Tallarel.BusinessView.Infra;
using Tallarel.BusinessView.IconsImporter.CastleWindsor;
using Tallarel.BusinessView.Patterns.CastleWindsor;
using Tallarel.BusinessView.PrivateActivities.CastleWindsor;
using Tallarel.BusinessView.Productivity.CastleWindsor;
using Tallarel.BusinessView.ProductivityAlerts.CastleWindsor;
using Tallarel.BusinessView.ProductivitySuggestions.CastleWindsor;
using Tallarel.BusinessView.RestApiHost;
using Tallarel.BusinessView.RestModelConverters.CastleWindsor;
using Tallarel.BusinessView.Scheduler.CastleWindsor;
using Tallarel.BusinessView.Settings.CastleWindsor;
using Tallarel.BusinessView.SignalR;
using Tallarel.BusinessView.UnifiedApplications.CastleWindsor;
using Tallarel.BusinessView.Users.CastleWindsor;
using Tallarel.BusinessView.Utils.CastleWindsor;
using Tallarel.BusinessView.Websites.CastleWindsor;
using Tallarel.Core.App;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.Automations.CastleWindsor;
using Tallarel.Helpdesk.CategoryFolders.CastleWindsor;
using Tallarel.Helpdesk.Categories.CastleWindsor;
using Tallarel.Helpdesk.Chat.CastleWindsor;
using Tallarel.Helpdesk.CleanUp.CastleWindsor;
using Tallarel.Helpdesk.CustomFieldForm.CastleWindsor;
using Tallarel.Helpdesk.CustomFiltering.CastleWindsor;
using Tallarel.Helpdesk.DataContext.CastleWindsor;
using Tallarel.Helpdesk.DevicesAndDepartments.CastleWindsor;
using Tallarel.Helpdesk.FileStreaming.CastleWindsor;
using Tallarel.Helpdesk.Files.CastleWindsor;
using Tallarel.Helpdesk.GeneralNotifications.CastleWindsor;
using Tallarel.Helpdesk.Handlers.CastleWindsor;
using Tallarel.Helpdesk.JsonSerialization.CastleWindsor;
using Tallarel.Helpdesk.KnowledgeBase.CastleWindsor;
using Tallarel.Helpdesk.Notifications.CastleWindsor;
using Tallarel.Helpdesk.Priorities.CastleWindsor;
using Tallarel.Helpdesk.Reports.CastleWindsor;
using Tallarel.Helpdesk.ReportsGeneratorHost.CastleWindsor;
using Tallarel.Helpdesk.RestApiHost;
using Tallarel.Helpdesk.RestModelConverters.CastleWindsor;
using Tallarel.Helpdesk.Scheduler.CastleWindsor;
using Tallarel.Helpdesk.Search.CastleWindsor;
using Tallarel.Helpdesk.ServiceLevelAgreements.CastleWindsor;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.StatisticsContext.CastleWindsor;
using Tallarel.Helpdesk.TicketAssignments.CastleWindsor;
using Tallarel.Helpdesk.TicketVisibilityConditions.CastleWindsor;
using Tallarel.Helpdesk.Tickets.CastleWindsor;
using Tallarel.Helpdesk.Users.CastleWindsor;
using Tallarel.HelpDesk.App;
using Tallarel.HelpDesk.Handle;
using Tallarel.HelpDesk.Infra;
using Tallarel.HelpDesk.Statistics.CastleWindsor;
using Tallarel.Interoperability.DataContext.CastleWindsor;
using Tallarel.nVision.Web.Configuration;
using Config = Tallarel.nVision.Web.Configuration.Config;
using Tallarel.nVision.Web.Configuration.BusinessView;
using Tallarel.nVision.Web.Configuration.Helpdesk;
using Tallarel.nVision.Web.Configuration.Interoperability;
using Tallarel.nVision.Web.Configuration.SecurityDashboard;
using Tallarel.nVision.Web.CourierApiHost;
using Tallarel.nVision.Web.DateAndTime.CastleWindsor;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.nVision.Web.DomainCore.Modules;
using Tallarel.nVision.Web.HttpHost;
using Tallarel.nVision.Web.InternalCommunication.Handlers.CastleWindsor;
using Tallarel.nVision.Web.Prerequisites;
using Tallarel.nVision.Web.RestApi.UserContext;
using Tallarel.nVision.Web.Service.RestApiHost;
using Tallarel.SecurityDashboard.App;
using Tallarel.SecurityDashboard.Cryptography.CastleWindsor;
using Tallarel.SecurityDashboard.Dashboard.CastleWindsor;
using Tallarel.SecurityDashboard.DataContext.CastleWindsor;
using Tallarel.SecurityDashboard.Infra;
using Tallarel.SecurityDashboard.nVision.Proxy.CastleWindsor;
using Tallarel.SecurityDashboard.RestApiHost.CastleWindsor;
using Tallarel.SecurityDashboard.RestModelConverters.CastleWindsor;
using Tallarel.SecurityDashboard.Users.CastleWindsor;
using Tallarel.SecurityDashboard.Utils.CastleWindsor;
using Tallarel.SecurityDashboard.Widgets.CastleWindsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;

namespace Tallarel.nVision.Web
{
    /// <summary>
    /// Stateless factory: each call builds and returns a new, independent container, and nothing is
    /// cached between calls, so calling a factory twice yields two separate object graphs with
    /// their own singletons.
    /// </summary>
    public static class ContainerFactory
    {
        /// <summary>
        /// Passing null makes the BusinessView container self-contained; passing a container makes
        /// it a child that falls back to that container for any service it does not register
        /// itself.
        /// </summary>
        public static IWindsorContainer CreateBusinessViewContainer(IWindsorContainer courierApiContainer = null)
        {
            // The App installer on the next line runs before the parent is attached below, so at
            // that point only the common registrations are in this container.
            var rootContainer = CreateCommonDependencies();

            // Business view stuff
            rootContainer.Install(new Tallarel.BusinessView.App.Installer());

            // In Windsor, a child with a Parent resolves a service from the parent when it has no
            // registration of its own. That is why Config, Diagnostics and CommonInstaller are
            // installed only in the no-parent branch; installing them in both cases would give the
            // child its own copies, which would take precedence over the parent's.
            if (courierApiContainer != null)
            {
                // A container built by CreateCourierContainer already holds Config plus the
                // Diagnostics and CommonInstaller registrations, so as a parent it supplies
                // exactly what the else branch would otherwise install.
                rootContainer.Parent = courierApiContainer;
            }
            else
            {
                // Only reached when no parent is given, so the shared Config then comes from this
                // container rather than from the courier container.
                rootContainer.AddConfig<Config>();
                rootContainer.Install(new Diagnostics.Installer());
                rootContainer.Install(new CommonInstaller());
            }

            // Registered with Instance, so every resolve of IModuleInfo in this container returns
            // this one ModuleInfo object; the Helpdesk, SecurityDashboard and service containers
            // each register their own with different strings.
            rootContainer.Register(
                Component.For<IModuleInfo>().Instance(new ModuleInfo("SmartTime", "BV", "BusinsessView")));

            // Config
            rootContainer.AddConfig<BvConfig>();
            // The module-specific config types are added after the shared Config, whether that
            // shared Config came from the parent or from this container.
            rootContainer.AddConfig<BvRdbmsConfig>();

            // Prerequisites
            rootContainer.Register(
                Component.For<IPrerequisitesService>().ImplementedBy<PrerequisitesService>().LifestyleSingleton());

            // From here on, each module installer adds its own registrations into this same
            // container, so a component installed later can depend on services installed earlier
            // or later; Windsor resolves lazily, at the first resolve call.
            rootContainer.Install(
                new Tallarel.BusinessView.RestApiHost.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Users.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Settings.CastleWindsor.Installer());
            // Picks every type of the named namespace (the modules are built into this one
            // assembly) and registers it under its default interfaces with a scoped lifestyle, so
            // one instance is shared within a scope.
            rootContainer.Register(
                Classes.FromThisAssembly().InNamespace("Tallarel.BusinessView.Application", true)
                    .WithService.DefaultInterfaces().LifestyleScoped());
            // No lifestyle is given, so Windsor's default singleton lifestyle applies: one
            // SignalRContext for the lifetime of this container, shared by every scope, unlike the
            // scoped registrations around it.
            rootContainer.Register(
                Component.For<Tallarel.BusinessView.SignalR.ISignalRContext>().ImplementedBy<Tallarel.BusinessView.SignalR.SignalRContext>());
            rootContainer.Install(
                new Tallarel.BusinessView.DataContext.CastleWindsor.Installer());
            // Scoped, so each scope gets its own culture context and user language provider;
            // resolving them outside an active scope fails under Windsor's scoped lifestyle.
            rootContainer.Register(
                Component.For<ICultureContext>()
                    .ImplementedBy<CultureContext>()
                    .LifestyleScoped());
            rootContainer.Register(
                Component.For<UserLanguageContextProvider>()
                    .ImplementedBy<UserLanguageContextProvider>()
                    .LifestyleScoped());
            // Binds the core IUnitOfWork to the BusinessView implementation, one instance per
            // scope, so all components resolved in the same scope share one unit of work.
            rootContainer.Register(
                Component.For<IUnitOfWork>().ImplementedBy<BusinessView.UnitOfWorkImpl>().LifestyleScoped());
            rootContainer.Install(
                new Tallarel.BusinessView.Infra.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.ActivityCompactingHost.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.ActivitiesImporter.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.ActivityRetention.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Productivity.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Icons.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Icons.Cleaner.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.IconsImporter.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Websites.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Applications.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.ActivityExceptions.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.UnifiedApplications.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Patterns.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Categories.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.ProductivityAlerts.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.ProductivitySuggestions.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Handlers.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Scheduler.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.RestModelConverters.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.PrivateActivities.CastleWindsor.Installer());

            // Repeats the parent check from the start of the method. With a parent, the courier
            // host comes from FromParentContainerInstaller, which is handed the parent container;
            // without one, this container installs its own courier host.
            if (courierApiContainer != null)
            {
                // The same container object is both the Parent set above and the argument here, so
                // the parent is wired in through two routes.
                rootContainer.Install(
                    new CourierApiHost.FromParentContainerInstaller(courierApiContainer));
            }
            else
            {
                rootContainer.Install(
                    new CourierApiHost.Installer());
            }

            rootContainer.Install(
                new Tallarel.BusinessView.Diagnostics.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.BusinessView.Utils.CastleWindsor.Installer());

            // BusinessViewInstaller runs after every module installer, so it is the last set of
            // registrations added before the container is returned.
            rootContainer.Install(
                new BusinessViewInstaller());

            // The container is returned undisposed; the caller owns it and disposing it releases
            // its singletons, while a parent, if one was attached, is not disposed by this code.
            return rootContainer;
        }

        /// <summary>
        /// Holds only the common registrations and Config, with no module installers, for code that
        /// needs configuration without a full module graph.
        /// </summary>
        public static IWindsorContainer CreateConfigurationContainer()
        {
            var rootContainer = CreateCommonDependencies();
            rootContainer.AddConfig<Config>();
            return rootContainer;
        }

        /// <summary>
        /// Standalone courier container. Its Config, courier host, Diagnostics and CommonInstaller
        /// registrations are the same pieces the module factories skip when they are handed a
        /// parent container.
        /// </summary>
        public static IWindsorContainer CreateCourierContainer()
        {
            var rootContainer = CreateCommonDependencies();
            rootContainer.AddConfig<Config>();
            // The courier host is installed before Diagnostics and CommonInstaller here, whereas
            // the module factories install their courier installer last.
            rootContainer.Install(new CourierApiHost.Installer());
            rootContainer.Install(new Diagnostics.Installer());
            rootContainer.Install(new CommonInstaller());
            return rootContainer;
        }

        /// <summary>
        /// courierApiContainer has no default and must be passed, though null is accepted and takes
        /// the self-contained path. connectProMode selects between base and full installers further
        /// down, and it is also passed to the RestApiHost and Chat installers.
        /// </summary>
        public static IWindsorContainer CreateHelpDeskContainer(IWindsorContainer courierApiContainer, bool connectProMode)
        {
            var rootContainer = CreateCommonDependencies();

            if (courierApiContainer != null)
            {
                rootContainer.Parent = courierApiContainer;
            }
            else
            {
                rootContainer.AddConfig<Config>();
                rootContainer.Install(new Diagnostics.Installer());
                rootContainer.Install(new CommonInstaller());
            }

            // Same pattern as BusinessView: one shared ModuleInfo instance, then the Helpdesk
            // config types right after it.
            rootContainer.Register(
                Component.For<IModuleInfo>().Instance(new ModuleInfo("Helpdesk", "HD", "Helpdesk")));

            rootContainer.AddConfig<HdConfig>();
            rootContainer.AddConfig<HdRdbmsConfig>();


            rootContainer.Install(
                new Tallarel.Helpdesk.CleanUp.CastleWindsor.Installer());
            // connectProMode is passed into the installer's constructor, so what the REST host
            // registers can differ between the two modes without any branching here.
            rootContainer.Install(
                new Tallarel.Helpdesk.RestApiHost.Installer(connectProMode));
            rootContainer.Install(
                new Tallarel.Helpdesk.RestModelConverters.CastleWindsor.FullRestModelConvertersInstaller());
            rootContainer.Install(
                new Tallarel.Helpdesk.Tickets.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.Categories.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.Priorities.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.JsonSerialization.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.KnowledgeBase.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.Files.CastleWindsor.Installer());
            // Installs the automation domain installer rather than a general Automations
            // installer, in both modes.
            rootContainer.Install(
                new Tallarel.Helpdesk.Automations.CastleWindsor.AutomationDomainInstaller());
            rootContainer.Install(
                new Tallarel.Helpdesk.Users.CastleWindsor.Installer());
            // Chat also receives connectProMode, like the REST host installer above.
            rootContainer.Install(
                new Tallarel.Helpdesk.Chat.CastleWindsor.Installer(connectProMode));
            rootContainer.Install(
                new Tallarel.Helpdesk.FileStreaming.CastleWindsor.Installer());
            // Same assembly scan as the BusinessView one, applied to the Helpdesk application
            // namespace and its subnamespaces, with each type exposed under its default interfaces
            // and one instance per scope.
            rootContainer.Register(
                Classes.FromThisAssembly().InNamespace("Tallarel.Helpdesk.Application", true)
                    .WithService.DefaultInterfaces().LifestyleScoped());
            // Default singleton lifestyle, as with the BusinessView SignalR context. The interface
            // and class here live in the Helpdesk SignalR namespace, so they are separate services
            // from the BusinessView pair.
            rootContainer.Register(
                Component.For<Tallarel.Helpdesk.SignalR.ISignalRContext>()
                    .ImplementedBy<Tallarel.Helpdesk.SignalR.SignalRContext>());
            rootContainer.Install(
                new HttpHost.Installer());

            // In ConnectPro mode only the base data context installer runs; otherwise the full
            // installer does. The same base-versus-full split is applied again below to service
            // level agreements and custom filtering.
            if (connectProMode)
            {
                rootContainer.Install(
                    new Tallarel.Helpdesk.DataContext.CastleWindsor.BaseInstaller());
            }
            else
            {
                rootContainer.Install(
                    new Tallarel.Helpdesk.DataContext.CastleWindsor.Installer());
            }

            rootContainer.Register(
                Component.For<ICultureContext>()
                    .ImplementedBy<CultureContext>()
                    .LifestyleScoped());
            rootContainer.Register(
                Component.For<UserLanguageContextProvider>()
                    .ImplementedBy<UserLanguageContextProvider>()
                    .LifestyleScoped());
            // One component is registered for two service types, so within a scope resolving
            // either the core IUnitOfWork or the Helpdesk IUnitOfWork returns the same Helpdesk
            // UnitOfWorkImpl instance.
            rootContainer.Register(
                Component.For<IUnitOfWork, Tallarel.Helpdesk.UnitOfWork.IUnitOfWork>()
                    .ImplementedBy<Helpdesk.UnitOfWorkImpl>()
                    .LifestyleScoped());
            rootContainer.Install(
                new Tallarel.Helpdesk.HtmlSanitizers.CastleWindsor.Installer());

            rootContainer.Install(
                new Tallarel.Helpdesk.Search.CastleWindsor.Installer());

            rootContainer.Install(
                new Tallarel.Helpdesk.CategoryFolders.CastleWindsor.Installer());
            rootContainer.Install(
                new DateAndTime.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.DevicesAndDepartments.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.HelpDesk.Handle.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.GeneralNotifications.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.TicketAssignments.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.Reports.CastleWindsor.Installer());
            rootContainer.Install(
                new AbsenceDomainInstaller());
            rootContainer.Install(
                new HelpDesk.Statistics.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.StatisticsContext.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.TicketVisibilityConditions.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.Notifications.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.CustomFieldForm.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.Helpdesk.ReportsGeneratorHost.CastleWindsor.Installer());

            // Both branches install FullAppInstaller. ConnectPro mode adds ConnectProInstaller and
            // the base SLA and filtering installers. The other mode adds the full SLA and
            // filtering installers, the Helpdesk handlers, the HelpDesk Infra installer,
            // HelpdeskInstaller and the scheduler.
            if (connectProMode)
            {
                rootContainer.Install(
                    new Tallarel.Helpdesk.ServiceLevelAgreements.CastleWindsor.BaseInstaller());
                rootContainer.Install(
                    new Tallarel.Helpdesk.CustomFiltering.CastleWindsor.BaseInstaller());
                rootContainer.Install(
                    new Tallarel.HelpDesk.Infra.ConnectProInstaller());
                rootContainer.Install(
                    new FullAppInstaller());
            }
            else
            {
                // None of the five installers in this branch is installed in ConnectPro mode, so
                // the scheduler and Helpdesk handlers are registered only when connectProMode is
                // false.
                rootContainer.Install(
                    new Tallarel.Helpdesk.ServiceLevelAgreements.CastleWindsor.Installer());
                rootContainer.Install(
                    new Tallarel.Helpdesk.Handlers.CastleWindsor.Installer());
                rootContainer.Install(
                    new Tallarel.Helpdesk.CustomFiltering.CastleWindsor.Installer());

                rootContainer.Install(
                    new Tallarel.HelpDesk.Infra.Installer());
                rootContainer.Install(
                    new FullAppInstaller());
                rootContainer.Install(
                    new HelpdeskInstaller());

                rootContainer.Install(
                    new Tallarel.Helpdesk.Scheduler.CastleWindsor.Installer());
            }

            // Last step, chosen by the same null check as the Parent assignment at the top of the
            // method.
            if (courierApiContainer != null)
            {
                rootContainer.Install(
                    new CourierApiHost.FromParentContainerInstaller(courierApiContainer));
            }
            else
            {
                rootContainer.Install(
                    new CourierApiHost.Installer());
            }

            return rootContainer;
        }

        /// <summary>
        /// The parameter is named courierContainer here but plays the same role as
        /// courierApiContainer in the other factories; null selects the self-contained path.
        /// </summary>
        public static IWindsorContainer CreateSecurityDashboardContainer(IWindsorContainer courierContainer)
        {
            var rootContainer = CreateCommonDependencies();

            // As in BusinessView, the App installer runs before any parent is attached.
            rootContainer.Install(new Tallarel.SecurityDashboard.App.Installer());

            if (courierContainer != null)
            {
                rootContainer.Parent = courierContainer;
            }
            else
            {
                rootContainer.AddConfig<Config>();
                rootContainer.Install(new Diagnostics.Installer());
                rootContainer.Install(new CommonInstaller());
            }

            rootContainer.Register(
                Component.For<IModuleInfo>().Instance(new ModuleInfo("AdminCenter", "SD", "SecurityDashboard")));
            // The SecurityDashboard config types follow its IModuleInfo registration.
            rootContainer.AddConfig<SdConfig>();
            rootContainer.AddConfig<SdRdbmsConfig>();
            rootContainer.Install(
                new Tallarel.SecurityDashboard.Widgets.CastleWindsor.Installer());
            rootContainer.Register(
                Classes.FromThisAssembly().InNamespace("Tallarel.SecurityDashboard.Application", true)
                    .WithService.DefaultInterfaces().LifestyleScoped());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.RestApiHost.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.Dashboard.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.Cryptography.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.Utils.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.nVision.Proxy.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.Users.CastleWindsor.Installer());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.DataContext.CastleWindsor.Installer());
            // Registers only the core IUnitOfWork, bound to the SecurityDashboard implementation,
            // unlike the Helpdesk container's dual registration.
            rootContainer.Register(
                Component.For<IUnitOfWork>()
                    .ImplementedBy<SecurityDashboard.UnitOfWorkImpl>()
                    .LifestyleScoped());
            rootContainer.Register(
                Component.For<ICultureContext>()
                    .ImplementedBy<CultureContext>()
                    .LifestyleScoped());
            rootContainer.Register(
                Component.For<UserLanguageContextProvider>()
                    .ImplementedBy<UserLanguageContextProvider>()
                    .LifestyleScoped());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.Infra.Installer());
            rootContainer.Install(
                new Tallarel.SecurityDashboard.RestModelConverters.CastleWindsor.Installer());

            // Same parent-or-own courier host choice as the other module factories.
            if (courierContainer != null)
            {
                rootContainer.Install(
                    new CourierApiHost.FromParentContainerInstaller(courierContainer));
            }
            else
            {
                rootContainer.Install(
                    new CourierApiHost.Installer());
            }

            return rootContainer;
        }

        // Service runner container
        public static IWindsorContainer CreateServiceContainer(IWindsorContainer courierContainer = null)
        {
            // Builds the service-runner container. The optional parent works as in
            // CreateBusinessViewContainer, and the container registers its own ModuleInfo plus the
            // IoConfig and IoRdbmsConfig config types.
            var rootContainer = CreateCommonDependencies();

            if (courierContainer != null)
            {
                rootContainer.Parent = courierContainer;
            }
            else
            {
                rootContainer.AddConfig<Config>();
                rootContainer.Install(new Diagnostics.Installer());
                rootContainer.Install(new CommonInstaller());
            }

            // Each module factory registers its own ModuleInfo. A child container therefore
            // resolves its own IModuleInfo before consulting its parent, even if the parent holds
            // one too.
            rootContainer.Register(Component.For<IModuleInfo>().Instance(new ModuleInfo("Service", "SR", "Service")));

            // new config stuff
            rootContainer.AddConfig<IoConfig>();
            rootContainer.AddConfig<IoRdbmsConfig>();

            // Unlike the other module factories, this one installs no application-namespace scan
            // and registers no unit of work.
            rootContainer.Install(new Service.RestApiHost.Installer());

            rootContainer.Register(
                Component.For<ICultureContext>()
                    .ImplementedBy<CultureContext>()
                    .LifestyleScoped());
            rootContainer.Register(
                Component.For<UserLanguageContextProvider>()
                    .ImplementedBy<UserLanguageContextProvider>()
                    .LifestyleScoped());

            // Installs the Interoperability data context, followed by the shared DateAndTime
            // installer that the Helpdesk container also uses.
            rootContainer.Install(
                new Tallarel.Interoperability.DataContext.CastleWindsor.Installer());
            rootContainer.Install(
                new DateAndTime.CastleWindsor.Installer());

            // Same parent-or-own courier host choice, made last.
            if (courierContainer != null)
            {
                rootContainer.Install(
                    new CourierApiHost.FromParentContainerInstaller(courierContainer));
            }
            else
            {
                rootContainer.Install(
                    new CourierApiHost.Installer());
            }

            // The caller owns the returned container, as with the other factories.
            return rootContainer;
        }

        /// <summary>
        /// Starting point of every factory. It returns a new container that has a collection
        /// sub-resolver and a registration of itself, and no other registrations.
        /// </summary>
        private static IWindsorContainer CreateCommonDependencies()
        {
            var rootContainer = new WindsorContainer();
            // With CollectionResolver, a constructor asking for an array, IEnumerable, IList or
            // ICollection of a service gets every registered implementation. The false argument
            // stops the resolver from supplying an empty collection when none are registered.
            rootContainer.Kernel.Resolver.AddSubResolver(new CollectionResolver(rootContainer.Kernel, false));
            // Registered with Instance, so a component that takes IWindsorContainer receives this
            // exact container. In a child, its own registration wins over the parent's, so a
            // component gets the module container rather than the courier one.
            rootContainer.Register(Component.For<IWindsorContainer>().Instance(rootContainer));
            // Returned with nothing else registered. Parent, Config and module installers are all
            // added by the calling factory.
            return rootContainer;
        }
    }
}
