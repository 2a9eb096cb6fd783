/*
 * Adapts the generic event cleaner, closed over HandlerEvent and HandlerGroup, to the cron job
 * interface, so that each scheduled Execute call runs one Clean pass.
 */
using Tallarel.Core.App.Service.EventBus.Maintenance;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Handlers.Jobs;

public class EventCleanerRunner : ICronExecutable
{
    private readonly EventCleaner<HandlerEvent, HandlerGroup> _eventCleaner;

    public EventCleanerRunner(EventCleaner<HandlerEvent, HandlerGroup> eventCleaner)
    {
        _eventCleaner = eventCleaner;
    }

    public void Execute()
    {
        _eventCleaner.Clean();
    }
}
