/*
 * An internal engine whose two Try methods each work against a supplied persistence context and
 * return a bool.
 */
namespace Tallarel.Helpdesk.EventBus.Internals
{
    internal interface IHandlersEngine
    {
        bool TryProcessEvent(IEventsPersistenceContext context);

        bool TryProcessHandlerEvent(IEventsPersistenceContext context);
    }
}
