/*
 * Presents an add-watcher action with its list of watchers as the argument, on top of the id, type
 * and deleted flag the base presenter fills in.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketAutomationPresenters
{
    public class AddTicketWatcherActionPresenter : ATicketActionPresenter<AddTicketWatcherAction, ActionWithArrayArgument<User>>
    {
        private readonly IPresenter<Helpdesk.DomainModel.Users.User, User> _userPresenter;

        public AddTicketWatcherActionPresenter(IPresenter<Helpdesk.DomainModel.Users.User, User> userPresenter)
        {
            _userPresenter = userPresenter;
        }

        public override ActionWithArrayArgument<User> Present(AddTicketWatcherAction action)
        {
            var rest = base.Present(action);

            // Each watcher goes through the injected user presenter in the order of Watchers.
            // ToList runs the projection now rather than lazily, and an empty watcher list gives
            // an empty argument list.
            rest.Argument = action.Watchers.Select(u => _userPresenter.Present(u)).ToList();

            return rest;
        }
    }
}
