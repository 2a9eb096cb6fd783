/*
 * Sets up the Castle Windsor container for the security dashboard module. The generic base
 * installer is given this module's config and origin types. The overridden type properties name
 * the email generator, email repository and authentication service to use. Install then adds two
 * more registrations after the base ones.
 */
using Tallarel.Core.App;
using Tallarel.SecurityDashboard.App.Service.EventBus;
using Tallarel.SecurityDashboard.App.Service.Users;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.Domain.Interface.Users;
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Tallarel.SecurityDashboard.DomainModel.Users;
using System;
using Tallarel.SecurityDashboard.DomainModel;

namespace Tallarel.SecurityDashboard.App
{
    public class Installer : Installer<SDModuleConfig, OriginContext, Origin, UserOrigin>
    {
        /// <summary>
        /// Given as an open generic definition, leaving the type argument to the template data
        /// type.
        /// </summary>
        public override Type EmailGeneratorType => typeof(Service.Utils.Email.EmailGenerator<>);
        public override Type EmailRepositoryType => typeof(Service.Utils.Email.EmailRepository);

        public override Type AuthenticationServiceType => typeof(AuthenticationService);

        public Installer()
        {
            AddDependency<Tallarel.SecurityDashboard.Email.Installer>();
        }

        public override void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Base registrations run first, so the two components below are added on top of them.
            base.Install(container, store);
            container.Register(
               Component.For<ILocalUserRepository>().ImplementedBy<LocalUserRepository>().LifestyleScoped()
               );
            // Transient lifestyle gives each resolve its own event bus, while the user repository
            // above is shared within a scope.
            container.Register(
               Component.For<IEventBus>().ImplementedBy<EventBusImpl>().LifestyleTransient()
               );
        }
    }
}
