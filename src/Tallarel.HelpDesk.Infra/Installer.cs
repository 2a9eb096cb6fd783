/*
 * Registers the standard HelpDesk host's components in a Castle Windsor container and names
 * HandlersHostBootstrapper as its bootstrapper. Installation registers commands, runs the base
 * installer, installs the email host, adds the chat event bus parts and registers
 * HelpdeskDbInitializer as the data initializer. It registers the same chat components as
 * ConnectProInstaller, but no startup initializer and no courier module.
 */
using Tallarel.Core.App;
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
using Tallarel.Helpdesk.DataContext.DataInitializer;
using Tallarel.HelpDesk.Domain.DomainEvents.Settings;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.HelpDesk.Infra.Chat;
using Tallarel.HelpDesk.Infra.EventBus;
using Tallarel.Core.Infra.Helper;
using Tallarel.Core.Domain.Interface.Courier.Modules;

namespace Tallarel.HelpDesk.Infra
{
    using System;
    using System.Web;

    using global::Castle.MicroKernel.Registration;

    using global::Castle.Windsor;

    using NLog;

   using Tallarel.HelpDesk.CQHandle;

    using global::Castle.MicroKernel.SubSystems.Configuration;

    /// <summary>
    /// Installer class.
    /// </summary>
    public class Installer : Installer<HandlerEvent, HandlerGroup>
    {
        /// <summary>Specifikuje akút <see cref="Bootstrapper" /> knižnice.</summary>
        public override Type BootstrapperType => typeof(HandlersHostBootstrapper);

        /// <summary>The install.</summary>
        /// <param name="container">The container.</param>
        /// <param name="store">IConfigurationStore instance</param>
        public override void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // This comes before base.Install, so the commands are in the container before the base
            // installation runs.
            container.RegisterCommands<BaseHandler>();
            base.Install(container, store);
            this.InstalEmailHost(container);

            // Each resolve creates a new ChatEventsBootstrapper, while one ChatEventsBusTaskHost
            // is shared for the container's lifetime.
            container.Register(
                Component.For<IChatEventsBootstrapper>()
                    .ImplementedBy<ChatEventsBootstrapper>()
                    .LifestyleTransient(),
                Component.For<ChatEventsBusTaskHost>()
                    .LifestyleSingleton());

            // ConnectProInstaller registers ConnectProDataInitializer in this place instead.
            container.RegisterDataInitializer<HelpdeskDbInitializer>();
        }
    }
    
}
