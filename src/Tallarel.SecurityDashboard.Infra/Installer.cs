/*
 * Wires the security dashboard event bus into Windsor. The installer names
 * HandlersHostBootstrapper as its bootstrapper, runs the base install and then adds the email
 * host. StartHosts starts the handler task host and the email sender task host.
 */
using System;
using System.Collections.Generic;
using Tallarel.Core.Infra;
using Tallarel.Core.Infra.EmailHost;
using Tallarel.Core.Infra.EventBus;
using Tallarel.Core.Infra.Helper;
using Tallarel.SecurityDashboard.Domain.Model.EventBus;
using Tallarel.SecurityDashboard.Infra.EventBus;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.nVision.Web.DomainCore.Host;

namespace Tallarel.SecurityDashboard.Infra
{
    public class Installer : Core.Infra.Installer<HandlerEvent, HandlerGroup>
    {
        public override Type BootstrapperType => typeof(HandlersHostBootstrapper);

        public override void Install(IWindsorContainer container, IConfigurationStore store)
        {
            base.Install(container, store);

            InstalEmailHost(container);
        }
    }

    public static class InstallerExtensions
    {
        public static void StartHosts(List<IHostDisposable> hostDisposables, List<ITaskHostDisposable> taskHostDisposables, IWindsorContainer container)
        {
            // The handler task host is added first, then the email sender host. Both go through
            // AddAndStart on the same container.
            taskHostDisposables.AddAndStart<HandlersTaskHost<HandlerEvent, HandlerGroup>>(container);

            taskHostDisposables.AddAndStart<EmailSenderTaskHost>(container);
        }
    }
}
