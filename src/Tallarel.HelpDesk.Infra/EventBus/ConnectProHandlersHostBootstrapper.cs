/*
 * Gives the event-bus host the ConnectPro handler list and the container services it needs. The
 * constructor registers every handler type from HandlersRegistrations as scoped, so handlers
 * resolved through ResolveHandler live only as long as the scope opened by BeginScope. Handler
 * events are read through a context from CreateEventsPersistenceContext and filtered per handler
 * group by GetHandlerQuery. Exceptions go to the EventBus logger. Handlers must be resolved
 * between BeginScope and disposal of the scope it returns.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.SignalR;
using Tallarel.Core.Infra.Schedule;
using Tallarel.HelpDesk.Domain.DomainEvents.Settings;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.HelpDesk.Handle.ConnectPro;
using Tallarel.HelpDesk.Handle.DomainEvents.Settings;
using Tallarel.Helpdesk.Handlers.Messages;
using Tallarel.Helpdesk.Handlers.Notifications;
using Tallarel.Helpdesk.Handlers.RoomMembers;
using Tallarel.Helpdesk.Handlers.RoomMessages;
using Tallarel.Helpdesk.Handlers.Rooms;
using Tallarel.Helpdesk.Handlers.Users;
using Tallarel.Core.Domain.Interface.Notification;
using Tallarel.Core.Infra.EventBus;
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Lifestyle;
using NLog;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.Handlers.FileStreams;

namespace Tallarel.HelpDesk.Infra.EventBus
{
    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Interface.Process;
    using global::Castle.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Castle.MicroKernel.Lifestyle;

    public class ConnectProHandlersHostBootstrapper : IBootstrapper<HandlerEvent, HandlerGroup>
    {
        /// <summary>
        /// Every method uses this one container, both to register handlers and to resolve handlers,
        /// contexts and scopes.
        /// </summary>
        private readonly IWindsorContainer _container;

        public ConnectProHandlersHostBootstrapper(IWindsorContainer container)
        {
            _container = container;

            // Registration happens in the constructor, so the class must be constructed only once
            // per container. Windsor rejects a second component with the same name, and the
            // default name is the type's full name.
            foreach (var registration in HandlersRegistrations)
            {
                // Because the lifestyle is scoped, resolving a handler with no active scope fails,
                // and within one scope each handler type resolves to a single instance.
                _container.Register(Component.For(registration.HandlerType).LifestyleScoped());
            }
        }

        /// <summary>
        /// The property is expression-bodied, so each access builds a new array; the constructor
        /// reads it once. Entries without a group fall into HandlerGroup.Default. Each handler type
        /// must appear only once, or the constructor's registrations fail.
        /// </summary>
        public IEnumerable<Tallarel.Core.Infra.EventBus.Registration.HandlerRegistration<HandlerGroup>> HandlersRegistrations => new HandlerRegistration[]
            {
                new HandlerRegistration(typeof(SetUserIsIssueOnMessageAddedToRoom)),
                new HandlerRegistration(typeof(AddComplaintRoomOnUserAdded)),
                new HandlerRegistration(typeof(ManageComplaintRoomOnUserRoleChanged)),
                new HandlerRegistration(typeof(RemoveComplaintRoomOnUserRemoved)),
                new HandlerRegistration(typeof(RemoveComplaintRoomOnUserAccountMerged)),
                new HandlerRegistration(typeof(SyncComplaintRoomTitleOnUserUpdated)),
                new HandlerRegistration<SettingsValueChangedEventHandler, SettingsValueChanged>(),


                // BASIC
                new HandlerRegistration(typeof(UpdateUserStatusesOnUsersRefreshed)),
                new HandlerRegistration(typeof(UpdateUserStatusesOnNVisionDisconnected)),
                //// Notification
                new HandlerRegistration(typeof(NotifyViaSignalROnUserAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaSignalROnUserUpdated), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaSignalROnRoomAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(NotifyViaSignalROnRoomMemberAdded), HandlerGroup.Notifications),
                new HandlerRegistration(typeof(CreateFileTransferMessageOnStartFileTransfer)),
                new HandlerRegistration(typeof(NotifyViaSignalROnFileStreamUpdated), HandlerGroup.Notifications),

                new HandlerRegistration(typeof(CreatePrivateConversationStatusOnNewMessageAdded)),

                // chat rooms
                new HandlerRegistration(typeof(CreateRoomConversationStatusOnRequestForConnectPro)),
                new HandlerRegistration(typeof(CreateRoomConversationStatusOnMessageAddedToRoomForConnectPro)),
                // remove user from chat rooms
                new HandlerRegistration(typeof(MarkAllMessagesAsReadOnUserRemoved)),
                new HandlerRegistration(typeof(MarkPrevMessageAsReadOnPrivateMessageRead)),
                new HandlerRegistration(typeof(MarkPrevMessageAsReadOnRoomMessageRead)),
            new HandlerRegistration(typeof(RemoveUserFromChatRoomsOnUserRemoved)),

            //Notificationss
            new HandlerRegistration(typeof(NotifyViaSignalROnNotificationAdded),HandlerGroup.AdminAndUser),
            new HandlerRegistration(typeof(NotifyViaSignalROnNotificationRead), HandlerGroup.AdminAndUser),
            new HandlerRegistration(typeof(NotifyViaSignalROnNotificationNotRead), HandlerGroup.AdminAndUser),
            new HandlerRegistration(typeof(NotifyViaCourierOnNotificationAdded), HandlerGroup.AdminAndUser),
            new HandlerRegistration(typeof(NotifyViaCourierOnNotificationRead), HandlerGroup.AdminAndUser),
            new HandlerRegistration(typeof(NotifyViaCourierOnTicketRemoved), HandlerGroup.AdminAndUser),

            //Messages
            new HandlerRegistration(typeof(NotifyViaCourierOnNewMessageAdded), HandlerGroup.AdminAndUser),
            new HandlerRegistration(typeof(NotifyViaCourierOnMessageRead), HandlerGroup.AdminAndUser),
            new HandlerRegistration(typeof(NotifyViaCourierOnRoomMessageRead), HandlerGroup.AdminAndUser),
            new HandlerRegistration(typeof(NotifyViaCourierOnRoomUpdated), HandlerGroup.AdminAndUser),
            };

        public IDisposable BeginScope()
        {
            var scope = _container.BeginScope();
            // The context is resolved after the scope opens, so if it is scoped, the job mark
            // applies to this scope's instance. The caller disposes the returned scope to end it,
            // which releases its scoped handlers.
            _container.Resolve<IOriginCoreContext>().SetJob();
            return scope;
        }

        public IEventsPersistenceContext<HandlerEvent, HandlerGroup> CreateEventsPersistenceContext()
        {
            // The context's lifetime follows however it is registered in the container.
            return _container.Resolve<IEventsPersistenceContext<HandlerEvent, HandlerGroup>>();
        }

        public IQueryable<HandlerEvent> GetHandlerQuery(IEventsPersistenceContext<HandlerEvent, HandlerGroup> context, HandlerGroup group)
        {
            // Example: for HandlerGroup.Notifications this keeps only events whose Group equals
            // Notifications. The query is deferred and runs only when it is enumerated against the
            // given context.
            return context.HandlerEvents.Where(evnt => evnt.Group == group);
        }

        public void LogException(Exception ex)
        {
            // Writes the exception at Error level to the NLog logger named EventBus. It is not
            // rethrown here, so the caller decides whether processing continues.
            LogManager.GetLogger("EventBus").Error(ex);
        }

        /// <summary>Resolves an instance from the <see cref="IWindsorContainer"/>.</summary>
        /// <param name="handlerType">Type handlerType.</param>
        /// <returns> new instance of the <see cref="Type"/>.</returns>
        public object ResolveHandler(Type handlerType) => _container.Resolve(handlerType);
    }
}
