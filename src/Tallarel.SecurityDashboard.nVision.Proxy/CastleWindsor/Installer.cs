/*
 * Registers the proxy's widget, device, group, tree and category services with the Windsor
 * container under a scoped lifestyle. It then adds the IWidgetDataService<> implementations found
 * by an assembly scan, the facade over them, and seven Courier remote modules. Windsor resolves
 * dependencies when a component is requested rather than when it is registered. So
 * AntivirusDataService can depend on IDataGuardRemoteModule even though that module is registered
 * last. Install only has to run before anything is resolved.
 */
using Tallarel.Core.App;
using Tallarel.SecurityDashboard.nVision.Proxy.CourierApi;
using Tallarel.SecurityDashboard.nVision.Proxy.Data;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.nVision.Proxy.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IWidgetService>().ImplementedBy<WidgetService>().LifestyleScoped()
            );
            container.Register(
                Component.For<IDeviceRepository>().ImplementedBy<DeviceRepository>().LifestyleScoped()
            );
            container.Register(
                Component.For<IApplicationGroupRepository>().ImplementedBy<ApplicationGroupsRepository>()
                    .LifestyleScoped()
            );
            container.Register(
                Component.For<INVisionUsersInGroupService>().ImplementedBy<NVisionUsersInGroupService>()
                    .LifestyleScoped()
            );
            container.Register(
                Component.For<INVisionGroupsService>().ImplementedBy<NVisionGroupsService>().LifestyleScoped()
            );
            container.Register(
                Component.For<IDevicesAtlasTreeService>().ImplementedBy<DevicesAtlasTreeService>().LifestyleScoped()
            );
            container.Register(
                Component.For<ICategoriesDataService>().ImplementedBy<CategoriesDataService>().LifestyleScoped()
            );
            // The open generic type selects classes by shape rather than by name: each class in
            // that interface's assembly implementing IWidgetDataService<T> for some T is
            // registered. WithServiceAllInterfaces exposes it under each interface it implements,
            // so a class implementing IWidgetDataService<BitLockerWidget> resolves under that
            // closed interface.
            var typeWidgetDataService = typeof(IWidgetDataService<>);
            container.Register(
                Classes.FromAssembly(typeWidgetDataService.Assembly)
                    .BasedOn(typeWidgetDataService)
                    .WithServiceAllInterfaces()
                    .LifestyleScoped()
            );
            // No lifestyle is given here, so the facade gets Windsor's default, a singleton shared
            // for the container's lifetime.
            container.Register(
                Component.For<IWidgetDataServiceFacade>().ImplementedBy<WidgetDataServiceFacade>()
            );

            container.RegisterCourierModule<INVisionGroupsRemoteModule>();
            container.RegisterCourierModule<INVisionUsersInGroupRemoteModule>();
            container.RegisterCourierModule<IWebsitesRankingRemoteModule>();
            container.RegisterCourierModule<IDevicesAtlasTreeRemoteModule>();
            container.RegisterCourierModule<IPerformanceCounterRemoteModule>();
            container.RegisterCourierModule<IServiceCounterRemoteModule>();
            container.RegisterCourierModule<IDataGuardRemoteModule>();
        }
    }
}
