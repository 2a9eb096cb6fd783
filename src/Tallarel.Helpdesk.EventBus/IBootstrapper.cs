using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.EventBus
{
    /// <summary>
    /// Bootstrapper for initial stup and resources liberation after application shut down.
    /// </summary>
    public interface IBootstrapper
    {
        /// <summary>
        /// The registration of existing event->handlers mapping.
        /// </summary>
        IEnumerable<HandlerRegistration> HandlersRegistrations { get; }

        /// <summary>
        /// Method creating context between event bus and persisting context.
        /// </summary>
        IEventsPersistenceContext CreateEventsPersistenceContext();

        /// <summary>
        /// Method for getting lifetime scope ending. Could be used for releasing unmanaged resources.
        /// </summary>
        IDisposable BeginScope();

        /// <summary>
        /// Resolving method used as part of IoC. Handler type just with default constructor is used as implementation of resolving algorithm.
        /// </summary>
        object ResolveHandler(Type handlerType);

        /// <summary>
        /// Just logging method of exceptions.
        /// </summary>
        void LogException(Exception ex);
    }
}
