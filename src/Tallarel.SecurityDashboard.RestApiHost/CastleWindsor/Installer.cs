/*
 * Registers the Security Dashboard host components in Windsor. The Bootstrapper is registered as
 * the WindsorWebApiBootstrapper. The identity resolvers, presenters, converter facades and
 * presenter facade get one instance per scope. Controllers are transient and named after their
 * class. Scoped components must be resolved inside an active Windsor scope, which is why the
 * middleware fetch them through the request's container.
 */
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.nVision.Web.Diagnostics;
using Tallarel.nVision.Web.RestApiHost;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.Converters;
using Tallarel.SecurityDashboard.RestApi.Controllers;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.RestApi.Serialization;
using Tallarel.SecurityDashboard.Domain;
using Tallarel.SecurityDashboard.DomainModel;
using Tallarel.SecurityDashboard.DomainModel.Users;
using Tallarel.SecurityDashboard.RestApi.Presentation.Presenters;
using Tallarel.SecurityDashboard.RestApi.Serialization;
using Tallarel.SecurityDashboard.RestApi;
using Tallarel.SecurityDashboard.Users;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Reflection;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using IWindsorContainer = Castle.Windsor.IWindsorContainer;

namespace Tallarel.SecurityDashboard.RestApiHost.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // No lifestyle is given, so Windsor's default singleton applies; the same holds for
            // the IWidgetOrderingConverter registration at the end.
            container.Register(Component
                .For<WindsorWebApiBootstrapper>()
                .ImplementedBy(typeof(Bootstrapper)));
            container.Register(Component
                .For<IUserIdentityResolver>()
                .ImplementedBy<UserIdentityResolver>()
                .LifestyleScoped());
            container.Register(Component
                .For<ISharedDashboardIdentityResolver>()
                .ImplementedBy<SharedDashboardIdentityResolver>()
                .LifestyleScoped());

            // Used only to locate the assembly scanned below; the registration itself filters on
            // the shared IPresenter.
            var presenterType = typeof(RestApi.Presentation.Presenters.IPresenter<,>);

            // Every dashboard type in the IPresenter assembly implementing it, or the shared
            // IPresenter it names (as the widget presenters do), is exposed under all its
            // interfaces, one instance per request; the assembly also holds the other modules'.
            container.Register(Classes.FromAssembly(presenterType.Assembly)
                .BasedOn(typeof(Tallarel.nVision.Web.RestApi.Presentation.Presenters.IPresenter<,>))
                .If(t => t.Namespace != null && t.Namespace.StartsWith("Tallarel.SecurityDashboard"))
                .WithServiceAllInterfaces()
                .LifestyleScoped());

            container.Register(Component
                .For<IConverterFacade>()
                .ImplementedBy<RestConverter>()
                .LifestyleScoped());
            
            container.Register(Component
                .For<IUpdateConverterFacade>()
                .ImplementedBy<RestUpdateConverter>()
                .LifestyleScoped());

            container.Register(Component
                .For<IPresenterFacade>()
                .ImplementedBy<Tallarel.nVision.Web.RestApiHost.Presenter>()
                .LifestyleScoped());

            // Every type in the controllers' assembly whose name ends in "Controller" and whose
            // namespace starts with Tallarel.SecurityDashboard is registered under its bare class
            // name. Two such controllers sharing a class name in different namespaces would clash,
            // since Windsor rejects duplicate component names.
            var controller = Classes.FromAssemblyContaining<LicenseController>()
                .Pick()
                .If(t => t.Name.EndsWith("Controller") && t.Namespace.StartsWith("Tallarel.SecurityDashboard"))
                .Configure(componentRegistration => componentRegistration.Named(componentRegistration.Implementation.Name))
                .LifestyleTransient();

            container.Register(controller);

            // Registered as one instance created here, so every resolve returns that same object,
            // built with the controllers' namespace string.
            container.Register(Component
                .For<IHttpControllerTypeResolver>()
                .Instance(new ControllerTypeResolver("Tallarel.SecurityDashboard.RestApi.Controllers"))
                .LifestyleTransient());

            container.Register(Component
                .For<IWidgetOrderingConverter>()
                .ImplementedBy<WidgetOrderingConverter>());
        }
    }
}
