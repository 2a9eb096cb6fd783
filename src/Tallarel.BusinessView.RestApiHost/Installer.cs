/*
 * Registers the Business View REST components with Windsor. The identity resolver, presenters and
 * presenter facade are scoped, so one instance is shared within a container scope. Controllers are
 * transient, so each resolve returns a new instance. A controller type resolver limits controller
 * discovery to one namespace.
 */
using System.Reflection;
using System.Web.Http.Dispatcher;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.BusinessView.RestApi;
using Tallarel.BusinessView.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.RestApiHost;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;

namespace Tallarel.BusinessView.RestApiHost
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
        {
            container.Register(
                Component
                    .For<IUserIdentityResolver>()
                    .ImplementedBy<UserIdentityResolver>()
                    .LifestyleScoped()
            );

            // Because this is an open generic, BasedOn matches every closed implementation in that
            // assembly. Each one is exposed under all of its interfaces.
            var presenterType = typeof(RestApi.Presentation.Presenters.IPresenter<,>);

            container.Register(
                Classes.FromAssembly(presenterType.Assembly)
                    .BasedOn(presenterType)
                    .WithServiceAllInterfaces()
                    .LifestyleScoped()
            );

            container.Register(
                Component
                    .For<IPresenterFacade>()
                    .ImplementedBy<nVision.Web.RestApiHost.Presenter>()
                    .LifestyleScoped()
            );

            container.Register(
                Component
                    .For<WindsorWebApiBootstrapper>()
                    .ImplementedBy<Bootstrapper>()
            );

            // Only types that meet both tests are kept: the name ends in "Controller" and the
            // namespace starts with "Tallarel.BusinessView". Each one is named after its class, so
            // UserController is registered as "UserController".
            var controllerRegistration = Classes
                .FromAssemblyContaining<BusinessView.RestApi.Controllers.UserController>()
                .Pick()
                .If(t => t.Name.EndsWith("Controller") && t.Namespace.StartsWith("Tallarel.BusinessView"))
                .Configure(configurer => configurer.Named(configurer.Implementation.Name))
                .LifestyleTransient();

            container.Register(
                controllerRegistration
            );

            // One fixed instance is handed out, and it is scoped to the controllers namespace.
            container.Register(
                Component
                    .For<IHttpControllerTypeResolver>()
                    .Instance(new ControllerTypeResolver("Tallarel.BusinessView.RestApi.Controllers"))
                    .LifestyleTransient()
            );
        }
    }
}
