/*
 * Registers this module's services in a Windsor container. Three interfaces are bound to their
 * implementations with a scoped lifestyle, so one instance is shared within a container scope. The
 * screenshots remote module is added through the RegisterCourierModule extension.
 */
using Tallarel.BusinessView.Users.RemoteModuleAdapters;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.Core.App;

namespace Tallarel.BusinessView.Users.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Scoped components need an active Windsor scope; resolving them outside one fails.
            container.Register(
                Component
                    .For<IUserService>()
                    .ImplementedBy<UserService>()
                    .LifestyleScoped()
                );

            container.Register(
                Component
                    .For<IUserScreenshotService>()
                    .ImplementedBy<UserScreenshotService>()
                    .LifestyleScoped()
                );

            // No implementation type is named here for IUserScreenshotsRemoteModule; the extension
            // from Tallarel.Core.App handles it.
            container.RegisterCourierModule<IUserScreenshotsRemoteModule>();
            container.Register(
                Component
                    .For<IUserCustomSettingsService>()
                    .ImplementedBy<UserCustomSettingsService>()
                    .LifestyleScoped()
                );
        }
    }
}
