/*
 * Immutable record of one handler type, which the engine matches against IHandle<T> for each bus
 * event's type.
 */
namespace Tallarel.Helpdesk.EventBus
{
    using System;

    public sealed class HandlerRegistration
    {
        public Type HandlerType { get; private set; }

        public HandlerRegistration(Type handlerType)
        {
            HandlerType = handlerType;
        }
    }
}
