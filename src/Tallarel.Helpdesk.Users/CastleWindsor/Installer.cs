/*
 * Registers the user module's services with a Castle Windsor container. Each interface is mapped
 * to one implementation with a scoped lifestyle, so every resolve inside one scope shares a single
 * instance and a new scope gets new ones. Group storage and merging are registered in one call,
 * and the user, settings and cache services in separate calls.
 */
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.Helpdesk.Users.LocalUserCache;
using Tallarel.Helpdesk.Users.Merging;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Users.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<ILocalUserGroupRepository>().ImplementedBy<LocalUserGroupRepository>().LifestyleScoped(),
                Component.For<IMergingService>().ImplementedBy<MergingService>().LifestyleScoped()
            );
            
            container.Register(Component.For<IUserService>().ImplementedBy<UserService>().LifestyleScoped());
            container.Register(Component.For<IUserCustomSettingsService>().ImplementedBy<UserCustomSettingsService>().LifestyleScoped());
            container.Register(Component.For<IUserFilterSettingsService>().ImplementedBy<UserFilterSettingsService>().LifestyleScoped());
            // Resolving ILocalUserCacheFacade yields a LocalUsersUpdater instance.
            container.Register(Component.For<ILocalUserCacheFacade>().ImplementedBy<LocalUsersUpdater>().LifestyleScoped());
        }
    }
}
