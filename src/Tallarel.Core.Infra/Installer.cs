/*
 * Base Windsor installer for one event/group type pair. It registers user services and command
 * handlers, the bootstrapper type chosen by a subclass, and one HandlersTaskHost. That host is
 * also exposed as IEventBusSignal, so signals reach the running instance. It also registers the
 * statistics service and the event cleaner. InstalEmailHost registers the email sender host the
 * same way and is separate from Install.
 */
using Tallarel.Core.App;
using Tallarel.Core.App.Service.EventBus.Maintenance;
using Tallarel.Core.App.Service.EventBus.Stats;
using Tallarel.Core.CQHandle;
using Tallarel.Core.DataContext.Service.Users;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus.Stats;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EmailHost;
using Tallarel.Core.Infra.EventBus;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using System;

namespace Tallarel.Core.Infra
{
    public abstract class Installer<THandlerEvent, THandlerGroup> : IWindsorInstaller
        where THandlerEvent : HandlerEvent<THandlerGroup>, new()
        where THandlerGroup : Enum
    {
        /// <summary>
        /// Must implement IBootstrapper for the same type pair, or resolving it fails.
        /// </summary>
        public abstract Type BootstrapperType { get; }

        public virtual void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IUserSession>().ImplementedBy<UserSession>().LifestyleTransient());
            container.Register(Component.For<IUserThumbnail>().ImplementedBy<UserThumbnail>().LifestyleTransient());
            container.RegisterCommands<BaseHandler>();
            // Transient, so each resolver, including the singleton host, gets its own
            // bootstrapper.
            container.Register(Component.For<IBootstrapper<THandlerEvent, THandlerGroup>>().ImplementedBy(BootstrapperType).LifestyleTransient());
            container.Register(Component.For<HandlersTaskHost<THandlerEvent, THandlerGroup>>().LifestyleSingleton());
            // The factory resolves the singleton, so code holding IEventBusSignal signals the same
            // host that runs the loops.
            container.Register(Component.For<IEventBusSignal>().UsingFactoryMethod((kernel) => kernel.Resolve<HandlersTaskHost<THandlerEvent, THandlerGroup>>(), false));
            container.Register(Component.For<IEventBusStatisticService<THandlerGroup>>().ImplementedBy<EventBusStatisticService<THandlerEvent, THandlerGroup>>().LifestyleTransient());
            container.Register(Component.For<EventCleaner<THandlerEvent, THandlerGroup>>().LifestyleTransient());
        }

        public void InstalEmailHost(IWindsorContainer container)
        {
            container.Register(Component.For<EmailSenderTaskHost>().LifestyleSingleton());
            // Same pattern: the signal interface resolves to the single email host instance.
            container.Register(Component.For<IEmailSenderSignal>().UsingFactoryMethod((kernel) => kernel.Resolve<EmailSenderTaskHost>(), false));
        }
    }
}
