/*
 * Lets the bus host list handler registrations and resolve each handler inside a container scope
 * that the host opens and disposes.
 */
using System;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.HelpDesk.Domain.Model.Chat;
using System.Collections.Generic;

namespace Tallarel.HelpDesk.Infra.Chat
{
    public interface IChatEventsBootstrapper
    {
        IEnumerable<HandlerRegistration<ChatEventsHandlerGroups>> HandlersRegistrations { get; }
        IDisposable BeginScope();
        object ResolveHandler(Type handlerType);
    }
}
