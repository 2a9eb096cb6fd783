/*
 * Supplies the event bus host with a Windsor-backed bootstrapper for HandlerEvent records split by
 * HandlerGroup. The constructor registers every listed handler type with a scoped lifestyle, so
 * handlers resolved through ResolveHandler need a scope opened by BeginScope. BeginScope also
 * marks the core context as a job before returning the scope. The persistence context and the
 * group-filtered query come from the same container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Infra.EventBus;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.SecurityDashboard.Domain.Model.EventBus;
using Tallarel.SecurityDashboard.Handlers.Emails.Users;
using Tallarel.SecurityDashboard.Handlers.SecurityDashboards;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using NLog;

namespace Tallarel.SecurityDashboard.Infra.EventBus
{
    public class HandlersHostBootstrapper : IBootstrapper<HandlerEvent, HandlerGroup>
    {
        private readonly IWindsorContainer _container;

        public HandlersHostBootstrapper(IWindsorContainer container)
        {
            _container = container;

            foreach (var registration in HandlersRegistrations)
            {
                _container.Register(Component.For(registration.HandlerType).LifestyleScoped());
            }
        }

        /// <summary>
        /// A new array is built on each access, and the constructor reads it once. A handler added
        /// here is registered in the container and carries its group; all four entries use Default.
        /// </summary>
        public IEnumerable<HandlerRegistration<HandlerGroup>> HandlersRegistrations => new[]
        {
            new HandlerRegistration(typeof(ClearSessionsOnDashboardShareDisabled)),
            new HandlerRegistration(typeof(ClearSessionsOnDashboardShareTokenChanged)),
            new HandlerRegistration(typeof(SendEmailOnPasswordResetRequested)),
            new HandlerRegistration(typeof(SendEmailOnPasswordResetNotFound)),
        };

        public IDisposable BeginScope()
        {
            var scope = _container.BeginScope();
            // Runs after the scope opens, so it acts on the context resolved inside that scope.
            // The caller must dispose the returned scope to end it.
            _container.Resolve<IOriginCoreContext>().SetJob();
            return scope;
        }

        public IEventsPersistenceContext<HandlerEvent, HandlerGroup> CreateEventsPersistenceContext()
        {
            return _container.Resolve<IEventsPersistenceContext<HandlerEvent, HandlerGroup>>();
        }

        public IQueryable<HandlerEvent> GetHandlerQuery(IEventsPersistenceContext<HandlerEvent, HandlerGroup> context, HandlerGroup group)
        {
            // Filters by group only. For group Default, the query keeps events whose Group equals
            // Default, and nothing runs until the caller enumerates the result.
            return context.HandlerEvents.Where(e => e.Group == group);
        }

        public void LogException(Exception ex)
        {
            LogManager.GetLogger("EventBus").Error(ex);
        }

        public object ResolveHandler(Type handlerType)
        {
            return _container.Resolve(handlerType);
        }
    }
}
