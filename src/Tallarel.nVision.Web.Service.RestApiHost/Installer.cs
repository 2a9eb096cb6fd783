/*
 * Windsor installer for the service host. It registers UserIdentityResolver with a scoped
 * lifestyle and makes Bootstrapper the implementation behind WindsorWebApiBootstrapper. It also
 * registers one ControllerTypeResolver instance, built with the service controllers' namespace
 * string, as the IHttpControllerTypeResolver that Web API uses to find controllers.
 */
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;

using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;

using Microsoft.Win32;

using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.nVision.Web.Service.RestApiHost
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IUserIdentityResolver>()
                    .ImplementedBy<UserIdentityResolver>()
                    .LifestyleScoped());

            container.Register(
                Component.For<WindsorWebApiBootstrapper>().ImplementedBy(typeof(Bootstrapper)));

            container.Register(
                Component.For<IHttpControllerTypeResolver>()
                    .Instance(new ControllerTypeResolver("Tallarel.nVision.Web.Service.RestApi.Controllers"))
                    .LifestyleTransient());
        }
    }
}
