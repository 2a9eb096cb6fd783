/*
 * Defines the HelpDesk registration types used in handler lists. The non-generic one takes a
 * handler type and an optional group; the generic one derives the handler type from its type
 * parameter.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.SignalR;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.HelpDesk.Domain.DomainEvents.FileStreams;
using Tallarel.HelpDesk.Domain.DomainEvents.Settings;
using Tallarel.HelpDesk.Domain.DomainEvents.TicketHistories;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.Handlers.FileStreams;
using Tallarel.Helpdesk.Handlers.Messages;
using Tallarel.Helpdesk.Handlers.Notifications;
using Tallarel.Helpdesk.Handlers.RoomMessages;
using Tallarel.Helpdesk.Handlers.Rooms;
using Tallarel.Helpdesk.Handlers.Users;
using Tallarel.Core.Domain.Interface.Notification;

namespace Tallarel.HelpDesk.Infra.EventBus
{
    using System;
    using Tallarel.Core.Domain.Interface.Process;

    public class HandlerRegistration : HandlerRegistration<HandlerGroup>
    {
        /// <summary>
        /// Omitting the group puts the handler in HandlerGroup.Default.
        /// </summary>
        public HandlerRegistration(Type handlerType, HandlerGroup group = HandlerGroup.Default) :
            base(handlerType, group)
        {
        }
    }

    /// <summary>
    /// The constraints make the compiler reject a handler that does not implement IHandle for the
    /// given domain event, which the non-generic form cannot check.
    /// </summary>
    public class HandlerRegistration<THandler, TDomainEvent> : HandlerRegistration
        where THandler : IHandle<TDomainEvent>
        where TDomainEvent : class, IDomainEvent
    {
        public HandlerRegistration(HandlerGroup group = HandlerGroup.Default) : base(typeof(THandler), group)
        {
        }
    }
}
