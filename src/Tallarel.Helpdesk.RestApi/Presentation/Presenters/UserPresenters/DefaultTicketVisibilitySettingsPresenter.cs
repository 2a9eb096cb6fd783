/*
 * Converts default ticket visibility settings into their REST form. Mode is always copied, and
 * detailed conditions are presented only when the mode is Specified; any other mode sends null
 * settings.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.UserPresenters
{
    public class DefaultTicketVisibilitySettingsPresenter : IPresenter<DefaultTicketVisibilitySettings, RestModels.Resources.Users.DefaultTicketVisibilitySettings>
    {
        private readonly TicketVisibilityConditionsPresenter _ticketVisibilityConditionsPresenter;

        public DefaultTicketVisibilitySettingsPresenter(IPresenter<UserGroup, RestModels.Resources.Users.UserGroup> userGroupPresenter, IPresenter<DomainModel.Category, RestModels.Resources.Categories.Category> categoriesPresenter)
        {
            // The conditions presenter is created here from the two injected presenters rather
            // than injected itself, so it uses those same user group and category presenters.
            _ticketVisibilityConditionsPresenter = new TicketVisibilityConditionsPresenter(userGroupPresenter, categoriesPresenter);
        }

        public RestModels.Resources.Users.DefaultTicketVisibilitySettings Present(DefaultTicketVisibilitySettings presentable)
        {
            // The whole settings object is passed to the conditions presenter, and only when Mode
            // equals TicketVisibilityMode.Specified.
            return new RestModels.Resources.Users.DefaultTicketVisibilitySettings
            {
                Mode = presentable.Mode,
                Settings = presentable.Mode == TicketVisibilityMode.Specified ? _ticketVisibilityConditionsPresenter.Present(presentable) : null
            };
        }
    }
}
