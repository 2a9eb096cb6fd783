/*
 * Adds every user listed in the action as a watcher of the target ticket. Unlike the comment and
 * update executors, it wraps the converter in ToAllTicketConverter, and its run carries no event.
 */
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public class AddTicketWatcherExecutor<T> : BaseTicketExecutor<T, AddTicketWatcherAction>
    {
        private readonly IWatcherService _watcherService;

        public AddTicketWatcherExecutor(IWatcherService watcherService, ITargetConverter<T, Ticket> targetConverter)
            : base(new ToAllTicketConverter<T>(targetConverter))
        {
            _watcherService = watcherService;
        }

        protected override AutomationActionRun Execute(AddTicketWatcherAction action, Ticket ticket)
        {
            foreach (var user in action.Watchers)
            {
                // Each user is added with the third argument true; an empty Watchers list adds
                // nothing yet still reports success.
                _watcherService.Add(ticket, user, true);
            }

            return new AutomationActionRun(true, action, null);
        }
    }
}
