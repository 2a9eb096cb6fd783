/*
 * Registers the user service and the local user group repository with the Castle Windsor
 * container, so constructors that ask for their interfaces receive these implementations.
 */
using Tallarel.SecurityDashboard.Users.Groups;
using Tallarel.SecurityDashboard.Users.RemoteModuleAdapters;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.Users.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            //Remote module adapters
            container.Register(Component.For<IUserService>().ImplementedBy<UserService>().LifestyleScoped());

            //Groups
            container.Register(Component.For<ILocalUserGroupRepository>().ImplementedBy<LocalUserGroupRepository>().LifestyleScoped());
        }
    }
}
