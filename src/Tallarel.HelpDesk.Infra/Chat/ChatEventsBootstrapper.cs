/*
 * Registers the chat notification handler classes in the Windsor container with a scoped lifestyle
 * and exposes the list of handler registrations that the bus host matches against events. The host
 * calls BeginScope, then ResolveHandler inside that scope, then disposes the scope, so each scoped
 * handler instance lives only for one dispatch.
 */
using System;
using Castle.Windsor;
using System.Collections.Generic;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.HelpDesk.Domain.Model.Chat;
using Tallarel.Helpdesk.Handlers.Messages;
using Tallarel.Helpdesk.Handlers.RoomMembers;
using Tallarel.Helpdesk.Handlers.RoomMessages;
using Tallarel.Helpdesk.Handlers.Rooms;
using Tallarel.Helpdesk.Handlers.Users;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;

namespace Tallarel.HelpDesk.Infra.Chat
{
    public class ChatEventsBootstrapper : IChatEventsBootstrapper
    {
        private readonly IWindsorContainer _container;
        
        public ChatEventsBootstrapper(IWindsorContainer container)
        {
            // The container is shared state: the registrations made below and the scopes opened by
            // BeginScope both act on it, and a second instance built on the same container would
            // register the same types again.
            _container = container;

            // Components are resolved with new lifetime scope
            _container.Register(Component.For(typeof(NotifyViaSignalROnUserStatusChanged))
                .LifestyleScoped());
            _container.Register(Component.For(typeof(NotifyViaSignalRUserIsTyping))
                .LifestyleScoped());
            _container.Register(Component.For(typeof(NotifyViaSignalROnNewMessageAdded))
                .LifestyleScoped());
            _container.Register(Component.For(typeof(NotifyViaSignalROnRoomUpdated))
                .LifestyleScoped());
            _container.Register(Component.For(typeof(NotifyViaSignalROnMessageAddedToRoom))
                .LifestyleScoped());
            _container.Register(Component.For(typeof(NotifyViaSignalROnRoomMemberRemoved))
                .LifestyleScoped());
            _container.Register(Component.For(typeof(NotifyViaSignalROnMessageRead))
                .LifestyleScoped());
            _container.Register(Component.For(typeof(NotifyViaSignalROnRoomMessageRead))
                .LifestyleScoped());
            _container.Register(Component.For(typeof(NotifyViaSignalROnUserRemoved))
                .LifestyleScoped());
        }

        /// <summary>
        /// Expression-bodied, so each read builds a fresh array, and the bus host reads it once per
        /// event. Every entry uses the Default group because none is passed. A type listed here can
        /// be dispatched only if the container can resolve it.
        /// </summary>
        public IEnumerable<HandlerRegistration<ChatEventsHandlerGroups>> HandlersRegistrations => new HandlerRegistration<ChatEventsHandlerGroups>[] {
            new ChatEventHandlerRegistration<NotifyViaSignalROnUserStatusChanged>(),
            new ChatEventHandlerRegistration<NotifyViaSignalRUserIsTyping>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnNewMessageAdded>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnRoomUpdated>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnMessageAddedToRoom>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnRoomMemberRemoved>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnMessageRead>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnRoomMessageRead>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnUserRemoved>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnRoomAdded>(),
            new ChatEventHandlerRegistration<NotifyViaSignalROnRoomMemberAdded>(),
        };

        /// <summary>
        /// Castle's BeginScope starts a lifetime scope. Scoped components resolved before the
        /// returned handle is disposed share that scope and are released when it ends.
        /// </summary>
        public IDisposable BeginScope()
        {
            return _container.BeginScope();
        }

        /// <summary>
        /// Resolves by runtime Type and returns object, so callers need reflection to invoke
        /// Handle. For a scoped component, this call must run inside an open scope.
        /// </summary>
        public object ResolveHandler(Type handlerType)
        {
            return _container.Resolve(handlerType);
        }
    }
}
