/*
 * Registers with Windsor the services the Helpdesk REST API host needs: the user identity
 * resolver, entity converters, presenters, report result presenters, the Bootstrapper and the
 * controllers. Most registrations are scoped, so one instance is shared within a container scope,
 * while controllers are transient. The connectProMode flag given to the constructor decides which
 * controllers are registered and which IHttpControllerTypeResolver Web API gets. The three ticket
 * assignment condition presenters are registered by name, so a scoped dictionary can map each
 * condition type to its own presenter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Http.Dispatcher;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.RestApi;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters.ReportPresenters.ResultsPresenters;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters.TicketAssignmentConditionPresenters;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using Tallarel.nVision.Web.RestApi;
using Tallarel.nVision.Web.RestApi.Serialization.ToEntityConverters;
using IHttpControllerPresentationService = Tallarel.Helpdesk.RestApi.Presentation.Presenters.IPresenter<Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition.TicketAssignmentCondition, Tallarel.Helpdesk.RestModels.New.TicketAssignment.BaseTicketAssignmentConditionGetModel>;
using Tallarel.Helpdesk.RestApiHost.Middleware;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Tallarel.nVision.Web.RestApiHost;
using Tallarel.nVision.Web.RestApiHost.Bootstrapper;
using Tallarel.nVision.Web.RestApiHost.Middleware;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Owin;

namespace Tallarel.Helpdesk.RestApiHost
{
    public class Installer : IWindsorInstaller
    {
        /// <summary>
        /// Set once by the constructor and read only in Install to choose the controller filter and
        /// resolver.
        /// </summary>
        private readonly bool _connectProMode;

        public Installer(bool connectProMode)
        {
            _connectProMode = connectProMode;
        }

        public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
        {
            var entityFromPrimitiveConverterType = typeof(IEntityFromPrimitiveConverter<>);

            container.Register(
                Component.For<IUserIdentityResolver>().ImplementedBy<UserIdentityResolver>().LifestyleScoped());

            // Each converter is registered under the closed IEntityFromPrimitiveConverter<T>
            // interfaces it implements, e.g. a class implementing IEntityFromPrimitiveConverter<X>
            // is resolved by asking for exactly that interface, not the non-generic one.
            container.Register(
                Classes.FromAssemblyContaining<IEntityFromPrimitiveConverter>().BasedOn<IEntityFromPrimitiveConverter>()
                    .WithServiceSelect((type, baseType) =>
                        type.FindInterfaces((i, crit) => i.IsGenericType && i.GetGenericTypeDefinition() == entityFromPrimitiveConverterType, null)).LifestyleScoped());

            // The Helpdesk IPresenter<,> is a name for the shared one, and presenters implement
            // either; the assembly also holds the other modules' presenters, so only the
            // Helpdesk's are taken.
            var controllerPresentationServiceType = typeof(Tallarel.Helpdesk.RestApi.Presentation.Presenters.IPresenter<,>);
            // All interfaces become services, so a presenter can be resolved by either IPresenter
            // name or by any other interface it implements; the null check passes over types in
            // the global namespace.
            container.Register(
                Classes.FromAssembly(controllerPresentationServiceType.Assembly).BasedOn(typeof(IPresenter<,>))
                .If(t => t.Namespace != null && t.Namespace.StartsWith("Tallarel.Helpdesk"))
                .WithServiceAllInterfaces().LifestyleScoped());

            container.Register(
                Classes.FromThisAssembly().IncludeNonPublicTypes().BasedOn(typeof(IHttpControllerPresentationService))
                    .WithServiceSelect((type, types) => types.Where(t => t.IsInterface && t.IsGenericType 
                                                                         && t.GetGenericTypeDefinition() == typeof(IHttpControllerPresentationService)))
                    .LifestyleScoped());

            // These three components share one service and differ only by name, so resolving by
            // name is the way to get a specific one.
            container.Register(
                Component.For<IHttpControllerPresentationService>()
                    .ImplementedBy<CategoryTicketAssignmentConditionPresenter>().Named(nameof(CategoryTicketAssignmentConditionPresenter)).LifestyleScoped(),
                Component.For<IHttpControllerPresentationService>()
                    .ImplementedBy<DepartmentTicketAssignmentConditionPresenter>().Named(nameof(DepartmentTicketAssignmentConditionPresenter)).LifestyleScoped(),
                Component.For<IHttpControllerPresentationService>()
                    .ImplementedBy<RequesterUserGroupTicketAssignmentConditionPresenter>().Named(nameof(RequesterUserGroupTicketAssignmentConditionPresenter)).LifestyleScoped());
            // Built when first resolved in a scope and keyed by the concrete condition type; a
            // condition type other than these three keys has no entry, so a lookup by its type
            // finds nothing.
            container.Register(
                Component.For<IDictionary<Type, IHttpControllerPresentationService>>()
                    .UsingFactoryMethod(() => new Dictionary<Type, IHttpControllerPresentationService>()
                    {
                        {typeof(CategoryTicketAssignmentCondition), container.Resolve<IHttpControllerPresentationService>(nameof(CategoryTicketAssignmentConditionPresenter))},
                        {typeof(DepartmentTicketAssignmentCondition), container.Resolve<IHttpControllerPresentationService>(nameof(DepartmentTicketAssignmentConditionPresenter))},
                        {typeof(RequesterUserGroupsTicketAssignmentCondition), container.Resolve<IHttpControllerPresentationService>(nameof(RequesterUserGroupTicketAssignmentConditionPresenter))}
                    })
                    .LifestyleScoped());

            container.Register(Component.For<IPresenterFacade>().ImplementedBy<Tallarel.nVision.Web.RestApiHost.Presenter>().LifestyleScoped());
            container.Register(Classes.FromAssemblyContaining<IReportResultPresenter>().BasedOn<IReportResultPresenter>().LifestyleScoped());
            container.Register(Component.For<WindsorWebApiBootstrapper>().ImplementedBy<Bootstrapper>());
            
            // Both the registration filter and the resolver Web API uses to find controller types
            // depend on the mode.
            Predicate<Type> isNeededController;
            IHttpControllerTypeResolver controllerTypeResolver;

            if (_connectProMode)
            {
                // In ConnectPro mode a controller must also carry ConnectProModeAttribute, e.g. a
                // Helpdesk controller without it is not registered, and the resolver is the one
                // parameterised by that attribute.
                isNeededController = t => t.Name.EndsWith("Controller") && t.Namespace != null && t.Namespace.Contains("Helpdesk") &&
                                          t.GetCustomAttribute(typeof(ConnectProModeAttribute)) != null;
                controllerTypeResolver = new ControllerTypeResolver<ConnectProModeAttribute>();
            }
            else
            {
                // Otherwise any class whose name ends in Controller and whose namespace contains
                // Helpdesk qualifies, and the resolver is given the controllers namespace.
                isNeededController = t => t.Name.EndsWith("Controller") && t.Namespace != null && t.Namespace.Contains("Helpdesk");

                controllerTypeResolver = new ControllerTypeResolver("Tallarel.Helpdesk.RestApi.Controllers");
            }

            // Controllers come from the assembly holding UserController. Each one is named by its
            // class name, e.g. UserController, and is transient, so every resolve makes a new
            // instance.
            container.Register(
                Classes.FromAssemblyContaining<Tallarel.Helpdesk.RestApi.Controllers.UserController>()
                    .Pick().If(isNeededController)
                    .Configure(configuration => configuration.Named(configuration.Implementation.Name))
                    .LifestyleTransient());

            // The resolver chosen above is registered as an existing instance.
            container.Register(
                Component.For<IHttpControllerTypeResolver>().Instance(controllerTypeResolver).LifestyleTransient()
            );
        }
    }
}
