/*
 * Registers a fixed list of event handler types in a Castle Windsor container and gives a generic
 * event-bus host the hooks it needs to run them: opening a scope, reading stored events per
 * handler group, resolving handlers and logging errors. Handlers are registered with scoped
 * lifestyle, so BeginScope has to be called before ResolveHandler, and disposing the returned
 * object ends that scope.
 */
using Tallarel.Core.Infra.EventBus;
using Tallarel.BusinessView.Domain.Model.EventBus;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;

namespace Tallarel.BusinessView.Infra.EventBus
{
    /// <summary>
    /// Pairs a handler type with the group whose events it processes, defaulting to
    /// HandlerGroup.Default.
    /// </summary>
    public sealed class HandlerRegistration : Tallarel.Core.Infra.EventBus.Registration.HandlerRegistration<HandlerGroup>
    {
        public HandlerRegistration(Type handlerType, HandlerGroup group = HandlerGroup.Default) : base(handlerType, group)
        {
        }
    }

    public class HandlersHostBootstrapper : IBootstrapper<HandlerEvent, HandlerGroup>
    {
        readonly IWindsorContainer _container;
        public HandlersHostBootstrapper(IWindsorContainer container)
        {
            _container = container;
            // Windsor names a component after its type by default and rejects a second
            // registration under the same name, so each type may appear only once in the list.
            foreach (var registration in HandlersRegistrations)
            {
                _container.Register(Component.For(registration.HandlerType).LifestyleScoped());
            }
        }

        /// <summary>
        /// Entries with no explicit group fall into HandlerGroup.Default; the others go to
        /// EmailNotification, SignalR or ProductivityReports. The getter builds a new array on each
        /// call.
        /// </summary>
        public IEnumerable<Tallarel.Core.Infra.EventBus.Registration.HandlerRegistration<HandlerGroup>> HandlersRegistrations { get { return new[]{
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Users.DeleteGroupExceptionsAfterGroupDeleted)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.ActivityCleaner.CleanUserActivityAfterUserRemoved)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Users.FixProductivityDataAfterUserMerged)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Users.RefreshCachedUserDataAfterUserMerged)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Users.RefreshCachedUserDataAfterUserRemoved)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Settings.RefreshDataRetentionSettingsAfterChanged)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Emails.Users.SendEmailOnPasswordResetRequested),HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Emails.Users.SendEmailOnPasswordResetNotFound),HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Emails.ProductivityReports.SendEmailOnProductivityReportGenerated), HandlerGroup.EmailNotification),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Settings.DisableDailyReportsWhenAlertDisabled)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Settings.SetProductivityAlertsRunnerSchedulerWhenAlertsStateChanged)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Settings.SetRetentionDataCleaningRunnerWhenStateChanged)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.Settings.NotifyViaSignalROnSettingsChanged), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.ProductivityReports.GenerateProductivityReportsOnNeeded), HandlerGroup.ProductivityReports),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Patterns.Handlers.CategoryRemoveConnectionToCategoryPattern)),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.ProductivitySuggestions.NotifyViaSignalROnProductivitySuggestionAdded), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.ProductivitySuggestions.NotifyViaSignalROnProductivitySuggestionAccepted), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.ProductivitySuggestions.NotifyViaSignalROnProductivitySuggestionRejected), HandlerGroup.SignalR),
                new HandlerRegistration(typeof(Tallarel.BusinessView.Handlers.ActivityCleaner.DeleteUsersActivityDataOnRequested))

            };}}

        public IDisposable BeginScope()
        {
            // The scope is opened before anything is resolved, so scoped services resolved
            // afterwards, handlers included, live in this scope until the returned object is
            // disposed.
            var disposeable = _container.BeginScope();
            // Marks the core context as running a job for the work done inside this scope.
            _container.Resolve<IOriginCoreContext>().SetJob();
            return disposeable;
        }


        public global::Tallarel.Core.Domain.Interface.EventBus.IEventsPersistenceContext<HandlerEvent, HandlerGroup> CreateEventsPersistenceContext()
        {
            // Resolved from the container on each call, so the caller owns the returned context.
            return _container.Resolve<global::Tallarel.Core.Domain.Interface.EventBus.IEventsPersistenceContext<HandlerEvent, HandlerGroup>>();
        }

        public IQueryable<HandlerEvent> GetHandlerQuery(global::Tallarel.Core.Domain.Interface.EventBus.IEventsPersistenceContext<HandlerEvent, HandlerGroup> context, HandlerGroup group)
        {
            // The query is deferred: the group filter runs in the context's query provider only
            // when the result is enumerated.
            return context.HandlerEvents.Where(evnt => evnt.Group == group);
        }

        public void LogException(Exception ex)
        {
            // Errors go to the logger named "EventBus" at Error level.
            NLog.LogManager.GetLogger("EventBus").Error(ex);
        }

        public object ResolveHandler(Type handlerType)
        {
            // The handler type should be one registered in the constructor and resolved inside a
            // scope opened by BeginScope.
            return _container.Resolve(handlerType);
        }
    }
}
