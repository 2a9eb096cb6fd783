/*
 * Configures the Castle Windsor container for the help desk module. The overridden type properties
 * choose the email generator, email repository, cache, authentication and domain event serializer
 * types that the generic base installer uses. Install then registers the module's settings, user
 * repository, chat, event bus and category visibility services on top. Most of these are scoped,
 * one instance per scope, while the chat events context is a singleton that every scope shares.
 */
using System;
using Tallarel.Core.App;
using Tallarel.HelpDesk.App.Service.Categories;
using Tallarel.HelpDesk.App.Service.Chat;
using Tallarel.HelpDesk.App.Service.EventBus;
using Tallarel.HelpDesk.App.Service.Users;
using Tallarel.HelpDesk.App.Service.Utils;
using Tallarel.HelpDesk.App.Service.Utils.Email;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Categories;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Interface.Courier;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Tallarel.HelpDesk.App {
    public class BaseAppInstaller : Installer<HDModuleConfig, OriginContext, Helpdesk.DomainModel.Origin,
        Helpdesk.DomainModel.Users.User> {
        public override Type EmailGeneratorType => typeof(CoreEmailGenerator<>);
        public override Type EmailRepositoryType => typeof(EmailRepository);
        public override Type CacheServiceType => typeof(DBCacheService);
        public override Type AuthenticationServiceType => typeof(AuthenticationService);
        public override Type DomainEventSerializerType => typeof(DomainEventSerializer);

        public override void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) {
            // The base installation has to run first, so that the registrations that follow are
            // added to a container the base installer has already configured.
            base.Install(container, store);
            container.Register(Component.For<ILocalSettingsService>().ImplementedBy<Service.Settings.LocalSettingsService>()
                .LifestyleScoped());
            container.RegisterCommands<IHDModuleConfig>();
            container.Register(Component.For<ILocalUserRepository>().ImplementedBy<LocalUserRepository>()
                .LifestyleScoped());
            // Singleton lifestyle: a single ChatEventsContext lives for the whole container,
            // unlike the scoped services around it.
            container.Register(Component.For<IChatEventsContext>().ImplementedBy<ChatEventsContext>().LifestyleSingleton());
            container.Register(Component.For<IEventBus>().ImplementedBy<EventBusImpl>().LifestyleScoped());
            container.Register(Component.For<ICategoryVisibilityService>().ImplementedBy<CategoryVisibilityService>()
                .LifestyleScoped());
            // Adds the VNC remote courier module through an extension method. IVncRemoteModule is
            // passed as the type argument.
            container.RegisterCourierModule<IVncRemoteModule>();
        }
    }
}
