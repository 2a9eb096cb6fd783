/*
 * Registers the ConnectPro host's components in a Castle Windsor container: command registrations,
 * the shared installer base, the email host, chat event bus parts, a startup initializer, a data
 * initializer and a courier module. It names ConnectProHandlersHostBootstrapper as its
 * bootstrapper type, where Installer names HandlersHostBootstrapper. It also adds a startup
 * initializer and a courier module, which Installer does not register.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Infra;
using Tallarel.Core.Infra.Data.EntityFramework;
using Tallarel.Core.Infra.EmailHost;
using Tallarel.Core.Infra.EventBus;
using Tallarel.Core.Infra.EventBus.Commands;
using Tallarel.Core.Infra.EventBus.Decorators;
using Tallarel.Core.Infra.EventBus.Decorators.Validation;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.Core.Infra.Schedule.Decorators;
using Tallarel.Core.Infra.Schedule.Decorators.Validation;
using Tallarel.Core.Infra.Schedule.Registration;
using Tallarel.Core.Infra.Services.RemoteControl.Session.Registration;
using Tallarel.Helpdesk.DataContext.DataInitializer;
using Tallarel.HelpDesk.CQHandle;
using Tallarel.HelpDesk.Domain.DomainEvents.Settings;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.HelpDesk.Handle.ConnectPro;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.HelpDesk.Infra.Chat;
using Tallarel.HelpDesk.Infra.EventBus;
using Tallarel.Core.Infra.Helper;
using Castle.Windsor;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.MicroKernel.Registration;

namespace Tallarel.HelpDesk.Infra
{
    using System;

    /// <summary>
    /// Installer class.
    /// </summary>
    public class ConnectProInstaller : Installer<HandlerEvent, HandlerGroup>
    {
        /// <summary>Specifikuje akút <see cref="Bootstrapper" /> knižnice.</summary>
        public override Type BootstrapperType => typeof(ConnectProHandlersHostBootstrapper);

        /// <summary>The install.</summary>
        /// <param name="container">The container.</param>
        /// <param name="store">IConfigurationStore instance</param>
        public override void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // This runs before base.Install, so these command registrations are already in the
            // container when the base installation runs.
            container.RegisterCommands<BaseHandler>();
            base.Install(container, store);
            this.InstalEmailHost(container);

            // The bootstrapper is transient, so each resolve creates a new one. The task host is a
            // singleton, so every resolve of it shares one instance for the container's lifetime.
            container.Register(
               Component.For<IChatEventsBootstrapper>()
                   .ImplementedBy<ChatEventsBootstrapper>()
                   .LifestyleTransient(),
               Component.For<ChatEventsBusTaskHost>()
                   .LifestyleSingleton());

            // ComplaintRoomStartupInitializer is registered only in this installer, not in
            // Installer.
            container.RegisterStartupInitializer<ComplaintRoomStartupInitializer>();
                      
            // ConnectProDataInitializer takes the place of the HelpdeskDbInitializer that
            // Installer registers.
            container.RegisterDataInitializer<ConnectProDataInitializer>();

            // Registers IConnectProModule as a courier module; Installer registers none.
            container.RegisterCourierModule<IConnectProModule>();
        }
    }

}
