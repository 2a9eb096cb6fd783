/*
 * Provides registration records that pair a handler type with a HandlerGroup, which falls back to
 * HandlerGroup.Default when no group is given. The generic form takes the handler type from
 * THandler, and its constraints let it compile only when THandler handles a class implementing
 * IDomainEvent.
 */
using System;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.SecurityDashboard.Domain.Model.EventBus;
using Tallarel.SecurityDashboard.DomainModel.DomainEvents;

namespace Tallarel.SecurityDashboard.Infra.EventBus
{
    public class HandlerRegistration : HandlerRegistration<HandlerGroup>
    {
        /// <summary>
        /// Handlers registered without an explicit group land in the Default group.
        /// </summary>
        public HandlerRegistration(Type handlerType, HandlerGroup group = HandlerGroup.Default) : base(handlerType, group)
        {
        }
    }

    public class HandlerRegistration<THandler, TDomainEvent> : HandlerRegistration
        where THandler : IHandle<TDomainEvent>
        where TDomainEvent : class, IDomainEvent
    {
        /// <summary>
        /// Passes typeof(THandler) to the base, so callers never supply the type by hand.
        /// </summary>
        public HandlerRegistration(HandlerGroup group = HandlerGroup.Default) : base(typeof(THandler), group)
        {
        }
    }
}
