/*
 * Registers two components with the Windsor container during installation; they differ only in
 * lifestyle, which decides whether a resolve returns a shared instance or a new one.
 */
using Tallarel.Helpdesk.SignalR.Extensions;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Model.Helpers.Navigation;
using Tallarel.HelpDesk.Domain.Model.Helpers.Services;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.RestApiHost.Middleware;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR;
using Tallarel.Core.DomainService.Services;
using Tallarel.Core.Domain.Interface.Users;
using Tallarel.Core.HttpFramework.Domain.Model.Helpers.Session;
using Microsoft.Owin;
using Tallarel.HelpDesk.Domain.Model.Helpers.Auth;
using System.Net.Mail;
using Tallarel.Core.Domain.Interface.Repository;

using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.nVision.Web.HttpHost
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // No lifestyle is given, so Windsor's default, singleton, applies, and every resolve
            // from this container returns the same locator.
            container.Register(Component.For<WindsorServiceLocator>());

            // Transient: each resolve builds a new proxy, so no two callers share one socket
            // object.
            container.Register(Component.For<VncProxyWebSocket>().LifestyleTransient());
        }
    }
}
