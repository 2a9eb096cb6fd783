/*
 * Pairs a handler type with its group; the setters are protected, so only subclasses can change
 * either after construction.
 */
using System;

namespace Tallarel.Core.Infra.EventBus.Registration
{
    public abstract class HandlerRegistration<THandlerGroup>
    {
        protected HandlerRegistration(Type handlerType, THandlerGroup group)
        {
            HandlerType = handlerType;
            Group = group;
        }

        public THandlerGroup Group { get; protected set; }

        public Type HandlerType { get; protected set; }
    }
}
