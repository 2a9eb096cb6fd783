/*
 * Plugs this application's event and group types, with HandlersHostBootstrapper as the
 * bootstrapper, into the shared core installer and adds the email host on top. StartHosts then
 * adds and starts the event-handler task host and the email-sender task host, in that order, using
 * the same container.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.Core.Infra;
using Tallarel.Core.Infra.Helper;
using Tallarel.BusinessView.Infra.EventBus;
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

using Castle.MicroKernel.SubSystems.Configuration;
namespace Tallarel.BusinessView.Infra
{
    public class Installer : Tallarel.Core.Infra.Installer<HandlerEvent, HandlerGroup>
    {
        public override void Install(IWindsorContainer container, IConfigurationStore store)
        {
            base.Install(container, store);
            // Runs after the base install, so the email host is added to a container that already
            // holds the base registrations.
            base.InstalEmailHost(container);
        }

        public override Type BootstrapperType { get { return typeof(HandlersHostBootstrapper); } }


    }

    public static class InstallerExtensions
    {
        public static void StartHosts(List<Tallarel.nVision.Web.DomainCore.Host.IHostDisposable> hostDisposables, List<Tallarel.nVision.Web.DomainCore.Host.ITaskHostDisposable> taskHostDisposables, IWindsorContainer container)
        {
            taskHostDisposables.AddAndStart<Tallarel.Core.Infra.EventBus.HandlersTaskHost<HandlerEvent, HandlerGroup>>(container);
            taskHostDisposables.AddAndStart<Tallarel.Core.Infra.EmailHost.EmailSenderTaskHost>(container);
        }
    }
}
