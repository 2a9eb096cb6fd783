/*
 * Registers this module's components in a Castle Windsor container on top of the generic base
 * installer. The type overrides hand the base class the email generator, email repository, cache
 * and authentication implementations. The constructor declares the Email installer as a
 * dependency. Install runs the base registrations first and then adds user, group, event bus and
 * raw activity services. Repositories and services for users, groups and the event bus use scoped
 * lifestyles, while the raw activity types use transient ones.
 */
using Tallarel.BusinessView.App.Service.Users;
using Tallarel.BusinessView.App.Service.Utils;
using Tallarel.BusinessView.App.Service.Utils.Email;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.Core.App;
using System;
using Tallarel.BusinessView.Domain;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.Utils.Email;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.BusinessView.Email;
using Castle.MicroKernel.Registration;

namespace Tallarel.BusinessView.App
{
    public class Installer : Installer<BVModuleConfig, OriginContext, Origin, UserOrigin>
    {
        /// <summary>
        /// EmailGenerator&lt;&gt; is an open generic, so no template data type is fixed here.
        /// </summary>
        public override Type EmailGeneratorType => typeof(EmailGenerator<>);

        public override Type EmailRepositoryType => typeof(EmailRepository);

        public override Type CacheServiceType => typeof(DBCacheService);

        public override Type AuthenticationServiceType => typeof(AuthenticationService);

        public Installer()
        {
            // This runs in the constructor, so the dependency is declared before Install is ever
            // called.
            AddDependency<Email.Installer>();
        }

        public override void Install(IWindsorContainer container, IConfigurationStore store)
        {
            base.Install(container, store);

            // LifestyleScoped gives one instance per Windsor scope, so every resolve within a
            // scope shares the same repository and context state.
            container.Register(
                Component.For<Domain.Interface.Users.ILocalUserRepository >()
                    .ImplementedBy<Service.Users.LocalUserRepository>()
                    .LifestyleScoped()
            );

            container.Register(
                Component.For<Domain.IEventBus>()
                    .ImplementedBy<Service.EventBus.EventBusImpl>()
                    .LifestyleScoped()
            );

            container.Scope<Domain.Interface.Users.Group.ILocalUserGroupRepository, Service.Users.Group.LocalUserGroupRepository>();
            container.Scope<Domain.Interface.Users.Group.IGroupsService,           Service.Users.Group.GroupsService>();
            // The raw activity service and repositories below are registered with the transient
            // helper, in contrast to the scoped user and group registrations above.
            container.Transient<Domain.Interface.RawActivity.IRawActivityService, Service.RawActivity.RawActivityService>();
            container.Transient<Domain.Interface.RawActivity.IRawApplicationActivityRepository, Service.RawActivity.RawApplicationActivityRepository>();
            container.Transient<Domain.Interface.RawActivity.IRawWebsiteActivityRepository, Service.RawActivity.RawWebsiteActivityRepository>();
            container.Transient<Domain.Interface.RawActivity.IRawWebsiteActivitySuspendedRepository, Service.RawActivity.RawWebsiteActivitySuspendedRepository>();
        }
    }
}
