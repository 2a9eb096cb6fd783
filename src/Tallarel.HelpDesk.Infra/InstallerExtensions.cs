/*
 * Starts the background task hosts once the container is installed, adding each host to the given
 * task host list. Both methods start the event handler host and the chat event bus host. Only
 * StartHosts also starts the email sender host.
 */
using Tallarel.Core.App;
using Tallarel.Core.Domain.Interface;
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
using Tallarel.HelpDesk.Domain.DomainEvents.Settings;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.HelpDesk.Infra.Chat;
using Tallarel.HelpDesk.Infra.EventBus;
using Tallarel.Core.Infra.Helper;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using System.Collections.Generic;
using Tallarel.HelpDesk.CQHandle;
using Castle.MicroKernel.SubSystems.Configuration;

namespace Tallarel.HelpDesk.Infra
{
    /// <summary>
    /// Host start-up helpers.
    /// </summary>
    public static class InstallerExtensions
    {
        public static void StartHosts(this List<IHostDisposable> hostDisposables, List<ITaskHostDisposable> taskHostDisposables, IWindsorContainer container)
        {
            // Hosts start in this order: event handlers first, then email sending, then the chat
            // event bus.
            taskHostDisposables.AddAndStart<HandlersTaskHost<HandlerEvent, HandlerGroup>>(container);
            taskHostDisposables.AddAndStart<EmailSenderTaskHost>(container);
            // Both installers register ChatEventsBusTaskHost as a singleton, so the container
            // hands out one shared instance of it.
            taskHostDisposables.AddAndStart<ChatEventsBusTaskHost>(container);
        }

        public static void StartConnectProHosts(this List<IHostDisposable> hostDisposables, List<ITaskHostDisposable> taskHostDisposables, IWindsorContainer container)
        {
            // This matches StartHosts without EmailSenderTaskHost, so no email sender host is
            // started by this call.
            taskHostDisposables.AddAndStart<HandlersTaskHost<HandlerEvent, HandlerGroup>>(container);
            taskHostDisposables.AddAndStart<ChatEventsBusTaskHost>(container);
        }

    }
}
