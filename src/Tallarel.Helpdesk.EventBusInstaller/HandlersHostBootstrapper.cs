/*
 * Hosts event handlers in a Castle Windsor container: constructing the bootstrapper registers
 * every type in its fixed handler list as a scoped component, and the remaining methods expose the
 * container to the event bus through IBootstrapper. Because the handlers are scoped,
 * ResolveHandler only succeeds while a scope opened by BeginScope is active, and disposing that
 * scope releases the handler instances resolved within it. Exceptions passed to LogException go to
 * an NLog logger named EventBus.
 */
using System;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.Helpdesk.EventBus;
using Tallarel.Helpdesk.Handlers;
using Tallarel.Helpdesk.Handlers.Articles;
using Tallarel.Helpdesk.Handlers.Automations;
using Tallarel.Helpdesk.Handlers.Categories;
using Tallarel.Helpdesk.Handlers.Messages;
using Tallarel.Helpdesk.Handlers.Priorities;
using Tallarel.Helpdesk.Handlers.TicketAssignment;
using Tallarel.Helpdesk.Handlers.Tickets;
using Tallarel.Helpdesk.Handlers.Users;
using NLog;

namespace Tallarel.Helpdesk.EventBusInstaller
{
    public class HandlersHostBootstrapper : IBootstrapper
    {
        private readonly IWindsorContainer _container;

        /// <summary>
        /// Registration happens here, so every handler type is in the container before any
        /// ResolveHandler call; Windsor rejects a second component with the same default name, so a
        /// duplicate type in the list, or a second bootstrapper built on the same container, makes
        /// this constructor throw.
        /// </summary>
        public HandlersHostBootstrapper(IWindsorContainer container)
        {
            _container = container;

            foreach (var registration in HandlersRegistrations)
            {
                // Scoped lifestyle gives one handler instance per open scope: two resolves of the
                // same type inside one BeginScope return the same object, while a resolve with no
                // scope open throws.
                _container.Register(Component.For(registration.HandlerType).LifestyleScoped());
            }
        }

        /// <summary>
        /// Builds a new array on each read; the constructor registers exactly these types, so a
        /// handler missing from this list can be resolved through ResolveHandler only if the
        /// container gets it some other way.
        /// </summary>
        public System.Collections.Generic.IEnumerable<HandlerRegistration> HandlersRegistrations
        {
            get
            {
                return new[]
                    {
                        new HandlerRegistration(typeof (NotifyViaSignalROnTicketAdded)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnTicketUpdated)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnTicketRemoved)),
                        
                        new HandlerRegistration(typeof (NotifyViaSignalROnCategoryAdded)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnCategoryUpdated)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnCategoryRemoved)),
                        
                        new HandlerRegistration(typeof (NotifyViaSignalROnPriorityAdded)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnPriorityUpdated)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnPriorityRemoved)),

                        new HandlerRegistration(typeof (NotifyViaSignalROnArticleAdded)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnArticleUpdated)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnArticleDeleted)),

                        new HandlerRegistration(typeof (NotifyViaSignalROnAutomationAdded)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnAutomationUpdated)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnAutomationDeleted)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnTicketAssignmentAdded)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnTicketAssignmentUpdated)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnTicketAssignmentDeleted)),
                        new HandlerRegistration(typeof (RunTicketAssignmentOnAutomationOnCreateFinished)),
                        new HandlerRegistration(typeof (RunAutomationOnTicketAdded)),
                        new HandlerRegistration(typeof (RunAutomationOnTicketUpdated)),
                        new HandlerRegistration(typeof (RemoveTicketAssigmentOnUserRemoved)),

                        new HandlerRegistration(typeof (CreateIndexOnArticleAdded)), 
                        new HandlerRegistration(typeof (UpdateIndexOnArticleUpdated)), 
                        new HandlerRegistration(typeof (DeleteIndexOnArticleDeleted)), 
                        
                        new HandlerRegistration(typeof (CreateIndexOnTicketAdded)), 
                        new HandlerRegistration(typeof (UpdateIndexOnTicketUpdated)), 
                        new HandlerRegistration(typeof (CreateIndexOnTicketCommentAdded)), 
                        new HandlerRegistration(typeof (DeleteIndexOnTicketRemoved)),

                        new HandlerRegistration(typeof (SendEmailOnCommentAdded)), 
                        new HandlerRegistration(typeof (SendEmailAfterProblemReported)), 
                        new HandlerRegistration(typeof (SendEmailOnUserRegistered)), 
                        new HandlerRegistration(typeof (SendEmailOnPasswordResetRequested)), 
                        new HandlerRegistration(typeof (UpdateUsersOnNVisionConnected)), 
                        new HandlerRegistration(typeof (SendEmailOnAutomationAction)), 
                        new HandlerRegistration(typeof (UpdateUserStatusesOnNVisionConnected)), 
                        new HandlerRegistration(typeof (UpdateUserStatusesOnNVisionDisconnected)), 
                        new HandlerRegistration(typeof (NotifyViaSignalROnUserStatusChanged)), 
                        new HandlerRegistration(typeof (NotifyViaSignalROnNewMessageAdded)),
                        new HandlerRegistration(typeof (NotifyViaSignalROnMessageRead)),
                        new HandlerRegistration(typeof (NotifyViaCourierOnMessageRead)),
                        new HandlerRegistration(typeof (NotifyViaCourierOnNewMessageAdded)),
                      new HandlerRegistration(typeof (NotifyViaSignalROnUserAdded)),
                        new HandlerRegistration(typeof (SendEmailOnUserActivated)),
                        new HandlerRegistration(typeof (SendEmailOnTicketAdded)),
                        new HandlerRegistration(typeof (SendEmailOnTicketUpdated)),
                    };
            }
        }

        /// <summary>
        /// Resolved from the container on each call, so the lifestyle IEventsPersistenceContext was
        /// registered with decides whether callers share one instance.
        /// </summary>
        public IEventsPersistenceContext CreateEventsPersistenceContext()
        {
            return _container.Resolve<IEventsPersistenceContext>();
        }

        /// <summary>
        /// The returned handle must be disposed to end the scope; Windsor then releases the scoped
        /// handlers resolved since it was opened.
        /// </summary>
        public IDisposable BeginScope()
        {
            return _container.BeginScope();
        }

        /// <summary>
        /// Returns object because the handler type is only known at run time, so a caller needs to
        /// cast it or invoke it by reflection, and the type must be one the container knows, such
        /// as those registered in the constructor.
        /// </summary>
        public
            object ResolveHandler(Type handlerType)
        {
            return _container.Resolve(handlerType);
        }

        public void LogException(Exception ex)
        {
            // The logger is looked up by name on each call rather than kept in a field; NLog hands
            // back the same logger for the same name.
            var logger = LogManager.GetLogger("EventBus");
            // Logs at Error level with the exception passed as the message value.
            logger.Error<Exception>(ex);
        }
    }
}
